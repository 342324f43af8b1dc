using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	/// <summary>
	/// Loads a stored query (ZZUSQL) into oZZQLite, limited to Restrict rows (0: no limit).
	/// </summary>
	public class ZZSQLStatement
	{
		private StreamContext _Trans;
		private string _UID_CODE = "";
		private string _ZZLiveBlock = "";
		private int _Restrict = 0;
		private ZZQLite _oZZQLite;
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public int Restrict
		{
			get { return _Restrict; }
			set { _Restrict = value; }
		}
		public ZZQLite oZZQLite
		{
			get { return _oZZQLite; }
		}

		public void Process(string cUSQL_CODE)
		{
			List<VContexts> objRows = ZZQuery.Rows(_Trans, "SQL_TEXT", "FROM ZZUSQL WHERE USQL_CODE = @p0", cUSQL_CODE);
			if (objRows.Count == 0)
			{
				throw new ArgumentException("No stored query " + cUSQL_CODE + ".");
			}
			_oZZQLite = new ZZQLite(_Trans, objRows[0].getValue("SQL_TEXT"), _Restrict);
		}
	}

	/// <summary>
	/// A stored query of the form "SELECT TABLE.COLUMN, … FROM … [ORDER BY …]": its columns as
	/// AttributeMappings, and filters added before Make builds SQLStatement. Filter values are
	/// parameters registered on the context.
	/// </summary>
	public class ZZQLite
	{
		private StreamContext _Trans;
		private string _SqlText;
		private int _Restrict;
		private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
		private List<string> _Where = new List<string>();
		private string _SQLStatement = "";

		internal ZZQLite(StreamContext objTrans, string cSqlText, int nRestrict)
		{
			_Trans = objTrans;
			_SqlText = cSqlText;
			_Restrict = nRestrict;
			Match objSelect = Regex.Match(cSqlText, @"^\s*SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			foreach (string cColumn in objSelect.Groups[1].Value.Split(','))
			{
				string[] cParts = cColumn.Trim().Split('.');
				AttributeMapping objMapping = new AttributeMapping();
				objMapping.TableName = cParts.Length > 1 ? cParts[0] : "";
				objMapping.ColumnName = cParts[cParts.Length - 1];
				objMapping.Name = objMapping.ColumnName;
				_AttributeMappings.Add(objMapping);
			}
		}

		public List<AttributeMapping> AttributeMappings
		{
			get { return _AttributeMappings; }
		}
		public string SQLStatement
		{
			get { return _SQLStatement; }
		}

		/// <summary>
		/// Keeps the rows where a column contains cValue. cKind "" names one column;
		/// ZZLOOKUP_ANY_COLUMN takes ';'-separated columns, any of which may match. Nothing is
		/// added when the columns or the value are empty.
		/// </summary>
		public void AddXWhereClause(string cKind, string cColumns, string cValue)
		{
			if (string.IsNullOrEmpty(cColumns) || string.IsNullOrEmpty(cValue))
			{
				return;
			}
			string cParameter = "@XW" + _Where.Count;
			_Trans.Parameters[cParameter] = "%" + cValue.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
			List<string> objTerms = new List<string>();
			foreach (string cColumn in cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns })
			{
				if (cColumn.Trim() != "")
				{
					objTerms.Add(Quote(cColumn.Trim()) + " LIKE " + cParameter + " ESCAPE '\\'");
				}
			}
			if (objTerms.Count > 0)
			{
				_Where.Add("(" + string.Join(" OR ", objTerms) + ")");
			}
		}

		public void Make()
		{
			Match objOrder = Regex.Match(_SqlText, @"\sORDER\s+BY\s", RegexOptions.IgnoreCase);
			string cHead = objOrder.Success ? _SqlText.Substring(0, objOrder.Index) : _SqlText;
			string cTail = objOrder.Success ? _SqlText.Substring(objOrder.Index) : "";
			_SQLStatement = cHead + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where) : "") + cTail
				+ (_Restrict > 0 ? " LIMIT " + _Restrict : "");
		}

		/// <summary>
		/// A column name as a quoted identifier, keeping its table: A.B gives "A"."B".
		/// </summary>
		private static string Quote(string cColumn)
		{
			return "\"" + cColumn.Replace("\"", "\"\"").Replace(".", "\".\"") + "\"";
		}
	}
}
