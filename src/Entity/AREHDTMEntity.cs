/*
 * Holds one receipt header in memory, each property tied by its AttributeMapping attribute to the
 * AREHDTM column of the same name. Strings start empty, numbers at zero, the flag false and dates
 * at DateTime.MinValue. Those are exactly the values the ZZDefault.getDefault overloads treat as
 * unset and may replace. ZSECURITY_RIGHT is the level that ZZDataPermission compares with a user's
 * rights on the table.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// One row of AREHDTM (receipt header).
	/// </summary>
	public class AREHDTMEntity : EntityObject
	{
		/// <summary>
		/// Detail lines of AREDTLM carry this same ARE_NO, which is how they belong to this header.
		/// </summary>
		private string _ARE_NO = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ARE_NO")]
		public string ARE_NO
		{
			get { return _ARE_NO; }
			set { _ARE_NO = value; }
		}
		private string _COMP_CODE = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "COMP_CODE")]
		public string COMP_CODE
		{
			get { return _COMP_CODE; }
			set { _COMP_CODE = value; }
		}
		private string _ODTP_STATUS = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ODTP_STATUS")]
		public string ODTP_STATUS
		{
			get { return _ODTP_STATUS; }
			set { _ODTP_STATUS = value; }
		}
		private string _ODTP_CODE = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ODTP_CODE")]
		public string ODTP_CODE
		{
			get { return _ODTP_CODE; }
			set { _ODTP_CODE = value; }
		}
		private string _CCY_CODE = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "CCY_CODE")]
		public string CCY_CODE
		{
			get { return _CCY_CODE; }
			set { _CCY_CODE = value; }
		}
		/// <summary>
		/// The header keeps its own rate as a plain field, so a later change to the rate in CCYRTBM
		/// does not alter a receipt already holding one.
		/// </summary>
		private decimal _XCHG_RATE = 0;
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "XCHG_RATE")]
		public decimal XCHG_RATE
		{
			get { return _XCHG_RATE; }
			set { _XCHG_RATE = value; }
		}
		private string _CUS_CODE = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "CUS_CODE")]
		public string CUS_CODE
		{
			get { return _CUS_CODE; }
			set { _CUS_CODE = value; }
		}
		private string _CHQ_NO = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "CHQ_NO")]
		public string CHQ_NO
		{
			get { return _CHQ_NO; }
			set { _CHQ_NO = value; }
		}
		/// <summary>
		/// With no initializer this starts at DateTime.MinValue. ZZDefault.getDefault(DateTime)
		/// then looks up a configured default, and a default of TODAY gives DateTime.Today.
		/// </summary>
		private DateTime _TRANS_DATE;
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "TRANS_DATE")]
		public DateTime TRANS_DATE
		{
			get { return _TRANS_DATE; }
			set { _TRANS_DATE = value; }
		}
		private DateTime _EFFECT_DATE;
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "EFFECT_DATE")]
		public DateTime EFFECT_DATE
		{
			get { return _EFFECT_DATE; }
			set { _EFFECT_DATE = value; }
		}
		/// <summary>
		/// The bool overload of ZZDefault.getDefault consults the configured default only while
		/// this is false, so a true value is never replaced.
		/// </summary>
		private bool _DEPOSIT_BIT = false;
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "DEPOSIT_BIT")]
		public bool DEPOSIT_BIT
		{
			get { return _DEPOSIT_BIT; }
			set { _DEPOSIT_BIT = value; }
		}
		private string _ARE_ODTP_RMKS = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ARE_ODTP_RMKS")]
		public string ARE_ODTP_RMKS
		{
			get { return _ARE_ODTP_RMKS; }
			set { _ARE_ODTP_RMKS = value; }
		}
		/// <summary>
		/// Also DateTime.MinValue until it is set, as are EFFECT_DATE and ZCHG_DATE.
		/// </summary>
		private DateTime _ZADD_DATE;
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZADD_DATE")]
		public DateTime ZADD_DATE
		{
			get { return _ZADD_DATE; }
			set { _ZADD_DATE = value; }
		}
		private string _ZADD_USER = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZADD_USER")]
		public string ZADD_USER
		{
			get { return _ZADD_USER; }
			set { _ZADD_USER = value; }
		}
		private DateTime _ZCHG_DATE;
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZCHG_DATE")]
		public DateTime ZCHG_DATE
		{
			get { return _ZCHG_DATE; }
			set { _ZCHG_DATE = value; }
		}
		private string _ZCHG_USER = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZCHG_USER")]
		public string ZCHG_USER
		{
			get { return _ZCHG_USER; }
			set { _ZCHG_USER = value; }
		}
		/// <summary>
		/// The six security codes start empty, like every other string in this class, so none is
		/// null before a load.
		/// </summary>
		private string _ZSECURITY_CODE1 = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get { return _ZSECURITY_CODE1; }
			set { _ZSECURITY_CODE1 = value; }
		}
		private string _ZSECURITY_CODE2 = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get { return _ZSECURITY_CODE2; }
			set { _ZSECURITY_CODE2 = value; }
		}
		private string _ZSECURITY_CODE3 = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get { return _ZSECURITY_CODE3; }
			set { _ZSECURITY_CODE3 = value; }
		}
		private string _ZSECURITY_CODE4 = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get { return _ZSECURITY_CODE4; }
			set { _ZSECURITY_CODE4 = value; }
		}
		private string _ZSECURITY_CODE5 = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get { return _ZSECURITY_CODE5; }
			set { _ZSECURITY_CODE5 = value; }
		}
		private string _ZSECURITY_CODE6 = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get { return _ZSECURITY_CODE6; }
			set { _ZSECURITY_CODE6 = value; }
		}
		/// <summary>
		/// ZZDataPermission.Limit adds the condition ZSECURITY_RIGHT less than the user's right
		/// plus one. For example, ACCESS_RIGHT 3 gives a limit below 4, so levels 0 to 3 qualify. A
		/// row at 0 qualifies under any right of 0 or more, and a user with no ZZDATARIGHT row for
		/// the table is not limited at all.
		/// </summary>
		private int _ZSECURITY_RIGHT = 0;
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT
		{
			get { return _ZSECURITY_RIGHT; }
			set { _ZSECURITY_RIGHT = value; }
		}
	}
}
