/*
 * Builds and renders the UID08022A web page: a data-entry form over GRNHDTM fields, a search box,
 * and a paged grid of records. OnInit has to run first. It reads the request state from XStatus,
 * opens a StreamContext on the configured database, and shares it with every component. It then
 * builds the captions, the lookup options, the form controls, the CDF controls, the
 * permission-gated audit captions, and the cell panel, and hands all of them to one Window.
 * setValue copies control text into the UID08022AE entity, and getValue copies the entity back
 * into the controls. Render relies on the Trans and panels that OnInit created: it builds the
 * toolbar, writes the view status back into XStatus, applies any search filter to the grid, and
 * renders the window.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Dot.StreamObject;
using Ixlelin.UserDefine.Module;
using Util = Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    public class UID08022AV
    {
        private const string ZFILE_NAME = "UID08022AV";
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// Form that collects every field control. It is created in OnInit, receives the XDepend
        /// rules, and is then added to oWindow.
        /// </summary>
        private Ixlelin.Framework.UI.XForm oXForm;
        /// <summary>
        /// One StreamContext is opened in OnInit on DbName. The converter, permissions, dbTab,
        /// lookup, window, grid and toolbars all share it, so anything that uses it before OnInit
        /// runs gets null.
        /// </summary>
        private StreamContext Trans;

        /// <summary>
        /// Starts as an empty WebPanels but is replaced in OnInit by the panels dbTab creates.
        /// getValue writes XREC_NO into it, and Render writes view_status and stage.
        /// </summary>
        Ixlelin.Framework.UI.WebPanels objWebPanels = new Ixlelin.Framework.UI.WebPanels();
        Ixlelin.Framework.Business.XEventArgs objXEventArgs = new Ixlelin.Framework.Business.XEventArgs();
        Ixlelin.Framework.ZZDocsPermission _DocsPermission = new Ixlelin.Framework.ZZDocsPermission();
        /// <summary>
        /// Request state. OnInit reads event, language and view keys from it and stores ZZXUID_CODE
        /// and ZZUSQL_CODE. setValue checks IsPostBack. Render writes the view status and stage
        /// back so that the next request's OnInit can read them.
        /// </summary>
        XStatus _STATUS_DATA = new XStatus();
        /// <summary>
        /// Holds the user's search text through ZZLookup. Render builds a grid filter from it only
        /// when it is non-empty and ZZWebOption is non-empty too.
        /// </summary>
        WebLookup _WebLookup = new WebLookup();

        /// <summary>
        /// Column chooser for the search. Its Add entries pair a TABLE.COLUMN key with a caption,
        /// and its Text selects which column or columns the search text filters on.
        /// </summary>
        Ixlelin.Framework.UI.WebOption _WebOption = new Ixlelin.Framework.UI.WebOption();
        
        Ixlelin.Framework.UI.Window oWindow = new Ixlelin.Framework.UI.Window();
        /// <summary>
        /// Replaced in Render by the buttons that dbToolbar produces, before it is added to the
        /// window.
        /// </summary>
        WebBTNS objWebBTNS = new WebBTNS();
        /// <summary>
        /// Paged grid bound to QID08022A. Render passes it the view codes, the current record key
        /// and any search filter before it processes.
        /// </summary>
        WebCellsPanel _WebCellsPanel = new WebCellsPanel();
        /// <summary>
        /// Read-only captions for the security, stage and audit values. They are filled by getValue
        /// or Render and added to the form only when the logon id passes the SECURITY_CODE access
        /// check.
        /// </summary>
        WebCaption objGRNHDTM_USECURITY_CODE1 = new WebCaption();
        WebCaption objGRNHDTM_USECURITY_CODE2 = new WebCaption();
        WebCaption objGRNHDTM_USECURITY_CODE3 = new WebCaption();
        WebCaption objGRNHDTM_USECURITY_CODE4 = new WebCaption();
        WebCaption objGRNHDTM_USECURITY_CODE5 = new WebCaption();
        WebCaption objGRNHDTM_USECURITY_CODE6 = new WebCaption();
        WebCaption objGRNHDTM_UZADD_DATE = new WebCaption();
        WebCaption objGRNHDTM_UZADD_USER = new WebCaption();
        WebCaption objGRNHDTM_UZCHG_DATE = new WebCaption();
        WebCaption objGRNHDTM_UZCHG_USER = new WebCaption();
        WebCaption objGRNHDTM_USECURITY_RIGHT = new WebCaption();
        WebCaption objGRNHDTM_USTAGE_CODE = new WebCaption();
        /// <summary>
        /// Hidden holder for the UXDIR code. Unlike the captions around it, it is added to the form
        /// for every user.
        /// </summary>
        WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
        WebCaption objGRNHDTM_XUID_CODE = new WebCaption();
        /// <summary>
        /// One control per row that ZZCDF returns, built in OnInit. The most recently added control
        /// is always at index Count - 1.
        /// </summary>
        List<AComponent> _ZZCDFElect = new List<AComponent>();

        /// <summary>
        /// Passed to the window at the end of Render so the window can report them.
        /// </summary>
        public List<Dot.StreamObject.LogisticException> Exceptions = new List<Dot.StreamObject.LogisticException>();
        private String _ATVT_CODE = "";

        String UID_CODE = "UID08022A";
        private String _DbName = "";
        /// <summary>
        /// Defaults to NONE. Render takes the toolbar status from the entity's own
        /// DATA_STATUS_CODE, not from this value.
        /// </summary>
        private String _DATA_STATUS_CODE = "NONE";
        private String _LOGON_LANG = "";
        private String _ZZLiveBlock = "";
        private String _ZZEventOpts = "";
        private String _ZZVIEW_STATUS_CODE = "";
        private String _ZZVIEW_STAGEU_CODE = "";
        private String _ZZEventStatus = "";
        private String _ZZEventStage = "";
        private String _ZZEventArgs = "";

        private String _ZZLOGON_ID = "";

        XConvert _Convert = new XConvert();
        ZZCaptions _Captions = new ZZCaptions();

        /// <summary>
        /// Does nothing. All setup happens in OnInit because it needs the HttpContext.
        /// </summary>
        public UID08022AV()
        {
        }

        /// <summary>
        /// Record shown on the form. setValue fills it from the controls, getValue copies it back,
        /// and Render uses its DATA_STATUS_CODE and PK_DATA.
        /// </summary>
        UID08022AE _UID08022AEntity = new UID08022AE();
        WebTextBox objGRNHDTM_REC_NO = new WebTextBox();
        WebTextBox objGRNHDTM_COMP_CODE = new WebTextBox();
        /// <summary>
        /// Each WebBrowser is attached to the text box declared just before it in OnInit and picks
        /// values for that box.
        /// </summary>
        Ixlelin.Framework.UI.WebBrowser objGRNHDTM_COMP_CODEBrw = new Ixlelin.Framework.UI.WebBrowser();
        WebTextBox objGRNHDTM_ODTP_STATUS = new WebTextBox();
        WebTextBox objGRNHDTM_TRANS_CODE = new WebTextBox();
        Ixlelin.Framework.UI.WebBrowser objGRNHDTM_TRANS_CODEBrw = new Ixlelin.Framework.UI.WebBrowser();
        WebTextBox objVARIABLE_TRANS_NAME01 = new WebTextBox();
        WebTextBox objGRNHDTM_WH_CODE = new WebTextBox();
        Ixlelin.Framework.UI.WebBrowser objGRNHDTM_WH_CODEBrw = new Ixlelin.Framework.UI.WebBrowser();
        WebTextBox objVARIABLE_WH_NAME01 = new WebTextBox();
        WebTextBox objGRNHDTM_ODTP_CODE = new WebTextBox();
        Ixlelin.Framework.UI.WebBrowser objGRNHDTM_ODTP_CODEBrw = new Ixlelin.Framework.UI.WebBrowser();
        WebDateBox objGRNHDTM_TRANS_DATE = new WebDateBox();
        WebTextBox objGRNHDTM_VEN_CODE = new WebTextBox();
        Ixlelin.Framework.UI.WebBrowser objGRNHDTM_VEN_CODEBrw = new Ixlelin.Framework.UI.WebBrowser();
        WebTextBox objVARIABLE_VEN_NAME01 = new WebTextBox();
        WebTextBox objGRNHDTM_REFX_NO = new WebTextBox();
        WebMemoBox objGRNHDTM_GRN_ODTP_RMKS = new WebMemoBox();
        public UID08022AE Entity
        {
            get { return _UID08022AEntity; }
            set { _UID08022AEntity = value; }
        }
        /// <summary>
        /// Moves control text into the entity, converting each field through _Convert. TRANS_DATE
        /// is the only field converted to a DateTime, and the other fields stay strings.
        /// </summary>
        public void setValue()
        {
            _UID08022AEntity.REC_NO = _Convert.ToString(objGRNHDTM_REC_NO.Text);
            // When XStatus has no IsPostBack value, a non-empty lnk_GRNHDTM_REC_NO request value
            // replaces the REC_NO just read from the text box. For example, if the request carries
            // lnk_GRNHDTM_REC_NO=00012 on that request, REC_NO becomes 00012 whatever the box
            // held. An empty request value keeps the box's text.
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_GRNHDTM_REC_NO") != "")
                    _UID08022AEntity.REC_NO = ZZGeneral.XRequest("lnk_GRNHDTM_REC_NO");
            }
            _UID08022AEntity.COMP_CODE = _Convert.ToString(objGRNHDTM_COMP_CODE.Text);
            _UID08022AEntity.ODTP_STATUS = _Convert.ToString(objGRNHDTM_ODTP_STATUS.Text);
            _UID08022AEntity.TRANS_CODE = _Convert.ToString(objGRNHDTM_TRANS_CODE.Text);
            _UID08022AEntity.TRANS_NAME01 = _Convert.ToString(objVARIABLE_TRANS_NAME01.Text);
            _UID08022AEntity.WH_CODE = _Convert.ToString(objGRNHDTM_WH_CODE.Text);
            _UID08022AEntity.WH_NAME01 = _Convert.ToString(objVARIABLE_WH_NAME01.Text);
            _UID08022AEntity.ODTP_CODE = _Convert.ToString(objGRNHDTM_ODTP_CODE.Text);
            _UID08022AEntity.TRANS_DATE = _Convert.ToDateTime(objGRNHDTM_TRANS_DATE.Text);
            _UID08022AEntity.VEN_CODE = _Convert.ToString(objGRNHDTM_VEN_CODE.Text);
            _UID08022AEntity.VEN_NAME01 = _Convert.ToString(objVARIABLE_VEN_NAME01.Text);
            _UID08022AEntity.REFX_NO = _Convert.ToString(objGRNHDTM_REFX_NO.Text);
            _UID08022AEntity.GRN_ODTP_RMKS = _Convert.ToString(objGRNHDTM_GRN_ODTP_RMKS.Text);
        }

        /// <summary>
        /// Reverse of setValue: copies entity values into the controls. It also fills the security
        /// and audit captions, which setValue never reads back.
        /// </summary>
        public void getValue()
        {
            // Also stores REC_NO in the panels under XREC_NO, in addition to the text box.
            objWebPanels["UID08022A", "XREC_NO"] = _Convert.ToString(_UID08022AEntity.REC_NO);
            objGRNHDTM_REC_NO.Text = _Convert.ToString(_UID08022AEntity.REC_NO);
            objGRNHDTM_COMP_CODE.Text = _Convert.ToString(_UID08022AEntity.COMP_CODE);
            objGRNHDTM_ODTP_STATUS.Text = _Convert.ToString(_UID08022AEntity.ODTP_STATUS);
            objGRNHDTM_TRANS_CODE.Text = _Convert.ToString(_UID08022AEntity.TRANS_CODE);
            objVARIABLE_TRANS_NAME01.Text = _Convert.ToString(_UID08022AEntity.TRANS_NAME01);
            objGRNHDTM_WH_CODE.Text = _Convert.ToString(_UID08022AEntity.WH_CODE);
            objVARIABLE_WH_NAME01.Text = _Convert.ToString(_UID08022AEntity.WH_NAME01);
            objGRNHDTM_ODTP_CODE.Text = _Convert.ToString(_UID08022AEntity.ODTP_CODE);
            objGRNHDTM_TRANS_DATE.Text = _Convert.ToString(_UID08022AEntity.TRANS_DATE);
            objGRNHDTM_VEN_CODE.Text = _Convert.ToString(_UID08022AEntity.VEN_CODE);
            objVARIABLE_VEN_NAME01.Text = _Convert.ToString(_UID08022AEntity.VEN_NAME01);
            objGRNHDTM_REFX_NO.Text = _Convert.ToString(_UID08022AEntity.REFX_NO);
            objGRNHDTM_GRN_ODTP_RMKS.Text = _Convert.ToString(_UID08022AEntity.GRN_ODTP_RMKS);
            // These captions take the entity strings directly without _Convert. USECURITY_RIGHT is
            // turned to text with ToString, so it must not be null here.
            objGRNHDTM_USECURITY_CODE1.Text = _UID08022AEntity.USECURITY_CODE1;
            objGRNHDTM_USECURITY_CODE2.Text = _UID08022AEntity.USECURITY_CODE2;
            objGRNHDTM_USECURITY_CODE3.Text = _UID08022AEntity.USECURITY_CODE3;
            objGRNHDTM_USECURITY_CODE4.Text = _UID08022AEntity.USECURITY_CODE4;
            objGRNHDTM_USECURITY_CODE5.Text = _UID08022AEntity.USECURITY_CODE5;
            objGRNHDTM_USECURITY_CODE6.Text = _UID08022AEntity.USECURITY_CODE6;
            objGRNHDTM_USECURITY_RIGHT.Text = _UID08022AEntity.USECURITY_RIGHT.ToString();
            objGRNHDTM_UZADD_DATE.Text = _UID08022AEntity.UZADD_DATE;
            objGRNHDTM_UZADD_USER.Text = _UID08022AEntity.UZADD_USER;
            objGRNHDTM_UZCHG_DATE.Text = _UID08022AEntity.UZCHG_DATE;
            objGRNHDTM_UZCHG_USER.Text = _UID08022AEntity.UZCHG_USER;
        }
        /// <summary>
        /// Builds the whole page for one request. The order matters: DbName comes before Trans is
        /// created, Trans comes before every component that receives it, and all fields,
        /// dependencies and panels are added before oWindow.OnInit at the end.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            UID_CODE = "UID08022A";
            DbName = ZZGeneral.DbName();
            // XStatus is initialised from the request first, so the reads below see this request's
            // values.
            _STATUS_DATA.OnInit(objHttpContext);
            // Records this page's id and query code in the shared state. The grid later uses the
            // same QID08022A code.
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID08022A";

            // The event, language and view values are copied from XStatus into the properties, and
            // the rest of OnInit and Render uses those properties.
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            // Created only after DbName is set, because the context is opened on that name.
            Trans = new StreamContext(DbName);

            ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

            Ixlelin.Framework.XLiveManagement oXLiveManagement = Ixlelin.Framework.XLiveManagement.getInstance();
            oXLiveManagement.DbName = DbName;

            // The logon id comes from the live block named by ZZLiveBlock. It is used later for
            // the SECURITY_CODE access check.
            ZZLOGON_ID = oXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");

            // Falls back to the live block's language only when XStatus carried none.
            if (LOGON_LANG == "")
            {
                LOGON_LANG = oXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
            }
            // The converter needs the live block and Trans before setValue or getValue can use it.
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;

            _DocsPermission.Trans = Trans;
            // dbTab builds the panel set for UID08022A. That set replaces objWebPanels and is
            // registered with the window, so later writes to objWebPanels reach the rendered page.
            dbTab _dbTab = new dbTab();
            _dbTab.UID_CODE = UID_CODE;
            _dbTab.Trans = Trans;
            _dbTab.Create();
            objWebPanels = _dbTab.Panels;
            oWindow.AddPanels(objWebPanels);

            oWindow.Trans = Trans;
            oWindow.ZZLiveBlock = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;

            ZZSetting _ZZSetting = new ZZSetting();
            _ZZSetting.Trans = Trans;
            _Captions.LoadCaption();
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";
            // The setting is read as a boolean, with YES as the default when it is not configured.
            Boolean _ZZLOOKUP_ANY_COLUMN = _ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
            // When enabled, the any-column entry is added first and the option control's
            // STATUS_CODE and VIEW_STAGEU_CODE are set to HIDDEN. Otherwise it stays at the VIEW
            // status set above.
            if (_ZZLOOKUP_ANY_COLUMN == true)
            {
                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                _WebOption.STATUS_CODE = "HIDDEN";
                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }
            // Each key is TABLE.COLUMN. Render passes the chosen key straight to the grid's where
            // clause, so the keys must match columns that QID08022A selects.
            _WebOption.Add("GRNHDTM.REC_NO", _Captions.Caption(UID_CODE, "lbl_REC_NO"));
            _WebOption.Add("GRNHDTM.COMP_CODE", _Captions.Caption(UID_CODE, "lbl_COMP_CODE"));
            _WebOption.Add("GRNHDTM.ODTP_STATUS", _Captions.Caption(UID_CODE, "lbl_ODTP_STATUS"));
            _WebOption.Add("GRNHDTM.TRANS_CODE", _Captions.Caption(UID_CODE, "lbl_TRANS_CODE"));
            _WebOption.Add("GRNHDTM.WH_CODE", _Captions.Caption(UID_CODE, "lbl_WH_CODE"));
            _WebOption.Add("GRNHDTM.ODTP_CODE", _Captions.Caption(UID_CODE, "lbl_ODTP_CODE"));
            _WebOption.Add("GRNHDTM.VEN_CODE", _Captions.Caption(UID_CODE, "lbl_VEN_CODE"));
            _WebOption.Add("GRNHDTM.REFX_NO", _Captions.Caption(UID_CODE, "lbl_REFX_NO"));
            _WebOption.Add("GRNHDTM.GRN_ODTP_RMKS", _Captions.Caption(UID_CODE, "lbl_GRN_ODTP_RMKS"));

            // The lookup runs under the QDD08022A code and carries the option list, so the search
            // text and the chosen column travel together.
            _WebLookup.UGET_CODE = "QDD08022A";
            _WebLookup.Trans = Trans;
            _WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;
            oWindow.AddLookUp(_WebLookup);

            XOption _XOption = new XOption();
            _XOption.UID_CODE = UID_CODE;
            _XOption.Trans = Trans;
            // XDepend is only configured here. Process runs after every field has been added, just
            // before the form joins the window.
            XDepend _XDepend = new XDepend();
            _XDepend.UID_CODE = UID_CODE;
            _XDepend.Trans = Trans;

            ZZCDF _ZZCDF = new ZZCDF();
            _ZZCDF.UID_CODE = UID_CODE;
            _ZZCDF.Trans = Trans;
            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            // Setup Xform Fields

            // Main Panel
            oXForm.DbName = DbName;
            
            // Each field block follows the same pattern. Name is the control id used in requests
            // and scripts, and STATUS_CODE lists the comma-separated statuses in which the field
            // is editable (an empty value sets none). Index orders the fields in steps of 1000,
            // NEW_LINE starts a row, and AddObject puts the control on the form.
            objGRNHDTM_REC_NO.Name = "Txt_GRNHDTM_REC_NO";
            objGRNHDTM_REC_NO.OnBlurEvents = "";
            // Allows 15 characters. The empty STATUS_CODE and Compulsory false leave REC_NO to be
            // supplied rather than typed in ADDNEW or UPDATE.
            objGRNHDTM_REC_NO.Length = 15;
            objGRNHDTM_REC_NO.Height = 0;
            objGRNHDTM_REC_NO.Decimal_Point = 0;
            objGRNHDTM_REC_NO.STATUS_CODE = "";
            objGRNHDTM_REC_NO.Compulsory = false;

            objGRNHDTM_REC_NO.Caption = _Captions.Caption(UID_CODE, "lbl_REC_NO");
            objGRNHDTM_REC_NO.COLSPAN = 1;
            objGRNHDTM_REC_NO.ROWSPAN = 1;
            objGRNHDTM_REC_NO.Index = 102000;
            objGRNHDTM_REC_NO.NEW_LINE = true;
            objGRNHDTM_REC_NO.NEW_CELL = true;
            objGRNHDTM_REC_NO.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_REC_NO);
            
            objGRNHDTM_COMP_CODE.Name = "Txt_GRNHDTM_COMP_CODE";
            objGRNHDTM_COMP_CODE.OnBlurEvents = "";
            objGRNHDTM_COMP_CODE.Length = 8;
            objGRNHDTM_COMP_CODE.Height = 0;
            objGRNHDTM_COMP_CODE.Decimal_Point = 0;
            // Editable only in ADDNEW, so once a record exists its COMP_CODE cannot be changed
            // here, and it is compulsory when adding.
            objGRNHDTM_COMP_CODE.STATUS_CODE = "ADDNEW";
            objGRNHDTM_COMP_CODE.Compulsory = true;

            objGRNHDTM_COMP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_COMP_CODE");
            objGRNHDTM_COMP_CODE.COLSPAN = 1;
            objGRNHDTM_COMP_CODE.ROWSPAN = 1;
            objGRNHDTM_COMP_CODE.Index = 103000;
            // NEW_LINE false keeps COMP_CODE on the same row as REC_NO, and ODTP_STATUS joins them
            // as the third cell.
            objGRNHDTM_COMP_CODE.NEW_LINE = false;
            objGRNHDTM_COMP_CODE.NEW_CELL = true;
            objGRNHDTM_COMP_CODE.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_COMP_CODE);
            // The browser is attached after AddObject. It picks through the COMP_CODE lookup and
            // fills the box from ZNCOMPTM.COMP_CODE.
            objGRNHDTM_COMP_CODE.Browser = objGRNHDTM_COMP_CODEBrw;
            objGRNHDTM_COMP_CODEBrw.UGET_CODE = "COMP_CODE";
            objGRNHDTM_COMP_CODEBrw.Data_Viewer = "";
            objGRNHDTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
            // When the box loses focus, the page runs RefreshData with the lookup code, the XREF
            // mode and this control's name.
            objGRNHDTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_GRNHDTM_COMP_CODE');";

            // The box carries the same UGET_CODE as its browser.
            objGRNHDTM_COMP_CODE.UGET_CODE = "COMP_CODE";
            
            objGRNHDTM_ODTP_STATUS.Name = "Txt_GRNHDTM_ODTP_STATUS";
            objGRNHDTM_ODTP_STATUS.OnBlurEvents = "";
            objGRNHDTM_ODTP_STATUS.Length = 8;
            objGRNHDTM_ODTP_STATUS.Height = 0;
            objGRNHDTM_ODTP_STATUS.Decimal_Point = 0;
            objGRNHDTM_ODTP_STATUS.STATUS_CODE = "";
            objGRNHDTM_ODTP_STATUS.Compulsory = false;

            objGRNHDTM_ODTP_STATUS.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_STATUS");
            objGRNHDTM_ODTP_STATUS.COLSPAN = 1;
            objGRNHDTM_ODTP_STATUS.ROWSPAN = 1;
            objGRNHDTM_ODTP_STATUS.Index = 104000;
            objGRNHDTM_ODTP_STATUS.NEW_LINE = false;
            objGRNHDTM_ODTP_STATUS.NEW_CELL = true;
            objGRNHDTM_ODTP_STATUS.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_ODTP_STATUS);
            
            objGRNHDTM_TRANS_CODE.Name = "Txt_GRNHDTM_TRANS_CODE";
            objGRNHDTM_TRANS_CODE.OnBlurEvents = "";
            objGRNHDTM_TRANS_CODE.Length = 8;
            objGRNHDTM_TRANS_CODE.Height = 0;
            objGRNHDTM_TRANS_CODE.Decimal_Point = 0;
            // Editable in both ADDNEW and UPDATE, and compulsory.
            objGRNHDTM_TRANS_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objGRNHDTM_TRANS_CODE.Compulsory = true;

            objGRNHDTM_TRANS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_CODE");
            objGRNHDTM_TRANS_CODE.COLSPAN = 1;
            objGRNHDTM_TRANS_CODE.ROWSPAN = 1;
            objGRNHDTM_TRANS_CODE.Index = 105000;
            objGRNHDTM_TRANS_CODE.NEW_LINE = true;
            objGRNHDTM_TRANS_CODE.NEW_CELL = true;
            objGRNHDTM_TRANS_CODE.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_TRANS_CODE);
            objGRNHDTM_TRANS_CODE.Browser = objGRNHDTM_TRANS_CODEBrw;
            // Picks TRANCDM.TRANS_CODE through the UGET0150A lookup.
            objGRNHDTM_TRANS_CODEBrw.UGET_CODE = "UGET0150A";
            objGRNHDTM_TRANS_CODEBrw.Data_Viewer = "";
            objGRNHDTM_TRANS_CODEBrw.ACTIVE_FIELD = "TRANCDM.TRANS_CODE";
            objGRNHDTM_TRANS_CODE.OnBlurEvents = "RefreshData('UGET0150A','XREF','Txt_GRNHDTM_TRANS_CODE');";
            objGRNHDTM_TRANS_CODE.OnBlurEvents = "RefreshData('BXD20148A','VIEW','Txt_GRNHDTM_TRANS_CODE');";

            objGRNHDTM_TRANS_CODE.UGET_CODE = "UGET0150A";
            
            objVARIABLE_TRANS_NAME01.Name = "Txt_VARIABLE_TRANS_NAME01";
            objVARIABLE_TRANS_NAME01.OnBlurEvents = "";
            // Length 40 and COLSPAN 4 make the TRANS_NAME01 box wide. NEW_LINE false places it on
            // the TRANS_CODE row.
            objVARIABLE_TRANS_NAME01.Length = 40;
            objVARIABLE_TRANS_NAME01.Height = 0;
            objVARIABLE_TRANS_NAME01.Decimal_Point = 0;
            objVARIABLE_TRANS_NAME01.STATUS_CODE = "";
            objVARIABLE_TRANS_NAME01.Compulsory = false;

            objVARIABLE_TRANS_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_NAME01");
            objVARIABLE_TRANS_NAME01.COLSPAN = 4;
            objVARIABLE_TRANS_NAME01.ROWSPAN = 1;
            objVARIABLE_TRANS_NAME01.Index = 106000;
            objVARIABLE_TRANS_NAME01.NEW_LINE = false;
            objVARIABLE_TRANS_NAME01.NEW_CELL = true;
            objVARIABLE_TRANS_NAME01.LINE_REVEAL = false;

            oXForm.AddObject(objVARIABLE_TRANS_NAME01);
            
            objGRNHDTM_WH_CODE.Name = "Txt_GRNHDTM_WH_CODE";
            objGRNHDTM_WH_CODE.OnBlurEvents = "";
            objGRNHDTM_WH_CODE.Length = 9;
            objGRNHDTM_WH_CODE.Height = 0;
            objGRNHDTM_WH_CODE.Decimal_Point = 0;
            // Editable in ADDNEW and UPDATE but not compulsory, unlike the other coded fields
            // here.
            objGRNHDTM_WH_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objGRNHDTM_WH_CODE.Compulsory = false;

            objGRNHDTM_WH_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_WH_CODE");
            objGRNHDTM_WH_CODE.COLSPAN = 1;
            objGRNHDTM_WH_CODE.ROWSPAN = 1;
            objGRNHDTM_WH_CODE.Index = 107000;
            objGRNHDTM_WH_CODE.NEW_LINE = true;
            objGRNHDTM_WH_CODE.NEW_CELL = true;
            objGRNHDTM_WH_CODE.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_WH_CODE);
            objGRNHDTM_WH_CODE.Browser = objGRNHDTM_WH_CODEBrw;
            // Picks WHCDTBM.WH_CODE through the WH_CODE lookup.
            objGRNHDTM_WH_CODEBrw.UGET_CODE = "WH_CODE";
            objGRNHDTM_WH_CODEBrw.Data_Viewer = "";
            objGRNHDTM_WH_CODEBrw.ACTIVE_FIELD = "WHCDTBM.WH_CODE";
            objGRNHDTM_WH_CODE.OnBlurEvents = "RefreshData('WH_CODE','XREF','Txt_GRNHDTM_WH_CODE');";
            objGRNHDTM_WH_CODE.OnBlurEvents = "RefreshData('BXD20149A','VIEW','Txt_GRNHDTM_WH_CODE');";

            objGRNHDTM_WH_CODE.UGET_CODE = "WH_CODE";
            
            objVARIABLE_WH_NAME01.Name = "Txt_VARIABLE_WH_NAME01";
            objVARIABLE_WH_NAME01.OnBlurEvents = "";
            objVARIABLE_WH_NAME01.Length = 40;
            objVARIABLE_WH_NAME01.Height = 0;
            objVARIABLE_WH_NAME01.Decimal_Point = 0;
            objVARIABLE_WH_NAME01.STATUS_CODE = "";
            objVARIABLE_WH_NAME01.Compulsory = false;

            objVARIABLE_WH_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_WH_NAME01");
            objVARIABLE_WH_NAME01.COLSPAN = 4;
            objVARIABLE_WH_NAME01.ROWSPAN = 1;
            objVARIABLE_WH_NAME01.Index = 108000;
            objVARIABLE_WH_NAME01.NEW_LINE = false;
            objVARIABLE_WH_NAME01.NEW_CELL = true;
            objVARIABLE_WH_NAME01.LINE_REVEAL = false;

            oXForm.AddObject(objVARIABLE_WH_NAME01);
            
            objGRNHDTM_ODTP_CODE.Name = "Txt_GRNHDTM_ODTP_CODE";
            objGRNHDTM_ODTP_CODE.OnBlurEvents = "";
            objGRNHDTM_ODTP_CODE.Length = 8;
            objGRNHDTM_ODTP_CODE.Height = 0;
            objGRNHDTM_ODTP_CODE.Decimal_Point = 0;
            // Like COMP_CODE, it can be set only while adding and is compulsory.
            objGRNHDTM_ODTP_CODE.STATUS_CODE = "ADDNEW";
            objGRNHDTM_ODTP_CODE.Compulsory = true;

            objGRNHDTM_ODTP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_ODTP_CODE");
            objGRNHDTM_ODTP_CODE.COLSPAN = 1;
            objGRNHDTM_ODTP_CODE.ROWSPAN = 1;
            objGRNHDTM_ODTP_CODE.Index = 109000;
            objGRNHDTM_ODTP_CODE.NEW_LINE = true;
            objGRNHDTM_ODTP_CODE.NEW_CELL = true;
            objGRNHDTM_ODTP_CODE.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_ODTP_CODE);
            objGRNHDTM_ODTP_CODE.Browser = objGRNHDTM_ODTP_CODEBrw;
            // Picks ZUODTPTM.ODTP_CODE through the BXD20063A lookup.
            objGRNHDTM_ODTP_CODEBrw.UGET_CODE = "BXD20063A";
            objGRNHDTM_ODTP_CODEBrw.Data_Viewer = "";
            objGRNHDTM_ODTP_CODEBrw.ACTIVE_FIELD = "ZUODTPTM.ODTP_CODE";
            objGRNHDTM_ODTP_CODE.OnBlurEvents = "RefreshData('BXD20063A','XREF','Txt_GRNHDTM_ODTP_CODE');";

            objGRNHDTM_ODTP_CODE.UGET_CODE = "BXD20063A";
            
            objGRNHDTM_TRANS_DATE.Name = "Txt_GRNHDTM_TRANS_DATE";
            objGRNHDTM_TRANS_DATE.OnBlurEvents = "";
            // A date box with Length 0. Its Title uses the general lbl_Date_Column_Title caption,
            // not a UID08022A caption.
            objGRNHDTM_TRANS_DATE.Length = 0;
            objGRNHDTM_TRANS_DATE.Height = 0;
            objGRNHDTM_TRANS_DATE.Decimal_Point = 0;
            objGRNHDTM_TRANS_DATE.STATUS_CODE = "ADDNEW,UPDATE";
            objGRNHDTM_TRANS_DATE.Compulsory = true;

            objGRNHDTM_TRANS_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_DATE");
            objGRNHDTM_TRANS_DATE.COLSPAN = 1;
            objGRNHDTM_TRANS_DATE.ROWSPAN = 1;
            objGRNHDTM_TRANS_DATE.Index = 110000;
            // NEW_LINE false puts TRANS_DATE beside ODTP_CODE on one row.
            objGRNHDTM_TRANS_DATE.NEW_LINE = false;
            objGRNHDTM_TRANS_DATE.NEW_CELL = true;
            objGRNHDTM_TRANS_DATE.LINE_REVEAL = false;
            objGRNHDTM_TRANS_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");

            oXForm.AddObject(objGRNHDTM_TRANS_DATE);
            
            objGRNHDTM_VEN_CODE.Name = "Txt_GRNHDTM_VEN_CODE";
            objGRNHDTM_VEN_CODE.OnBlurEvents = "";
            objGRNHDTM_VEN_CODE.Length = 8;
            objGRNHDTM_VEN_CODE.Height = 0;
            objGRNHDTM_VEN_CODE.Decimal_Point = 0;
            objGRNHDTM_VEN_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objGRNHDTM_VEN_CODE.Compulsory = true;

            objGRNHDTM_VEN_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_CODE");
            objGRNHDTM_VEN_CODE.COLSPAN = 1;
            objGRNHDTM_VEN_CODE.ROWSPAN = 1;
            objGRNHDTM_VEN_CODE.Index = 111000;
            objGRNHDTM_VEN_CODE.NEW_LINE = true;
            objGRNHDTM_VEN_CODE.NEW_CELL = true;
            objGRNHDTM_VEN_CODE.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_VEN_CODE);
            objGRNHDTM_VEN_CODE.Browser = objGRNHDTM_VEN_CODEBrw;
            // Picks VENRTBM.VEN_CODE through the VEN_CODE lookup.
            objGRNHDTM_VEN_CODEBrw.UGET_CODE = "VEN_CODE";
            objGRNHDTM_VEN_CODEBrw.Data_Viewer = "";
            objGRNHDTM_VEN_CODEBrw.ACTIVE_FIELD = "VENRTBM.VEN_CODE";
            objGRNHDTM_VEN_CODE.OnBlurEvents = "RefreshData('VEN_CODE','XREF','Txt_GRNHDTM_VEN_CODE');";
            objGRNHDTM_VEN_CODE.OnBlurEvents = "RefreshData('BXD20147A','VIEW','Txt_GRNHDTM_VEN_CODE');";

            objGRNHDTM_VEN_CODE.UGET_CODE = "VEN_CODE";
            
            objVARIABLE_VEN_NAME01.Name = "Txt_VARIABLE_VEN_NAME01";
            objVARIABLE_VEN_NAME01.OnBlurEvents = "";
            objVARIABLE_VEN_NAME01.Length = 40;
            objVARIABLE_VEN_NAME01.Height = 0;
            objVARIABLE_VEN_NAME01.Decimal_Point = 0;
            objVARIABLE_VEN_NAME01.STATUS_CODE = "";
            objVARIABLE_VEN_NAME01.Compulsory = false;

            objVARIABLE_VEN_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_NAME01");
            // Wide name box on the VEN_CODE row, the same layout as the TRANS and WH name boxes.
            objVARIABLE_VEN_NAME01.COLSPAN = 4;
            objVARIABLE_VEN_NAME01.ROWSPAN = 1;
            objVARIABLE_VEN_NAME01.Index = 112000;
            objVARIABLE_VEN_NAME01.NEW_LINE = false;
            objVARIABLE_VEN_NAME01.NEW_CELL = true;
            objVARIABLE_VEN_NAME01.LINE_REVEAL = false;

            oXForm.AddObject(objVARIABLE_VEN_NAME01);
            
            objGRNHDTM_REFX_NO.Name = "Txt_GRNHDTM_REFX_NO";
            objGRNHDTM_REFX_NO.OnBlurEvents = "";
            objGRNHDTM_REFX_NO.Length = 15;
            objGRNHDTM_REFX_NO.Height = 0;
            objGRNHDTM_REFX_NO.Decimal_Point = 0;
            objGRNHDTM_REFX_NO.STATUS_CODE = "ADDNEW,UPDATE";
            // REFX_NO allows 15 characters, is compulsory, and sits alone on its row.
            objGRNHDTM_REFX_NO.Compulsory = true;

            objGRNHDTM_REFX_NO.Caption = _Captions.Caption(UID_CODE, "lbl_REFX_NO");
            objGRNHDTM_REFX_NO.COLSPAN = 1;
            objGRNHDTM_REFX_NO.ROWSPAN = 1;
            objGRNHDTM_REFX_NO.Index = 113000;
            objGRNHDTM_REFX_NO.NEW_LINE = true;
            objGRNHDTM_REFX_NO.NEW_CELL = true;
            objGRNHDTM_REFX_NO.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_REFX_NO);
            
            objGRNHDTM_GRN_ODTP_RMKS.Name = "Txt_GRNHDTM_GRN_ODTP_RMKS";
            objGRNHDTM_GRN_ODTP_RMKS.OnBlurEvents = "";
            // A memo of 60 characters shown 6 lines high across 4 columns. Its Index of 114000
            // places it last among the fixed fields.
            objGRNHDTM_GRN_ODTP_RMKS.Length = 60;
            objGRNHDTM_GRN_ODTP_RMKS.Height = 6;
            objGRNHDTM_GRN_ODTP_RMKS.Decimal_Point = 0;
            objGRNHDTM_GRN_ODTP_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
            objGRNHDTM_GRN_ODTP_RMKS.Compulsory = false;

            objGRNHDTM_GRN_ODTP_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_GRN_ODTP_RMKS");
            objGRNHDTM_GRN_ODTP_RMKS.COLSPAN = 4;
            objGRNHDTM_GRN_ODTP_RMKS.ROWSPAN = 1;
            objGRNHDTM_GRN_ODTP_RMKS.Index = 114000;
            objGRNHDTM_GRN_ODTP_RMKS.NEW_LINE = true;
            objGRNHDTM_GRN_ODTP_RMKS.NEW_CELL = true;
            objGRNHDTM_GRN_ODTP_RMKS.LINE_REVEAL = false;

            oXForm.AddObject(objGRNHDTM_GRN_ODTP_RMKS);
            
            // Process fills ZZCDFS with one row per custom field for this page, and each row
            // becomes a form control.
            _ZZCDF.Process();
            foreach (VContexts V in _ZZCDF.ZZCDFS)
            {
                // The control type follows CDF_TP_CODE: D gives a date box, L a check box, N a
                // float box, and any other code, including an empty one, a text box.
                if (V.getValue("CDF_TP_CODE") == "D")
                {
                    _ZZCDFElect.Add(new WebDateBox());
                }
                else if (V.getValue("CDF_TP_CODE") == "L")
                {
                    _ZZCDFElect.Add(new WebCheckBox());
                }
                else if (V.getValue("CDF_TP_CODE") == "N")
                {
                    _ZZCDFElect.Add(new WebFloatBox());
                }
                else
                {
                    _ZZCDFElect.Add(new WebTextBox());
                }
                // Names follow Txt_CDF_ plus CDF_CODE. For example, a row with CDF_CODE A7 becomes
                // Txt_CDF_A7.
                _ZZCDFElect[_ZZCDFElect.Count - 1].Name = "Txt_CDF_" + V.getValue("CDF_CODE");
                _ZZCDFElect[_ZZCDFElect.Count - 1].Length = V.getInteger("CDF_LENGTH");
                _ZZCDFElect[_ZZCDFElect.Count - 1].Height = 1;
                _ZZCDFElect[_ZZCDFElect.Count - 1].Decimal_Point = V.getInteger("DECIMAL_POINT");
                _ZZCDFElect[_ZZCDFElect.Count - 1].STATUS_CODE = V.getValue("STATUS_CODE");
                // A nullable column makes the control optional, and a non-nullable one makes it
                // compulsory.
                _ZZCDFElect[_ZZCDFElect.Count - 1].Compulsory = !V.getBoolean("COLUMN_NULLABLE");
                // A LABEL_ID is looked up as a UID08022A caption. Without one, the row's
                // CDF_NAME01 text is shown as is.
                if (V.getValue("LABEL_ID") != "")
                {
                    _ZZCDFElect[_ZZCDFElect.Count - 1].Caption = _Captions.Caption(UID_CODE, V.getValue("LABEL_ID"));
                }
                else
                {
                    _ZZCDFElect[_ZZCDFElect.Count - 1].Caption = V.getValue("CDF_NAME01");
                }
                _ZZCDFElect[_ZZCDFElect.Count - 1].COLSPAN = 1;
                _ZZCDFElect[_ZZCDFElect.Count - 1].ROWSPAN = 1;
                // The position comes from the row's ORDINAL, not a fixed step. For example, an
                // ORDINAL of 105500 would place the field between TRANS_CODE (105000) and
                // TRANS_NAME01 (106000).
                _ZZCDFElect[_ZZCDFElect.Count - 1].Index = V.getInteger("ORDINAL");
                _ZZCDFElect[_ZZCDFElect.Count - 1].NEW_LINE = true;
                _ZZCDFElect[_ZZCDFElect.Count - 1].NEW_CELL = true;
                _ZZCDFElect[_ZZCDFElect.Count - 1].LINE_REVEAL = false;
                oXForm.AddObject(_ZZCDFElect[_ZZCDFElect.Count - 1]);
            }
            // Hidden Panel
            if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE") == true)
            {
                // This block runs only when the logon id has the SECURITY_CODE access right for
                // UID08022A. The captions go in through AuthObject, not AddObject. NEW_LINE on
                // codes 1, 3 and 5 pairs the six codes two per row.
                objGRNHDTM_USECURITY_CODE1.NEW_LINE = true;
                objGRNHDTM_USECURITY_CODE1.Name = "Txt_GRNHDTM_USECURITY_CODE1";
                objGRNHDTM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                oXForm.AuthObject(objGRNHDTM_USECURITY_CODE1);
                objGRNHDTM_USECURITY_CODE2.Name = "Txt_GRNHDTM_USECURITY_CODE2";
                objGRNHDTM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                oXForm.AuthObject(objGRNHDTM_USECURITY_CODE2);
                objGRNHDTM_USECURITY_CODE3.NEW_LINE = true;
                objGRNHDTM_USECURITY_CODE3.Name = "Txt_GRNHDTM_USECURITY_CODE3";
                objGRNHDTM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                oXForm.AuthObject(objGRNHDTM_USECURITY_CODE3);
                objGRNHDTM_USECURITY_CODE4.Name = "Txt_GRNHDTM_USECURITY_CODE4";
                objGRNHDTM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                oXForm.AuthObject(objGRNHDTM_USECURITY_CODE4);
                objGRNHDTM_USECURITY_CODE5.NEW_LINE = true;
                objGRNHDTM_USECURITY_CODE5.Name = "Txt_GRNHDTM_USECURITY_CODE5";
                objGRNHDTM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                oXForm.AuthObject(objGRNHDTM_USECURITY_CODE5);
                objGRNHDTM_USECURITY_CODE6.Name = "Txt_GRNHDTM_USECURITY_CODE6";
                objGRNHDTM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                oXForm.AuthObject(objGRNHDTM_USECURITY_CODE6);
                objGRNHDTM_USECURITY_RIGHT.NEW_LINE = true;
                objGRNHDTM_USECURITY_RIGHT.Name = "Txt_GRNHDTM_USECURITY_RIGHT";
                objGRNHDTM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                oXForm.AuthObject(objGRNHDTM_USECURITY_RIGHT);
                // USTAGE_CODE
                objGRNHDTM_USTAGE_CODE.NEW_LINE = false;
                // Added without NEW_LINE, so it follows USECURITY_RIGHT on the same row. Its text
                // is set in Render from ZZVIEW_STAGEU_CODE, not in getValue.
                objGRNHDTM_USTAGE_CODE.Name = "Txt_GRNHDTM_USTAGE_CODE";
                objGRNHDTM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                oXForm.AuthObject(objGRNHDTM_USTAGE_CODE);
                // The add date and user share one row, and the change date and user share the
                // next.
                objGRNHDTM_UZADD_DATE.NEW_LINE = true;
                objGRNHDTM_UZADD_DATE.Name = "Txt_GRNHDTM_UZADD_DATE";
                objGRNHDTM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                oXForm.AuthObject(objGRNHDTM_UZADD_DATE);
                objGRNHDTM_UZADD_USER.Name = "Txt_GRNHDTM_UZADD_USER";
                objGRNHDTM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                oXForm.AuthObject(objGRNHDTM_UZADD_USER);
                objGRNHDTM_UZCHG_DATE.NEW_LINE = true;
                objGRNHDTM_UZCHG_DATE.Name = "Txt_GRNHDTM_UZCHG_DATE";
                objGRNHDTM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                oXForm.AuthObject(objGRNHDTM_UZCHG_DATE);
                objGRNHDTM_UZCHG_USER.Name = "Txt_GRNHDTM_UZCHG_USER";
                objGRNHDTM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                oXForm.AuthObject(objGRNHDTM_UZCHG_USER);
            }

            // Index 102002 places the hidden box just after REC_NO (102000) in field order. It is
            // added for every user regardless of the access check.
            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
            objDATA_VFS_UXDIR_CODE.Index = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);

            // Holds the fixed page id. It goes through AuthObject for every user, outside the
            // permission block.
            objGRNHDTM_XUID_CODE.NEW_LINE = true;
            objGRNHDTM_XUID_CODE.Name = "Txt_GRNHDTM_XUID_CODE";
            objGRNHDTM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            objGRNHDTM_XUID_CODE.Text = "UID08022A";
            oXForm.AuthObject(objGRNHDTM_XUID_CODE);

            // Runs only after all fixed and CDF fields are on the form, so the dependencies can
            // refer to any of them.
            _XDepend.Process();
            oXForm.AddXDepend(_XDepend.Depends);
            oWindow.AddWebForm(oXForm);
            // WxfCells1st
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            // Grid named Wxf over QID08022A, starting in VIEW status with 15 rows per page.
            _WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID08022A";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.DbName = DbName;
            _WebCellsPanel.PageSize = 15;
            // The grid's own OnInit runs before WxfLook_Up is set and before the window takes the
            // grid.
            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
            // The grid joins the window only when it has a query code, and Render applies the same
            // check before adding filters.
            if (_WebCellsPanel.USQL_CODE != "")
            {
                oWindow.AddWxfPanel(_WebCellsPanel);
            }

            // The window is initialised last, after it has the panels, lookup, form and grid, and
            // its DbName is set just before.
            oWindow.DbName = DbName;
            oWindow.OnInit(objHttpContext);
        }
        
        
        /// <summary>
        /// Pass-through to the lookup's search text, which Render uses for the grid filter.
        /// </summary>
        public string ZZLookup
        {
            get { return _WebLookup.Text; }
            set { _WebLookup.Text = value; }
        }
        /// <summary>
        /// Pass-through to the chosen search column or columns.
        /// </summary>
        public string ZZWebOption
        {
            get { return _WebOption.Text; }
            set { _WebOption.Text = value; }
        }
        public Ixlelin.Framework.UI.WebPanels ZZPanels
        {
            get { return objWebPanels; }
            set { objWebPanels = value; }
        }
        public String DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }
        public String ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        public String ZZLOGON_ID 
        { 
            get { return _ZZLOGON_ID; } 
            set { _ZZLOGON_ID = value; } 
        }
        
        public String ZZEventOpts
        {
            get { return _ZZEventOpts; }
            set { _ZZEventOpts = value; }
        }
        
        public String ZZVIEW_STATUS_CODE
        {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }
        public String ZZVIEW_STAGEU_CODE
        {
            get { return _ZZVIEW_STAGEU_CODE; }
            set { _ZZVIEW_STAGEU_CODE = value; }
        }
        public String ZZEventStatus
        {
            get { return _ZZEventStatus; }
            set { _ZZEventStatus = value; }
        }
        public String ZZEventStage
        {
            get { return _ZZEventStage; }
            set { _ZZEventStage = value; }
        }
        public String ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }
        public String LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }
        public String ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        /// <summary>
        /// Not read by Render, which takes the status from the entity instead.
        /// </summary>
        public String DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
        /// <summary>
        /// Needs OnInit to have run. It builds the toolbar, sends the view status and stage to the
        /// panels, window and grid, adds any search filter, processes the grid, then renders the
        /// window to the writer.
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter)
        {
            // The grid's VIEW_STATUS is copied into the panels before Render overwrites the grid's
            // VIEW_STATUS_CODE further down.
            objWebPanels.setValue("UID08022A", "view_status", _WebCellsPanel.VIEW_STATUS);
            objWebPanels["UID08022A", "stage"] = ZZVIEW_STAGEU_CODE;
            // The BASIC_POST buttons are chosen for the entity's current data status. The
            // resulting XWebBTNS becomes the toolbar added at the window below.
            dbToolbar _dbToolbar = new dbToolbar();
            _dbToolbar.BTNS_CODE = "BASIC_POST;";
            _dbToolbar.UID_CODE = UID_CODE;
            _dbToolbar.Trans = Trans;
            _dbToolbar.DATA_STATUS_CODE = _UID08022AEntity.DATA_STATUS_CODE;
            _dbToolbar.Process();
            objWebBTNS = _dbToolbar.XWebBTNS;

            // The function buttons use the UID08022A_FUNS and Basic_VFS codes with class FUNS, and
            // the print buttons below use class PRINT plus the view stage.
            ZZBTNS _ZZBTNS = new ZZBTNS();
            _ZZBTNS.BTNS_CODE = "UID08022A_FUNS;Basic_VFS";
            _ZZBTNS.UID_CODE = UID_CODE;
            _ZZBTNS.BTN_CLASS_CODE = "FUNS";
            _ZZBTNS.Trans = Trans;
            _ZZBTNS.DATA_STATUS_CODE = _UID08022AEntity.DATA_STATUS_CODE;
            _ZZBTNS.Process();
            if (_ZZBTNS.BTNS != null)
            {
            }
            ZZBTNS _PrintBTNS = new ZZBTNS();

            _PrintBTNS.BTNS_CODE = "ADVANCE;UID08022A";
            _PrintBTNS.UID_CODE = UID_CODE;
            _PrintBTNS.BTN_CLASS_CODE = "PRINT";
            _PrintBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _PrintBTNS.Trans = Trans;
            _PrintBTNS.DATA_STATUS_CODE = _UID08022AEntity.DATA_STATUS_CODE;
            _PrintBTNS.Process();
            if (_PrintBTNS.BTNS != null)
            {
            }
            oWindow.AddToolBar(objWebBTNS);
            // The stage caption shows the current view stage, whether or not the security block
            // added it to the form.
            objGRNHDTM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
            // Writing the view codes back into XStatus lets the next request's OnInit restore
            // them.
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

            _WebCellsPanel.ZZEventArgs = ZZEventArgs;
            // The grid receives the entity's key so it can point at the current record.
            _WebCellsPanel.Pointer_Value = _UID08022AEntity.PK_DATA;
            if (_WebCellsPanel.USQL_CODE != "")
            {
                // A filter is added only when both a column choice and search text are present. If
                // either is empty, the grid runs unfiltered.
                if (_WebOption.Text != "" && _WebLookup.Text != "")
                {
                    // Each column is prefixed with a semicolon, so the list starts with one:
                    // ;GRNHDTM.REC_NO;GRNHDTM.COMP_CODE;… through ;GRNHDTM.GRN_ODTP_RMKS.
                    string cAnyColumn = "";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.REC_NO";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.COMP_CODE";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.ODTP_STATUS";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.TRANS_CODE";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.WH_CODE";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.ODTP_CODE";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.VEN_CODE";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.REFX_NO";
                    cAnyColumn = cAnyColumn + ";GRNHDTM.GRN_ODTP_RMKS";
                    ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
                    // An option text that already holds a semicolon is treated as a ready column
                    // list and passed as is under ZZLOOKUP_ANY_COLUMN.
                    if (_WebOption.Text.IndexOf(";") >= 0)
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                    }
                    else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", cAnyColumn, _WebLookup.Text);
                    }
                    else
                    {
                        _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                    }
                }
            }
            // Called after the view codes, pointer and any where clause are set, so all of them
            // are in place when it runs.
            _WebCellsPanel.Process();
            
            // The window receives the updated XStatus, the exceptions and the shared Trans before
            // it renders the page to the writer.
            oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = "UID08022A";
            oWindow.Template = "";
            oWindow.Trans = Trans;
            oWindow.Exceptions = Exceptions;
            oWindow.Render(objTextWriter);
        }
    }
}
