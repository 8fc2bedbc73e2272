<%@ WebHandler Language="C#" Class="UID08022AHandler" %>
// The page host: it does the framework page's part and no more. It creates the action,
// hands it the request, runs the posted event and renders the page.
using System.Web;
using System.Web.UI;
using Ixlelin.UserPanel;

public class UID08022AHandler : IHttpHandler
{
    public bool IsReusable
    {
        get { return false; }
    }

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "text/html";
        context.Response.Charset = "utf-8";
        UID08022AUI oAction = new UID08022AUI();
        oAction.OnInit(context);
        oAction.Process();
        oAction.Render(new HtmlTextWriter(context.Response.Output));
    }
}
