using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// Base of a page handler: Process sends the request's event (ZZEventArgs) to its handler.
	/// "" or RETRIEVE[:code] go to OnRetrieve; DEFAULT, ADDNEW, UPDATE and DELETE to their own;
	/// USERDEF:action:code to OnUserDef.
	/// </summary>
	public class BaseAction
	{
		private StreamContext _Trans;
		private string _DbName = "";
		private string _ZZEventArgs = "";
		private string _ZZVIEW_STATUS_CODE = "";
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		public string ZZEventArgs
		{
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}
		public string ZZVIEW_STATUS_CODE
		{
			get { return _ZZVIEW_STATUS_CODE; }
			set { _ZZVIEW_STATUS_CODE = value; }
		}

		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		public virtual void OnRetrieve(string cDefined_Code) { }
		public virtual void OnDefault() { }
		public virtual void OnAddNew() { }
		public virtual void OnUpdate() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

		public virtual void Process()
		{
			string[] cArgs = (_ZZEventArgs ?? "").Split(':');
			switch (cArgs[0])
			{
				case "":
				case "RETRIEVE":
					OnRetrieve(cArgs.Length > 1 ? cArgs[1] : "");
					break;
				case "DEFAULT":
					OnDefault();
					break;
				case "ADDNEW":
					OnAddNew();
					break;
				case "UPDATE":
					OnUpdate();
					break;
				case "DELETE":
					OnDelete();
					break;
				case "USERDEF":
					OnUserDef(cArgs.Length > 1 ? cArgs[1] : "", cArgs.Length > 2 ? cArgs[2] : "");
					break;
				default:
					throw new ArgumentException("Unknown event " + _ZZEventArgs + ".");
			}
		}
	}

	/// <summary>
	/// The page's state between requests, read from the posted form and the query string, and
	/// written back by the Window as hidden fields.
	/// </summary>
	public class XStatus
	{
		internal static readonly string[] Keys = { "IsPostBack", "ZZLiveBlock", "LOGON_LANG", "ZZEventArgs", "ZZEventOpts", "ZZEventStatus",
			"ZZEventStage", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE" };
		private VContexts _Values = new VContexts();

		public void OnInit(HttpContext objHttpContext)
		{
			foreach (string cKey in Keys)
			{
				_Values[cKey] = ZZGeneral.XRequest(objHttpContext, cKey);
			}
		}

		public string this[string cKey]
		{
			get { return _Values[cKey]; }
			set { _Values[cKey] = value; }
		}
	}

	/// <summary>
	/// Per-screen values kept between requests: this[uid, key] texts and VContexts.
	/// </summary>
	public class WebPanels
	{
		private Dictionary<string, VContexts> _Values = new Dictionary<string, VContexts>();

		public string this[string cUID_CODE, string cKey]
		{
			get { return getVContexts(cUID_CODE, "").getValue(cKey); }
			set
			{
				VContexts objValues = getVContexts(cUID_CODE, "");
				objValues[cKey] = value;
				setValue(cUID_CODE, "", objValues);
			}
		}

		public void setValue(string cUID_CODE, string cKey, VContexts objValue)
		{
			_Values[cUID_CODE + "|" + cKey] = objValue;
		}

		/// <summary>
		/// The values kept under the key; new empty ones when there are none.
		/// </summary>
		public VContexts getVContexts(string cUID_CODE, string cKey)
		{
			VContexts objValue;
			return _Values.TryGetValue(cUID_CODE + "|" + cKey, out objValue) ? objValue : new VContexts();
		}
	}

	/// <summary>
	/// Create gives Panels: the WebPanels of the user's ASP.NET session, or new ones where there
	/// is no session.
	/// </summary>
	public class dbTab
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;
		private WebPanels _Panels = new WebPanels();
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
		public WebPanels Panels
		{
			get { return _Panels; }
		}

		public void Create()
		{
			HttpContext objContext = HttpContext.Current;
			if (objContext == null || objContext.Session == null)
			{
				_Panels = new WebPanels();
				return;
			}
			_Panels = objContext.Session["ZZWebPanels"] as WebPanels ?? new WebPanels();
			objContext.Session["ZZWebPanels"] = _Panels;
		}
	}
}
