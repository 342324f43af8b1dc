/*
 * Handles one header record of table AREHDTM, keyed by ARE_NO, together with its detail rows in
 * AREDTLM: it checks and defaults input, lists and browses records, and adds, updates and deletes
 * them. Initialize hands Trans, ZZLiveBlock and ZZLOGON_ID from the base class to the helper
 * objects, and the other methods use those helpers afterwards. AddNew and Update run Verify before
 * they write. After reading or saving a record, Retrieves, AddNew and Update refresh the currency
 * and customer details from their master tables. They then add up the debit and credit totals from
 * the detail rows. The query fields and the shared _DataPermission.TABLE_NAME are overwritten by
 * each lookup, so every permission call sets TABLE_NAME again just before it runs.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Trans, ZZLiveBlock and ZZLOGON_ID are used here without being declared, so they come from
    /// BLogic. Every public method returns the same entity it was given, with its errors collected
    /// in Exceptions.
    /// </summary>
    public class UID02206AM : BLogic
    {
        /// <summary>
        /// Tag passed as the first argument to every ZZTrace.Debug call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02206AM";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Scratch query objects shared by the methods. Each lookup builds a new criteria and
        /// condition and overwrites these fields, so a value lasts only until the next lookup.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;

        /// <summary>
        /// Supplies the values used by Default. It is keyed by the UID_CODE set in the constructor.
        /// </summary>
        private Ixlelin.Framework.ZZDefault objDefault = new Ixlelin.Framework.ZZDefault();
        /// <summary>
        /// A single instance is shared by every lookup. TABLE_NAME decides which table a later
        /// AccessCondition, UpdateCondition or DeleteCondition call filters, so each caller sets it
        /// first.
        /// </summary>
        private Ixlelin.Framework.ZZDataPermission _DataPermission = new Ixlelin.Framework.ZZDataPermission();
        /// <summary>
        /// Answers the screen-level rights checks (ACCESS, ADDNEW, UPDATE, DELETE) made at the
        /// start of the public methods.
        /// </summary>
        private Ixlelin.Framework.ZZDocsPermission _DocsPermission = new Ixlelin.Framework.ZZDocsPermission();
        /// <summary>
        /// Read only by Retrieves, for the ZZOrderByAsc flag that sets the browse direction.
        /// </summary>
        private Ixlelin.Framework.ZZSetting _Setting = new Ixlelin.Framework.ZZSetting();

        /// <summary>
        /// Formats the ZADD_DATE and ZCHG_DATE audit values into the UZADD_DATE and UZCHG_DATE
        /// strings shown on the entity.
        /// </summary>
        private Ixlelin.Framework.Util.XConvert _Convert = new Ixlelin.Framework.Util.XConvert();

        public UID02206AM()
        {
            // The code set here is "UID02206A", without the trailing M of the class name. The
            // permission checks, the stored query and the error keys use this same code.
            objDefault.UID_CODE = "UID02206A";
        }

        /// <summary>
        /// Has to run after the base class has set Trans, ZZLiveBlock and ZZLOGON_ID. It copies
        /// them into the helpers, and no other method hands them over again.
        /// </summary>
        public void Initialize()
        {
            #region 系统预设设定
            //系统资源
            objDefault.ZZLiveBlock = ZZLiveBlock;
            objDefault.Trans = Trans;
            objDefault.ZZLOGON_ID = ZZLOGON_ID;
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            _DataPermission.ZZLiveBlock = ZZLiveBlock;
            _DataPermission.Trans = Trans;
            // The header table is set before DataAccessRight, so the rights loaded here apply to
            // AREHDTM. AddNew later reads ACCESS_AUTH from these rights.
            _DataPermission.TABLE_NAME = "AREHDTM"; //主档
            _DataPermission.ZZLOGON_ID = ZZLOGON_ID;
            _DataPermission.DataAccessRight();
            _DocsPermission.ZZLiveBlock = ZZLiveBlock;
            _DocsPermission.Trans = Trans;
            _Setting.ZZLOGON_ID = ZZLOGON_ID;
            _Setting.Trans = Trans;
            #endregion
        }


        #region Verify
        /// <summary>
        /// Input errors are gathered in _Entity.Exceptions rather than thrown, so a caller sees
        /// every failure together. The one exception is the status check at the end, which throws.
        /// ARE_NO must not be null, because Trim is called on it at once.
        /// </summary>
        public UID02206AE Verify(UID02206AE _Entity)
        {
            // Trimming first makes the status lookup below match the stored key even when the
            // input has surrounding spaces.
            _Entity.ARE_NO = _Entity.ARE_NO.Trim();

            //[必填]檢查
            if (Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.XCHG_RATE))
            {
                _Entity.Exceptions.Add(new LogisticException("XCHG_RATE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.CUS_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.CHQ_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("CHQ_NO", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.TRANS_DATE))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_DATE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.EFFECT_DATE))
            {
                _Entity.Exceptions.Add(new LogisticException("EFFECT_DATE", "DataMiss", ""));
            }

            //[驗証]檢查
            if (!Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
                // TABLE_NAME is switched to the lookup table before AccessCondition so the rights
                // filter applies to ZNCOMPTM. It stays set to that table until the next lookup
                // changes it.
                _DataPermission.TABLE_NAME = "ZNCOMPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                }
                else
                {
                    ZNCOMPTMEntity objZNCOMPTMEntity = (ZNCOMPTMEntity)objEntityContainer[0];
                    if (objZNCOMPTMEntity.Verified)
                    {
                        _Entity.COMP_CODE = objZNCOMPTMEntity.COMP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                    }
                }
            }
            // Checks the order type against ZUODTPTM. AddNew also passes this code to the key
            // generator.
            if (!Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
                _DataPermission.TABLE_NAME = "ZUODTPTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                }
                else
                {
                    ZUODTPTMEntity objZUODTPTMEntity = (ZUODTPTMEntity)objEntityContainer[0];
                    if (objZUODTPTMEntity.Verified)
                    {
                        _Entity.ODTP_CODE = objZUODTPTMEntity.ODTP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                    }
                }
            }
            // Checks the currency against CCYRTBM. Only the code is checked here; the rate is not
            // taken from the master row.
            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
                }
                else
                {
                    CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                    if (objCCYRTBMEntity.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
                    }
                }
            }

            // The customer code is matched against the BPN_CODE column of BPNRTBM, not a column of
            // the same name.
            if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                // The entity field CUS_CODE is compared to BPN_CODE, and on success the entity
                // receives BPN_CODE back.
                objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
                _DataPermission.TABLE_NAME = "BPNRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataNotFd", _Entity.CUS_CODE));
                }
                else
                {
                    BPNRTBMEntity objBPNRTBMEntity = (BPNRTBMEntity)objEntityContainer[0];
                    if (objBPNRTBMEntity.Verified)
                    {
                        _Entity.CUS_CODE = objBPNRTBMEntity.BPN_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataNotFd", _Entity.CUS_CODE));
                    }
                }
            }

            //[特別]檢查
            //狀態代號
            CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(AREHDTMEntity));
            objCondition = objRetrieve.NewCondition();
            objCondition.Equals("ARE_NO", _Entity.ARE_NO);

            // The lookup uses objRetrieve and a fresh objCondition, replacing the condition left
            // by the customer lookup above.
            EntityObject objResult = Trans.RetrieveEntity(objRetrieve);
            if (objResult != null)
            {
                AREHDTMEntity objAREHDTMEntity = (AREHDTMEntity)objResult;
                Ixlelin.Framework.ZZStatusCheck objZZStatusCheck = new Ixlelin.Framework.ZZStatusCheck();
                objZZStatusCheck.Trans = Trans;
                // ZZStatusCheck decides whether the stored ODTP_STATUS allows the action in
                // ATVT_CODE, which AddNew sets to "ADDNEW" and Update to "UPDATE" before calling.
                // Caption supplies the message key when the check fails.
                if (!objZZStatusCheck.Validate("ODTP_CODE_HD", objAREHDTMEntity.ODTP_STATUS, _Entity.ATVT_CODE))
                {
                    // Thrown instead of added to Exceptions, so the caller's flow stops here and
                    // the checks collected above are not returned.
                    throw new LogisticException("ODTP_STATUS", objZZStatusCheck.Caption, objAREHDTMEntity.ODTP_STATUS);
                }
            }
            return _Entity;
        }

        /// <summary>
        /// Returns one result per input entity, in the same order, and an empty list for an empty
        /// input. An exception thrown while checking one entity ends the loop for all of them.
        /// </summary>
        public List<UID02206AE> Verify(List<UID02206AE> _Entitys)
        {
            List<UID02206AE> ret = new List<UID02206AE>();
            foreach (UID02206AE _Entity in _Entitys)
            {
                ret.Add(Verify(_Entity));
            }
            return ret;
        }
        #endregion

        #region Default
        /// <summary>
        /// Every field is passed through objDefault.getDefault together with its current value.
        /// After that, the currency and customer lookups may overwrite fields. A lookup miss leaves
        /// the values as they are and adds no error, unlike Verify.
        /// </summary>
        public UID02206AE Default(UID02206AE _Entity)
        {
            _Entity.ARE_NO = objDefault.getDefault("ARE_NO", _Entity.ARE_NO);
            _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
            _Entity.ODTP_STATUS = objDefault.getDefault("ODTP_STATUS", _Entity.ODTP_STATUS);
            _Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);
            _Entity.CCY_CODE = objDefault.getDefault("CCY_CODE", _Entity.CCY_CODE);
            _Entity.XCHG_RATE = objDefault.getDefault("XCHG_RATE", _Entity.XCHG_RATE);
            _Entity.CUS_CODE = objDefault.getDefault("CUS_CODE", _Entity.CUS_CODE);
            _Entity.BPN_NAME01 = objDefault.getDefault("BPN_NAME01", _Entity.BPN_NAME01);
            _Entity.CHQ_NO = objDefault.getDefault("CHQ_NO", _Entity.CHQ_NO);
            _Entity.TRANS_DATE = objDefault.getDefault("TRANS_DATE", _Entity.TRANS_DATE);
            _Entity.EFFECT_DATE = objDefault.getDefault("EFFECT_DATE", _Entity.EFFECT_DATE);
            _Entity.DEPOSIT_BIT = objDefault.getDefault("DEPOSIT_BIT", _Entity.DEPOSIT_BIT);
            _Entity.ARE_ODTP_RMKS = objDefault.getDefault("ARE_ODTP_RMKS", _Entity.ARE_ODTP_RMKS);
            _Entity.ARE_DR_AMT = objDefault.getDefault("ARE_DR_AMT", _Entity.ARE_DR_AMT);
            _Entity.ARE_CR_AMT = objDefault.getDefault("ARE_CR_AMT", _Entity.ARE_CR_AMT);
            _Entity.DIFF_DET_AMT = objDefault.getDefault("DIFF_DET_AMT", _Entity.DIFF_DET_AMT);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
            // When the currency is found and Verified, XCHG_RATE is taken from CCYRTBM. The master
            // rate then replaces any rate set by getDefault above.
            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
                // A row that is missing or not Verified leaves CCY_CODE and XCHG_RATE as they
                // were, and no error is added.
                if (objEntityContainer.Count > 0)
                {
                    CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                    if (objCCYRTBMEntity.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                        _Entity.XCHG_RATE = objCCYRTBMEntity.XCHG_RATE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
            // A matching customer fills BPN_NAME01, which replaces the default set for it earlier.
            if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
                _DataPermission.TABLE_NAME = "BPNRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    BPNRTBMEntity objBPNRTBMEntity = (BPNRTBMEntity)objEntityContainer[0];
                    if (objBPNRTBMEntity.Verified)
                    {
                        _Entity.CUS_CODE = objBPNRTBMEntity.BPN_CODE;
                        _Entity.BPN_NAME01 = objBPNRTBMEntity.BPN_NAME01;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            return _Entity;
        }

        /// <summary>
        /// Applies Default to each entity in order and returns the results in a new list.
        /// </summary>
        public List<UID02206AE> Default(List<UID02206AE> _Entitys)
        {
            List<UID02206AE> ret = new List<UID02206AE>();
            foreach (UID02206AE _Entity in _Entitys)
            {
                ret.Add(Default(_Entity));
            }
            return ret;
        }
        #endregion

        #region Search
        /// <summary>
        /// Lists records through the stored statement QID02206A instead of entity criteria. It puts
        /// the rows into a Wxf table on the entity, together with an encoded key string for each
        /// row.
        /// </summary>
        public UID02206AE Search(XEventArgs objEventArgs, UID02206AE _Entity)
        {
            // Without ACCESS right, NotAccessRight is added and the entity is returned with no Wxf
            // set.
            if (!_DocsPermission.AccessRight("UID02206A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02206A", "NotAccessRight", ""));
                return _Entity;
            }

            //抓出所有資料
            ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
            oZZSQLStatement.Trans = Trans;
            oZZSQLStatement.UID_CODE = "UID02206A";
            oZZSQLStatement.ZZLiveBlock = ZZLiveBlock;
            // One more row than the page size is requested. For example, Top 20 gives Restrict 21.
            oZZSQLStatement.Restrict = objEventArgs.Top + 1;
            oZZSQLStatement.Process("QID02206A");
            ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
            // Three filter slots are taken from the event data as the pairs T1/V1, T2/V2 and T3/V3
            // and added to the statement before Make.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            // Make assembles SQLStatement from the stored statement plus the filters added above,
            // so it has to come after every AddXWhereClause call.
            oZZQLite.Make();

            //取得Entity資料
            QueryRows Rows = new QueryRows(Trans);
            Rows.CommandText = oZZQLite.SQLStatement;
            // Reads as many rows as the statement asks for, so the extra row shows more data.
            Rows.Top = oZZSQLStatement.Restrict;
            Rows.Open();

            // The columns are declared in the order of AttributeMappings, between XDeclareStart
            // and XDeclareFinal, before any row is added.
            Wxf wxf = new Wxf();
            wxf.XDeclareStart();
            foreach (AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
            {
                wxf.XDeclare(objAttributeMapping);
            }
            wxf.XDeclareFinal();

            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = Trans;
            // Values are copied by position i. This relies on the statement's column order
            // matching the order of AttributeMappings.
            while (!Rows.EOF)
            {
                // Reset for every row, so each row's key string holds only its own key columns.
                string er_pk_code = "";
                wxf.AddNew();

                int i = 0;
                foreach (AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
                {
                    object lookup_value = Rows[i];
                    wxf[objAttributeMapping.Name] = lookup_value;

                    // Loads metadata for the column behind this mapping. PK_COLUMN_BIT tells
                    // whether the column is part of the table key.
                    oZZCOLUMN.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);
                    if (oZZCOLUMN.PK_COLUMN_BIT)
                    {
                        // Each key column adds Base64Encoder("COLUMN=value"), with "|" between
                        // entries. Two key columns A=1 and B=2 give encoded "A=1", then "|", then
                        // encoded "B=2".
                        if (er_pk_code != "")
                        {
                            er_pk_code += "|";
                        }
                        er_pk_code += ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + lookup_value);
                    }
                    i++;
                }
                // The row's key string is stored with the row, so a later action can find the
                // record a list row came from.
                wxf.PK_DATA = er_pk_code;
                wxf.Update();
                Rows.MoveNext();
            }
            Rows.Close();
            // Rows is closed before the result is set. A user without rights is returned at the
            // top with no Wxf at all.
            _Entity.Wxf = wxf;
            return _Entity;
        }
        #endregion

        #region Retrieves
        /// <summary>
        /// Browses the header table by ARE_NO according to UDEF_CODE and fills the entity from the
        /// first record found. It also fills the master details and the detail totals.
        /// </summary>
        public UID02206AE Retrieves(XEventArgs objEventArgs, UID02206AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02206A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02206A", "NotAccessRight", ""));
                return _Entity;
            }

            // This local variable hides the objRetrieveEntity field, while objCondition is still
            // the shared field.
            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(AREHDTMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;
            objCondition = objRetrieveEntity.NewCondition();
            // When objOrderByAsc is false, every case below swaps its ordering and comparisons, so
            // FIRST, NEXT and the other cases keep their meaning in a descending browse.
            bool objOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
            switch (objEventArgs.UDEF_CODE)
            {
                // There is no condition, only the ordering, so the first row returned is the
                // lowest ARE_NO (or the highest when descending).
                case "FIRST":
                    objRetrieveEntity.OrderBy("ARE_NO", objOrderByAsc);
                    break;
                // The ordering is reversed and the first row is taken. With keys A1, A2 and A3
                // ascending, LAST gives A3.
                case "LAST":
                    objRetrieveEntity.OrderBy("ARE_NO", !objOrderByAsc);
                    break;
                // The search starts after P_DATA when it is set and after ARE_NO otherwise. In
                // ascending order from A2 the condition is ARE_NO > A2 sorted ascending, so A3 is
                // returned.
                case "NEXT":
                    if (_Entity.P_DATA == "")
                    {
                        if (objOrderByAsc)
                            objCondition.GreaterThan("ARE_NO", _Entity.ARE_NO);
                        else
                            objCondition.LessThan("ARE_NO", _Entity.ARE_NO);
                    }
                    else
                    {
                        if (objOrderByAsc)
                            objCondition.GreaterThan("ARE_NO", _Entity.P_DATA);
                        else
                            objCondition.LessThan("ARE_NO", _Entity.P_DATA);
                    }
                    objRetrieveEntity.OrderBy("ARE_NO", objOrderByAsc);
                    break;
                // The search looks before the current ARE_NO and reverses the sort, so the first
                // row is the nearest one before it. From A2 ascending, ARE_NO < A2 sorted
                // descending gives A1.
                case "PREV":
                    if (objOrderByAsc)
                        objCondition.LessThan("ARE_NO", _Entity.ARE_NO);
                    else
                        objCondition.GreaterThan("ARE_NO", _Entity.ARE_NO);
                    objRetrieveEntity.OrderBy("ARE_NO", !objOrderByAsc);
                    break;
                // Same query as FIRST, but an empty result is handled further down by marking the
                // entity Verified instead of adding an error.
                case "CANCEL":
                    objRetrieveEntity.OrderBy("ARE_NO", objOrderByAsc);
                    break;
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
                    String LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    String LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];

                    // The appended ";" means Split always ends with an empty element. For example,
                    // "A;B" becomes "A;B;" and yields A, B and an empty name.
                    LOOKUP_COLUMN_NAME += ";";
                    foreach (string COL_NAME in LOOKUP_COLUMN_NAME.Split(';'))
                    {
                        // When the event data holds more than one entry, each column's expression
                        // goes into its own sub-condition from NewCondition. Otherwise it is added
                        // directly to objCondition. Condition decides how these are combined.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition objConditionGroup = objCondition.NewCondition();
                            objConditionGroup.Expression(COL_NAME, LOOKUP_DATA);
                        }
                        else
                        {
                            objCondition.Expression(COL_NAME, LOOKUP_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("ARE_NO", objOrderByAsc);
                    break;
                // Filters on ARE_NO only when it is non-empty. With an empty key the first record
                // in the current order is returned.
                case "ACTIVETAB":
                    if (_Entity.ARE_NO != "")
                    {
                        objCondition.Equals("ARE_NO", _Entity.ARE_NO);
                    }
                    objRetrieveEntity.OrderBy("ARE_NO", objOrderByAsc);
                    break;
                default:
                    if (_Entity.ARE_NO != "")
                    {
                        objCondition.Equals("ARE_NO", _Entity.ARE_NO);
                    }
                    objRetrieveEntity.OrderBy("ARE_NO", objOrderByAsc);
                    break;
            }
            // Restricts the header query to records the user's data rights allow. TABLE_NAME is
            // set back to the header table, because earlier calls leave it on a lookup table.
            _DataPermission.TABLE_NAME = "AREHDTM";
            _DataPermission.AccessCondition(objCondition);

            // objRetrieveEntity.Top limits how many rows come back, but only the first row is used
            // below.
            List<AREHDTMEntity> objAREHDTMEntitys = Trans.RetrieveEntitys<AREHDTMEntity>(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objAREHDTMEntitys.Count);
            // An empty result on NEXT, PREV, FIRST or LAST adds DataEOF, DataBOF or DataBlank and
            // returns. Any other command then falls through to the branches below.
            if (objAREHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (objAREHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (objAREHDTMEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (objAREHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            else if (objAREHDTMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
            }
            else if (objAREHDTMEntitys.Count == 0)
            {
                //使用於清除功能
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Only the first record is read. Its ordering and conditions were set above so
                // that it is the one the command asked for.
                AREHDTMEntity objAREHDTMEntity = objAREHDTMEntitys[0];
                // Assigned through the type name, so the setting is shared and stays true after
                // this method returns.
                ZZTrace.IXLELIN_DEBUG_LOG = true;
                _Entity.ARE_NO = objAREHDTMEntity.ARE_NO;
                _Entity.COMP_CODE = objAREHDTMEntity.COMP_CODE;
                _Entity.ODTP_STATUS = objAREHDTMEntity.ODTP_STATUS;
                _Entity.ODTP_CODE = objAREHDTMEntity.ODTP_CODE;
                _Entity.CCY_CODE = objAREHDTMEntity.CCY_CODE;
                _Entity.XCHG_RATE = objAREHDTMEntity.XCHG_RATE;
                _Entity.CUS_CODE = objAREHDTMEntity.CUS_CODE;
                _Entity.CHQ_NO = objAREHDTMEntity.CHQ_NO;
                _Entity.TRANS_DATE = objAREHDTMEntity.TRANS_DATE;
                _Entity.EFFECT_DATE = objAREHDTMEntity.EFFECT_DATE;
                _Entity.DEPOSIT_BIT = objAREHDTMEntity.DEPOSIT_BIT;
                _Entity.ARE_ODTP_RMKS = objAREHDTMEntity.ARE_ODTP_RMKS;


                // The audit and security values are copied to the U-prefixed fields, with the
                // dates formatted as strings by _Convert.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAREHDTMEntity.ZADD_DATE);
                _Entity.UZADD_USER = objAREHDTMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAREHDTMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = objAREHDTMEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objAREHDTMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objAREHDTMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objAREHDTMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objAREHDTMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objAREHDTMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objAREHDTMEntity.ZSECURITY_CODE6;

                ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
                if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
                {
                    objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                    _DataPermission.TABLE_NAME = "CCYRTBM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
                    if (objEntityContainer.Count > 0)
                    {
                        CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                        if (objCCYRTBMEntity.Verified)
                        {
                            _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                            _Entity.XCHG_RATE = objCCYRTBMEntity.XCHG_RATE;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }

                ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
                // BPN_NAME01 is not stored on the header, so the customer name comes only from
                // this BPNRTBM lookup.
                if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
                {
                    objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
                    _DataPermission.TABLE_NAME = "BPNRTBM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
                    if (objEntityContainer.Count > 0)
                    {
                        BPNRTBMEntity objBPNRTBMEntity = (BPNRTBMEntity)objEntityContainer[0];
                        if (objBPNRTBMEntity.Verified)
                        {
                            _Entity.CUS_CODE = objBPNRTBMEntity.BPN_CODE;
                            _Entity.BPN_NAME01 = objBPNRTBMEntity.BPN_NAME01;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                }

                // A SIGN_CODE of "D" counts as debit, and any other value counts as credit.
                // Amounts are added as absolute values. For example, rows D 100, C -40 and D 25
                // give DR 125, CR 40 and DIFF 85.
                decimal ARE_DR_AMT = 0, ARE_CR_AMT = 0;
                QueryRows objRows = new QueryRows(Trans);
                // The key is put inside a SQL string literal with each single quote doubled, and
                // null is treated as empty. The key AB'1 becomes 'AB''1'.
                objRows.CommandText = "SELECT * FROM AREDTLM WHERE ARE_NO='" + (_Entity.ARE_NO ?? "").Replace("'", "''") + "'";

                objRows.Open();
                while (!objRows.EOF)
                {
                    if (objRows.getValue("SIGN_CODE") == "D")
                    {
                        ARE_DR_AMT += Math.Abs(objRows.getDecimal("ARE_DET_AMT"));
                    }
                    else
                    {
                        ARE_CR_AMT += Math.Abs(objRows.getDecimal("ARE_DET_AMT"));
                    }
                    objRows.MoveNext();
                }
                objRows.Close();

                _Entity.ARE_DR_AMT = ARE_DR_AMT;
                _Entity.ARE_CR_AMT = ARE_CR_AMT;
                // The difference is debit minus credit, so it is positive when debits are larger.
                _Entity.DIFF_DET_AMT = _Entity.ARE_DR_AMT - _Entity.ARE_CR_AMT;
                // Set only when a record was loaded. It marks the entity as showing a stored
                // record.
                _Entity.DATA_STATUS_CODE = "Verified";
            }
            return _Entity;
        }
        #endregion
        #region AddNew
        /// <summary>
        /// Checks ADDNEW right, runs Verify, has ZZHDKeyLib generate the next ARE_NO and saves a
        /// new header with status Draft. It then refreshes the master details and the totals on the
        /// returned entity only.
        /// </summary>
        public UID02206AE AddNew(UID02206AE _Entity)
        {
            // 使用者權限檢查
            if (!_DocsPermission.AccessRight("UID02206A", ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02206A", "NotAddnewRight", ""));
                return _Entity;
            }

            //輸入資料檢查
            _Entity.ATVT_CODE = "ADDNEW";
            _Entity = Verify(_Entity);
            // Any entry in Exceptions stops the method before a number is generated. This includes
            // entries the entity already carried when it was passed in.
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            //新增AREHDTMEntity
            AREHDTMEntity objAREHDTMEntity = new AREHDTMEntity();
            // The number comes from the company, the order type and the fixed class "ARE". It
            // replaces any ARE_NO the caller entered.
            ZZHDKeyLib oZZHDKeyLib = new ZZHDKeyLib();
            oZZHDKeyLib.Trans = Trans;
            oZZHDKeyLib.COMP_CODE = _Entity.COMP_CODE;
            oZZHDKeyLib.ODTP_CODE = _Entity.ODTP_CODE;
            oZZHDKeyLib.ODTP_CLASS_CODE = "ARE";
            oZZHDKeyLib.Process();
            _Entity.ARE_NO = oZZHDKeyLib.ORD_NO;

            objAREHDTMEntity.ARE_NO = _Entity.ARE_NO;
            // Reads by the key set on the entity itself. Verified turns true when a record with
            // that ARE_NO already exists.
            Trans.RetrieveEntity(objAREHDTMEntity);
            if (objAREHDTMEntity.Verified == true)
            {
                // A generated number that is already taken gives DataExist, and nothing is saved.
                _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataExist", _Entity.ARE_NO));
                return _Entity;
            }

            // Only the add stamp is set. ZCHG_DATE and ZCHG_USER are not set here, so the UZCHG
            // fields copied below come from their unset values.
            objAREHDTMEntity.ZADD_DATE = System.DateTime.Now;
            objAREHDTMEntity.ZADD_USER = ZZLOGON_ID;
            // TABLE_NAME is reset and DataAccessRight runs again because Verify left TABLE_NAME on
            // a lookup table. ACCESS_AUTH then holds the header table's rights, and their security
            // codes are stored on the new record.
            _DataPermission.TABLE_NAME = "AREHDTM";
            _DataPermission.DataAccessRight();
            objAREHDTMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objAREHDTMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objAREHDTMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objAREHDTMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objAREHDTMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objAREHDTMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objAREHDTMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAREHDTMEntity.ZADD_DATE);
            _Entity.UZADD_USER = objAREHDTMEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAREHDTMEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = objAREHDTMEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objAREHDTMEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objAREHDTMEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objAREHDTMEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objAREHDTMEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objAREHDTMEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objAREHDTMEntity.ZSECURITY_CODE6;
            #region Entity Set section.
            //Entity Set section.
            objAREHDTMEntity.ARE_NO = _Entity.ARE_NO;
            objAREHDTMEntity.COMP_CODE = _Entity.COMP_CODE;
            objAREHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
            objAREHDTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
            objAREHDTMEntity.CCY_CODE = _Entity.CCY_CODE;
            objAREHDTMEntity.XCHG_RATE = _Entity.XCHG_RATE;
            objAREHDTMEntity.CUS_CODE = _Entity.CUS_CODE;
            objAREHDTMEntity.CHQ_NO = _Entity.CHQ_NO;
            objAREHDTMEntity.TRANS_DATE = _Entity.TRANS_DATE;
            objAREHDTMEntity.EFFECT_DATE = _Entity.EFFECT_DATE;
            objAREHDTMEntity.DEPOSIT_BIT = _Entity.DEPOSIT_BIT;
            objAREHDTMEntity.ARE_ODTP_RMKS = _Entity.ARE_ODTP_RMKS;
            // The status is forced to Draft after the copy above, replacing the caller's value on
            // both the record and the returned entity.
            _Entity.ODTP_STATUS = "Draft";
            objAREHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
            #endregion
            // The header is written here. Everything after this point changes only the returned
            // entity.
            Trans.SaveChanges(objAREHDTMEntity);



            // Both lookups repeat Retrieves' logic. A different master rate or name appears on the
            // returned entity but not in the saved record.
            ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
            if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                _DataPermission.TABLE_NAME = "CCYRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                    if (objCCYRTBMEntity.Verified)
                    {
                        _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                        _Entity.XCHG_RATE = objCCYRTBMEntity.XCHG_RATE;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
            if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
                _DataPermission.TABLE_NAME = "BPNRTBM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
                if (objEntityContainer.Count > 0)
                {
                    BPNRTBMEntity objBPNRTBMEntity = (BPNRTBMEntity)objEntityContainer[0];
                    if (objBPNRTBMEntity.Verified)
                    {
                        _Entity.CUS_CODE = objBPNRTBMEntity.BPN_CODE;
                        _Entity.BPN_NAME01 = objBPNRTBMEntity.BPN_NAME01;
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }

            // Totals are read for the new number, so they are 0 for both when no AREDTLM rows
            // carry it.
            decimal ARE_DR_AMT = 0, ARE_CR_AMT = 0;
            QueryRows objRows = new QueryRows(Trans);
            objRows.CommandText = "SELECT * FROM AREDTLM WHERE ARE_NO='" + (_Entity.ARE_NO ?? "").Replace("'", "''") + "'";

            objRows.Open();
            while (!objRows.EOF)
            {
                if (objRows.getValue("SIGN_CODE") == "D")
                {
                    ARE_DR_AMT += Math.Abs(objRows.getDecimal("ARE_DET_AMT"));
                }
                else
                {
                    ARE_CR_AMT += Math.Abs(objRows.getDecimal("ARE_DET_AMT"));
                }
                objRows.MoveNext();
            }
            objRows.Close();

            _Entity.ARE_DR_AMT = ARE_DR_AMT;
            _Entity.ARE_CR_AMT = ARE_CR_AMT;
            _Entity.DIFF_DET_AMT = _Entity.ARE_DR_AMT - _Entity.ARE_CR_AMT;
            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }
        #endregion

        #region Update
        /// <summary>
        /// Checks UPDATE right, verifies the input and reloads the header through the update-rights
        /// filter. It copies the editable fields onto the header and saves it, then refreshes the
        /// master details, the totals and the audit fields.
        /// </summary>
        public UID02206AE Update(UID02206AE _Entity)
        {
            // 使用者權限檢查
            if (!_DocsPermission.AccessRight("UID02206A", ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02206A", "NotUpdateRight", ""));
                return _Entity;
            }

            //輸入資料檢查
            _Entity.ATVT_CODE = "UPDATE";
            // An empty key adds DataMiss but Verify still runs, so the key error and any field
            // errors are returned together.
            if (_Entity.ARE_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataMiss", ""));
            }
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            AREHDTMEntity objAREHDTMEntity = new AREHDTMEntity();
            objRetrieveEntity = new CriteriaRetrieve(typeof(AREHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ARE_NO", _Entity.ARE_NO);

            // Only records the user is allowed to update can be found here. A record outside the
            // user's rights is reported as DataNotFd, just like a missing one. TABLE_NAME is set
            // back to the header table, because Verify left it on the last lookup table.
            _DataPermission.TABLE_NAME = "AREHDTM";
            _DataPermission.UpdateCondition(objCondition);
            EntityObject objResult = Trans.RetrieveEntity(objRetrieveEntity);
            if (objResult != null)
            {
                // A record that is found but not Verified is reported the same way as no record.
                if (objResult.Verified)
                {
                    objAREHDTMEntity = (AREHDTMEntity)objResult;
                    // Only the change stamp is set. ZADD_* and the security codes stay as they
                    // were read from the stored record.
                    objAREHDTMEntity.ZCHG_DATE = System.DateTime.Now;
                    objAREHDTMEntity.ZCHG_USER = ZZLOGON_ID;
                    #region Entity Set section.
                    //Entity Set section.
                    objAREHDTMEntity.ARE_NO = _Entity.ARE_NO;
                    objAREHDTMEntity.COMP_CODE = _Entity.COMP_CODE;
                    // Unlike AddNew, the caller's ODTP_STATUS is written as given. The move to it
                    // was checked by ZZStatusCheck in Verify under "UPDATE".
                    objAREHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
                    objAREHDTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
                    objAREHDTMEntity.CCY_CODE = _Entity.CCY_CODE;
                    objAREHDTMEntity.XCHG_RATE = _Entity.XCHG_RATE;
                    objAREHDTMEntity.CUS_CODE = _Entity.CUS_CODE;
                    objAREHDTMEntity.CHQ_NO = _Entity.CHQ_NO;
                    objAREHDTMEntity.TRANS_DATE = _Entity.TRANS_DATE;
                    objAREHDTMEntity.EFFECT_DATE = _Entity.EFFECT_DATE;
                    objAREHDTMEntity.DEPOSIT_BIT = _Entity.DEPOSIT_BIT;
                    objAREHDTMEntity.ARE_ODTP_RMKS = _Entity.ARE_ODTP_RMKS;
                    #endregion
                    // The save happens before the lookups, so a master rate or name found below
                    // reaches only the returned entity.
                    Trans.SaveChanges(objAREHDTMEntity);


                    ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
                    if (!Util.IsNullOrEmpty(_Entity.CCY_CODE))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(CCYRTBMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
                        _DataPermission.TABLE_NAME = "CCYRTBM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            CCYRTBMEntity objCCYRTBMEntity = (CCYRTBMEntity)objEntityContainer[0];
                            if (objCCYRTBMEntity.Verified)
                            {
                                _Entity.CCY_CODE = objCCYRTBMEntity.CCY_CODE;
                                _Entity.XCHG_RATE = objCCYRTBMEntity.XCHG_RATE;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }

                    ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
                    if (!Util.IsNullOrEmpty(_Entity.CUS_CODE))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(BPNRTBMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
                        _DataPermission.TABLE_NAME = "BPNRTBM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
                        if (objEntityContainer.Count > 0)
                        {
                            BPNRTBMEntity objBPNRTBMEntity = (BPNRTBMEntity)objEntityContainer[0];
                            if (objBPNRTBMEntity.Verified)
                            {
                                _Entity.CUS_CODE = objBPNRTBMEntity.BPN_CODE;
                                _Entity.BPN_NAME01 = objBPNRTBMEntity.BPN_NAME01;
                            }
                            else
                            {
                            }
                        }
                        else
                        {
                        }
                    }

                    // Same debit and credit totals as in Retrieves, read for the updated key.
                    decimal ARE_DR_AMT = 0, ARE_CR_AMT = 0;
                    QueryRows objRows = new QueryRows(Trans);
                    objRows.CommandText = "SELECT * FROM AREDTLM WHERE ARE_NO='" + (_Entity.ARE_NO ?? "").Replace("'", "''") + "'";

                    objRows.Open();
                    while (!objRows.EOF)
                    {
                        if (objRows.getValue("SIGN_CODE") == "D")
                        {
                            ARE_DR_AMT += Math.Abs(objRows.getDecimal("ARE_DET_AMT"));
                        }
                        else
                        {
                            ARE_CR_AMT += Math.Abs(objRows.getDecimal("ARE_DET_AMT"));
                        }
                        objRows.MoveNext();
                    }
                    objRows.Close();

                    _Entity.ARE_DR_AMT = ARE_DR_AMT;
                    _Entity.ARE_CR_AMT = ARE_CR_AMT;
                    _Entity.DIFF_DET_AMT = _Entity.ARE_DR_AMT - _Entity.ARE_CR_AMT;
                    // The audit and security fields come from the saved object, so UZCHG_* shows
                    // the stamp just set and UZADD_* shows the original one.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAREHDTMEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objAREHDTMEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAREHDTMEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objAREHDTMEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objAREHDTMEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objAREHDTMEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objAREHDTMEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objAREHDTMEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objAREHDTMEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objAREHDTMEntity.ZSECURITY_CODE6;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataNotFd", ""));
            }
            return _Entity;
        }
        #endregion
        #region Delete
        /// <summary>
        /// Checks DELETE right and the key, then runs the status check. It deletes the header only
        /// when it passes the delete-rights filter, and after that deletes every AREDTLM row with
        /// the same ARE_NO.
        /// </summary>
        public UID02206AE Delete(UID02206AE _Entity)
        {
            // 使用者權限檢查
            if (!_DocsPermission.AccessRight("UID02206A", ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02206A", "NotDeleteRight", ""));
                return _Entity;
            }

            // Read by ZZStatusCheck below. Delete does not call Verify, so the input fields are
            // not checked.
            _Entity.ATVT_CODE = "DELETE";
            // Unlike Update, a missing key returns at once.
            if (_Entity.ARE_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataMiss", ""));
                return _Entity;
            }

            // This first read has no data-rights filter, and it is used only for the status check.
            // When no record is found the check is skipped and the second read reports DataNotFd.
            CriteriaRetrieve objRetTmp = new CriteriaRetrieve(typeof(AREHDTMEntity));
            objCondition = objRetTmp.NewCondition();
            objCondition.Equals("ARE_NO", _Entity.ARE_NO);

            EntityObject objResultTmp = Trans.RetrieveEntity(objRetTmp);
            if (objResultTmp != null)
            {
                AREHDTMEntity objAREHDTMEntity = (AREHDTMEntity)objResultTmp;
                Ixlelin.Framework.ZZStatusCheck objZZStatusCheck = new Ixlelin.Framework.ZZStatusCheck();
                objZZStatusCheck.Trans = Trans;
                if (!objZZStatusCheck.Validate("ODTP_CODE_HD", objAREHDTMEntity.ODTP_STATUS, _Entity.ATVT_CODE))
                {
                    // Thrown rather than added to Exceptions, so nothing is deleted when the
                    // stored status forbids DELETE.
                    throw new LogisticException("ODTP_STATUS", objZZStatusCheck.Caption, objAREHDTMEntity.ODTP_STATUS);
                }
            }


            objRetrieveEntity = new CriteriaRetrieve(typeof(AREHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ARE_NO", _Entity.ARE_NO);
            // The second read is limited to records the user may delete. A record outside those
            // rights is reported as DataNotFd. TABLE_NAME is set back to the header table first.
            _DataPermission.TABLE_NAME = "AREHDTM";
            _DataPermission.DeleteCondition(objCondition);
            EntityObject objResult = Trans.RetrieveEntity(objRetrieveEntity);
            if (objResult != null)
            {
                if (objResult.Verified)
                {
                    // The header goes first, then each detail row found by the same key. When the
                    // header cannot be read through the filter, no detail row is touched.
                    Trans.DeleteEntity(objResult);

                    CriteriaRetrieve objRetrieveAREDTL = new CriteriaRetrieve(typeof(AREDTLMEntity));
                    objCondition = objRetrieveAREDTL.NewCondition();
                    objCondition.Equals("ARE_NO", _Entity.ARE_NO);
                    // Detail rows are read without a data-rights filter.
                    List<EntityObject> objAREDTLEntityContainer = Trans.RetrieveEntitys(objRetrieveAREDTL);
                    for (int j = 0; j < objAREDTLEntityContainer.Count; j++)
                    {
                        Trans.DeleteEntity(objAREDTLEntityContainer[j]);
                    }
                }
                else
                {
                    // A record that is found but not Verified gives DataNotFd and returns before
                    // anything is deleted.
                    _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ARE_NO", "DataNotFd", ""));
            }
            return _Entity;
        }
        #endregion

        #region UserDefine
        /// <summary>
        /// Ignores objEventArgs and returns the entity unchanged.
        /// </summary>
        public UID02206AE UserDefine(XEventArgs objEventArgs, UID02206AE _Entity)
        {
            return _Entity;
        }
        #endregion
    }
}
