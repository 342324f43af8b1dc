using System;
using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	/// <summary>
	/// The captions of labels, messages and buttons: a screen's own, else the shared one
	/// (UID_CODE ""), else the label id itself.
	/// </summary>
	public class ZZCaptions
	{
		private string _DbName = "";
		private Dictionary<string, string> _Captions = new Dictionary<string, string>();
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}

		public void LoadCaption()
		{
			_Captions.Clear();
			foreach (VContexts objRow in ZZQuery.Rows(new StreamContext(_DbName), "UID_CODE, LABEL_ID, CAPTION", "FROM ZZCAPTION"))
			{
				_Captions[objRow.getValue("UID_CODE") + "|" + objRow.getValue("LABEL_ID")] = objRow.getValue("CAPTION");
			}
		}

		public string Caption(string cUID_CODE, string cLABEL_ID)
		{
			string cCaption;
			return _Captions.TryGetValue(cUID_CODE + "|" + cLABEL_ID, out cCaption) ? cCaption : Caption(cLABEL_ID);
		}

		public string Caption(string cLABEL_ID)
		{
			string cCaption;
			return _Captions.TryGetValue("|" + cLABEL_ID, out cCaption) ? cCaption : cLABEL_ID;
		}
	}

	/// <summary>
	/// The signed-in sessions ("live blocks") and their values, LOGON_ID and LOGON_LANG. Signing
	/// in is another program's work; here the blocks are rows of ZZLIVEBLOCK.
	/// </summary>
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		private string _DbName = "";

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}

		/// <summary>
		/// The values of the live block; empty for an unknown block.
		/// </summary>
		public VContexts this[string cLIVE_BLOCK]
		{
			get
			{
				List<VContexts> objRows = ZZQuery.Rows(new StreamContext(_DbName), "LOGON_ID, LOGON_LANG", "FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", cLIVE_BLOCK);
				return objRows.Count > 0 ? objRows[0] : new VContexts();
			}
		}
	}

	/// <summary>
	/// Options of a screen's tables.
	/// </summary>
	public class XOption
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
	}

	/// <summary>
	/// The dependencies of a screen's controls: Depends holds CONTROL_NAME and the DEPEND_NAME
	/// of the control it depends on.
	/// </summary>
	public class XDepend
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;
		private List<VContexts> _Depends = new List<VContexts>();
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public List<VContexts> Depends
		{
			get { return _Depends; }
		}

		public void Process()
		{
			_Depends = ZZQuery.Rows(_Trans, "CONTROL_NAME, DEPEND_NAME", "FROM ZZDEPEND WHERE UID_CODE = @p0", _UID_CODE);
		}
	}

	/// <summary>
	/// The custom field definitions of a screen, by ORDINAL.
	/// </summary>
	public class ZZCDF
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;
		private List<VContexts> _ZZCDFS = new List<VContexts>();
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public List<VContexts> ZZCDFS
		{
			get { return _ZZCDFS; }
		}

		public void Process()
		{
			_ZZCDFS = ZZQuery.Rows(_Trans, "CDF_CODE, CDF_TP_CODE, CDF_LENGTH, DECIMAL_POINT, STATUS_CODE, COLUMN_NULLABLE, LABEL_ID, CDF_NAME01, ORDINAL",
				"FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", _UID_CODE);
		}
	}
}
