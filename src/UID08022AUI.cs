/*
 * Handles the server-side events of the UID08022A panel. Process opens a writable StreamContext on
 * the view's database, hands it to the UID08022AM model, and runs base.Process inside a try block
 * that rolls back on any exception and always closes the context. OnInit has to run first, because
 * Process builds the context from the DbName that OnInit copies from the UID08022AV view. Each
 * handler passes the view's UID08022AE entity to one model call. The write handlers commit and
 * show the returned entity only when its Exceptions list is empty, OnRetrieve shows it only when
 * DATA_STATUS_CODE is "Verified", and every handler copies the returned exceptions to the view.
 */
using System;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Class: 입고입력
    /// </summary>
    public class UID08022AUI : BaseAction
    {
        #region Private constant

        /// <summary>
        /// This constant is the tag passed to every ZZTrace call in this class.
        /// </summary>
        private const string ZFILE_NAME     = "UID08022AC";
        private const string IXLELIN_EDITION 	= "MIN";

        #endregion

        #region Private Variables

        /// <summary>
        /// OnRetrieve and OnUserDef share this one event-args object. UDEF_CODE is overwritten on
        /// each call, but OnRetrieve does not clear the Events, STATUS_CODE and Sender values that
        /// OnUserDef sets.
        /// </summary>
        private XEventArgs _XEventArgs 	            = new XEventArgs();
        /// <summary>
        /// Every handler calls this model. It receives the open transaction in Process and the
        /// logon id in OnInit.
        /// </summary>
        private UID08022AM _UID08022AM 	            = new UID08022AM();

        WebLookup objWebLookup          = new WebLookup();
        WebOption objWebOption          = new WebOption();
        /// <summary>
        /// This panel is used only in the ACTIVETAB branch, where its VIEW_STATUS is restored from
        /// the panel contexts.
        /// </summary>
        WebCellsPanel oWebWxfPanel      = new WebCellsPanel();

        private ZZCaptions _Captions 	= new ZZCaptions();
        /// <summary>
        /// The view holds the entity, event codes, panel store and exceptions shown to the user.
        /// Handlers read the entity from it and write their results back to it.
        /// </summary>
        private UID08022AV _UID08022AV	= new UID08022AV();

        #endregion

        #region Constructor
        
        public UID08022AUI()
        {
        }

        #endregion
        
        #region Event Handler

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        /// <param name="cDefined_Code"></param>
        public override void OnRetrieve(string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;

            UID08022AE oUID08022AE = _UID08022AV.Entity;
            UID08022AE objRetEntry;

            // LOOKUP puts the search text and column into the event args for the model. It also
            // saves both in the panel store under "UID08022A" so that a later ACTIVETAB request
            // can restore them.
            if (cDefined_Code == "LOOKUP")
            {
                if (_UID08022AV.ZZWebOption != "")
                {
                    // When ZZWebOption names one specific column, that column is passed to the
                    // model as it is.
                    if (_UID08022AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"]        = _UID08022AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID08022AV.ZZWebOption;

                        _UID08022AV.ZZPanels["UID08022A", "lookup"] = _UID08022AV.ZZLookup;
                        _UID08022AV.ZZPanels["UID08022A", "column"] = _UID08022AV.ZZWebOption;
                    }
                    else
                    {
                        // The any-column option becomes a list of all nine GRNHDTM string columns,
                        // each prefixed with ';', for example
                        // ";GRNHDTM.REC_NO;GRNHDTM.COMP_CODE;...". The panel keeps the
                        // "ZZLOOKUP_ANY_COLUMN" marker instead of the list, so after ACTIVETAB
                        // copies it back into ZZWebOption the next lookup takes this branch again.
                        string cAnyColumn = "";

                        cAnyColumn += ";GRNHDTM.REC_NO";
                        cAnyColumn += ";GRNHDTM.COMP_CODE";
                        cAnyColumn += ";GRNHDTM.ODTP_STATUS";
                        cAnyColumn += ";GRNHDTM.TRANS_CODE";
                        cAnyColumn += ";GRNHDTM.WH_CODE";
                        cAnyColumn += ";GRNHDTM.ODTP_CODE";
                        cAnyColumn += ";GRNHDTM.VEN_CODE";
                        cAnyColumn += ";GRNHDTM.REFX_NO";
                        cAnyColumn += ";GRNHDTM.GRN_ODTP_RMKS";

                        _XEventArgs.Data["LOOKUP_DATA"]        = _UID08022AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cAnyColumn;

                        _UID08022AV.ZZPanels["UID08022A", "lookup"] = _UID08022AV.ZZLookup;
                        _UID08022AV.ZZPanels["UID08022A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    // When no option is chosen, the model searches REC_NO. The panel stores the
                    // empty option, so a lookup restored through ACTIVETAB also falls back to
                    // REC_NO.
                    _XEventArgs.Data["LOOKUP_DATA"]        = _UID08022AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "REC_NO";

                    _UID08022AV.ZZPanels["UID08022A", "lookup"] = _UID08022AV.ZZLookup;
                    _UID08022AV.ZZPanels["UID08022A", "column"] = _UID08022AV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // The PICKUP options are '|'-separated name=value pairs decoded from base64, the
                // same "REC_NO=" pair that PK_DATA encodes. Only REC_NO is read from them.
                Spliter oSpliter = new Spliter(_UID08022AV.ZZEventOpts);
                oSpliter.Separator  = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();

                oUID08022AE.REC_NO = oSpliter["REC_NO"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // ACTIVETAB restores the lookup text, column and stage saved in the panel store,
                // along with the record number saved under "XREC_NO", and then retrieves that
                // record.
                _UID08022AV.ZZLookup      = _UID08022AV.ZZPanels["UID08022A", "lookup"];
                _UID08022AV.ZZWebOption   = _UID08022AV.ZZPanels["UID08022A", "column"];
                _UID08022AV.ZZEventStage  = _UID08022AV.ZZPanels["UID08022A", "stage"];
                oWebWxfPanel.VIEW_STATUS  = _UID08022AV.ZZPanels.getVContexts("UID08022A", "view_status");

                oUID08022AE.REC_NO        = _UID08022AV.ZZPanels["UID08022A", "XREC_NO"];
            }

            // Any other code, such as the "NEXT" that OnDelete passes, skips all three branches
            // and retrieves with the view's entity unchanged.
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

            // Retrieves receives the event args with UDEF_CODE set above. This handler does not
            // commit afterwards.
            objRetEntry = _UID08022AM.Retrieves(_XEventArgs, oUID08022AE);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objRetEntry.DATA_STATUS_CODE);
            foreach (LogisticException oLogisticException in objRetEntry.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLogisticException.Name + " - " + oLogisticException.Logistic + " - " + oLogisticException.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objRetEntry.Exceptions.Count);

            ZZTrace.Debug(ZFILE_NAME, objRetEntry.REC_NO);

            // Both branches apply the same rule: the view's entity and its status and stage codes
            // are replaced only for a "Verified" result, and otherwise the previous entity stays
            // on screen.
            if (cDefined_Code == "LOOKUP")
            {
                if (objRetEntry.DATA_STATUS_CODE == "Verified")
                {
                    _UID08022AV.Entity               = objRetEntry;
                    _UID08022AV.ZZVIEW_STATUS_CODE   = _UID08022AV.ZZEventStatus;
                    _UID08022AV.ZZVIEW_STAGEU_CODE   = _UID08022AV.ZZEventStage;
                }
            }
            else
            {
                if (objRetEntry.DATA_STATUS_CODE == "Verified")
                {
                    _UID08022AV.Entity               = objRetEntry;
                    _UID08022AV.ZZVIEW_STATUS_CODE   = _UID08022AV.ZZEventStatus;
                    _UID08022AV.ZZVIEW_STAGEU_CODE   = _UID08022AV.ZZEventStage;
                }
            }

            // The exceptions reach the view whatever the status is, so a retrieve that is not
            // Verified still reports them.
            _UID08022AV.Exceptions = objRetEntry.Exceptions;
        }

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        public override void OnDefault()
        {
            UID08022AE objRetEntry = _UID08022AM.Default(_UID08022AV.Entity);

            // The commit comes before the view is updated. If there is any exception, nothing is
            // committed here and the view's Entity property is not reassigned.
            if (objRetEntry.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                _UID08022AV.Entity               = objRetEntry;
                _UID08022AV.ZZVIEW_STATUS_CODE   = _UID08022AV.ZZEventStatus;
                _UID08022AV.ZZVIEW_STAGEU_CODE   = _UID08022AV.ZZEventStage;
            }

            _UID08022AV.Exceptions = objRetEntry.Exceptions;
        }

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        public override void OnUpdate()
        {
            // Update receives the entity exactly as the view currently holds it.
            UID08022AE objRetEntry = _UID08022AM.Update(_UID08022AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objRetEntry.DATA_STATUS_CODE);
            foreach (LogisticException oLogisticException in objRetEntry.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLogisticException.Name + " - " + oLogisticException.Logistic + " - " + oLogisticException.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objRetEntry.Exceptions.Count);

            // If there are one or more exceptions, the transaction is left uncommitted, and the
            // finally block in Process closes it without a commit.
            if (objRetEntry.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                _UID08022AV.Entity               = objRetEntry;
                _UID08022AV.ZZVIEW_STATUS_CODE   = _UID08022AV.ZZEventStatus;
                _UID08022AV.ZZVIEW_STAGEU_CODE   = _UID08022AV.ZZEventStage;
            }

            _UID08022AV.Exceptions = objRetEntry.Exceptions;
        }

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        public override void OnAddNew()
        {
            // AddNew's result replaces the view's entity only on success, so the returned entity
            // is shown only after it has been committed.
            UID08022AE objRetEntry = _UID08022AM.AddNew(_UID08022AV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objRetEntry.DATA_STATUS_CODE);
            foreach (LogisticException oLogisticException in objRetEntry.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oLogisticException.Name + " - " + oLogisticException.Logistic + " - " + oLogisticException.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objRetEntry.Exceptions.Count);

            if (objRetEntry.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                _UID08022AV.Entity               = objRetEntry;
                _UID08022AV.ZZVIEW_STATUS_CODE   = _UID08022AV.ZZEventStatus;
                _UID08022AV.ZZVIEW_STAGEU_CODE   = _UID08022AV.ZZEventStage;
            }

            _UID08022AV.Exceptions = objRetEntry.Exceptions;
        }

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        public override void OnDelete()
        {
            UID08022AE objRetEntry = _UID08022AM.Delete(_UID08022AV.Entity);

            if (objRetEntry.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                // The delete is committed before this retrieve runs. "NEXT" matches none of
                // OnRetrieve's branches, so it retrieves with the view's entity as it stands and
                // replaces that entity only if the result is Verified.
                OnRetrieve("NEXT");

                // These codes are set again so that the status and stage follow the event even
                // when the follow-up retrieve was not Verified.
                _UID08022AV.ZZVIEW_STATUS_CODE   = _UID08022AV.ZZEventStatus;
                _UID08022AV.ZZVIEW_STAGEU_CODE   = _UID08022AV.ZZEventStage;
            }

            // This replaces the exceptions that OnRetrieve just stored with the delete's own list.
            _UID08022AV.Exceptions = objRetEntry.Exceptions;
        }

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        /// <param name="cAction_Code"></param>
        /// <param name="cDefined_Code"></param>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            // STATUS_CODE takes the view's current status, which is read here before this handler
            // updates it below on success.
            _XEventArgs.UDEF_CODE         = cDefined_Code;
            _XEventArgs.Events            = cAction_Code;
            _XEventArgs.STATUS_CODE       = _UID08022AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender            = "UID08022A";

            // As in the other handlers, what UserDefine wrote is committed only when it reported
            // no exceptions; a thrown exception makes Process roll it back.
            UID08022AE objRetEntry          = _UID08022AM.UserDefine(_XEventArgs, _UID08022AV.Entity);

            if (objRetEntry.Exceptions.Count == 0)
            {
                this.Trans.Commit();

                _UID08022AV.Entity              = objRetEntry;
                _UID08022AV.ZZVIEW_STATUS_CODE  = _UID08022AV.ZZEventStatus;
                _UID08022AV.ZZVIEW_STAGEU_CODE  = _UID08022AV.ZZEventStage;

                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }

            _UID08022AV.Exceptions = objRetEntry.Exceptions;
        }

        #endregion

        #region Event Driven Process

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        public override void Process()
        {
            // The try block also covers opening the context, so a failure anywhere in the request
            // leads to a rollback. The finally block closes the context whether the request
            // committed, rolled back, or did neither.
            try
            {
                //
                // DB Connect to DBMS
                //
                this.Trans  = new StreamContext(this.DbName);
                // The context is set up before the model gets it, so the model and the handlers
                // here share this one context.
                this.Trans.Writeable = true;

                _UID08022AM.Trans               = this.Trans;
                _UID08022AM.ZZLiveBlock         = _UID08022AV.ZZLiveBlock;

                // Initialize runs only after Trans and ZZLiveBlock have been assigned, so it can
                // use both.
                _UID08022AM.Initialize();

                //
                // Handle the request
                //
                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException objException)
            {
                // The exception is added to the view's current Exceptions list, which may be the
                // list a handler just copied from its result, so it appears next to any exceptions
                // the model reported.
                _UID08022AV.Exceptions.Add(objException);
                ZZTrace.Error(ZFILE_NAME, objException);

                try
                {
                    // A rollback failure is traced but not rethrown, so the finally block still
                    // gets to close the context.
                    this.Trans.RollBack();
                }
                catch (Exception e)
                {
                    ZZTrace.Error(ZFILE_NAME, e);
                }
            }
            catch (Exception e)
            {
                // Other exceptions are only traced and are not added to the view's Exceptions, and
                // a rollback failure in this case is ignored without any trace.
                ZZTrace.Error(ZFILE_NAME, e);

                try
                {
                    this.Trans.RollBack();
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                //
                // Close Connection
                //
                this.Trans.Close();

                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        /// <param name="objHttpContext"></param>
        public override void OnInit(HttpContext objHttpContext)
        {
            // The view is initialized from the request first, because the database name, event
            // args, view status and logon id copied next are all read from it.
            _UID08022AV.OnInit(objHttpContext);
            this.DbName           = _UID08022AV.DbName;
            this.ZZEventArgs      = _UID08022AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID08022AV.ZZVIEW_STATUS_CODE;

            _UID08022AM.ZZLOGON_ID = _UID08022AV.ZZLOGON_ID;

            _UID08022AV.setValue();
        }

        /// <summary>
        /// 서버의 컨트롤 이벤트 발생 시 처리
        /// </summary>
        /// <param name="objTextWriter"></param>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // This calls the view's getValue before its Render, mirroring OnInit, which ends with
            // setValue.
            _UID08022AV.getValue();
            _UID08022AV.Render(objTextWriter);
        }

        #endregion
    }
}
