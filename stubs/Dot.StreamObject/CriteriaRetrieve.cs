// Stand-in for the outside data-access library Dot.StreamObject: only the members the project
// calls, written from its callers, doing the work on SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;

namespace Dot.StreamObject
{
	/// <summary>
	/// A query for the entities of one type: one top condition, an order and a row limit (0: none).
	/// </summary>
	public class CriteriaRetrieve
	{
		private Type _EntityType;
		private int _Top = 0;
		private Condition _Condition = new Condition();
		internal List<string> _OrderBy = new List<string>();

		public CriteriaRetrieve(Type objEntityType)
		{
			_EntityType = objEntityType;
		}
		internal Type EntityType
		{
			get { return _EntityType; }
		}
		public int Top
		{
			get { return _Top; }
			set { _Top = value; }
		}
		internal Condition Condition
		{
			get { return _Condition; }
		}

		public Condition NewCondition()
		{
			return _Condition;
		}

		public void OrderBy(string cColumn, bool bAsc)
		{
			_OrderBy.Add(Condition.Quote(cColumn) + (bAsc ? " ASC" : " DESC"));
		}
	}

	/// <summary>
	/// Terms joined by AND; the nested groups are joined to each other by OR, and that OR is ANDed
	/// with the terms. Every value becomes a parameter.
	/// </summary>
	public class Condition
	{
		private List<string> _Terms = new List<string>();
		private List<Condition> _Groups = new List<Condition>();
		private List<object> _Values = new List<object>();

		public void Equals(string cColumn, object objValue)
		{
			Add(cColumn, " = ?", objValue);
		}
		public void GreaterThan(string cColumn, object objValue)
		{
			Add(cColumn, " > ?", objValue);
		}
		public void LessThan(string cColumn, object objValue)
		{
			Add(cColumn, " < ?", objValue);
		}

		/// <summary>
		/// The column contains cData; an empty column name adds nothing.
		/// </summary>
		public void Expression(string cColumn, string cData)
		{
			if (string.IsNullOrEmpty(cColumn))
			{
				return;
			}
			string cEscaped = (cData ?? "").Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
			Add(cColumn, " LIKE ? ESCAPE '\\'", "%" + cEscaped + "%");
		}

		public Condition NewCondition()
		{
			Condition objGroup = new Condition();
			_Groups.Add(objGroup);
			return objGroup;
		}

		private void Add(string cColumn, string cOperator, object objValue)
		{
			_Terms.Add(Quote(cColumn) + cOperator);
			_Values.Add(objValue);
		}

		/// <summary>
		/// The SQL of this condition ("" when empty); its values are added to objValues in order.
		/// </summary>
		internal string ToSql(List<object> objValues)
		{
			List<string> objParts = new List<string>(_Terms);
			objValues.AddRange(_Values);
			List<string> objOr = new List<string>();
			foreach (Condition objGroup in _Groups)
			{
				string cGroup = objGroup.ToSql(objValues);
				if (cGroup != "")
				{
					objOr.Add(cGroup);
				}
			}
			if (objOr.Count > 0)
			{
				objParts.Add("(" + string.Join(" OR ", objOr) + ")");
			}
			return objParts.Count == 0 ? "" : "(" + string.Join(" AND ", objParts) + ")";
		}

		/// <summary>
		/// Quotes a column name, keeping a table prefix: AREHDTM.CHQ_NO gives "AREHDTM"."CHQ_NO".
		/// </summary>
		internal static string Quote(string cName)
		{
			List<string> objParts = new List<string>();
			foreach (string cPart in cName.Split('.'))
			{
				objParts.Add("\"" + cPart.Replace("\"", "\"\"") + "\"");
			}
			return string.Join(".", objParts);
		}
	}
}
