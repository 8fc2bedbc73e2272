// Stand-in for the framework's Ixlelin.UserDefine.Module builders: the screen's panels, its
// toolbar and button sets (table ZZBUTTON) and its custom fields (table ZZCDF).
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserDefine.Module
{
    public class dbTab
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; private set; }

        public void Create()
        {
            Panels = new WebPanels();
        }
    }

    /// <summary>The buttons of the ';'-separated BTNS_CODE sets (of BTN_CLASS_CODE when one is given), in order.</summary>
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; }
        public string BTN_CLASS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<WebButton> BTNS;

        public void Process()
        {
            BTNS = new List<WebButton>();
            foreach (string cCode in BTNS_CODE.Split(';').Where(c => c != ""))
            {
                foreach (object[] arrRow in Trans.Query("SELECT CAPTION, EVENT_ARGS, EVENT_STATUS FROM ZZBUTTON WHERE BTNS_CODE = @b"
                    + " AND (@c = '' OR BTN_CLASS_CODE = @c) ORDER BY ORDINAL",
                    new Dictionary<string, object> { { "@b", cCode }, { "@c", BTN_CLASS_CODE } }))
                {
                    BTNS.Add(new WebButton { Caption = (string)arrRow[0], EventArgs = (string)arrRow[1], EventStatus = (string)arrRow[2] });
                }
            }
        }
    }

    public class dbToolbar
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebBTNS XWebBTNS { get; private set; }

        public void Process()
        {
            ZZBTNS oButtons = new ZZBTNS { BTNS_CODE = BTNS_CODE, UID_CODE = UID_CODE, Trans = Trans };
            oButtons.Process();
            XWebBTNS = new WebBTNS { Buttons = oButtons.BTNS };
        }
    }

    /// <summary>The custom-field definitions of a screen, one VContexts per field.</summary>
    public class ZZCDF
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS = new List<VContexts>();

        public void Process()
        {
            string[] arrColumns;
            List<object[]> lstRows = Trans.Query("SELECT * FROM ZZCDF WHERE UID_CODE = @u ORDER BY ORDINAL",
                new Dictionary<string, object> { { "@u", UID_CODE } }, out arrColumns);
            ZZCDFS = lstRows.Select(r => new VContexts(arrColumns, r)).ToList();
        }
    }
}
