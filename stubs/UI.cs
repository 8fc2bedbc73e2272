// Stand-in for the framework's Ixlelin.Framework.UI page controls: a plain HTML renderer. The
// page is one form posted back to itself; Window.OnInit reads the posted values back and
// Window.Render writes the exceptions, toolbar, lookup, form, grid and hidden state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>A form control. It is editable when its STATUS_CODE list holds the view status.</summary>
    public class AComponent
    {
        public string Name { get; set; } = "";
        public string Caption { get; set; } = "";
        public string Text { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string OnBlurEvents { get; set; }
        public string UGET_CODE { get; set; }
        public string Title { get; set; }
        public WebBrowser Browser { get; set; }
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public int COLSPAN { get; set; } = 1;
        public int ROWSPAN { get; set; } = 1;
        public int Index { get; set; }
        public bool Compulsory { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }

        internal bool Hidden
        {
            get { return STATUS_CODE == "HIDDEN"; }
        }

        internal virtual bool Posted
        {
            get { return true; }
        }

        internal virtual void RenderControl(HtmlTextWriter w, bool bEditable)
        {
            w.Write("<input type=\"{0}\" name=\"{1}\" value=\"{2}\"{3}{4}>", InputType, Html.A(Name), Html.A(Text),
                Length > 0 ? " size=\"" + Length + "\"" : "", bEditable ? "" : " readonly");
        }

        internal virtual string InputType
        {
            get { return "text"; }
        }
    }

    public class WebTextBox : AComponent
    {
    }

    public class WebDateBox : AComponent
    {
        internal override string InputType
        {
            get { return "date"; }
        }
    }

    public class WebFloatBox : AComponent
    {
        internal override string InputType
        {
            get { return "number\" step=\"any"; }
        }
    }

    public class WebMemoBox : AComponent
    {
        internal override void RenderControl(HtmlTextWriter w, bool bEditable)
        {
            w.Write("<textarea name=\"{0}\" rows=\"{1}\" cols=\"{2}\"{3}>{4}</textarea>", Html.A(Name), Math.Max(Height, 1),
                Math.Max(Length, 20), bEditable ? "" : " readonly", Html.E(Text));
        }
    }

    public class WebCheckBox : AComponent
    {
        internal override void RenderControl(HtmlTextWriter w, bool bEditable)
        {
            w.Write("<input type=\"checkbox\" name=\"{0}\" value=\"Y\"{1}{2}>", Html.A(Name),
                VContexts.IsTrue(Text) ? " checked" : "", bEditable ? "" : " disabled");
        }
    }

    public class WebHideBox : AComponent
    {
    }

    /// <summary>Shows its text; nothing is posted back.</summary>
    public class WebCaption : AComponent
    {
        internal override bool Posted
        {
            get { return false; }
        }

        internal override void RenderControl(HtmlTextWriter w, bool bEditable)
        {
            w.Write("<span id=\"{0}\">{1}</span>", Html.A(Name), Html.E(Text));
        }
    }

    /// <summary>The code lookup attached to a field (a pop-up list in the framework; not drawn here).</summary>
    public class WebBrowser
    {
        public string UGET_CODE { get; set; }
        public string Data_Viewer { get; set; }
        public string ACTIVE_FIELD { get; set; }
    }

    public class XForm
    {
        internal readonly List<AComponent> Objects = new List<AComponent>();
        internal readonly List<AComponent> AuthObjects = new List<AComponent>();

        public string UID_CODE { get; set; }
        public string DbName { get; set; }

        public void AddObject(AComponent oComponent)
        {
            Objects.Add(oComponent);
        }

        /// <summary>The audit and security captions, drawn after the fields.</summary>
        public void AuthObject(AComponent oComponent)
        {
            AuthObjects.Add(oComponent);
        }

        public void AddXDepend(List<string> lstDepends)
        {
        }

        internal void Render(HtmlTextWriter w, string cViewStatus)
        {
            RenderTable(w, "form", Objects.OrderBy(o => o.Index).ToList(), cViewStatus);
            RenderTable(w, "security", AuthObjects, cViewStatus);
        }

        private static void RenderTable(HtmlTextWriter w, string cClass, List<AComponent> lstObjects, string cViewStatus)
        {
            w.Write("<table class=\"{0}\"><tr>", cClass);
            int nCells = 0;
            foreach (AComponent oComponent in lstObjects)
            {
                bool bEditable = cViewStatus != "" && oComponent.STATUS_CODE.Split(',').Contains(cViewStatus);
                if (oComponent.Hidden)
                {
                    w.Write("<td hidden><input type=\"hidden\" name=\"{0}\" value=\"{1}\"></td>", Html.A(oComponent.Name), Html.A(oComponent.Text));
                    continue;
                }
                if (oComponent.NEW_LINE && nCells > 0) w.Write("</tr><tr>");
                w.Write("<th>{0}{1}</th><td colspan=\"{2}\">", Html.E(oComponent.Caption), oComponent.Compulsory ? " *" : "", oComponent.COLSPAN);
                oComponent.RenderControl(w, bEditable);
                w.Write("</td>");
                nCells++;
            }
            w.Write("</tr></table>");
        }
    }

    /// <summary>Values kept per panel and name; they travel between requests as hidden fields.</summary>
    public class WebPanels
    {
        internal const string PREFIX = "ZZP.";
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public string this[string cPanel, string cName]
        {
            get { string cValue; return Values.TryGetValue(cPanel + "." + cName, out cValue) ? cValue : ""; }
            set { Values[cPanel + "." + cName] = value ?? ""; }
        }

        public VContexts getVContexts(string cPanel, string cName)
        {
            Spliter oSpliter = new Spliter(this[cPanel, cName]) { Separator = '|', Separatorb = '=', DecodeBase64 = true };
            oSpliter.Split();
            VContexts oContexts = new VContexts();
            foreach (KeyValuePair<string, string> oValue in oSpliter.Values) oContexts.Values[oValue.Key] = oValue.Value;
            return oContexts;
        }

        public void setValue(string cPanel, string cName, VContexts oContexts)
        {
            this[cPanel, cName] = oContexts.ToString();
        }
    }

    /// <summary>
    /// The page state. ZZVIEW_STATUS_CODE, ZZVIEW_STAGEU_CODE, ZZLiveBlock, LOGON_LANG and
    /// IsPostBack are written back as hidden fields; the one-shot event values are not.
    /// </summary>
    public class XStatus
    {
        internal static readonly string[] KEPT = { "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZLiveBlock", "LOGON_LANG" };
        private readonly Dictionary<string, string> _Values = new Dictionary<string, string>();
        private HttpRequest _Request;

        public void OnInit(HttpContext objHttpContext)
        {
            _Request = objHttpContext.Request;
        }

        public string this[string cName]
        {
            get
            {
                string cValue;
                if (_Values.TryGetValue(cName, out cValue)) return cValue;
                return _Request == null ? "" : ZZGeneral.XRequest(_Request, cName);
            }
            set { _Values[cName] = value ?? ""; }
        }
    }

    public class WebOption
    {
        internal readonly List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();

        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string STATUS_CODE { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }

        public void Add(string cKey, string cCaption)
        {
            Options.Add(new KeyValuePair<string, string>(cKey, cCaption));
        }
    }

    /// <summary>The quick lookup: a column choice (XWebOption) and a text.</summary>
    public class WebLookup
    {
        public string Name { get; set; } = "Txt_Quick_Value";
        public string Text { get; set; } = "";
        public string UGET_CODE { get; set; }
        public string DbName { get; set; }
        public StreamContext Trans { get; set; }
        public WebOption XWebOption { get; set; }

        internal void Render(HtmlTextWriter w)
        {
            w.Write("<div class=\"lookup\"><select name=\"{0}\"><option value=\"\"></option>", Html.A(XWebOption.Name));
            foreach (KeyValuePair<string, string> oOption in XWebOption.Options)
            {
                w.Write("<option value=\"{0}\"{1}>{2}</option>", Html.A(oOption.Key), oOption.Key == XWebOption.Text ? " selected" : "", Html.E(oOption.Value));
            }
            w.Write("</select> <input type=\"text\" name=\"{0}\" value=\"{1}\"></div>", Html.A(Name), Html.A(Text));
        }
    }

    public class WebButton
    {
        public string Caption;
        public string EventArgs;
        public string EventStatus;
    }

    /// <summary>Toolbar buttons; each posts its ZZEventArgs and the view status it leads to.</summary>
    public class WebBTNS
    {
        public List<WebButton> Buttons = new List<WebButton>();

        internal void Render(HtmlTextWriter w)
        {
            w.Write("<div class=\"toolbar\">");
            foreach (WebButton oButton in Buttons)
            {
                w.Write("<button type=\"submit\" name=\"ZZEventArgs\" value=\"{0}\" formaction=\"?ZZEventStatus={1}\">{2}</button> ",
                    Html.A(oButton.EventArgs), HttpUtility.UrlEncode(oButton.EventStatus), Html.E(oButton.Caption));
            }
            w.Write("</div>");
        }
    }

    /// <summary>
    /// The grid: runs the stored query USQL_CODE with its where clauses and shows PageSize rows a
    /// page, each with a pick button that posts RETRIEVE/PICKUP and the row's PK_DATA.
    /// </summary>
    public class WebCellsPanel
    {
        private readonly List<string[]> _Clauses = new List<string[]>();
        private int _Page = 1;
        internal Wxf Rows = new Wxf();

        public string ZZMUKI_EDITION { get; set; }
        public string Name { get; set; } = "";
        public string UID_CODE { get; set; }
        public string USQL_CODE { get; set; } = "";
        public string STATUS_CODE { get; set; }
        public bool IsRender { get; set; }
        public string DbName { get; set; }
        public int PageSize { get; set; }
        public bool WxfLook_Up { get; set; }
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public string ZZEventArgs { get; set; }
        public string Pointer_Value { get; set; }

        /// <summary>The grid's own state: the page shown (PAGE).</summary>
        public VContexts VIEW_STATUS
        {
            get { VContexts oContexts = new VContexts(); oContexts.Values["PAGE"] = _Page.ToString(); return oContexts; }
            set { _Page = Math.Max(value.getInteger("PAGE"), 1); }
        }

        public void OnInit(HttpContext objHttpContext)
        {
            int nPage;
            if (int.TryParse(ZZGeneral.XRequest(objHttpContext.Request, Name + "_PAGE"), out nPage)) _Page = Math.Max(nPage, 1);
        }

        public void AddXWhereClause(string cMode, string cColumns, string cValue)
        {
            _Clauses.Add(new[] { cMode, cColumns, cValue });
        }

        public void Process()
        {
            Rows = new Wxf();
            try
            {
                ZZSQLStatement oQuery = new ZZSQLStatement { Trans = Trans, UID_CODE = UID_CODE };
                oQuery.Process(USQL_CODE);
                foreach (string[] arrClause in _Clauses) oQuery.oZZQLite.AddXWhereClause(arrClause[0], arrClause[1], arrClause[2]);
                oQuery.oZZQLite.Make();

                QueryRows oRows = new QueryRows(Trans) { CommandText = oQuery.oZZQLite.SQLStatement };
                oRows.Open();
                ZZCOLUMN oColumn = new ZZCOLUMN { Trans = Trans };
                Rows.XDeclareStart();
                foreach (AttributeMapping oMapping in oQuery.oZZQLite.AttributeMappings) Rows.XDeclare(oMapping);
                for (; !oRows.EOF; oRows.MoveNext())
                {
                    Rows.AddNew();
                    List<string> lstKeys = new List<string>();
                    int i = 0;
                    foreach (AttributeMapping oMapping in oQuery.oZZQLite.AttributeMappings)
                    {
                        Rows[oMapping.Name] = oRows[i++];
                        oColumn.getDefault(oMapping.TableName, oMapping.ColumnName);
                        if (oColumn.PK_COLUMN_BIT) lstKeys.Add(ZZGeneral.Base64Encoder(oMapping.ColumnName + "=" + Rows[oMapping.Name]));
                    }
                    Rows.PK_DATA = string.Join("|", lstKeys);
                    Rows.Update();
                }
                oRows.Close();
            }
            catch (Exception e)
            {
                // A filter on a column the query lacks: the grid stays empty.
                ZZTrace.Error("WebCellsPanel", e);
            }
        }

        internal void Render(HtmlTextWriter w, ZZCaptions oCaptions)
        {
            int nPages = Math.Max((Rows.Rows.Count + PageSize - 1) / Math.Max(PageSize, 1), 1);
            _Page = Math.Min(_Page, nPages);
            w.Write("<table class=\"grid\"><tr><th></th>");
            foreach (string cColumn in Rows.Columns) w.Write("<th>{0}</th>", Html.E(oCaptions.Caption(UID_CODE, "lbl_" + cColumn)));
            w.Write("</tr>");
            foreach (Dictionary<string, object> oRow in Rows.Rows.Skip((_Page - 1) * PageSize).Take(PageSize))
            {
                w.Write("<tr{0}><td><button type=\"submit\" name=\"ZZEventOpts\" value=\"{1}\" formaction=\"?ZZEventArgs=RETRIEVE%2FPICKUP&amp;ZZEventStatus=VIEW\">&gt;</button></td>",
                    (string)oRow["PK_DATA"] == Pointer_Value ? " class=\"current\"" : "", Html.A((string)oRow["PK_DATA"]));
                foreach (string cColumn in Rows.Columns) w.Write("<td>{0}</td>", Html.E(Convert.ToString(oRow[cColumn])));
                w.Write("</tr>");
            }
            w.Write("</table>");
            for (int i = 1; nPages > 1 && i <= nPages; i++)
            {
                w.Write("<button type=\"submit\" name=\"{0}_PAGE\" value=\"{1}\"{2}>{1}</button> ", Html.A(Name), i, i == _Page ? " disabled" : "");
            }
        }
    }

    public class XOption
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
    }

    /// <summary>Field dependencies (client-side refreshes in the framework; none are drawn here).</summary>
    public class XDepend
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<string> Depends = new List<string>();

        public void Process()
        {
        }
    }

    public class Window
    {
        private readonly List<WebPanels> _Panels = new List<WebPanels>();
        private readonly List<XForm> _Forms = new List<XForm>();
        private readonly List<WebCellsPanel> _Grids = new List<WebCellsPanel>();
        private WebLookup _Lookup;
        private WebBTNS _ToolBar = new WebBTNS();
        private string _Path = "";

        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string LOGON_LANG { get; set; }
        public string DbName { get; set; }
        public string UID_CODE { get; set; }
        public string Template { get; set; }
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; }
        public XStatus WindowsStatus { get; set; } = new XStatus();
        public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

        public void AddPanels(WebPanels oPanels)
        {
            _Panels.Add(oPanels);
        }

        public void AddLookUp(WebLookup oLookup)
        {
            _Lookup = oLookup;
        }

        public void AddWebForm(XForm oForm)
        {
            _Forms.Add(oForm);
        }

        public void AddWxfPanel(WebCellsPanel oPanel)
        {
            _Grids.Add(oPanel);
        }

        public void AddToolBar(WebBTNS oButtons)
        {
            _ToolBar = oButtons;
        }

        /// <summary>Reads the posted control values, the lookup and the panel values back.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest oRequest = objHttpContext.Request;
            _Path = oRequest.FilePath;
            foreach (AComponent oComponent in _Forms.SelectMany(f => f.Objects.Concat(f.AuthObjects)).Where(c => c.Posted))
            {
                if (oRequest[oComponent.Name] != null) oComponent.Text = oRequest[oComponent.Name];
            }
            if (_Lookup != null)
            {
                _Lookup.Text = ZZGeneral.XRequest(oRequest, _Lookup.Name);
                _Lookup.XWebOption.Text = ZZGeneral.XRequest(oRequest, _Lookup.XWebOption.Name);
            }
            foreach (string cKey in oRequest.QueryString.AllKeys.Concat(oRequest.Form.AllKeys))
            {
                if (cKey == null || !cKey.StartsWith(WebPanels.PREFIX)) continue;
                foreach (WebPanels oPanels in _Panels) oPanels.Values[cKey.Substring(WebPanels.PREFIX.Length)] = oRequest[cKey];
            }
        }

        public void Render(HtmlTextWriter w)
        {
            ZZCaptions oCaptions = new ZZCaptions { DbName = DbName };
            oCaptions.LoadCaption();
            w.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{0}</title></head><body>", Html.E(UID_CODE));
            w.Write("<form method=\"post\" action=\"{0}\">", Html.A(_Path));
            if (Exceptions.Count > 0)
            {
                w.Write("<ul class=\"exceptions\">");
                foreach (LogisticException e in Exceptions) w.Write("<li>{0}: {1} {2}</li>", Html.E(e.Name), Html.E(e.Logistic), Html.E(e.Refx));
                w.Write("</ul>");
            }
            _ToolBar.Render(w);
            if (_Lookup != null) _Lookup.Render(w);
            foreach (XForm oForm in _Forms) oForm.Render(w, VIEW_STATUS_CODE ?? "");
            // The grid lists records: only a user with the ACCESS right on the screen sees it.
            string cLOGON_ID = XLiveManagement.getInstance()[ZZLiveBlock].getValue("LOGON_ID");
            if (new ZZDocsPermission { Trans = Trans }.AccessRight(UID_CODE, cLOGON_ID, "ACCESS"))
            {
                foreach (WebCellsPanel oGrid in _Grids) oGrid.Render(w, oCaptions);
            }
            foreach (string cKey in XStatus.KEPT) Html.Hidden(w, cKey, WindowsStatus[cKey]);
            Html.Hidden(w, "IsPostBack", "YES");
            foreach (KeyValuePair<string, string> oValue in _Panels.SelectMany(p => p.Values)) Html.Hidden(w, WebPanels.PREFIX + oValue.Key, oValue.Value);
            w.Write("</form></body></html>");
        }
    }

    internal static class Html
    {
        public static string E(string cText)
        {
            return HttpUtility.HtmlEncode(cText ?? "");
        }

        public static string A(string cText)
        {
            return HttpUtility.HtmlAttributeEncode(cText ?? "");
        }

        public static void Hidden(HtmlTextWriter w, string cName, string cValue)
        {
            w.Write("<input type=\"hidden\" name=\"{0}\" value=\"{1}\">", A(cName), A(cValue));
        }
    }
}
