/*
 * Drives one data-entry screen with a record form, a lookup box, a paged grid and toolbars, moving
 * values between posted controls and an entity object. OnInit must run first, because it creates
 * the StreamContext `Trans` that the converter, captions, lookup, grid and window all share, and
 * it builds `oXForm` and registers it with `oWindow`. OnInit then configures every control and
 * adds data-driven CDF controls. It adds the security and audit captions only when the logon
 * passes the permission check. setValue copies control text into `_UID02206AEntity`, and getValue
 * copies the entity back into the controls. Render builds the toolbar, writes view status and
 * stage back into `_STATUS_DATA`, applies any lookup filter to the grid, and renders the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Holds every control, the entity, the shared status data and the window for one screen
	/// instance. OnInit wires them together, setValue and getValue move data between controls and
	/// entity, and Render produces the HTML.
	/// </summary>
	public class UID02206AV
	{
		/// <summary>
		/// Tag passed as the first argument to the ZZTrace.Debug and ZZTrace.Error calls in OnInit
		/// and Render.
		/// </summary>
		private const string ZFILE_NAME = "UID02206AV";
		/// <summary>
		/// Only consumer is `_WebCellsPanel.ZZMUKI_EDITION` in OnInit.
		/// </summary>
		const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Render assigns this list to `oWindow.Exceptions`, so the window holds a reference to
		/// this same list object rather than a copy.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		/// <summary>
		/// Collects the panels, lookup, form, grid and toolbar as OnInit and Render add them;
		/// `oWindow.OnInit` runs last in OnInit and `oWindow.Render` runs last in Render.
		/// </summary>
		Window oWindow = new Window();
		WebOption _WebOption = new WebOption();
		/// <summary>
		/// OnInit replaces this instance with the panels built by dbTab, so anything assigned
		/// through ZZPanels before OnInit is discarded.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		public WebPanels ZZPanels
		{
			get { return objWebPanels; }
			set { objWebPanels = value; }
		}
		/// <summary>
		/// Proxies the lookup text. Render filters the grid only when both this value and
		/// ZZWebOption are non-empty.
		/// </summary>
		public string ZZLookup
		{
			get { return _WebLookup.Text; }
			set { _WebLookup.Text = value; }
		}
		/// <summary>
		/// Holds the chosen search column key, or a semicolon-separated column list. Render's
		/// three-way branch decides how this text becomes a where clause.
		/// </summary>
		public string ZZWebOption
		{
			get { return _WebOption.Text; }
			set { _WebOption.Text = value; }
		}
		WebBTNS objWebBTNS = new WebBTNS();
		XEventArgs objXEventArgs = new XEventArgs();
		WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Per-request status store. Its own OnInit must run before any indexer read; setValue
		/// checks its "IsPostBack" key, and Render writes view status and stage back into it.
		/// </summary>
		XStatus _STATUS_DATA = new XStatus();
		WebLookup _WebLookup = new WebLookup();
		/// <summary>
		/// Null until OnInit assigns it, so form controls cannot be added or rendered before
		/// OnInit.
		/// </summary>
		XForm oXForm;

		 /// <summary>
		 /// Read-only captions for the security and audit columns. They get names and are added
		 /// through AuthObject only when the SECURITY_CODE permission check passes, but getValue
		 /// fills their Text either way.
		 /// </summary>
		 WebCaption objAREHDTM_USECURITY_CODE1 = new WebCaption();
		 WebCaption objAREHDTM_USECURITY_CODE2 = new WebCaption();
		 WebCaption objAREHDTM_USECURITY_CODE3 = new WebCaption();
		 WebCaption objAREHDTM_USECURITY_CODE4 = new WebCaption();
		 WebCaption objAREHDTM_USECURITY_CODE5 = new WebCaption();
		 WebCaption objAREHDTM_USECURITY_CODE6 = new WebCaption();
		 WebCaption objAREHDTM_UZADD_DATE = new WebCaption();
		 WebCaption objAREHDTM_UZADD_USER = new WebCaption();
		 WebCaption objAREHDTM_UZCHG_DATE = new WebCaption();
		 WebCaption objAREHDTM_UZCHG_USER = new WebCaption();
		 WebCaption objAREHDTM_USECURITY_RIGHT = new WebCaption();
		 WebCaption objAREHDTM_USTAGE_CODE = new WebCaption();

		 /// <summary>
		 /// Hidden control, added to the form unconditionally in OnInit with Index 102002.
		 /// </summary>
		 WebHideBox objDATA_VFS_UXDIR_CODE=new WebHideBox();
		 /// <summary>
		 /// Its Text is fixed to the screen code in OnInit and never read back into the entity.
		 /// </summary>
		 WebCaption objAREHDTM_XUID_CODE = new WebCaption();

		/// <summary>
		/// Copies posted control text into the entity field by field through `_Convert`, which
		/// OnInit has already linked to `Trans` and the live block. A caller reads `Entity`
		/// afterwards; nothing is returned.
		/// </summary>
		public void setValue()
		{
			{
				_UID02206AEntity.ARE_NO = _Convert.ToString(objAREHDTM_ARE_NO.Text);
				// When the "IsPostBack" status value is empty, a non-empty request value
				// "lnk_AREHDTM_ARE_NO" overrides the text box. For example, with the box empty and
				// the request carrying ARE_NO "A1", the entity gets "A1"; on a postback the box
				// value is kept.
				if (_STATUS_DATA["IsPostBack"] == "")
				{
					if (ZZGeneral.XRequest("lnk_AREHDTM_ARE_NO") != "")
					{
						_UID02206AEntity.ARE_NO = ZZGeneral.XRequest("lnk_AREHDTM_ARE_NO");
					}
				}
				_UID02206AEntity.COMP_CODE = _Convert.ToString(objAREHDTM_COMP_CODE.Text);
				_UID02206AEntity.ODTP_STATUS = _Convert.ToString(objAREHDTM_ODTP_STATUS.Text);
				_UID02206AEntity.ODTP_CODE = _Convert.ToString(objAREHDTM_ODTP_CODE.Text);
				_UID02206AEntity.CCY_CODE = _Convert.ToString(objAREHDTM_CCY_CODE.Text);
				// The rate, the dates, the deposit flag and the three amount fields go through
				// typed conversions. The entity therefore receives whatever `_Convert` yields for
				// blank or malformed text.
				_UID02206AEntity.XCHG_RATE = _Convert.ToDecimal(objAREHDTM_XCHG_RATE.Text);
				_UID02206AEntity.CUS_CODE = _Convert.ToString(objAREHDTM_CUS_CODE.Text);
				_UID02206AEntity.BPN_NAME01 = _Convert.ToString(objVARIABLE_BPN_NAME01.Text);
				_UID02206AEntity.CHQ_NO = _Convert.ToString(objAREHDTM_CHQ_NO.Text);
				_UID02206AEntity.TRANS_DATE = _Convert.ToDateTime(objAREHDTM_TRANS_DATE.Text);
				_UID02206AEntity.EFFECT_DATE = _Convert.ToDateTime(objAREHDTM_EFFECT_DATE.Text);
				_UID02206AEntity.DEPOSIT_BIT = _Convert.ToBoolean(objAREHDTM_DEPOSIT_BIT.Text);
				_UID02206AEntity.ARE_ODTP_RMKS = _Convert.ToString(objAREHDTM_ARE_ODTP_RMKS.Text);
				_UID02206AEntity.ARE_DR_AMT = _Convert.ToDecimal(objVARIABLE_ARE_DR_AMT.Text);
				_UID02206AEntity.ARE_CR_AMT = _Convert.ToDecimal(objVARIABLE_ARE_CR_AMT.Text);
				_UID02206AEntity.DIFF_DET_AMT = _Convert.ToDecimal(objVARIABLE_DIFF_DET_AMT.Text);

			}
		}

		/// <summary>
		/// Reverse of setValue. It writes entity values into the controls so the next render shows
		/// them, and it also publishes ARE_NO into the panels.
		/// </summary>
		public void getValue()
		{
			// Stored under panel "UID02206A", key "XARE_NO", so other panels can read the current
			// record number.
			objWebPanels[ "UID02206A" , "XARE_NO"] = _Convert.ToString(_UID02206AEntity.ARE_NO);
			objAREHDTM_ARE_NO.Text = _Convert.ToString(_UID02206AEntity.ARE_NO);
			objAREHDTM_COMP_CODE.Text = _Convert.ToString(_UID02206AEntity.COMP_CODE);
			objAREHDTM_ODTP_STATUS.Text = _Convert.ToString(_UID02206AEntity.ODTP_STATUS);
			objAREHDTM_ODTP_CODE.Text = _Convert.ToString(_UID02206AEntity.ODTP_CODE);
			objAREHDTM_CCY_CODE.Text = _Convert.ToString(_UID02206AEntity.CCY_CODE);
			objAREHDTM_XCHG_RATE.Text = _Convert.ToString(_UID02206AEntity.XCHG_RATE);
			objAREHDTM_CUS_CODE.Text = _Convert.ToString(_UID02206AEntity.CUS_CODE);
			objVARIABLE_BPN_NAME01.Text = _Convert.ToString(_UID02206AEntity.BPN_NAME01);
			objAREHDTM_CHQ_NO.Text = _Convert.ToString(_UID02206AEntity.CHQ_NO);
			objAREHDTM_TRANS_DATE.Text = _Convert.ToString(_UID02206AEntity.TRANS_DATE);
			objAREHDTM_EFFECT_DATE.Text = _Convert.ToString(_UID02206AEntity.EFFECT_DATE);
			objAREHDTM_DEPOSIT_BIT.Text = _Convert.ToString(_UID02206AEntity.DEPOSIT_BIT);
			objAREHDTM_ARE_ODTP_RMKS.Text = _Convert.ToString(_UID02206AEntity.ARE_ODTP_RMKS);
			objVARIABLE_ARE_DR_AMT.Text = _Convert.ToString(_UID02206AEntity.ARE_DR_AMT);
			objVARIABLE_ARE_CR_AMT.Text = _Convert.ToString(_UID02206AEntity.ARE_CR_AMT);
			objVARIABLE_DIFF_DET_AMT.Text = _Convert.ToString(_UID02206AEntity.DIFF_DET_AMT);
			// The security and audit values are assigned directly, without `_Convert`, unlike the
			// editable fields above.
			objAREHDTM_USECURITY_CODE1.Text = _UID02206AEntity.USECURITY_CODE1;
			objAREHDTM_USECURITY_CODE2.Text = _UID02206AEntity.USECURITY_CODE2;
			objAREHDTM_USECURITY_CODE3.Text = _UID02206AEntity.USECURITY_CODE3;
			objAREHDTM_USECURITY_CODE4.Text = _UID02206AEntity.USECURITY_CODE4;
			objAREHDTM_USECURITY_CODE5.Text = _UID02206AEntity.USECURITY_CODE5;
			objAREHDTM_USECURITY_CODE6.Text = _UID02206AEntity.USECURITY_CODE6;
			// Only this security value is converted with ToString before display.
			objAREHDTM_USECURITY_RIGHT.Text = _UID02206AEntity.USECURITY_RIGHT.ToString();

			objAREHDTM_UZADD_DATE.Text = _UID02206AEntity.UZADD_DATE;
			objAREHDTM_UZADD_USER.Text = _UID02206AEntity.UZADD_USER;
			objAREHDTM_UZCHG_DATE.Text = _UID02206AEntity.UZCHG_DATE;
			objAREHDTM_UZCHG_USER.Text = _UID02206AEntity.UZCHG_USER;
		}
		
		public string ZZEventOpts { get { return _ZZEventOpts; } set { _ZZEventOpts = value; } }
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		string _ATVT_CODE = "";
		/// <summary>
		/// Key used for captions, permissions, dbTab, CDF, dependencies and the grid. OnInit
		/// reassigns the same value before any of those calls.
		/// </summary>
		string UID_CODE = "UID02206A";
		private string _DbName = "";
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value;  }
		}

		/// <summary>
		/// Starts as "NONE". The toolbar calls in Render use the entity's DATA_STATUS_CODE instead
		/// of this field.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";

		public string ZZLOGON_ID { get { return _ZZLOGON_ID; } set { _ZZLOGON_ID = value; } }
		public string ZZVIEW_STATUS_CODE { get { return _ZZVIEW_STATUS_CODE; } set { _ZZVIEW_STATUS_CODE = value; } }
		public string ZZVIEW_STAGEU_CODE { get { return _ZZVIEW_STAGEU_CODE; } set { _ZZVIEW_STAGEU_CODE = value; } }
		public string ZZEventStatus { get { return _ZZEventStatus; } set { _ZZEventStatus = value; } }
		public string ZZEventStage { get { return _ZZEventStage; } set { _ZZEventStage = value; } }
		public string ZZEventArgs { get { return _ZZEventArgs; } set { _ZZEventArgs = value; } }
		
		public string LOGON_LANG { get { return _LOGON_LANG; } set { _LOGON_LANG = value; } }
		public string ATVT_CODE { get { return _ATVT_CODE; } set { _ATVT_CODE = value; } }
		public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
		
		XConvert _Convert = new XConvert();
		ZZCaptions _Captions = new ZZCaptions();

		private string _LOGON_LANG = "";
		private string _ZZLiveBlock = "";
		private string _ZZEventOpts = "";
		private string _ZZVIEW_STATUS_CODE = "";
		private string _ZZVIEW_STAGEU_CODE = "";
		
		private string _ZZEventStatus = "";
		private string _ZZEventStage = "";
		private string _ZZEventArgs = "";

		private string _ZZLOGON_ID = "";

		/// <summary>
		/// The entity exchanged with the controls; it can be replaced through Entity. Render also
		/// reads its DATA_STATUS_CODE for the toolbars and PK_DATA for the grid pointer.
		/// </summary>
		private UID02206AE _UID02206AEntity = new UID02206AE();
		public UID02206AE Entity { get { return _UID02206AEntity; } set { _UID02206AEntity = value; } }

		/// <summary>
		/// Editable form controls, each configured and added to `oXForm` in OnInit. The Brw objects
		/// are the pick-list browsers attached to the matching code boxes.
		/// </summary>
		WebTextBox objAREHDTM_ARE_NO = new WebTextBox();
		WebTextBox objAREHDTM_COMP_CODE = new WebTextBox();
		WebBrowser objAREHDTM_COMP_CODEBrw = new WebBrowser();
		WebTextBox objAREHDTM_ODTP_STATUS = new WebTextBox();
		WebTextBox objAREHDTM_ODTP_CODE = new WebTextBox();
		WebBrowser objAREHDTM_ODTP_CODEBrw = new WebBrowser();
		WebTextBox objAREHDTM_CCY_CODE = new WebTextBox();
		WebBrowser objAREHDTM_CCY_CODEBrw = new WebBrowser();
		WebFloatBox objAREHDTM_XCHG_RATE = new WebFloatBox();
		WebTextBox objAREHDTM_CUS_CODE = new WebTextBox();
		WebBrowser objAREHDTM_CUS_CODEBrw = new WebBrowser();
		WebTextBox objVARIABLE_BPN_NAME01 = new WebTextBox();
		WebTextBox objAREHDTM_CHQ_NO = new WebTextBox();
		WebDateBox objAREHDTM_TRANS_DATE = new WebDateBox();
		WebDateBox objAREHDTM_EFFECT_DATE = new WebDateBox();
		WebCheckBox objAREHDTM_DEPOSIT_BIT = new WebCheckBox();
		WebMemoBox objAREHDTM_ARE_ODTP_RMKS = new WebMemoBox();
		WebFloatBox objVARIABLE_ARE_DR_AMT = new WebFloatBox();
		WebFloatBox objVARIABLE_ARE_CR_AMT = new WebFloatBox();
		WebFloatBox objVARIABLE_DIFF_DET_AMT = new WebFloatBox();
		/// <summary>
		/// Collects the controls OnInit creates from CDF rows, one per row returned by
		/// `objCDF.ZZCDFS`.
		/// </summary>
		List<AComponent> _ZZCDFElect = new List<AComponent>();

		/// <summary>
		/// Created in OnInit from DbName and handed to every helper, so all of them share one
		/// context.
		/// </summary>
		Dot.StreamObject.StreamContext Trans;

		
		#region Codes by OnInit Event
		/// <summary>
		/// Builds the whole screen in a fixed order: status data, shared context and logon values
		/// first; then panels, captions and lookup; then the form controls, CDF controls and
		/// permission-gated captions; then dependencies, the form and the grid; and finally the
		/// window's own OnInit.
		/// </summary>
		public void OnInit(System.Web.HttpContext objHttpContext)
		{
			UID_CODE = "UID02206A";
			// DbName must be set before `Trans`, the live-management lookup, the lookup control
			// and the grid are given it below.
			DbName = ZZGeneral.DbName();
			_STATUS_DATA.OnInit(objHttpContext);
			_STATUS_DATA[ "ZZXUID_CODE" ] = UID_CODE;
			// Records the screen and query codes in status data. The grid is later given the same
			// query code "QID02206A".
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02206A";
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// Created only after DbName is known; every Trans assignment below relies on this
			// instance.
			Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME,"...123456...---" + ZZLiveBlock);

			
			XLiveManagement objLiveManagement = XLiveManagement.getInstance();
			objLiveManagement.DbName = DbName;
			// Values are looked up per live block read from status data, so LOGON_ID comes from
			// the block named by ZZLiveBlock.
			ZZLOGON_ID = objLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			// Status data takes priority for the language. The live block's LOGON_LANG is used
			// only when status data gave an empty string.
			if (LOGON_LANG =="")
			{
				LOGON_LANG = objLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;
			// dbTab builds the panel set for this screen, and its Panels replace `objWebPanels`
			// before they are added to the window.
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			
			
			oWindow.AddPanels( objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;

			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;
			// Runs before any Caption lookup below.
			_Captions.LoadCaption();

			// The quick-field selector starts in VIEW status. It is switched to HIDDEN only when
			// the any-column search option is enabled.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			
			// Reads the setting "ZZLOOKUP_ANY_COLUMN" with "YES" passed as its second argument.
			// When true, the "any column" entry is added before the individual columns and the
			// selector's status and stage become HIDDEN.
			bool IsLookupAnyColumn = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES");
			if (IsLookupAnyColumn)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN",_Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
			// These eight column keys match the list Render builds for an any-column search; a
			// column added here but not there is skipped when the user searches all columns.
			_WebOption.Add("AREHDTM.ARE_NO",_Captions.Caption(UID_CODE,"lbl_ARE_NO"));
			_WebOption.Add("AREHDTM.COMP_CODE",_Captions.Caption(UID_CODE,"lbl_COMP_CODE"));
			_WebOption.Add("AREHDTM.ODTP_STATUS",_Captions.Caption(UID_CODE,"lbl_ODTP_STATUS"));
			_WebOption.Add("AREHDTM.ODTP_CODE",_Captions.Caption(UID_CODE,"lbl_ODTP_CODE"));
			_WebOption.Add("AREHDTM.CCY_CODE",_Captions.Caption(UID_CODE,"lbl_CCY_CODE"));
			// The customer code column is captioned with "lbl_BPN_CODE", the same label its text
			// box uses.
			_WebOption.Add("AREHDTM.CUS_CODE",_Captions.Caption(UID_CODE,"lbl_BPN_CODE"));
			_WebOption.Add("AREHDTM.CHQ_NO",_Captions.Caption(UID_CODE,"lbl_CHQ_NO"));
			_WebOption.Add("AREHDTM.ARE_ODTP_RMKS",_Captions.Caption(UID_CODE,"lbl_ARE_ODTP_RMKS"));
			// The lookup has its own query code, separate from the grid's, and receives the option
			// list built above.
			_WebLookup.UGET_CODE = "QDD02206A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
			XOption XOptionInTable = new XOption();
			XOptionInTable.UID_CODE = UID_CODE;
			XOptionInTable.Trans = Trans;
			XDepend depend = new XDepend();
			depend.UID_CODE = UID_CODE;
			depend.Trans = Trans;
			ZZCDF objCDF = new ZZCDF();
			objCDF.UID_CODE = UID_CODE;
			objCDF.Trans = Trans;
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			// Each field block sets the same properties. Index ascends by thousands in layout
			// order (102000 for ARE_NO, 103000 for COMP_CODE and so on), leaving gaps such as
			// 110000–111000 that hidden and CDF controls can occupy.
			objAREHDTM_ARE_NO.Name = "Txt_AREHDTM_ARE_NO";
			objAREHDTM_ARE_NO.OnBlurEvents = "";
			objAREHDTM_ARE_NO.Length = 12;
			objAREHDTM_ARE_NO.Height = 0;
			objAREHDTM_ARE_NO.Decimal_Point = 0;
			// STATUS_CODE is a comma-separated list of statuses. ARE_NO, ODTP_STATUS, BPN_NAME01
			// and the three amount fields carry an empty list, and none of them is Compulsory.
			objAREHDTM_ARE_NO.STATUS_CODE = "";
			objAREHDTM_ARE_NO.Compulsory = false;
			objAREHDTM_ARE_NO.Caption = _Captions.Caption(UID_CODE,"lbl_ARE_NO");
			objAREHDTM_ARE_NO.COLSPAN = 1;
			objAREHDTM_ARE_NO.ROWSPAN = 1;
			objAREHDTM_ARE_NO.Index = 102000;
			// NEW_LINE is true on ARE_NO, ODTP_CODE, CUS_CODE, CHQ_NO, DEPOSIT_BIT, the remarks
			// and the first amount, and false on the fields that follow each of them.
			objAREHDTM_ARE_NO.NEW_LINE = true;
			objAREHDTM_ARE_NO.NEW_CELL = true;
			objAREHDTM_ARE_NO.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_ARE_NO);
			objAREHDTM_COMP_CODE.Name = "Txt_AREHDTM_COMP_CODE";
			objAREHDTM_COMP_CODE.OnBlurEvents = "";
			objAREHDTM_COMP_CODE.Length = 8;
			objAREHDTM_COMP_CODE.Height = 0;
			objAREHDTM_COMP_CODE.Decimal_Point = 0;
			// COMP_CODE and ODTP_CODE carry only "ADDNEW", while CCY_CODE, XCHG_RATE, CUS_CODE,
			// CHQ_NO and the dates carry "ADDNEW,UPDATE".
			objAREHDTM_COMP_CODE.STATUS_CODE = "ADDNEW";
			objAREHDTM_COMP_CODE.Compulsory = true;
			objAREHDTM_COMP_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_COMP_CODE");
			objAREHDTM_COMP_CODE.COLSPAN = 1;
			objAREHDTM_COMP_CODE.ROWSPAN = 1;
			objAREHDTM_COMP_CODE.Index = 103000;
			objAREHDTM_COMP_CODE.NEW_LINE = false;
			objAREHDTM_COMP_CODE.NEW_CELL = true;
			objAREHDTM_COMP_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_COMP_CODE);
			// The browser and the text box share the UGET code "COMP_CODE". The blur script
			// replaces the empty OnBlurEvents set earlier and calls RefreshData with that code and
			// this box's name.
			objAREHDTM_COMP_CODE.Browser = objAREHDTM_COMP_CODEBrw;
			objAREHDTM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";
			objAREHDTM_COMP_CODEBrw.Data_Viewer = "";
			objAREHDTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
			objAREHDTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_AREHDTM_COMP_CODE');";
			objAREHDTM_COMP_CODE.UGET_CODE = "COMP_CODE";
			objAREHDTM_ODTP_STATUS.Name = "Txt_AREHDTM_ODTP_STATUS";
			objAREHDTM_ODTP_STATUS.OnBlurEvents = "";
			objAREHDTM_ODTP_STATUS.Length = 8;
			objAREHDTM_ODTP_STATUS.Height = 0;
			objAREHDTM_ODTP_STATUS.Decimal_Point = 0;
			objAREHDTM_ODTP_STATUS.STATUS_CODE = "";
			objAREHDTM_ODTP_STATUS.Compulsory = false;
			objAREHDTM_ODTP_STATUS.Caption = _Captions.Caption(UID_CODE,"lbl_ODTP_STATUS");
			objAREHDTM_ODTP_STATUS.COLSPAN = 1;
			objAREHDTM_ODTP_STATUS.ROWSPAN = 1;
			objAREHDTM_ODTP_STATUS.Index = 104000;
			objAREHDTM_ODTP_STATUS.NEW_LINE = false;
			objAREHDTM_ODTP_STATUS.NEW_CELL = true;
			objAREHDTM_ODTP_STATUS.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_ODTP_STATUS);
			objAREHDTM_ODTP_CODE.Name = "Txt_AREHDTM_ODTP_CODE";
			objAREHDTM_ODTP_CODE.OnBlurEvents = "";
			objAREHDTM_ODTP_CODE.Length = 8;
			objAREHDTM_ODTP_CODE.Height = 0;
			objAREHDTM_ODTP_CODE.Decimal_Point = 0;
			objAREHDTM_ODTP_CODE.STATUS_CODE = "ADDNEW";
			objAREHDTM_ODTP_CODE.Compulsory = true;
			objAREHDTM_ODTP_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_ODTP_CODE");
			objAREHDTM_ODTP_CODE.COLSPAN = 1;
			objAREHDTM_ODTP_CODE.ROWSPAN = 1;
			objAREHDTM_ODTP_CODE.Index = 105000;
			objAREHDTM_ODTP_CODE.NEW_LINE = true;
			objAREHDTM_ODTP_CODE.NEW_CELL = true;
			objAREHDTM_ODTP_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_ODTP_CODE);
			// Same browser pattern as COMP_CODE, here with UGET code "UGET0085A" and active field
			// "ZUODTPTM.ODTP_CODE".
			objAREHDTM_ODTP_CODE.Browser = objAREHDTM_ODTP_CODEBrw;
			objAREHDTM_ODTP_CODEBrw.UGET_CODE = "UGET0085A";
			objAREHDTM_ODTP_CODEBrw.Data_Viewer = "";
			objAREHDTM_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";
			objAREHDTM_ODTP_CODE.OnBlurEvents = "RefreshData('UGET0085A','XREF','Txt_AREHDTM_ODTP_CODE');";
			objAREHDTM_ODTP_CODE.UGET_CODE = "UGET0085A";
			objAREHDTM_CCY_CODE.Name = "Txt_AREHDTM_CCY_CODE";
			objAREHDTM_CCY_CODE.OnBlurEvents = "";
			objAREHDTM_CCY_CODE.Length = 3;
			objAREHDTM_CCY_CODE.Height = 0;
			objAREHDTM_CCY_CODE.Decimal_Point = 0;
			objAREHDTM_CCY_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objAREHDTM_CCY_CODE.Compulsory = true;
			objAREHDTM_CCY_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_CCY_CODE");
			objAREHDTM_CCY_CODE.COLSPAN = 1;
			objAREHDTM_CCY_CODE.ROWSPAN = 1;
			objAREHDTM_CCY_CODE.Index = 106000;
			objAREHDTM_CCY_CODE.NEW_LINE = false;
			objAREHDTM_CCY_CODE.NEW_CELL = true;
			objAREHDTM_CCY_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_CCY_CODE);
			objAREHDTM_CCY_CODE.Browser = objAREHDTM_CCY_CODEBrw;
			objAREHDTM_CCY_CODEBrw.UGET_CODE = "UGET0088A";
			objAREHDTM_CCY_CODEBrw.Data_Viewer = "";
			objAREHDTM_CCY_CODEBrw.ACTIVE_FIELD = "CCYRTBM.CCY_CODE";
			// OnBlurEvents is assigned twice. Only the second, 'VIEW' script takes effect, because
			// each assignment replaces the previous string.
			objAREHDTM_CCY_CODE.OnBlurEvents = "RefreshData('UGET0088A','XREF','Txt_AREHDTM_CCY_CODE');";
			objAREHDTM_CCY_CODE.OnBlurEvents = "RefreshData('UGET0088A','VIEW','Txt_AREHDTM_CCY_CODE');";
			objAREHDTM_CCY_CODE.UGET_CODE = "UGET0088A";
			objAREHDTM_XCHG_RATE.Name = "Txt_AREHDTM_XCHG_RATE";
			objAREHDTM_XCHG_RATE.OnBlurEvents = "";
			objAREHDTM_XCHG_RATE.Length = 18;
			objAREHDTM_XCHG_RATE.Height = 0;
			// Five decimal places on the rate, against two on the three amount fields below.
			objAREHDTM_XCHG_RATE.Decimal_Point = 5;
			objAREHDTM_XCHG_RATE.STATUS_CODE = "ADDNEW,UPDATE";
			objAREHDTM_XCHG_RATE.Compulsory = true;
			objAREHDTM_XCHG_RATE.Caption = _Captions.Caption(UID_CODE,"lbl_XCHG_RATE");
			objAREHDTM_XCHG_RATE.COLSPAN = 1;
			objAREHDTM_XCHG_RATE.ROWSPAN = 1;
			objAREHDTM_XCHG_RATE.Index = 107000;
			objAREHDTM_XCHG_RATE.NEW_LINE = false;
			objAREHDTM_XCHG_RATE.NEW_CELL = true;
			objAREHDTM_XCHG_RATE.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_XCHG_RATE);
			objAREHDTM_CUS_CODE.Name = "Txt_AREHDTM_CUS_CODE";
			objAREHDTM_CUS_CODE.OnBlurEvents = "";
			objAREHDTM_CUS_CODE.Length = 8;
			objAREHDTM_CUS_CODE.Height = 0;
			objAREHDTM_CUS_CODE.Decimal_Point = 0;
			objAREHDTM_CUS_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objAREHDTM_CUS_CODE.Compulsory = true;
			objAREHDTM_CUS_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_BPN_CODE");
			objAREHDTM_CUS_CODE.COLSPAN = 1;
			objAREHDTM_CUS_CODE.ROWSPAN = 1;
			objAREHDTM_CUS_CODE.Index = 108000;
			objAREHDTM_CUS_CODE.NEW_LINE = true;
			objAREHDTM_CUS_CODE.NEW_CELL = true;
			objAREHDTM_CUS_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_CUS_CODE);
			objAREHDTM_CUS_CODE.Browser = objAREHDTM_CUS_CODEBrw;
			objAREHDTM_CUS_CODEBrw.UGET_CODE = "UGET0086A";
			objAREHDTM_CUS_CODEBrw.Data_Viewer = "";
			objAREHDTM_CUS_CODEBrw.ACTIVE_FIELD = "BPNRTBM.BPN_CODE";
			// As with CCY_CODE, the 'VIEW' assignment on the next line replaces this 'XREF'
			// script.
			objAREHDTM_CUS_CODE.OnBlurEvents = "RefreshData('UGET0086A','XREF','Txt_AREHDTM_CUS_CODE');";
			objAREHDTM_CUS_CODE.OnBlurEvents = "RefreshData('UGET0086A','VIEW','Txt_AREHDTM_CUS_CODE');";
			objAREHDTM_CUS_CODE.UGET_CODE = "UGET0086A";
			objVARIABLE_BPN_NAME01.Name = "Txt_VARIABLE_BPN_NAME01";
			objVARIABLE_BPN_NAME01.OnBlurEvents = "";
			objVARIABLE_BPN_NAME01.Length = 40;
			objVARIABLE_BPN_NAME01.Height = 0;
			objVARIABLE_BPN_NAME01.Decimal_Point = 0;
			objVARIABLE_BPN_NAME01.STATUS_CODE = "";
			objVARIABLE_BPN_NAME01.Compulsory = false;
			objVARIABLE_BPN_NAME01.Caption = _Captions.Caption(UID_CODE,"lbl_BPN_NAME01");
			// Spans four columns beside the customer code, and the remarks field spans six.
			objVARIABLE_BPN_NAME01.COLSPAN = 4;
			objVARIABLE_BPN_NAME01.ROWSPAN = 1;
			objVARIABLE_BPN_NAME01.Index = 109000;
			objVARIABLE_BPN_NAME01.NEW_LINE = false;
			objVARIABLE_BPN_NAME01.NEW_CELL = true;
			objVARIABLE_BPN_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_BPN_NAME01);
			objAREHDTM_CHQ_NO.Name = "Txt_AREHDTM_CHQ_NO";
			objAREHDTM_CHQ_NO.OnBlurEvents = "";
			objAREHDTM_CHQ_NO.Length = 15;
			objAREHDTM_CHQ_NO.Height = 0;
			objAREHDTM_CHQ_NO.Decimal_Point = 0;
			objAREHDTM_CHQ_NO.STATUS_CODE = "ADDNEW,UPDATE";
			objAREHDTM_CHQ_NO.Compulsory = true;
			objAREHDTM_CHQ_NO.Caption = _Captions.Caption(UID_CODE,"lbl_CHQ_NO");
			objAREHDTM_CHQ_NO.COLSPAN = 1;
			objAREHDTM_CHQ_NO.ROWSPAN = 1;
			objAREHDTM_CHQ_NO.Index = 112000;
			objAREHDTM_CHQ_NO.NEW_LINE = true;
			objAREHDTM_CHQ_NO.NEW_CELL = true;
			objAREHDTM_CHQ_NO.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_CHQ_NO);
			objAREHDTM_TRANS_DATE.Name = "Txt_AREHDTM_TRANS_DATE";
			objAREHDTM_TRANS_DATE.OnBlurEvents = "";
			objAREHDTM_TRANS_DATE.Length = 0;
			objAREHDTM_TRANS_DATE.Height = 0;
			objAREHDTM_TRANS_DATE.Decimal_Point = 0;
			objAREHDTM_TRANS_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objAREHDTM_TRANS_DATE.Compulsory = true;
			objAREHDTM_TRANS_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_TRANS_DATE");
			objAREHDTM_TRANS_DATE.COLSPAN = 1;
			objAREHDTM_TRANS_DATE.ROWSPAN = 1;
			objAREHDTM_TRANS_DATE.Index = 113000;
			objAREHDTM_TRANS_DATE.NEW_LINE = false;
			objAREHDTM_TRANS_DATE.NEW_CELL = true;
			objAREHDTM_TRANS_DATE.LINE_REVEAL = false;
			// Uses the single-argument Caption overload, without the screen code, for the date
			// title; EFFECT_DATE uses the same one.
			objAREHDTM_TRANS_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objAREHDTM_TRANS_DATE);
			objAREHDTM_EFFECT_DATE.Name = "Txt_AREHDTM_EFFECT_DATE";
			objAREHDTM_EFFECT_DATE.OnBlurEvents = "";
			objAREHDTM_EFFECT_DATE.Length = 0;
			objAREHDTM_EFFECT_DATE.Height = 0;
			objAREHDTM_EFFECT_DATE.Decimal_Point = 0;
			objAREHDTM_EFFECT_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objAREHDTM_EFFECT_DATE.Compulsory = true;
			objAREHDTM_EFFECT_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_EFFECT_DATE");
			objAREHDTM_EFFECT_DATE.COLSPAN = 1;
			objAREHDTM_EFFECT_DATE.ROWSPAN = 1;
			objAREHDTM_EFFECT_DATE.Index = 114000;
			objAREHDTM_EFFECT_DATE.NEW_LINE = false;
			objAREHDTM_EFFECT_DATE.NEW_CELL = true;
			objAREHDTM_EFFECT_DATE.LINE_REVEAL = false;
			objAREHDTM_EFFECT_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objAREHDTM_EFFECT_DATE);
			objAREHDTM_DEPOSIT_BIT.Name = "Txt_AREHDTM_DEPOSIT_BIT";
			objAREHDTM_DEPOSIT_BIT.OnBlurEvents = "";
			objAREHDTM_DEPOSIT_BIT.Length = 0;
			objAREHDTM_DEPOSIT_BIT.Height = 0;
			objAREHDTM_DEPOSIT_BIT.Decimal_Point = 0;
			objAREHDTM_DEPOSIT_BIT.STATUS_CODE = "ADDNEW,UPDATE";
			objAREHDTM_DEPOSIT_BIT.Compulsory = false;
			objAREHDTM_DEPOSIT_BIT.Caption = _Captions.Caption(UID_CODE,"lbl_DEPOSIT_BIT");
			objAREHDTM_DEPOSIT_BIT.COLSPAN = 1;
			objAREHDTM_DEPOSIT_BIT.ROWSPAN = 1;
			objAREHDTM_DEPOSIT_BIT.Index = 117000;
			objAREHDTM_DEPOSIT_BIT.NEW_LINE = true;
			objAREHDTM_DEPOSIT_BIT.NEW_CELL = true;
			objAREHDTM_DEPOSIT_BIT.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_DEPOSIT_BIT);
			objAREHDTM_ARE_ODTP_RMKS.Name = "Txt_AREHDTM_ARE_ODTP_RMKS";
			objAREHDTM_ARE_ODTP_RMKS.OnBlurEvents = "";
			objAREHDTM_ARE_ODTP_RMKS.Length = 80;
			objAREHDTM_ARE_ODTP_RMKS.Height = 0;
			objAREHDTM_ARE_ODTP_RMKS.Decimal_Point = 0;
			objAREHDTM_ARE_ODTP_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
			objAREHDTM_ARE_ODTP_RMKS.Compulsory = false;
			objAREHDTM_ARE_ODTP_RMKS.Caption = _Captions.Caption(UID_CODE,"lbl_ARE_ODTP_RMKS");
			objAREHDTM_ARE_ODTP_RMKS.COLSPAN = 6;
			objAREHDTM_ARE_ODTP_RMKS.ROWSPAN = 1;
			objAREHDTM_ARE_ODTP_RMKS.Index = 126000;
			objAREHDTM_ARE_ODTP_RMKS.NEW_LINE = true;
			objAREHDTM_ARE_ODTP_RMKS.NEW_CELL = true;
			objAREHDTM_ARE_ODTP_RMKS.LINE_REVEAL = false;
			oXForm.AddObject(objAREHDTM_ARE_ODTP_RMKS);
			objVARIABLE_ARE_DR_AMT.Name = "Txt_VARIABLE_ARE_DR_AMT";
			objVARIABLE_ARE_DR_AMT.OnBlurEvents = "";
			objVARIABLE_ARE_DR_AMT.Length = 10;
			objVARIABLE_ARE_DR_AMT.Height = 0;
			objVARIABLE_ARE_DR_AMT.Decimal_Point = 2;
			objVARIABLE_ARE_DR_AMT.STATUS_CODE = "";
			objVARIABLE_ARE_DR_AMT.Compulsory = false;
			objVARIABLE_ARE_DR_AMT.Caption = _Captions.Caption(UID_CODE,"lbl_ARE_DR_AMT");
			objVARIABLE_ARE_DR_AMT.COLSPAN = 1;
			objVARIABLE_ARE_DR_AMT.ROWSPAN = 1;
			objVARIABLE_ARE_DR_AMT.Index = 127000;
			objVARIABLE_ARE_DR_AMT.NEW_LINE = true;
			objVARIABLE_ARE_DR_AMT.NEW_CELL = true;
			// LINE_REVEAL is true only on this first amount field; every other fixed field sets it
			// false.
			objVARIABLE_ARE_DR_AMT.LINE_REVEAL = true;
			oXForm.AddObject(objVARIABLE_ARE_DR_AMT);
			objVARIABLE_ARE_CR_AMT.Name = "Txt_VARIABLE_ARE_CR_AMT";
			objVARIABLE_ARE_CR_AMT.OnBlurEvents = "";
			objVARIABLE_ARE_CR_AMT.Length = 10;
			objVARIABLE_ARE_CR_AMT.Height = 0;
			objVARIABLE_ARE_CR_AMT.Decimal_Point = 2;
			objVARIABLE_ARE_CR_AMT.STATUS_CODE = "";
			objVARIABLE_ARE_CR_AMT.Compulsory = false;
			objVARIABLE_ARE_CR_AMT.Caption = _Captions.Caption(UID_CODE,"lbl_ARE_CR_AMT");
			objVARIABLE_ARE_CR_AMT.COLSPAN = 1;
			objVARIABLE_ARE_CR_AMT.ROWSPAN = 1;
			objVARIABLE_ARE_CR_AMT.Index = 128000;
			objVARIABLE_ARE_CR_AMT.NEW_LINE = false;
			objVARIABLE_ARE_CR_AMT.NEW_CELL = true;
			objVARIABLE_ARE_CR_AMT.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ARE_CR_AMT);
			objVARIABLE_DIFF_DET_AMT.Name = "Txt_VARIABLE_DIFF_DET_AMT";
			objVARIABLE_DIFF_DET_AMT.OnBlurEvents = "";
			objVARIABLE_DIFF_DET_AMT.Length = 10;
			objVARIABLE_DIFF_DET_AMT.Height = 0;
			objVARIABLE_DIFF_DET_AMT.Decimal_Point = 2;
			objVARIABLE_DIFF_DET_AMT.STATUS_CODE = "";
			objVARIABLE_DIFF_DET_AMT.Compulsory = false;
			objVARIABLE_DIFF_DET_AMT.Caption = _Captions.Caption(UID_CODE,"lbl_DIFF_DET_AMT");
			objVARIABLE_DIFF_DET_AMT.COLSPAN = 1;
			objVARIABLE_DIFF_DET_AMT.ROWSPAN = 1;
			objVARIABLE_DIFF_DET_AMT.Index = 129000;
			objVARIABLE_DIFF_DET_AMT.NEW_LINE = false;
			objVARIABLE_DIFF_DET_AMT.NEW_CELL = true;
			objVARIABLE_DIFF_DET_AMT.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_DIFF_DET_AMT);
			// Must run before the loop, which walks the ZZCDFS rows this call fills.
			objCDF.Process();
			foreach(VContexts objContext in objCDF.ZZCDFS)
			{
				AComponent objElement;
				// Maps CDF_TP_CODE to a control type: "D" gives a date box, "L" a check box, "N" a
				// float box, and any other value, including empty, a text box.
				if (objContext.getValue("CDF_TP_CODE") == "D")
				{
					objElement = new WebDateBox();
				}
				else if (objContext.getValue("CDF_TP_CODE") == "L")
				{
					objElement = new WebCheckBox();
				}
				else if (objContext.getValue("CDF_TP_CODE") == "N")
				{
					objElement = new WebFloatBox();
				}
				else
				{
					objElement = new WebTextBox();
				}
				// Names follow "Txt_CDF_" plus the row's CDF_CODE; for example, CDF_CODE "X1"
				// gives "Txt_CDF_X1". Length and decimals come from the row, and Height is 1 where
				// the fixed fields use 0.
				objElement.Name = "Txt_CDF_" + objContext.getValue("CDF_CODE");
				objElement.Length = objContext.getInteger("CDF_LENGTH");
				objElement.Height = 1;
				objElement.Decimal_Point = objContext.getInteger("DECIMAL_POINT");
				objElement.STATUS_CODE = objContext.getValue("STATUS_CODE");
				// Compulsory is the inverse of COLUMN_NULLABLE, so a non-nullable column must be
				// filled.
				objElement.Compulsory = !objContext.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is resolved through captions for this screen; otherwise
				// CDF_NAME01 is shown verbatim.
				if (objContext.getValue("LABEL_ID") != "")
				{
					objElement.Caption = _Captions.Caption(UID_CODE,objContext.getValue("LABEL_ID"));
				}
				else
				{
					objElement.Caption = objContext.getValue("CDF_NAME01");
				}
				objElement.COLSPAN = 1;
				objElement.ROWSPAN = 1;
				// Index comes from the row's ORDINAL, so a CDF row with ORDINAL 110000 lands
				// between BPN_NAME01 (109000) and CHQ_NO (112000).
				objElement.Index = objContext.getInteger("ORDINAL");
				objElement.NEW_LINE = true;
				objElement.NEW_CELL = true;
				objElement.LINE_REVEAL = false;
				_ZZCDFElect.Add(objElement);
				oXForm.AddObject(objElement);
			}
			// Permission check for this screen and logon on "SECURITY_CODE". When it fails, none
			// of the security, stage or audit captions is named or added to the form.
			if ( _DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID , "SECURITY_CODE" ) )
			{
				objAREHDTM_USECURITY_CODE1.NEW_LINE = true;
				objAREHDTM_USECURITY_CODE1.Name = "Txt_AREHDTM_USECURITY_CODE1";
				objAREHDTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject( objAREHDTM_USECURITY_CODE1 );
				objAREHDTM_USECURITY_CODE2.Name = "Txt_AREHDTM_USECURITY_CODE2";
				objAREHDTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject( objAREHDTM_USECURITY_CODE2 );
				objAREHDTM_USECURITY_CODE3.NEW_LINE = true;
				objAREHDTM_USECURITY_CODE3.Name = "Txt_AREHDTM_USECURITY_CODE3";
				objAREHDTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject( objAREHDTM_USECURITY_CODE3 );
				objAREHDTM_USECURITY_CODE4.Name = "Txt_AREHDTM_USECURITY_CODE4";
				objAREHDTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject( objAREHDTM_USECURITY_CODE4 );
				objAREHDTM_USECURITY_CODE5.NEW_LINE = true;
				objAREHDTM_USECURITY_CODE5.Name = "Txt_AREHDTM_USECURITY_CODE5";
				objAREHDTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject( objAREHDTM_USECURITY_CODE5 );
				objAREHDTM_USECURITY_CODE6.Name = "Txt_AREHDTM_USECURITY_CODE6";
				objAREHDTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject( objAREHDTM_USECURITY_CODE6 );
				objAREHDTM_USECURITY_RIGHT.NEW_LINE = true;
				objAREHDTM_USECURITY_RIGHT.Name = "Txt_AREHDTM_USECURITY_RIGHT";
				objAREHDTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject( objAREHDTM_USECURITY_RIGHT );
				// The stage caption stays on the same row as USECURITY_RIGHT; Render sets its Text
				// from ZZVIEW_STAGEU_CODE.
				objAREHDTM_USTAGE_CODE.NEW_LINE = false;
				objAREHDTM_USTAGE_CODE.Name = "Txt_AREHDTM_USTAGE_CODE";
				objAREHDTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject( objAREHDTM_USTAGE_CODE );
				objAREHDTM_UZADD_DATE.NEW_LINE = true;
				objAREHDTM_UZADD_DATE.Name = "Txt_AREHDTM_UZADD_DATE";
				objAREHDTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject( objAREHDTM_UZADD_DATE );
				objAREHDTM_UZADD_USER.Name = "Txt_AREHDTM_UZADD_USER";
				objAREHDTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject( objAREHDTM_UZADD_USER );
				objAREHDTM_UZCHG_DATE.NEW_LINE = true;
				objAREHDTM_UZCHG_DATE.Name = "Txt_AREHDTM_UZCHG_DATE";
				objAREHDTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject( objAREHDTM_UZCHG_DATE );
				objAREHDTM_UZCHG_USER.Name = "Txt_AREHDTM_UZCHG_USER";
				objAREHDTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject( objAREHDTM_UZCHG_USER );
			}

		// Added on every request regardless of permission. Index 102002 places it between ARE_NO
		// (102000) and COMP_CODE (103000), and STATUS_CODE keeps it hidden.
		objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
		objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
		objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
		objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
		objDATA_VFS_UXDIR_CODE.Index = 102002;
		objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
		oXForm.AddObject( objDATA_VFS_UXDIR_CODE );

		// Added through AuthObject outside the permission check, so the screen-code caption
		// appears for every logon.
		objAREHDTM_XUID_CODE.NEW_LINE = true;
		objAREHDTM_XUID_CODE.Name = "Txt_AREHDTM_XUID_CODE";
		objAREHDTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
		objAREHDTM_XUID_CODE.Text = "UID02206A";
		oXForm.AuthObject( objAREHDTM_XUID_CODE );

		_Captions.Caption( UID_CODE ,"lbl_XUID_CODE" );

			// Processed only after all fixed and CDF controls are on the form, then attached to
			// it.
			depend.Process();
			oXForm.AddXDepend( depend.Depends );
			// The form joins the window only once fully populated.
			oWindow.AddWebForm(oXForm);
			// Grid setup: VIEW status, 15 rows per page, and the same query code stored in status
			// data. Its OnInit runs after these properties are set, and WxfLook_Up is set after
			// it.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02206A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// The same non-empty query-code check guards the lookup filter in Render.
			if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}
			oWindow.DbName = DbName;
			// Called last so the window initialises with the panels, lookup, form and grid already
			// added.
			oWindow.OnInit(objHttpContext);
		}
		#endregion

		#region Codes by Render Event
		/// <summary>
		/// Produces the page HTML. It expects OnInit to have run, since it uses `Trans`, `oWindow`
		/// and the grid set up there, and it reads the entity for toolbar status and grid pointer.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter)
		{
			// Publishes the grid's view status and the current stage into panel "UID02206A" before
			// the window renders.
			objWebPanels.setValue( "UID02206A" , "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02206A","stage"] = ZZVIEW_STAGEU_CODE;
			// The toolbar's buttons depend on the entity's DATA_STATUS_CODE. Its XWebBTNS replace
			// `objWebBTNS`, which is the set added to the window below.
			dbToolbar objToolbarInAdvance = new dbToolbar();
			objToolbarInAdvance.BTNS_CODE = "BASIC;";
			objToolbarInAdvance.UID_CODE = UID_CODE;
			objToolbarInAdvance.Trans = Trans;
			objToolbarInAdvance.DATA_STATUS_CODE = _UID02206AEntity.DATA_STATUS_CODE;
			objToolbarInAdvance.Process();
			objWebBTNS = objToolbarInAdvance.XWebBTNS;
			ZZBTNS objZZBTNSInAdvanceUni = new ZZBTNS();
			objZZBTNSInAdvanceUni.BTNS_CODE = "UID02206A_FUNS;Basic_VFS";
			objZZBTNSInAdvanceUni.UID_CODE = UID_CODE;
			objZZBTNSInAdvanceUni.BTN_CLASS_CODE = "FUNS";
			objZZBTNSInAdvanceUni.Trans = Trans;
			objZZBTNSInAdvanceUni.DATA_STATUS_CODE = _UID02206AEntity.DATA_STATUS_CODE;
			objZZBTNSInAdvanceUni.Process();
			if (objZZBTNSInAdvanceUni.BTNS != null)
			{
			}
			ZZBTNS objZZBTNSInAdvanceUniPrint = new ZZBTNS();
			objZZBTNSInAdvanceUniPrint.BTNS_CODE = "ADVANCE;UID02206A";
			objZZBTNSInAdvanceUniPrint.UID_CODE = UID_CODE;
			objZZBTNSInAdvanceUniPrint.BTN_CLASS_CODE = "PRINT";
			objZZBTNSInAdvanceUniPrint.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objZZBTNSInAdvanceUniPrint.Trans = Trans;
			objZZBTNSInAdvanceUniPrint.DATA_STATUS_CODE = _UID02206AEntity.DATA_STATUS_CODE;
			objZZBTNSInAdvanceUniPrint.Process();
			if (objZZBTNSInAdvanceUniPrint.BTNS != null)
			{
			}
			oWindow.AddToolBar(objWebBTNS);

			objAREHDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

			// Writing view status and stage back lets the next request's OnInit read them into
			// ZZVIEW_STATUS_CODE and ZZVIEW_STAGEU_CODE.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// Points the grid at the entity's PK_DATA.
			_WebCellsPanel.Pointer_Value = _UID02206AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				// Filters only when both option and lookup text are non-empty. A semicolon in the
				// option text means a column list, which is passed as-is under the
				// ZZLOOKUP_ANY_COLUMN tag. An option of exactly "ZZLOOKUP_ANY_COLUMN" is expanded
				// to the eight-column list. Any other value, such as "AREHDTM.CHQ_NO", is used as
				// a single column with an empty tag.
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// Each column is prefixed with a semicolon, so the list starts with one:
					// ";AREHDTM.ARE_NO;AREHDTM.COMP_CODE;…;AREHDTM.ARE_ODTP_RMKS".
					string LOOK_ANY_COLUMN = "";
					LOOK_ANY_COLUMN += ";AREHDTM.ARE_NO";
					LOOK_ANY_COLUMN += ";AREHDTM.COMP_CODE";
					LOOK_ANY_COLUMN += ";AREHDTM.ODTP_STATUS";
					LOOK_ANY_COLUMN += ";AREHDTM.ODTP_CODE";
					LOOK_ANY_COLUMN += ";AREHDTM.CCY_CODE";
					LOOK_ANY_COLUMN += ";AREHDTM.CUS_CODE";
					LOOK_ANY_COLUMN += ";AREHDTM.CHQ_NO";
					LOOK_ANY_COLUMN += ";AREHDTM.ARE_ODTP_RMKS";
						ZZTrace.Error(ZFILE_NAME,"lookup_xxxxxx" + _WebOption.Text);
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",_WebOption.Text,_WebLookup.Text);
					}
					else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",LOOK_ANY_COLUMN,_WebLookup.Text);
					}
					else
					{
						_WebCellsPanel.AddXWhereClause("",_WebOption.Text,_WebLookup.Text);
					}
				}
			}
			// Runs after the pointer and any where clause are set, so both apply to this page of
			// results.
			_WebCellsPanel.Process();
			// The window receives the status data, screen code, context and exception list before
			// it renders.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02206A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = this.Exceptions;
			oWindow.Render(objTextWriter);
		}
		#endregion

		#region Codes by member function
		#endregion

	}
}
