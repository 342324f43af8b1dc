// Stand-in for the outside data-access library Dot.StreamObject: only the members the project
// calls, written from its callers, doing the work on SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dot.StreamObject
{
	/// <summary>
	/// A forward reader over the rows of CommandText (at most Top when Top is above 0), with the
	/// parameters registered on the context bound.
	/// </summary>
	public class QueryRows
	{
		private StreamContext _Trans;
		private string _CommandText = "";
		private int _Top = 0;
		private List<object[]> _Rows = new List<object[]>();
		private string[] _Names = new string[0];
		private int _Position = 0;

		public QueryRows(StreamContext objTrans)
		{
			_Trans = objTrans;
		}
		public string CommandText
		{
			get { return _CommandText; }
			set { _CommandText = value; }
		}
		public int Top
		{
			get { return _Top; }
			set { _Top = value; }
		}
		public bool EOF
		{
			get { return _Position >= _Rows.Count; }
		}

		public void Open()
		{
			_Rows = _Trans.Read(_CommandText, new List<object>(), _Top > 0 ? (int?)_Top : null, out _Names);
			_Position = 0;
		}

		public void MoveNext()
		{
			_Position++;
		}

		public void Close()
		{
			_Rows = new List<object[]>();
			_Position = 0;
		}

		public object this[int nIndex]
		{
			get { return _Rows[_Position][nIndex]; }
		}

		/// <summary>
		/// The named column of the current row as text, "" for NULL.
		/// </summary>
		public string getValue(string cName)
		{
			object objValue = _Rows[_Position][Array.FindIndex(_Names, c => string.Equals(c, cName, StringComparison.OrdinalIgnoreCase))];
			return objValue is DBNull ? "" : Convert.ToString(objValue, CultureInfo.InvariantCulture);
		}

		public decimal getDecimal(string cName)
		{
			string cValue = getValue(cName);
			return cValue == "" ? 0 : decimal.Parse(cValue, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
