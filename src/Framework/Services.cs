using System;
using System.Collections.Generic;
using System.Globalization;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	/// <summary>
	/// Runs the framework's own SQL on a context, the values bound as @p0, @p1…
	/// </summary>
	internal static class ZZQuery
	{
		/// <summary>
		/// "SELECT cColumns cFrom", each row as VContexts by the names in cColumns.
		/// </summary>
		internal static List<VContexts> Rows(StreamContext objTrans, string cColumns, string cFrom, params object[] objArgs)
		{
			string[] cNames = cColumns.Split(new string[] { ", " }, StringSplitOptions.None);
			QueryRows objRows = Open(objTrans, "SELECT " + cColumns + " " + cFrom, objArgs);
			List<VContexts> objResult = new List<VContexts>();
			while (!objRows.EOF)
			{
				VContexts objRow = new VContexts();
				foreach (string cName in cNames)
				{
					objRow[cName] = objRows.getValue(cName);
				}
				objResult.Add(objRow);
				objRows.MoveNext();
			}
			objRows.Close();
			return objResult;
		}

		internal static void Execute(StreamContext objTrans, string cSql, params object[] objArgs)
		{
			Open(objTrans, cSql, objArgs).Close();
		}

		private static QueryRows Open(StreamContext objTrans, string cSql, object[] objArgs)
		{
			for (int i = 0; i < objArgs.Length; i++)
			{
				objTrans.Parameters["@p" + i] = objArgs[i];
			}
			QueryRows objRows = new QueryRows(objTrans);
			objRows.CommandText = cSql;
			objRows.Open();
			return objRows;
		}
	}

	/// <summary>
	/// The rights of a user on a screen (ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE…).
	/// </summary>
	public class ZZDocsPermission
	{
		private string _ZZLiveBlock = "";
		private StreamContext _Trans;
		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}

		public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
		{
			return ZZQuery.Rows(_Trans, "RIGHT_CODE", "FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
				cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
		}
	}

	/// <summary>
	/// The data rights of a user on TABLE_NAME. Where the user has a row for that table, only
	/// records whose ZSECURITY_RIGHT is at most its ACCESS_RIGHT, UPDATE_RIGHT or DELETE_RIGHT
	/// qualify; without a row there is no limit.
	/// </summary>
	public class ZZDataPermission
	{
		private string _ZZLiveBlock = "";
		private StreamContext _Trans;
		private string _TABLE_NAME = "";
		private string _ZZLOGON_ID = "";
		private VContexts _ACCESS_AUTH = new VContexts();
		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string TABLE_NAME
		{
			get { return _TABLE_NAME; }
			set { _TABLE_NAME = value; }
		}
		public string ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}
		/// <summary>
		/// The user's row for TABLE_NAME as DataAccessRight last loaded it; empty without one.
		/// </summary>
		public VContexts ACCESS_AUTH
		{
			get { return _ACCESS_AUTH; }
		}

		public void DataAccessRight()
		{
			_ACCESS_AUTH = Load();
		}

		public void AccessCondition(Condition objCondition)
		{
			Limit(objCondition, "ACCESS_RIGHT");
		}
		public void UpdateCondition(Condition objCondition)
		{
			Limit(objCondition, "UPDATE_RIGHT");
		}
		public void DeleteCondition(Condition objCondition)
		{
			Limit(objCondition, "DELETE_RIGHT");
		}

		private void Limit(Condition objCondition, string cRight)
		{
			VContexts objRight = Load();
			if (objRight.Count > 0)
			{
				objCondition.LessThan("ZSECURITY_RIGHT", objRight.getInteger(cRight) + 1);
			}
		}

		private VContexts Load()
		{
			List<VContexts> objRows = ZZQuery.Rows(_Trans,
				"SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT, ACCESS_RIGHT, UPDATE_RIGHT, DELETE_RIGHT",
				"FROM ZZDATARIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", _ZZLOGON_ID, _TABLE_NAME);
			return objRows.Count > 0 ? objRows[0] : new VContexts();
		}
	}

	/// <summary>
	/// System settings, read as YES or NO.
	/// </summary>
	public class ZZSetting
	{
		private string _ZZLOGON_ID = "";
		private StreamContext _Trans;
		public string ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}

		/// <summary>
		/// The stored value of cSETTING_CODE, else cDefault, is YES.
		/// </summary>
		public bool getBoolean(string cSETTING_CODE, string cDefault)
		{
			List<VContexts> objRows = ZZQuery.Rows(_Trans, "SETTING_VALUE", "FROM ZZSETTING WHERE SETTING_CODE = @p0", cSETTING_CODE);
			string cValue = objRows.Count > 0 ? objRows[0].getValue("SETTING_VALUE") : cDefault;
			return cValue.Trim().ToUpperInvariant() == "YES";
		}
	}

	/// <summary>
	/// The configured defaults of a screen's fields. A value that is not empty stays; an empty
	/// one takes the default for UID_CODE and the field (TODAY for a date), where there is one.
	/// </summary>
	public class ZZDefault
	{
		private string _UID_CODE = "";
		private string _ZZLiveBlock = "";
		private StreamContext _Trans;
		private string _ZZLOGON_ID = "";
		private XConvert _Convert = new XConvert();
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
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}

		public string getDefault(string cFIELD_NAME, string cValue)
		{
			return string.IsNullOrEmpty(cValue) ? Configured(cFIELD_NAME) ?? cValue : cValue;
		}
		public decimal getDefault(string cFIELD_NAME, decimal nValue)
		{
			string cDefault = nValue == 0 ? Configured(cFIELD_NAME) : null;
			return cDefault == null ? nValue : _Convert.ToDecimal(cDefault);
		}
		public DateTime getDefault(string cFIELD_NAME, DateTime dValue)
		{
			string cDefault = dValue == DateTime.MinValue ? Configured(cFIELD_NAME) : null;
			if (cDefault == null)
			{
				return dValue;
			}
			return cDefault.ToUpperInvariant() == "TODAY" ? DateTime.Today : _Convert.ToDateTime(cDefault);
		}
		public bool getDefault(string cFIELD_NAME, bool bValue)
		{
			string cDefault = bValue ? null : Configured(cFIELD_NAME);
			return cDefault == null ? bValue : _Convert.ToBoolean(cDefault);
		}

		/// <summary>
		/// The configured default of the field, or null.
		/// </summary>
		private string Configured(string cFIELD_NAME)
		{
			List<VContexts> objRows = ZZQuery.Rows(_Trans, "DEFAULT_VALUE", "FROM ZZDEFAULT WHERE UID_CODE = @p0 AND FIELD_NAME = @p1", _UID_CODE, cFIELD_NAME);
			return objRows.Count > 0 ? objRows[0].getValue("DEFAULT_VALUE") : null;
		}
	}

	/// <summary>
	/// Status rules: a row of ZZSTATUSCHECK refuses an activity in a status of a group.
	/// </summary>
	public class ZZStatusCheck
	{
		private StreamContext _Trans;
		private string _Caption = "";
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		/// <summary>
		/// The message id of the rule that refused the last Validate.
		/// </summary>
		public string Caption
		{
			get { return _Caption; }
		}

		public bool Validate(string cSTATUS_GROUP, string cSTATUS_CODE, string cATVT_CODE)
		{
			List<VContexts> objRows = ZZQuery.Rows(_Trans, "CAPTION", "FROM ZZSTATUSCHECK WHERE STATUS_GROUP = @p0 AND STATUS_CODE = @p1 AND ATVT_CODE = @p2",
				cSTATUS_GROUP, cSTATUS_CODE, cATVT_CODE);
			_Caption = objRows.Count > 0 ? objRows[0].getValue("CAPTION") : "";
			return objRows.Count == 0;
		}
	}

	/// <summary>
	/// Document numbers: ORD_NO is ODTP_CODE followed by the next number of the counter of
	/// COMP_CODE, ODTP_CODE and ODTP_CLASS_CODE, zero-padded to 12 characters. The counter is
	/// counted up on Trans, so it is kept only when the caller commits.
	/// </summary>
	public class ZZHDKeyLib
	{
		private StreamContext _Trans;
		private string _COMP_CODE = "";
		private string _ODTP_CODE = "";
		private string _ODTP_CLASS_CODE = "";
		private string _ORD_NO = "";
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string COMP_CODE
		{
			get { return _COMP_CODE; }
			set { _COMP_CODE = value; }
		}
		public string ODTP_CODE
		{
			get { return _ODTP_CODE; }
			set { _ODTP_CODE = value; }
		}
		public string ODTP_CLASS_CODE
		{
			get { return _ODTP_CLASS_CODE; }
			set { _ODTP_CLASS_CODE = value; }
		}
		public string ORD_NO
		{
			get { return _ORD_NO; }
		}

		public void Process()
		{
			string cWhere = "WHERE COMP_CODE = @p0 AND ODTP_CODE = @p1 AND ODTP_CLASS_CODE = @p2";
			List<VContexts> objRows = ZZQuery.Rows(_Trans, "LAST_NO", "FROM ZZHDKEY " + cWhere, _COMP_CODE, _ODTP_CODE, _ODTP_CLASS_CODE);
			int nNext = objRows.Count == 0 ? 1 : objRows[0].getInteger("LAST_NO") + 1;
			ZZQuery.Execute(_Trans, objRows.Count == 0
				? "INSERT INTO ZZHDKEY (COMP_CODE, ODTP_CODE, ODTP_CLASS_CODE, LAST_NO) VALUES (@p0, @p1, @p2, @p3)"
				: "UPDATE ZZHDKEY SET LAST_NO = @p3 " + cWhere, _COMP_CODE, _ODTP_CODE, _ODTP_CLASS_CODE, nNext);
			_ORD_NO = _ODTP_CODE + nNext.ToString(CultureInfo.InvariantCulture).PadLeft(Math.Max(0, 12 - _ODTP_CODE.Length), '0');
		}
	}

	/// <summary>
	/// Column facts: PK_COLUMN_BIT tells whether the column is part of its table's primary key.
	/// </summary>
	public class ZZCOLUMN
	{
		private StreamContext _Trans;
		private bool _PK_COLUMN_BIT = false;
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public bool PK_COLUMN_BIT
		{
			get { return _PK_COLUMN_BIT; }
		}

		public void getDefault(string cTABLE_NAME, string cCOLUMN_NAME)
		{
			List<VContexts> objRows = ZZQuery.Rows(_Trans, "pk", "FROM pragma_table_info(@p0) WHERE name = @p1", cTABLE_NAME, cCOLUMN_NAME);
			_PK_COLUMN_BIT = objRows.Count > 0 && objRows[0].getInteger("pk") > 0;
		}
	}
}
