using System;
using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// Toolbar buttons, each a row of ZZTOOLBAR: BTN_CODE, LABEL_ID, EVENT_ARGS, EVENT_STATUS and
	/// the VIEW_STATUS_CODE list of view statuses it is shown in.
	/// </summary>
	public class WebBTNS
	{
		private List<VContexts> _Buttons = new List<VContexts>();
		public List<VContexts> Buttons
		{
			get { return _Buttons; }
		}

		/// <summary>
		/// The buttons of the ';'-separated sets, of one class where cClass is not null, whose
		/// DATA_STATUS_CODE is empty or cDataStatus.
		/// </summary>
		internal static WebBTNS Load(StreamContext objTrans, string cBTNS_CODE, string cClass, string cDataStatus)
		{
			WebBTNS objButtons = new WebBTNS();
			foreach (string cSet in cBTNS_CODE.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				objButtons._Buttons.AddRange(ZZQuery.Rows(objTrans, "BTN_CODE, LABEL_ID, EVENT_ARGS, EVENT_STATUS, VIEW_STATUS_CODE",
					"FROM ZZTOOLBAR WHERE BTNS_CODE = @p0 AND (@p1 IS NULL OR BTN_CLASS_CODE = @p1) AND (DATA_STATUS_CODE = '' OR DATA_STATUS_CODE = @p2) ORDER BY ORDINAL",
					cSet, cClass, cDataStatus));
			}
			return objButtons;
		}
	}

	/// <summary>
	/// The toolbar of a screen: XWebBTNS holds the buttons of the BTNS_CODE sets for the record's
	/// DATA_STATUS_CODE.
	/// </summary>
	public class dbToolbar
	{
		private string _BTNS_CODE = "";
		private string _UID_CODE = "";
		private StreamContext _Trans;
		private string _DATA_STATUS_CODE = "";
		private WebBTNS _XWebBTNS = new WebBTNS();
		public string BTNS_CODE
		{
			get { return _BTNS_CODE; }
			set { _BTNS_CODE = value; }
		}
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
		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		public WebBTNS XWebBTNS
		{
			get { return _XWebBTNS; }
		}

		public void Process()
		{
			_XWebBTNS = WebBTNS.Load(_Trans, _BTNS_CODE, null, _DATA_STATUS_CODE);
		}
	}

	/// <summary>
	/// The buttons of one class (BTN_CLASS_CODE) of the BTNS_CODE sets; BTNS is null when there
	/// are none.
	/// </summary>
	public class ZZBTNS
	{
		private string _BTNS_CODE = "";
		private string _UID_CODE = "";
		private string _BTN_CLASS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private StreamContext _Trans;
		private string _DATA_STATUS_CODE = "";
		private WebBTNS _BTNS;
		public string BTNS_CODE
		{
			get { return _BTNS_CODE; }
			set { _BTNS_CODE = value; }
		}
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public string BTN_CLASS_CODE
		{
			get { return _BTN_CLASS_CODE; }
			set { _BTN_CLASS_CODE = value; }
		}
		public string VIEW_STAGEU_CODE
		{
			get { return _VIEW_STAGEU_CODE; }
			set { _VIEW_STAGEU_CODE = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		public WebBTNS BTNS
		{
			get { return _BTNS; }
		}

		public void Process()
		{
			WebBTNS objButtons = WebBTNS.Load(_Trans, _BTNS_CODE, _BTN_CLASS_CODE, _DATA_STATUS_CODE);
			_BTNS = objButtons.Buttons.Count > 0 ? objButtons : null;
		}
	}
}
