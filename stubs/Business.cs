// Stand-in for the framework's Ixlelin.Framework.Business base classes: the business-logic
// base (BLogic), the page action base (BaseAction) that dispatches the posted event, and the
// event arguments (XEventArgs).
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    public class BLogic
    {
        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; }
        public string ZZLOGON_ID { get; set; }
    }

    public class XEventArgs
    {
        public string UDEF_CODE { get; set; }
        public string Events { get; set; }
        public string STATUS_CODE { get; set; }
        public string Sender { get; set; }

        /// <summary>Rows asked for; 0 means no limit.</summary>
        public int Top { get; set; }

        /// <summary>Named values; a missing name reads as null.</summary>
        public NameValueCollection Data = new NameValueCollection();
    }

    /// <summary>
    /// The host creates the action and calls OnInit, Process and Render. Process turns the
    /// posted ZZEventArgs into one handler call: "" or "RETRIEVE[/code]" retrieves, DEFAULT,
    /// ADDNEW, UPDATE and DELETE edit, and any other "action/code" is a user-defined event.
    /// </summary>
    public class BaseAction
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public string ZZEventArgs { get; set; }
        public string ZZVIEW_STATUS_CODE { get; set; }

        public virtual void OnInit(HttpContext objHttpContext)
        {
        }

        public virtual void Process()
        {
            string cEvent = ZZEventArgs ?? "";
            string cCode = "";
            int i = cEvent.IndexOf('/');
            if (i >= 0)
            {
                cCode = cEvent.Substring(i + 1);
                cEvent = cEvent.Substring(0, i);
            }

            switch (cEvent)
            {
                case "":
                case "RETRIEVE":
                    OnRetrieve(cCode);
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
                default:
                    OnUserDef(cEvent, cCode);
                    break;
            }
        }

        public virtual void Render(HtmlTextWriter objTextWriter)
        {
        }

        public virtual void OnRetrieve(string cDefined_Code)
        {
        }

        public virtual void OnDefault()
        {
        }

        public virtual void OnAddNew()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnDelete()
        {
        }

        public virtual void OnUserDef(string cAction_Code, string cDefined_Code)
        {
        }
    }
}
