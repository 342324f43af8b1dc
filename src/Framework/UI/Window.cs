/*
 * Assembles the full HTML page of a screen. Window receives its parts through the Add methods,
 * OnInit copies posted values into the form's controls and the lookup, and Render writes the head
 * and script, the toolbar filtered by view status, the exceptions, the lookup, the XForm, the list
 * and the hidden status fields in that order. The client script routes every action through
 * ZZEvent, which fills the event fields and submits the form, and those fields are expected among
 * the XStatus keys Render writes. AddWebForm and AddLookUp must come before OnInit for their
 * values to be loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// A form: its controls in a table by Index (NEW_LINE starts a row, NEW_CELL a cell,
	/// LINE_REVEAL draws a line above its row), the authorised captions after it, and the
	/// dependencies that clear a control when the one it depends on changes.
	/// </summary>
	public class XForm
	{
		private string _UID_CODE = "";
		private string _DbName = "";
		/// <summary>
		/// Only _Objects are laid out in the table and refilled by Window.OnInit; _AuthObjects are
		/// shown after the table in the zzauth block.
		/// </summary>
		private List<AComponent> _Objects = new List<AComponent>();
		private List<AComponent> _AuthObjects = new List<AComponent>();
		/// <summary>
		/// Each row names a CONTROL_NAME and the DEPEND_NAME that clears it, and is emitted as a
		/// ZZDepend call.
		/// </summary>
		private List<VContexts> _Depends = new List<VContexts>();
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		internal List<AComponent> Objects
		{
			get { return _Objects; }
		}

		public void AddObject(AComponent objComponent)
		{
			_Objects.Add(objComponent);
		}
		public void AuthObject(AComponent objComponent)
		{
			_AuthObjects.Add(objComponent);
		}
		public void AddXDepend(List<VContexts> objDepends)
		{
			_Depends.AddRange(objDepends);
		}

		internal void Render(StringBuilder objHtml, string cViewStatus)
		{
			// Hidden controls are gathered here and appended after the table, so they take up no
			// cells.
			StringBuilder objHidden = new StringBuilder();
			objHtml.Append("<table id=\"ZZXForm\" class=\"zzform\">");
			// Tells whether a row and cell are open, so the first visible control always opens
			// both, whatever its NEW_LINE and NEW_CELL say.
			bool bRow = false;
			// OrderBy is stable, so controls with equal Index keep the order of AddObject.
			foreach (AComponent objComponent in _Objects.OrderBy(c => c.Index))
			{
				string cInput = objComponent.Html(cViewStatus, _DbName);
				if (objComponent.STATUS_CODE == "HIDDEN")
				{
					objHidden.Append(cInput);
					continue;
				}
				if (objComponent.NEW_LINE || !bRow)
				{
					objHtml.Append(bRow ? "</td></tr>" : "");
					// LINE_REVEAL acts only when the control starts a row, and it adds a
					// full-width rule between the previous row and the new one.
					objHtml.Append(objComponent.LINE_REVEAL ? "<tr><td colspan=\"12\"><hr /></td></tr>" : "").Append("<tr>");
				}
				else
				{
					// On the same row, NEW_CELL closes the current cell; otherwise the input joins
					// that cell after a space.
					objHtml.Append(objComponent.NEW_CELL ? "</td>" : " ");
				}
				if (objComponent.NEW_CELL || !bRow)
				{
					objHtml.Append("<th>" + AComponent.Encode(objComponent.Caption) + (objComponent.Compulsory ? "<span class=\"zzreq\">*</span>" : "") + "</th>");
					objHtml.Append("<td colspan=\"" + objComponent.COLSPAN + "\" rowspan=\"" + objComponent.ROWSPAN + "\">");
				}
				objHtml.Append(cInput);
				bRow = true;
			}
			// The open row is closed only when a visible control was written, so an empty form
			// leaves an empty table.
			objHtml.Append(bRow ? "</td></tr>" : "").Append("</table>").Append(objHidden);
			objHtml.Append("<div class=\"zzauth\">");
			foreach (AComponent objComponent in _AuthObjects)
			{
				// These use the same view status, so each is editable or read-only by its own
				// STATUS_CODE; NEW_LINE puts it on a new line.
				objHtml.Append(objComponent.NEW_LINE ? "<br />" : " ").Append(AComponent.Encode(objComponent.Caption) + ": ").Append(objComponent.Html(cViewStatus, _DbName));
			}
			objHtml.Append("</div><script>");
			foreach (VContexts objDepend in _Depends)
			{
				// This runs after the form's controls, so ZZDepend can find them by name and clear
				// CONTROL_NAME whenever DEPEND_NAME fires change.
				objHtml.Append("ZZDepend('" + HttpUtility.JavaScriptStringEncode(objDepend.getValue("CONTROL_NAME")) + "','" + HttpUtility.JavaScriptStringEncode(objDepend.getValue("DEPEND_NAME")) + "');");
			}
			objHtml.Append("</script>");
		}
	}

	/// <summary>
	/// The choices of the lookup: Add(key, caption). STATUS_CODE HIDDEN makes it a hidden field
	/// holding Text or the first key; otherwise it is a select.
	/// </summary>
	public class WebOption
	{
		private string _Name = "";
		private string _Text = "";
		private string _STATUS_CODE = "";
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		/// <summary>
		/// Keeps the order of Add and allows duplicate keys.
		/// </summary>
		private List<KeyValuePair<string, string>> _Options = new List<KeyValuePair<string, string>>();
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
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
		}
		public string VIEW_STATUS_CODE
		{
			get { return _VIEW_STATUS_CODE; }
			set { _VIEW_STATUS_CODE = value; }
		}
		public string VIEW_STAGEU_CODE
		{
			get { return _VIEW_STAGEU_CODE; }
			set { _VIEW_STAGEU_CODE = value; }
		}

		public void Add(string cKey, string cCaption)
		{
			_Options.Add(new KeyValuePair<string, string>(cKey, cCaption));
		}

		internal string Html()
		{
			string cName = AComponent.Encode(_Name);
			if (_STATUS_CODE == "HIDDEN")
			{
				// Text wins when set; otherwise the first key is used, so empty Text with options
				// A and B gives "A", and no options gives an empty value.
				string cValue = _Text != "" || _Options.Count == 0 ? _Text : _Options[0].Key;
				return "<input type=\"hidden\" name=\"" + cName + "\" value=\"" + AComponent.Encode(cValue) + "\" />";
			}
			StringBuilder objHtml = new StringBuilder("<select name=\"" + cName + "\">");
			foreach (KeyValuePair<string, string> objOption in _Options)
			{
				// Every option whose key equals Text is marked selected.
				objHtml.Append("<option value=\"" + AComponent.Encode(objOption.Key) + "\"" + (objOption.Key == _Text ? " selected=\"selected\"" : "") + ">" + AComponent.Encode(objOption.Value) + "</option>");
			}
			return objHtml.Append("</select>").ToString();
		}
	}

	/// <summary>
	/// The lookup: a text box, its option and a Lookup button (RETRIEVE:LOOKUP).
	/// </summary>
	public class WebLookup
	{
		/// <summary>
		/// Fixed and read-only; Window.OnInit reads the posted lookup text under this name.
		/// </summary>
		private string _Name = "Txt_Quick_Lookup";
		private string _Text = "";
		private string _UGET_CODE = "";
		private StreamContext _Trans;
		private string _DbName = "";
		private WebOption _XWebOption = new WebOption();
		public string Name
		{
			get { return _Name; }
		}
		public string Text
		{
			get { return _Text; }
			set { _Text = value ?? ""; }
		}
		public string UGET_CODE
		{
			get { return _UGET_CODE; }
			set { _UGET_CODE = value; }
		}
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
		public WebOption XWebOption
		{
			get { return _XWebOption; }
			set { _XWebOption = value; }
		}

		internal string Html(string cButton)
		{
			// The button posts RETRIEVE:LOOKUP with status VIEW, and the typed text and chosen
			// option travel with the form.
			return "<div class=\"zzlookup\"><input type=\"text\" name=\"" + _Name + "\" value=\"" + AComponent.Encode(_Text) + "\" /> " + _XWebOption.Html()
				+ " <button type=\"button\" onclick=\"ZZEvent('RETRIEVE:LOOKUP','VIEW','')\">" + AComponent.Encode(cButton) + "</button></div>";
		}
	}

	/// <summary>
	/// The page: a form posting to itself with the toolbar, the exceptions, the lookup, the form,
	/// the list and the hidden status fields.
	/// </summary>
	public class Window
	{
		/// <summary>
		/// ZZEvent clears the XForm table's inputs and text areas, unticking check boxes, when
		/// moving into ADDNEW from another status, then sets the event fields and submits.
		/// RefreshData reposts DEFAULT under the current view status, and ZZPage stores a list's
		/// page in its _PAGE field and posts RETRIEVE.
		/// </summary>
		private const string SCRIPT = @"
function ZZForm() { return document.forms['ZZForm']; }
function ZZEvent(args, status, opts) {
	var f = ZZForm();
	if (status == 'ADDNEW' && f.ZZVIEW_STATUS_CODE.value != 'ADDNEW') {
		var e = document.querySelectorAll('#ZZXForm input, #ZZXForm textarea');
		for (var i = 0; i < e.length; i++) { if (e[i].type == 'checkbox') e[i].checked = false; else e[i].value = ''; }
	}
	f.ZZEventArgs.value = args; f.ZZEventStatus.value = status; f.ZZEventOpts.value = opts || ''; f.submit();
}
function RefreshData(uget, mode, name) { ZZEvent('DEFAULT', ZZForm().ZZVIEW_STATUS_CODE.value, ''); }
function ZZDepend(control, master) {
	var m = ZZForm().elements[master];
	if (m) m.addEventListener('change', function () { var c = ZZForm().elements[control]; if (c) c.value = ''; });
}
function ZZPage(name, page) { ZZForm().elements[name + '_PAGE'].value = page; ZZEvent('RETRIEVE', 'VIEW', ''); }
";
		private WebPanels _Panels;
		private StreamContext _Trans;
		private string _ZZLiveBlock = "";
		private string _LOGON_LANG = "";
		private WebLookup _Lookup;
		private XForm _WebForm;
		private WebCellsPanel _WxfPanel;
		private string _DbName = "";
		/// <summary>
		/// Starts as an empty set, so Render works when AddToolBar is never called.
		/// </summary>
		private WebBTNS _ToolBar = new WebBTNS();
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		/// <summary>
		/// Supplies the values of the hidden status fields Render writes.
		/// </summary>
		private XStatus _WindowsStatus = new XStatus();
		private string _UID_CODE = "";
		private string _Template = "";
		private List<LogisticException> _Exceptions = new List<LogisticException>();
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public string LOGON_LANG
		{
			get { return _LOGON_LANG; }
			set { _LOGON_LANG = value; }
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		public string VIEW_STATUS_CODE
		{
			get { return _VIEW_STATUS_CODE; }
			set { _VIEW_STATUS_CODE = value; }
		}
		public string VIEW_STAGEU_CODE
		{
			get { return _VIEW_STAGEU_CODE; }
			set { _VIEW_STAGEU_CODE = value; }
		}
		public XStatus WindowsStatus
		{
			get { return _WindowsStatus; }
			set { _WindowsStatus = value; }
		}
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public string Template
		{
			get { return _Template; }
			set { _Template = value; }
		}
		public List<LogisticException> Exceptions
		{
			get { return _Exceptions; }
			set { _Exceptions = value; }
		}

		public void AddPanels(WebPanels objPanels)
		{
			_Panels = objPanels;
		}
		public void AddLookUp(WebLookup objLookup)
		{
			_Lookup = objLookup;
		}
		public void AddWebForm(XForm objForm)
		{
			_WebForm = objForm;
		}
		public void AddWxfPanel(WebCellsPanel objPanel)
		{
			_WxfPanel = objPanel;
		}
		public void AddToolBar(WebBTNS objButtons)
		{
			_ToolBar = objButtons;
		}

		/// <summary>
		/// Loads the texts of the form's controls, the lookup and its option from the request.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			// A missing form gives an empty list; posted values go through the Text setter, which
			// turns null into an empty string.
			foreach (AComponent objComponent in _WebForm == null ? new List<AComponent>() : _WebForm.Objects)
			{
				objComponent.Text = ZZGeneral.XRequest(objHttpContext, objComponent.Name);
			}
			if (_Lookup != null)
			{
				_Lookup.Text = ZZGeneral.XRequest(objHttpContext, _Lookup.Name);
				// The posted option becomes its Text, which selects that option or fills the
				// hidden field.
				_Lookup.XWebOption.Text = ZZGeneral.XRequest(objHttpContext, _Lookup.XWebOption.Name);
			}
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			ZZCaptions objCaptions = new ZZCaptions();
			objCaptions.DbName = _DbName;
			// Captions are loaded once per render, and every label below is looked up through
			// Caption with UID_CODE.
			objCaptions.LoadCaption();
			// The title key is "lbl_" + UID_CODE, so UID_CODE "ORD" looks up "lbl_ORD".
			string cTitle = AComponent.Encode(objCaptions.Caption(_UID_CODE, "lbl_" + _UID_CODE));
			StringBuilder objHtml = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\" /><title>" + cTitle + "</title>");
			objHtml.Append("<style>.zzerr{color:#b00}.zzreq{color:#b00}.zznum{text-align:right}.zzsel{background:#ffd}.zzlist td,.zzlist th{padding:2px 6px}</style>");
			objHtml.Append("<script>" + SCRIPT + "</script></head><body><form id=\"ZZForm\" name=\"ZZForm\" method=\"post\"><h1>" + cTitle + "</h1>");
			objHtml.Append("<div class=\"zztoolbar\">");
			// A button is shown only when the view status is in its VIEW_STATUS_CODE list, and an
			// empty view status matches VIEW.
			foreach (VContexts objButton in _ToolBar.Buttons.Where(b => AComponent.InStatus(b.getValue("VIEW_STATUS_CODE"), _VIEW_STATUS_CODE)))
			{
				// A click posts the row's EVENT_ARGS and EVENT_STATUS; the label is the caption of
				// LABEL_ID.
				objHtml.Append("<button type=\"button\" onclick=\"ZZEvent('" + HttpUtility.JavaScriptStringEncode(objButton.getValue("EVENT_ARGS")) + "','"
					+ HttpUtility.JavaScriptStringEncode(objButton.getValue("EVENT_STATUS")) + "','')\">" + AComponent.Encode(objCaptions.Caption(_UID_CODE, objButton.getValue("LABEL_ID"))) + "</button> ");
			}
			objHtml.Append("</div>");
			foreach (LogisticException objException in _Exceptions)
			{
				// Each exception line joins the caption of "lbl_" + Name, the caption of Logistic,
				// and Refx as it is.
				objHtml.Append("<div class=\"zzerr\">" + AComponent.Encode(objCaptions.Caption(_UID_CODE, "lbl_" + objException.Name)) + " "
					+ AComponent.Encode(objCaptions.Caption(_UID_CODE, objException.Logistic)) + " " + AComponent.Encode(objException.Refx) + "</div>");
			}
			if (_Lookup != null)
			{
				objHtml.Append(_Lookup.Html(objCaptions.Caption(_UID_CODE, "btn_LOOKUP")));
			}
			if (_WebForm != null)
			{
				_WebForm.Render(objHtml, _VIEW_STATUS_CODE);
			}
			if (_WxfPanel != null)
			{
				_WxfPanel.Render(objHtml, objCaptions);
			}
			foreach (string cKey in XStatus.Keys)
			{
				// IsPostBack is always "1", and every ZZEvent key starts out empty, so a submit
				// that bypasses ZZEvent posts no event; other keys come from _WindowsStatus.
				string cValue = cKey == "IsPostBack" ? "1" : cKey.StartsWith("ZZEvent") ? "" : _WindowsStatus[cKey];
				objHtml.Append("<input type=\"hidden\" name=\"" + cKey + "\" value=\"" + AComponent.Encode(cValue) + "\" />");
			}
			objHtml.Append("</form></body></html>");
			// The whole page is built in memory and written in a single call.
			objTextWriter.Write(objHtml.ToString());
		}
	}
}
