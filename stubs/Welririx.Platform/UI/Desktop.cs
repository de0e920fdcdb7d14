// Stand-in for the larger program's desktop, written for this project: it lists the module's top-level applets
// (appSetting "DesktopApplets": "Title=Moniker;...") and has a form "open applet MONIKER with argument", which stands
// in for the rest of the program opening applets such as the payment viewer for a key.
namespace Welririx.UI.Web
{
    using System;
    using System.Configuration;
    using System.Linq;
    using System.Text;
    using System.Web;
    using Welririx.Core;

    public class Desktop : System.Web.UI.Page
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AppletSession session = AppletSession.Current;
            string moniker = Request.HttpMethod == "POST" ? Request.Form["moniker"] : Request.QueryString["open"];
            string message = null;
            if (!string.IsNullOrEmpty(moniker))
            {
                Applet applet;
                Result r = session.Start(moniker.Trim(), null, null, ParseArguments(Request.Form["argument"]), out applet);
                if (!r.IsSuccess) message = "Could not open " + moniker + ": " + r;
                else if (session.Top == null) message = moniker + " opened no window.";
            }
            if (message == null && session.Top != null)
            {
                Response.Redirect(session.UrlOf(session.Top), false);
                Context.ApplicationInstance.CompleteRequest();
                return;
            }
            var sb = new StringBuilder("<!DOCTYPE html><html><head><title>Desktop</title></head><body><h1>Billing desktop</h1><ul>");
            foreach (string item in (ConfigurationManager.AppSettings["DesktopApplets"] ?? "").Split(';').Where(s => s.Contains("=")))
            {
                string[] kv = item.Split('=');
                sb.Append("<li><a href=\"Desktop.aspx?open=" + HttpUtility.UrlEncode(kv[1].Trim()) + "\">" + HttpUtility.HtmlEncode(kv[0].Trim()) + "</a></li>");
            }
            sb.Append("</ul><form method=\"post\" action=\"Desktop.aspx\">Open applet <input name=\"moniker\" id=\"moniker\" size=\"50\"/> with argument "
                + "<input name=\"argument\" id=\"argument\"/> <button type=\"submit\" id=\"open\">Open</button> (several arguments: comma between)</form>");
            if (message != null) sb.Append("<p class=\"wx-error\" id=\"message\">" + HttpUtility.HtmlEncode(message) + "</p>");
            if (session.LastClosed != null) sb.Append("<p id=\"lastclosed\">" + HttpUtility.HtmlEncode(session.LastClosed) + "</p>");
            session.LastClosed = null;
            sb.Append("</body></html>");
            Response.ContentType = "text/html";
            Response.Write(sb.ToString());
        }

        /// <summary>"12" is a number, "true"/"false" a flag, anything else text; commas part several arguments.</summary>
        public static object[] ParseArguments(string text)
        {
            if (string.IsNullOrEmpty(text)) return new object[0];
            return text.Split(',').Select(s => s.Trim()).Select(s =>
            {
                int i;
                bool b;
                if (int.TryParse(s, out i)) return (object)i;
                if (bool.TryParse(s, out b)) return b;
                return s;
            }).ToArray();
        }
    }
}
