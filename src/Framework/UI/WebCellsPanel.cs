/*
 * Builds a paged, clickable list from a stored query and renders it as HTML. Process resolves
 * USQL_CODE through ZZSQLStatement, applies the filters gathered by AddXWhereClause, then copies
 * each result row into _Wxf together with a PK_DATA key made from the primary-key columns. OnInit
 * stores the posted page number in VIEW_STATUS, and Render clamps it through Page, writes the
 * visible slice and page links, and posts the page back in a hidden field. Filters must be added
 * before Process, and Process must run before Render, which reads only the rows held in _Wxf.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The list of a screen: the rows of the stored query USQL_CODE, PageSize a page, the page
	/// kept in VIEW_STATUS. A click on a row posts RETRIEVE:PICKUP with the row's PK_DATA; the
	/// row whose PK_DATA is Pointer_Value is marked.
	/// </summary>
	public class WebCellsPanel
	{
		private string _ZZMUKI_EDITION = "";
		private string _Name = "";
		private string _UID_CODE = "";
		private string _USQL_CODE = "";
		private string _STATUS_CODE = "";
		private bool _IsRender = true;
		private string _DbName = "";
		/// <summary>
		/// Page and Render divide by this value, so it must stay above zero.
		/// </summary>
		private int _PageSize = 15;
		private bool _WxfLook_Up = false;
		private StreamContext _Trans;
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private string _ZZEventArgs = "";
		private string _Pointer_Value = "";
		private VContexts _VIEW_STATUS = new VContexts();
		/// <summary>
		/// Each filter is kept as a kind, columns, value triple and is applied only when Process
		/// runs.
		/// </summary>
		private List<string[]> _XWhereClauses = new List<string[]>();
		/// <summary>
		/// Holds the declared columns and loaded rows that Page and Render read.
		/// </summary>
		private Wxf _Wxf = new Wxf();
		public string ZZMUKI_EDITION
		{
			get { return _ZZMUKI_EDITION; }
			set { _ZZMUKI_EDITION = value; }
		}
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public string USQL_CODE
		{
			get { return _USQL_CODE; }
			set { _USQL_CODE = value; }
		}
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
		}
		public bool IsRender
		{
			get { return _IsRender; }
			set { _IsRender = value; }
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		public int PageSize
		{
			get { return _PageSize; }
			set { _PageSize = value; }
		}
		public bool WxfLook_Up
		{
			get { return _WxfLook_Up; }
			set { _WxfLook_Up = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string VIEW_STATUS_CODE
		{
			get { return _VIEW_STATUS_CODE; }
			set { _VIEW_STATUS_CODE = value; }
		}
		public string VIEW_STAGEU_CODE
		{
			get { return _VIEW_STAGEU_CODE; }
			set { _VIEW_STAGEU_CODE = value; }
		}
		public string ZZEventArgs
		{
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}
		public string Pointer_Value
		{
			get { return _Pointer_Value; }
			set { _Pointer_Value = value; }
		}
		/// <summary>
		/// The list's state between requests; PAGE is the page shown.
		/// </summary>
		public VContexts VIEW_STATUS
		{
			get { return _VIEW_STATUS; }
			set { _VIEW_STATUS = value; }
		}
		/// <summary>
		/// Reads the posted page number.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			// The key Name + "_PAGE" matches the hidden field Render writes and the one the page
			// script's ZZPage sets; an empty value keeps the stored page.
			string cPage = ZZGeneral.XRequest(objHttpContext, _Name + "_PAGE");
			if (cPage != "")
			{
				_VIEW_STATUS["PAGE"] = cPage;
			}
		}

		/// <summary>
		/// A filter for ZZQLite.AddXWhereClause, applied by Process.
		/// </summary>
		public void AddXWhereClause(string cKind, string cColumns, string cValue)
		{
			_XWhereClauses.Add(new string[] { cKind, cColumns, cValue });
		}

		public void Process()
		{
			ZZSQLStatement objStatement = new ZZSQLStatement();
			objStatement.Trans = _Trans;
			objStatement.UID_CODE = _UID_CODE;
			objStatement.Process(_USQL_CODE);
			ZZQLite objQLite = objStatement.oZZQLite;
			foreach (string[] cClause in _XWhereClauses)
			{
				objQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
			}
			// Make runs after every filter has been added, and its SQLStatement is read below.
			objQLite.Make();

			// Runs parallel to AttributeMappings: entry i records whether column i is a
			// primary-key column, as reported by ZZCOLUMN for that table and column.
			List<bool> objIsKey = new List<bool>();
			ZZCOLUMN objColumn = new ZZCOLUMN();
			objColumn.Trans = _Trans;
			_Wxf.XDeclareStart();
			foreach (AttributeMapping objMapping in objQLite.AttributeMappings)
			{
				_Wxf.XDeclare(objMapping);
				objColumn.getDefault(objMapping.TableName, objMapping.ColumnName);
				objIsKey.Add(objColumn.PK_COLUMN_BIT);
			}
			_Wxf.XDeclareFinal();
			QueryRows objRows = new QueryRows(_Trans);
			objRows.CommandText = objQLite.SQLStatement;
			objRows.Open();
			while (!objRows.EOF)
			{
				List<string> objKey = new List<string>();
				_Wxf.AddNew();
				// Pairs by position the i-th key flag, the i-th declared column and the i-th
				// result value.
				for (int i = 0; i < objIsKey.Count; i++)
				{
					AttributeMapping objMapping = _Wxf.Columns[i];
					_Wxf[objMapping.Name] = objRows[i];
					if (objIsKey[i])
					{
						// Each key column becomes one Base64 part of "COLUMN=value", so two key
						// columns give two parts joined by "|".
						objKey.Add(ZZGeneral.Base64Encoder(objMapping.ColumnName + "=" + objRows[i]));
					}
				}
				// Stays empty when the query has no key columns; Render compares it with
				// Pointer_Value and posts it when the row is clicked.
				_Wxf.PK_DATA = string.Join("|", objKey);
				_Wxf.Update();
				objRows.MoveNext();
			}
			objRows.Close();
		}

		/// <summary>
		/// The page to show: the kept one, within 1 and the last page.
		/// </summary>
		internal int Page()
		{
			// Ceiling division: 31 rows with PageSize 15 gives (31 + 14) / 15 = 3 pages, and 0
			// rows gives 0, which is raised to 1.
			int nPages = Math.Max(1, (_Wxf.Rows.Count + _PageSize - 1) / _PageSize);
			// A stored page below 1 becomes 1, and one past the end becomes the last page, so PAGE
			// 5 with 3 pages shows page 3.
			return Math.Min(Math.Max(_VIEW_STATUS.getInteger("PAGE"), 1), nPages);
		}

		internal void Render(StringBuilder objHtml, ZZCaptions objCaptions)
		{
			if (!_IsRender)
			{
				return;
			}
			// Row clicks and page links appear only when the view status is in STATUS_CODE;
			// InStatus treats an empty view status as VIEW.
			bool bActive = AComponent.InStatus(_STATUS_CODE, _VIEW_STATUS_CODE);
			int nPage = Page();
			objHtml.Append("<table class=\"zzlist\" id=\"" + AComponent.Encode(_Name) + "\"><tr>");
			foreach (AttributeMapping objMapping in _Wxf.Columns)
			{
				objHtml.Append("<th>" + AComponent.Encode(objCaptions.Caption(_UID_CODE, "lbl_" + objMapping.Name)) + "</th>");
			}
			objHtml.Append("</tr>");
			// For page 3 of 31 rows with PageSize 15, this covers indexes 30 to 30 only.
			for (int i = (nPage - 1) * _PageSize; i < Math.Min(nPage * _PageSize, _Wxf.Rows.Count); i++)
			{
				VContexts objRow = _Wxf.Rows[i];
				objHtml.Append("<tr" + (objRow.getValue("PK_DATA") == _Pointer_Value ? " class=\"zzsel\"" : ""));
				objHtml.Append(bActive ? " onclick=\"ZZEvent('RETRIEVE:PICKUP','VIEW','" + HttpUtility.JavaScriptStringEncode(objRow.getValue("PK_DATA")) + "')\">" : ">");
				foreach (AttributeMapping objMapping in _Wxf.Columns)
				{
					objHtml.Append("<td>" + AComponent.Encode(objRow.getValue(objMapping.Name)) + "</td>");
				}
				objHtml.Append("</tr>");
			}
			objHtml.Append("</table><div class=\"zzpages\">");
			// Links are drawn only when the list is active and holds more than one page; the
			// current page is bold, and each other page calls ZZPage.
			for (int p = 1; bActive && _Wxf.Rows.Count > _PageSize && p <= (_Wxf.Rows.Count + _PageSize - 1) / _PageSize; p++)
			{
				objHtml.Append(p == nPage ? "<b>" + p + "</b> " : "<a href=\"#\" onclick=\"ZZPage('" + AComponent.Encode(_Name) + "'," + p + ");return false;\">" + p + "</a> ");
			}
			// Always written with the clamped page, so the next OnInit reads it back even when no
			// links are shown.
			objHtml.Append("</div><input type=\"hidden\" name=\"" + AComponent.Encode(_Name) + "_PAGE\" value=\"" + nPage + "\" />");
		}
	}
}
