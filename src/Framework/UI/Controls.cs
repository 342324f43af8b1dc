using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// A field of a form. It is editable when the view status is in its comma-separated
	/// STATUS_CODE (and then runs OnBlurEvents on leaving it); otherwise it is read-only but is
	/// still posted. STATUS_CODE HIDDEN makes it a hidden field.
	/// </summary>
	public abstract class AComponent
	{
		private string _Name = "";
		private string _Text = "";
		private string _Caption = "";
		private int _Length = 0;
		private int _Height = 0;
		private int _Decimal_Point = 0;
		private string _STATUS_CODE = "";
		private bool _Compulsory = false;
		private int _COLSPAN = 1;
		private int _ROWSPAN = 1;
		private int _Index = 0;
		private bool _NEW_LINE = false;
		private bool _NEW_CELL = true;
		private bool _LINE_REVEAL = false;
		private string _OnBlurEvents = "";
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string Text
		{
			get { return _Text; }
			set { _Text = value ?? ""; }
		}
		public string Caption
		{
			get { return _Caption; }
			set { _Caption = value; }
		}
		public int Length
		{
			get { return _Length; }
			set { _Length = value; }
		}
		public int Height
		{
			get { return _Height; }
			set { _Height = value; }
		}
		public int Decimal_Point
		{
			get { return _Decimal_Point; }
			set { _Decimal_Point = value; }
		}
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
		}
		public bool Compulsory
		{
			get { return _Compulsory; }
			set { _Compulsory = value; }
		}
		public int COLSPAN
		{
			get { return _COLSPAN; }
			set { _COLSPAN = value; }
		}
		public int ROWSPAN
		{
			get { return _ROWSPAN; }
			set { _ROWSPAN = value; }
		}
		public int Index
		{
			get { return _Index; }
			set { _Index = value; }
		}
		public bool NEW_LINE
		{
			get { return _NEW_LINE; }
			set { _NEW_LINE = value; }
		}
		public bool NEW_CELL
		{
			get { return _NEW_CELL; }
			set { _NEW_CELL = value; }
		}
		public bool LINE_REVEAL
		{
			get { return _LINE_REVEAL; }
			set { _LINE_REVEAL = value; }
		}
		public string OnBlurEvents
		{
			get { return _OnBlurEvents; }
			set { _OnBlurEvents = value; }
		}

		/// <summary>
		/// Whether cStatus (empty: VIEW) is in the comma-separated list cStatusList.
		/// </summary>
		internal static bool InStatus(string cStatusList, string cStatus)
		{
			return Array.IndexOf((cStatusList ?? "").Split(','), cStatus == "" ? "VIEW" : cStatus) >= 0;
		}

		internal static string Encode(string cText)
		{
			return HttpUtility.HtmlEncode(cText ?? "");
		}

		/// <summary>
		/// The control's HTML in the view status cViewStatus.
		/// </summary>
		internal virtual string Html(string cViewStatus, string cDbName)
		{
			if (_STATUS_CODE == "HIDDEN")
			{
				return "<input type=\"hidden\" name=\"" + Encode(_Name) + "\" value=\"" + Encode(_Text) + "\" />";
			}
			bool bEditable = InStatus(_STATUS_CODE, cViewStatus);
			return Input(Attributes(bEditable), bEditable, cDbName);
		}

		/// <summary>
		/// name, id, size and either the blur events or readonly.
		/// </summary>
		private string Attributes(bool bEditable)
		{
			string cAttributes = " name=\"" + Encode(_Name) + "\" id=\"" + Encode(_Name) + "\"";
			if (_Length > 0)
			{
				cAttributes += " maxlength=\"" + _Length + "\" size=\"" + Math.Min(_Length, 40) + "\"";
			}
			if (!bEditable)
			{
				return cAttributes + " readonly=\"readonly\"";
			}
			return _OnBlurEvents == "" ? cAttributes : cAttributes + " onblur=\"" + Encode(_OnBlurEvents) + "\"";
		}

		internal virtual string Input(string cAttributes, bool bEditable, string cDbName)
		{
			return "<input type=\"text\"" + cAttributes + " value=\"" + Encode(_Text) + "\" />";
		}
	}

	/// <summary>
	/// A text box; with a Browser it offers the browser's values to pick from.
	/// </summary>
	public class WebTextBox : AComponent
	{
		private WebBrowser _Browser;
		private string _UGET_CODE = "";
		public WebBrowser Browser
		{
			get { return _Browser; }
			set { _Browser = value; }
		}
		public string UGET_CODE
		{
			get { return _UGET_CODE; }
			set { _UGET_CODE = value; }
		}

		internal override string Input(string cAttributes, bool bEditable, string cDbName)
		{
			if (_Browser == null || !bEditable)
			{
				return base.Input(cAttributes, bEditable, cDbName);
			}
			string cList = Name + "_Brw";
			return base.Input(cAttributes + " list=\"" + Encode(cList) + "\"", bEditable, cDbName) + _Browser.Html(cList, cDbName);
		}
	}

	/// <summary>
	/// A number box.
	/// </summary>
	public class WebFloatBox : AComponent
	{
		internal override string Input(string cAttributes, bool bEditable, string cDbName)
		{
			return base.Input(cAttributes + " class=\"zznum\"", bEditable, cDbName);
		}
	}

	/// <summary>
	/// A date box (yyyy-MM-dd) with a tooltip Title.
	/// </summary>
	public class WebDateBox : AComponent
	{
		private string _Title = "";
		public string Title
		{
			get { return _Title; }
			set { _Title = value; }
		}

		internal override string Input(string cAttributes, bool bEditable, string cDbName)
		{
			return base.Input(cAttributes + " title=\"" + Encode(_Title) + "\"", bEditable, cDbName);
		}
	}

	/// <summary>
	/// A check box; read-only, its value is posted by a hidden field.
	/// </summary>
	public class WebCheckBox : AComponent
	{
		internal override string Input(string cAttributes, bool bEditable, string cDbName)
		{
			string cChecked = new XConvert().ToBoolean(Text) ? " checked=\"checked\"" : "";
			if (bEditable)
			{
				return "<input type=\"checkbox\"" + cAttributes + cChecked + " />";
			}
			return "<input type=\"hidden\" name=\"" + Encode(Name) + "\" value=\"" + Encode(Text) + "\" /><input type=\"checkbox\" disabled=\"disabled\"" + cChecked + " />";
		}
	}

	/// <summary>
	/// A text area.
	/// </summary>
	public class WebMemoBox : AComponent
	{
		internal override string Input(string cAttributes, bool bEditable, string cDbName)
		{
			return "<textarea" + cAttributes + " rows=\"" + Math.Max(Height, 2) + "\" cols=\"80\">" + Encode(Text) + "</textarea>";
		}
	}

	/// <summary>
	/// A hidden field.
	/// </summary>
	public class WebHideBox : AComponent
	{
		internal override string Input(string cAttributes, bool bEditable, string cDbName)
		{
			return "<input type=\"hidden\" name=\"" + Encode(Name) + "\" value=\"" + Encode(Text) + "\" />";
		}
	}

	/// <summary>
	/// A caption and its text, shown read-only.
	/// </summary>
	public class WebCaption : AComponent
	{
		internal override string Input(string cAttributes, bool bEditable, string cDbName)
		{
			return "<span id=\"" + Encode(Name) + "\">" + Encode(Text) + "</span>";
		}
	}

	/// <summary>
	/// A pick list of the values of ACTIVE_FIELD ("TABLE.COLUMN").
	/// </summary>
	public class WebBrowser
	{
		private string _UGET_CODE = "";
		private string _Data_Viewer = "";
		private string _ACTIVE_FIELD = "";
		public string UGET_CODE
		{
			get { return _UGET_CODE; }
			set { _UGET_CODE = value; }
		}
		public string Data_Viewer
		{
			get { return _Data_Viewer; }
			set { _Data_Viewer = value; }
		}
		public string ACTIVE_FIELD
		{
			get { return _ACTIVE_FIELD; }
			set { _ACTIVE_FIELD = value; }
		}

		internal string Html(string cId, string cDbName)
		{
			string[] cParts = _ACTIVE_FIELD.Split('.');
			string cColumn = "\"" + cParts[cParts.Length - 1].Replace("\"", "\"\"") + "\"";
			StringBuilder objHtml = new StringBuilder("<datalist id=\"" + AComponent.Encode(cId) + "\">");
			string cFrom = "FROM (SELECT DISTINCT " + cColumn + " AS VALUE FROM \"" + cParts[0].Replace("\"", "\"\"") + "\") ORDER BY VALUE";
			foreach (VContexts objRow in ZZQuery.Rows(new StreamContext(cDbName), "VALUE", cFrom))
			{
				objHtml.Append("<option value=\"" + AComponent.Encode(objRow.getValue("VALUE")) + "\"></option>");
			}
			return objHtml.Append("</datalist>").ToString();
		}
	}
}
