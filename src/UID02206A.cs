/*
 * Handles one screen's events for a single record keyed by ARE_NO and passes the record between a
 * view object and a model object. OnInit copies the database name, event arguments, view status
 * and logon id from the view into the base class and the model. Process opens a writeable
 * StreamContext, gives it to the model and runs base.Process inside it, rolling back and recording
 * the exception on failure and always closing. Each handler sends the view's entity to the model.
 * It writes the result back to the view only on success, but always hands the returned exceptions
 * to the view. The entity class is a property bag whose attributes map properties to table
 * columns, plus status, security and audit fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel
{
	public class UID02206AUI : BaseAction
	{
		/// <summary>
		/// Used as the tag on every ZZTrace call here, so log lines from this screen can be
		/// filtered together.
		/// </summary>
		private const string ZFILE_NAME = "UID02206AC";
		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Instance field shared by OnRetrieve and OnUserDef, so values set on it, including Data
		/// entries, stay there for later calls on the same object unless they are overwritten.
		/// </summary>
		XEventArgs _XEventArgs = new XEventArgs();
		UID02206AM _UID02206AM = new UID02206AM();

		WebLookup objWebLookup = new WebLookup();
		WebOption objWebOption = new WebOption();

		WebCellsPanel oWebWxfPanel = new WebCellsPanel();
		Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();

		/// <summary>
		/// View object: it supplies the entity, request options, panel store and status codes, and
		/// receives results and exceptions.
		/// </summary>
		UID02206AV _UID02206AV = new UID02206AV();

		public UID02206AUI() { }

		/// <summary>
		/// The model is called for every code. Only LOOKUP, PICKUP and ACTIVETAB prepare input
		/// first; any other code, such as the NEXT sent by OnDelete, passes just UDEF_CODE and the
		/// current view entity.
		/// </summary>
		public override void OnRetrieve(string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			UID02206AE objEntity = _UID02206AV.Entity;

			if (cDefined_Code == "LOOKUP")
			{
				// There are three lookup cases. An empty option searches the ARE_NO column, the
				// token ZZLOOKUP_ANY_COLUMN searches a fixed column list, and any other option is
				// used as the column name.
				if(_UID02206AV.ZZWebOption != "")
                {
                    if (_UID02206AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02206AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02206AV.ZZWebOption;

                        // Saving the lookup text and column in the panel store lets ACTIVETAB
                        // restore this search later.
                        _UID02206AV.ZZPanels["UID02206A", "lookup"] = _UID02206AV.ZZLookup;
                        _UID02206AV.ZZPanels["UID02206A", "column"] = _UID02206AV.ZZWebOption;
                    }
                    else
                    {
                        // Each append adds a leading ';', so the list starts with a separator,
                        // e.g. after two appends it reads ";AREHDTM.ARE_NO;AREHDTM.COMP_CODE".
                        string LOOK_ANY_COLUMN = "";

						LOOK_ANY_COLUMN += ";AREHDTM.ARE_NO";
						LOOK_ANY_COLUMN += ";AREHDTM.COMP_CODE";
						LOOK_ANY_COLUMN += ";AREHDTM.ODTP_STATUS";
						LOOK_ANY_COLUMN += ";AREHDTM.ODTP_CODE";
						LOOK_ANY_COLUMN += ";AREHDTM.CCY_CODE";
						LOOK_ANY_COLUMN += ";AREHDTM.CUS_CODE";
						LOOK_ANY_COLUMN += ";AREHDTM.CHQ_NO";
						LOOK_ANY_COLUMN += ";AREHDTM.ARE_ODTP_RMKS";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02206AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = LOOK_ANY_COLUMN;

                        _UID02206AV.ZZPanels["UID02206A", "lookup"] = _UID02206AV.ZZLookup;
                        // The token is stored instead of the list, so a restored search comes back
                        // through this branch and rebuilds the same list.
                        _UID02206AV.ZZPanels["UID02206A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
				else
				{
					_XEventArgs.Data["LOOKUP_DATA"] = _UID02206AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "ARE_NO";

					_UID02206AV.ZZPanels["UID02206A", "lookup"] = _UID02206AV.ZZLookup;
					// ZZWebOption is empty here, so the panel store gets an empty column, and a
					// restored search takes this ARE_NO path again.
					_UID02206AV.ZZPanels["UID02206A", "column"] = _UID02206AV.ZZWebOption;
				}
			}
			else if (cDefined_Code == "PICKUP")
			{
				// The options are pairs split on '|' and on '=', with DecodeBase64 set. Only
				// ARE_NO is read, which is the key that PK_DATA writes.
				Spliter objSpliter = new Spliter(_UID02206AV.ZZEventOpts);
				objSpliter.Separator = '|';
				objSpliter.Separatorb = '=';
				objSpliter.DecodeBase64 = true;
				objSpliter.Split();

				objEntity.ARE_NO = objSpliter["ARE_NO"];
			}
			else if (cDefined_Code == "ACTIVETAB")
			{
				// Restores the lookup and column saved by the LOOKUP branch, plus stage, view
				// status and the XARE_NO key, which the panel store also holds.
				_UID02206AV.ZZLookup = _UID02206AV.ZZPanels["UID02206A", "lookup"];
				_UID02206AV.ZZWebOption = _UID02206AV.ZZPanels["UID02206A", "column"];
				_UID02206AV.ZZEventStage = _UID02206AV.ZZPanels["UID02206A", "stage"];
				oWebWxfPanel.VIEW_STATUS = _UID02206AV.ZZPanels.getVContexts("UID02206A", "view_status");
				objEntity.ARE_NO = _UID02206AV.ZZPanels["UID02206A", "XARE_NO"];
			}

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

			UID02206AE objEntityX = _UID02206AM.Retrieves(_XEventArgs, objEntity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntityX.DATA_STATUS_CODE);


			foreach (LogisticException objException in objEntityX.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
			}

			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntityX.Exceptions.Count);

			ZZTrace.Debug(ZFILE_NAME, objEntityX.ARE_NO);


			// Both branches act alike. The view takes the result only when its status string
			// equals the name of Verified; otherwise the view keeps its old entity, and only its
			// exception list is replaced.
			if (cDefined_Code == "LOOKUP")
			{
				if (objEntityX.DATA_STATUS_CODE == Ixlelin.Framework.Util.ZZEnum.StatusCode.Verified.ToString())
				{
					_UID02206AV.Entity = objEntityX;
					_UID02206AV.ZZVIEW_STATUS_CODE = _UID02206AV.ZZEventStatus;
					_UID02206AV.ZZVIEW_STAGEU_CODE = _UID02206AV.ZZEventStage;
				}
			}
			else
			{
				if (objEntityX.DATA_STATUS_CODE == Ixlelin.Framework.Util.ZZEnum.StatusCode.Verified.ToString())
				{
					_UID02206AV.Entity = objEntityX;
					_UID02206AV.ZZVIEW_STATUS_CODE = _UID02206AV.ZZEventStatus;
					_UID02206AV.ZZVIEW_STAGEU_CODE = _UID02206AV.ZZEventStage;
				}
			}

			// Runs on every path, so the view always shows the model's latest exceptions,
			// including an empty list.
			_UID02206AV.Exceptions = objEntityX.Exceptions;
		}

		/// <summary>
		/// Commits only when the model returns no exceptions; otherwise nothing is committed here
		/// and the view entity stays unchanged.
		/// </summary>
		public override void OnDefault()
		{

			UID02206AE objEntity = _UID02206AM.Default(_UID02206AV.Entity);

			if (objEntity.Exceptions.Count == 0)
			{
				// The commit comes before the view is updated, so the view shows the new entity
				// only once it is committed.
				Trans.Commit();
				_UID02206AV.Entity = objEntity;
				_UID02206AV.ZZVIEW_STATUS_CODE = _UID02206AV.ZZEventStatus;
				_UID02206AV.ZZVIEW_STAGEU_CODE = _UID02206AV.ZZEventStage;
			}

			_UID02206AV.Exceptions = objEntity.Exceptions;

		}

		/// <summary>
		/// Same commit-then-show pattern as OnDefault, with the result traced first.
		/// </summary>
		public override void OnUpdate()
		{
			UID02206AE objEntity = _UID02206AM.Update(_UID02206AV.Entity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity.DATA_STATUS_CODE);


			foreach (LogisticException objException in objEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
			}

			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity.Exceptions.Count);


			if (objEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02206AV.Entity = objEntity;
				_UID02206AV.ZZVIEW_STATUS_CODE = _UID02206AV.ZZEventStatus;
				_UID02206AV.ZZVIEW_STAGEU_CODE = _UID02206AV.ZZEventStage;
			}

			_UID02206AV.Exceptions = objEntity.Exceptions;
		}

		/// <summary>
		/// Same pattern as OnUpdate, but the model inserts a new record instead of changing one.
		/// </summary>
		public override void OnAddNew()
		{
			
			UID02206AE objEntity = _UID02206AM.AddNew(_UID02206AV.Entity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity.DATA_STATUS_CODE);


			foreach (LogisticException objException in objEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
			}

			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity.Exceptions.Count);


			if (objEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02206AV.Entity = objEntity;
				_UID02206AV.ZZVIEW_STATUS_CODE = _UID02206AV.ZZEventStatus;
				_UID02206AV.ZZVIEW_STAGEU_CODE = _UID02206AV.ZZEventStage;
			}

			_UID02206AV.Exceptions = objEntity.Exceptions;
		}

		/// <summary>
		/// After a delete that returns no exceptions, the view is reloaded through OnRetrieve with
		/// the NEXT code.
		/// </summary>
		public override void OnDelete()
		{
			UID02206AE objEntity = _UID02206AM.Delete(_UID02206AV.Entity);
			if (objEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				// OnRetrieve reads _UID02206AV.Entity, which this method has not replaced, so the
				// reload starts from the entity the delete was asked for.
				this.OnRetrieve("NEXT");
				_UID02206AV.ZZVIEW_STATUS_CODE = _UID02206AV.ZZEventStatus;
				_UID02206AV.ZZVIEW_STAGEU_CODE = _UID02206AV.ZZEventStage;
			}

			// This overwrites the exceptions OnRetrieve just set, so the view shows only the
			// delete's exceptions.
			_UID02206AV.Exceptions = objEntity.Exceptions;
		}

		/// <summary>
		/// Passes the action, defined code, current view status and a fixed sender name to the
		/// model. There is no Trans.Commit here, so this handler does not commit the model's
		/// changes.
		/// </summary>
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID02206AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID02206A";

			UID02206AE objEntity = _UID02206AM.UserDefine(_XEventArgs, _UID02206AV.Entity);

			if (objEntity.Exceptions.Count == 0)
			{
				_UID02206AV.Entity = objEntity;
				_UID02206AV.ZZVIEW_STATUS_CODE = _UID02206AV.ZZEventStatus;
				_UID02206AV.ZZVIEW_STAGEU_CODE = _UID02206AV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}

			_UID02206AV.Exceptions = objEntity.Exceptions;
		}

		/// <summary>
		/// The model shares base.Trans, so its work is inside this one transaction. A
		/// LogisticException is added to the view's exceptions; any other exception is added as
		/// one with its message. A failed rollback is logged so that Close in finally still runs.
		/// </summary>
		public override void Process()
		{
			try
			{
				// A new context is opened for every request from the DbName set in OnInit, so
				// OnInit must run before Process.
				base.Trans = new StreamContext(base.DbName);
				Trans.Writeable = true;

				_UID02206AM.Trans = base.Trans;
				_UID02206AM.ZZLiveBlock = _UID02206AV.ZZLiveBlock;
				// Initialize runs after Trans and ZZLiveBlock are set, so it can use both.
				_UID02206AM.Initialize();

				base.Process();

				ZZTrace.Debug(ZFILE_NAME, "Process");
			}
			catch (LogisticException loex)
			{
				_UID02206AV.Exceptions.Add(loex);
				ZZTrace.Error(ZFILE_NAME, loex);
				try
				{
					Trans.RollBack();
				}
				catch (System.Exception ex)
				{
					ZZTrace.Error(ZFILE_NAME, ex);
				}
			}
			catch (System.Exception ex)
			{
				_UID02206AV.Exceptions.Add(new LogisticException("UID02206A", ex.Message, ""));
				ZZTrace.Error(ZFILE_NAME, ex);
				try
				{
					Trans.RollBack();
				}
				catch (System.Exception exRollBack)
				{
					ZZTrace.Error(ZFILE_NAME, exRollBack);
				}
			}
			finally
			{
				Trans.Close();
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}
		
		/// <summary>
		/// The view is initialised first because every value copied below is read from it.
		/// </summary>
		public override void OnInit(HttpContext objHttpContext)
		{
			_UID02206AV.OnInit(objHttpContext);

			base.DbName = _UID02206AV.DbName;
			base.ZZEventArgs = _UID02206AV.ZZEventArgs;
			base.ZZVIEW_STATUS_CODE = _UID02206AV.ZZVIEW_STATUS_CODE;
			_UID02206AM.ZZLOGON_ID = _UID02206AV.ZZLOGON_ID;

			// setValue runs last, after the base and model have their settings.
			_UID02206AV.setValue();
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			// getValue runs before Render so the view renders from its updated values.
			_UID02206AV.getValue();
			_UID02206AV.Render(objTextWriter);
		}
	}


	//////Entity/////////////////////////////////////////////////////////////////////////////////////////////
	public class UID02206AE : EntityObject
	{
		/// <summary>
		/// String fields start as "" rather than null, so the lookups and comparisons above never
		/// see null for an unset field.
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
		private string _BPN_NAME01 = "";
		/// <summary>
		/// Mapped to table VARIABLE rather than AREHDTM, as are ARE_DR_AMT, ARE_CR_AMT and
		/// DIFF_DET_AMT below.
		/// </summary>
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "BPN_NAME01")]
		public string BPN_NAME01
		{
			get { return _BPN_NAME01; }
			set { _BPN_NAME01 = value; }
		}
		private string _CHQ_NO = "";
		[AttributeMapping(TableName = "AREHDTM", ColumnName = "CHQ_NO")]
		public string CHQ_NO
		{
			get { return _CHQ_NO; }
			set { _CHQ_NO = value; }
		}
		/// <summary>
		/// With no initializer, an unset date holds DateTime.MinValue.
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
		private decimal _ARE_DR_AMT = 0;
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "ARE_DR_AMT")]
		public decimal ARE_DR_AMT
		{
			get { return _ARE_DR_AMT; }
			set { _ARE_DR_AMT = value; }
		}
		private decimal _ARE_CR_AMT = 0;
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "ARE_CR_AMT")]
		public decimal ARE_CR_AMT
		{
			get { return _ARE_CR_AMT; }
			set { _ARE_CR_AMT = value; }
		}
		private decimal _DIFF_DET_AMT = 0;
		[AttributeMapping(TableName = "VARIABLE", ColumnName = "DIFF_DET_AMT")]
		public decimal DIFF_DET_AMT
		{
			get { return _DIFF_DET_AMT; }
			set { _DIFF_DET_AMT = value; }
		}

		/// <summary>
		/// A public list handed to the view by reference in every handler, so additions to it are
		/// seen by both.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		private string _DATA_ATVT_CODE = "";
		/// <summary>
		/// Starts as the name of Unproven, so an entity whose status the model leaves unchanged
		/// fails the Verified check in OnRetrieve.
		/// </summary>
		private string _DATA_STATUS_CODE = ZZEnum.StatusCode.Unproven.ToString();
		private string _ATVT_CODE = "";
		private string _P_DATA = "";
		private Wxf _Wxf = new Wxf();

		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		public string DATA_ATVT_CODE
		{
			get { return _DATA_ATVT_CODE; }
			set { _DATA_ATVT_CODE = value; }
		}
		public string ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
		public string P_DATA
		{
			get { return _P_DATA; }
			set { _P_DATA = value; }
		}
		public Wxf Wxf
		{
			get { return _Wxf; }
			set { _Wxf = value; }
		}

		/// <summary>
		/// Computed on every read from ARE_NO, e.g. ARE_NO "A1" gives the Base64 of "ARE_NO=A1",
		/// the format the PICKUP branch splits.
		/// </summary>
		public string PK_DATA
		{
			get { return ZZGeneral.Base64Encoder("ARE_NO=" + this.ARE_NO); }
		}

		//Security System
		private string _USECURITY_CODE1 = "";
		private string _USECURITY_CODE2 = "";
		private string _USECURITY_CODE3 = "";
		private string _USECURITY_CODE4 = "";
		private string _USECURITY_CODE5 = "";
		private string _USECURITY_CODE6 = "";
		/// <summary>
		/// Defaults to 50, while the six security codes default to "".
		/// </summary>
		private int _USECURITY_RIGHT = 50;

		public string USECURITY_CODE1
		{
			get { return _USECURITY_CODE1; }
			set { _USECURITY_CODE1 = value; }
		}
		public string USECURITY_CODE2
		{
			get { return _USECURITY_CODE2; }
			set { _USECURITY_CODE2 = value; }
		}
		public string USECURITY_CODE3
		{
			get { return _USECURITY_CODE3; }
			set { _USECURITY_CODE3 = value; }
		}
		public string USECURITY_CODE4
		{
			get { return _USECURITY_CODE4; }
			set { _USECURITY_CODE4 = value; }
		}
		public string USECURITY_CODE5
		{
			get { return _USECURITY_CODE5; }
			set { _USECURITY_CODE5 = value; }
		}
		public string USECURITY_CODE6
		{
			get { return _USECURITY_CODE6; }
			set { _USECURITY_CODE6 = value; }
		}
		public int USECURITY_RIGHT
		{
			get { return _USECURITY_RIGHT; }
			set { _USECURITY_RIGHT = value; }
		}

		/// <summary>
		/// The audit fields have no AttributeMapping and are held as strings, not DateTime.
		/// </summary>
		private string _UZADD_DATE = "";
		public string UZADD_DATE
		{
			get { return _UZADD_DATE; }
			set { _UZADD_DATE = value; }
		}

		private string _UZADD_USER = "";
		public string UZADD_USER
		{
			get { return _UZADD_USER; }
			set { _UZADD_USER = value; }
		}

		private string _UZCHG_DATE = "";
		public string UZCHG_DATE
		{
			get { return _UZCHG_DATE; }
			set { _UZCHG_DATE = value; }
		}

		private string _UZCHG_USER = "";
		public string UZCHG_USER
		{
			get { return _UZCHG_USER; }
			set { _UZCHG_USER = value; }
		}
	}
}
