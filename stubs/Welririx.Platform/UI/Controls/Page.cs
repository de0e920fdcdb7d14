// Stand-in for the platform's page base (Welririx.UI.Web.Controls.Page), written for this project. It finds its
// applet, runs InitialLoad the first time, puts posted values into the applet and its components, runs the handler
// that the browser names, and renders the controls from the components again.
namespace Welririx.UI.Web.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using Welririx.Core;
    using Welririx.UI.Web;

    public class Page : System.Web.UI.Page
    {
        private Applet m_applet;
        private View m_view;
        private string m_viewUrl;
        private bool m_redirected;
        private readonly LiteralControl m_chrome = new LiteralControl();
        private readonly Dictionary<FieldControl, Pair> m_typed = new Dictionary<FieldControl, Pair>();
        private readonly List<string> m_messages = new List<string>();
        private readonly Dictionary<FieldControl, object> m_shown = new Dictionary<FieldControl, object>();

        public Applet Applet { get { return m_applet; } }

        /// <summary>Queues a command for the applet's page; an attribute command sets the attribute until it is set again.</summary>
        public Result AddCommand(Command command)
        {
            var attribute = command as CmdSetControlAttribute;
            if (attribute != null) return m_applet.SetControlAttribute(attribute.ControlID, attribute.Attribute, attribute.Value);
            m_applet.Commands.Add(command);
            return Result.Success;
        }

        /// <summary>Finds the applet and its view on top of the window; false when the page is not the top view.</summary>
        private bool FindView()
        {
            if (m_view != null) return true;
            AppletSession session = AppletSession.Current;
            m_applet = session.Find(Request.QueryString["aid"]);
            View top = session.Top;
            if (m_applet == null || top == null || top.Applet != m_applet
                || !string.Equals(top.Url.Split('?')[0], Request.Path, StringComparison.OrdinalIgnoreCase)) return false;
            m_view = top;
            m_viewUrl = top.Url;
            m_applet.Page = this;
            return true;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (!FindView())
            {
                Redirect(AppletSession.Current);
                return;
            }
            if (Form != null) Form.Controls.AddAt(0, m_chrome);
            foreach (var swap in m_applet.SwappedViews.ToList()) Swap(swap.Key, swap.Value, false);
            RestoreControls();
            foreach (FieldControl c in Fields)
            {
                c.ValidationMessage = null; // a message is for one answer only (swapped-in controls live on between requests)
                m_shown[c] = c.Value;
            }
        }

        private static readonly PropertyInfo s_viewState = typeof(Control).GetProperty("ViewState", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// A view's controls keep what the applet did to them (their property bags and visibility) on the server, by
        /// ClientID, and get it back on every later request of the view.
        /// </summary>
        private void RestoreControls()
        {
            var saved = m_view.SavedState as Dictionary<string, Pair>;
            if (saved == null) return;
            // A user control swapped in earlier lives on as it is, with what was done to it since; it is not set back.
            var reused = new HashSet<Control>(m_applet.SwappedControls.Values.SelectMany(All));
            foreach (Control c in All(this).Where(x => x.ID != null && !reused.Contains(x)).ToList())
            {
                Pair state;
                if (!saved.TryGetValue(c.ClientID, out state)) continue;
                var bag = (StateBag)s_viewState.GetValue(c, null);
                foreach (var item in (Dictionary<string, object>)state.First) bag[item.Key] = item.Value;
                if (state.Second != null) c.Visible = (bool)state.Second;
            }
        }

        private void KeepControls()
        {
            var saved = m_view.SavedState as Dictionary<string, Pair> ?? new Dictionary<string, Pair>();
            foreach (Control c in All(this).Where(x => x.ID != null && !(x is LiteralControl)))
            {
                var bag = (StateBag)s_viewState.GetValue(c, null);
                var items = new Dictionary<string, object>();
                foreach (string key in bag.Keys) items[key] = bag[key];
                Pair old;
                object visible = c.Parent == null || c.Parent.Visible ? (object)c.Visible : saved.TryGetValue(c.ClientID, out old) ? old.Second : null;
                saved[c.ClientID] = new Pair(items, visible);
            }
            m_view.SavedState = saved;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_redirected) return;
            AppletSession session = AppletSession.Current;
            if (!m_view.Loaded)
            {
                m_view.Loaded = true;
                foreach (FieldControl c in Fields) m_applet.VContext.ControlValues[c.DecoratedName] = c.IsBound ? BindingPath.Get(m_applet, c) : c.Value;
                Report(m_applet.RunInitialLoad());
            }
            if (Request.HttpMethod == "POST")
            {
                foreach (FieldControl c in Fields)
                {
                    object posted = c.ReadPosted(Request);
                    if (posted == null) continue;
                    m_applet.VContext.ControlValues[c.DecoratedName] = posted;
                    if (c.IsBound && !c.ReadOnly && c.Enabled && !(c is SearchRange))
                    {
                        BindingPath.Set(m_applet, c, posted);
                        // An empty or unreadable number or date stays in the box as typed (the component takes its default).
                        if (BindingPath.IsUnreadable(m_applet, c, posted as string)) m_typed[c] = new Pair(posted, BindingPath.Get(m_applet, c));
                    }
                }
                string source = Request.Form["__wxSource"];
                m_applet.VContext.SourceID = string.IsNullOrEmpty(source) ? source : DecoratedName(source);
                RunHandler(Request.Form["__wxHandler"], Request.Form["__wxArg"]);
            }
            if (session.Top != m_view || m_view.Url != m_viewUrl) Redirect(session);
        }

        private void Redirect(AppletSession session)
        {
            m_redirected = true;
            View top = session.Top;
            Response.Redirect(top == null ? "~/Desktop.aspx" : session.UrlOf(top), false);
            Context.ApplicationInstance.CompleteRequest();
        }

        private void RunHandler(string name, string arg)
        {
            if (string.IsNullOrEmpty(name)) return;
            switch (name)
            {
                case "Close":
                    Report(m_view.Modal ? m_applet.CloseModalView() : m_applet.CloseView());
                    return;
                case "Clear":
                    Report(m_applet.DefaultClearRule());
                    return;
                case "MessageBox":
                    CmdShowMessageBox box = m_applet.MessageBox;
                    m_applet.MessageBox = null;
                    if (box != null && box.Callback != null) Report(box.Callback(arg));
                    return;
            }
            Button source = FindDeep(m_applet.VContext.SourceID ?? "") as Button;
            if (source != null && source.ValidatesPageControls && !ValidateControls()) return;
            Report(InvokeHandler(m_applet, name, string.IsNullOrEmpty(arg) ? new object[0] : new object[] { arg }));
        }

        /// <summary>Calls a public method of the applet by name, with the arguments as its parameters ask.</summary>
        public Result InvokeHandler(Applet target, string name, object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length == args.Length ? 0 : 1).FirstOrDefault();
            if (m == null) return new Result(this, 1, ResultSeverity.Error, target.GetType().Name + " has no handler " + name + ".");
            ParameterInfo[] ps = m.GetParameters();
            object[] call = new object[ps.Length];
            if (ps.Length == 1 && ps[0].ParameterType == typeof(object[])) call[0] = args.Length == 1 && args[0] is object[] ? args[0] : args;
            else for (int i = 0; i < ps.Length; i++) call[i] = Converter.ChangeType(i < args.Length ? args[i] : null, ps[i].ParameterType);
            object r = m.Invoke(target, call);
            return r as Result ?? Result.Success;
        }

        private void Report(Result r)
        {
            if (r != null && !r.IsSuccess) m_messages.AddRange(r.Errors.Select(x => x.Description));
        }

        /// <summary>Every input control of the page, those in swapped-in user controls included.</summary>
        internal IEnumerable<FieldControl> Fields { get { return All(this).OfType<FieldControl>(); } }

        private static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        public Control FindDeep(string id)
        {
            return All(this).FirstOrDefault(c => c.ID == id || c.ClientID == id);
        }

        public string DecoratedName(string id)
        {
            Control c = FindDeep(id);
            return c != null ? c.ClientID : id;
        }

        /// <summary>A control's value: the one the applet set through FindControl in this request, or the applet's.</summary>
        internal object CurrentValue(string decoratedName)
        {
            FieldControl c = m_shown.Keys.FirstOrDefault(f => f.DecoratedName == decoratedName);
            return c != null && !c.IsBound && !Equals(m_shown[c], c.Value) ? c.Value : m_applet.VContext.ControlValues[decoratedName];
        }

        internal void PushValue(string decoratedName, object value)
        {
            FieldControl c = Fields.FirstOrDefault(f => f.DecoratedName == decoratedName);
            if (c != null && c.IsBound) BindingPath.Set(m_applet, c, value);
        }

        /// <summary>Puts the applet's user control into the container: the one it showed before, or (fresh) a new one.</summary>
        internal void Swap(string containerId, string url, bool fresh)
        {
            UserControlContainer ucc = FindDeep(containerId) as UserControlContainer;
            if (ucc == null) return;
            Control uc;
            if (fresh || !m_applet.SwappedControls.TryGetValue(containerId, out uc))
            {
                // Attributes set on the controls that the new one replaces (or on none) do not carry over.
                foreach (string key in m_applet.Attributes.Keys.ToList())
                {
                    Control c = FindDeep(key), up = c;
                    while (up != null && up != ucc) up = up.Parent;
                    if (c == null || up != null) m_applet.Attributes.Remove(key);
                }
                uc = LoadControl(url);
                uc.ID = containerId + "_view";
                m_applet.SwappedControls[containerId] = uc;
            }
            ucc.Controls.Clear();
            ucc.Controls.Add(uc);
            ucc.Url = url;
        }

        /// <summary>Checks the required controls; each empty one gets a message.</summary>
        public bool ValidateControls()
        {
            bool ok = true;
            foreach (FieldControl c in Fields.Where(f => f.Required && f.Visible && f.Enabled))
            {
                object v = m_applet.VContext.ControlValues[c.DecoratedName];
                if (c.IsBound && v == null) v = BindingPath.Get(m_applet, c);
                if (Converter.CastToString(v).Trim().Length == 0)
                {
                    c.ValidationMessage = FieldName(c, "A value") + " is required.";
                    ok = false;
                }
            }
            // A money or number box must hold a number.
            foreach (EditBox c in Fields.OfType<EditBox>().Where(f => f.Visible && f.Enabled && !f.ReadOnly && (f.TextFormat == EditBox.TextFormats.Money || f.TextFormat == EditBox.TextFormats.Number)))
            {
                decimal d;
                string v = Converter.CastToString(m_applet.VContext.ControlValues[c.DecoratedName]).Trim().TrimStart('$');
                if (v.Length == 0 || decimal.TryParse(v, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d)) continue;
                c.ValidationMessage = FieldName(c, "The value") + " must be a number.";
                ok = false;
            }
            // A date box whose text is no date (kept as typed, while the component took the default date) must hold one.
            foreach (var typed in m_typed.Where(t => t.Key.Visible && t.Key.Enabled && t.Value.Second is DateTime && Converter.CastToString(t.Value.First).Trim().Length > 0))
            {
                typed.Key.ValidationMessage = FieldName(typed.Key, "The value") + " must be a date.";
                ok = false;
            }
            return ok;
        }

        private static string FieldName(FieldControl c, string unnamed)
        {
            return string.IsNullOrEmpty(c.LabelText) ? unnamed : c.LabelText.TrimEnd(':', ' ');
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (m_redirected) return;
            foreach (FieldControl c in Fields)
            {
                object v, shown;
                Pair typed;
                if (c.IsBound)
                {
                    v = BindingPath.Get(m_applet, c);
                    if (m_typed.TryGetValue(c, out typed) && Equals(typed.Second, v)) v = typed.First;
                }
                else if (m_shown.TryGetValue(c, out shown) && !Equals(shown, c.Value)) v = c.Value; // set by the applet through FindControl
                else if (m_applet.VContext.ControlValues.Contains(c.DecoratedName)) v = m_applet.VContext.ControlValues[c.DecoratedName];
                else continue;
                c.Value = v;
                m_applet.VContext.ControlValues[c.DecoratedName] = v;
            }
            foreach (var a in m_applet.Attributes)
            {
                Control c = FindDeep(a.Key);
                if (c == null) continue;
                foreach (var attr in a.Value)
                {
                    PropertyInfo p = c.GetType().GetProperty(attr.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (p != null && p.CanWrite) p.SetValue(c, Converter.ChangeType(attr.Value, p.PropertyType), null);
                }
            }
            string focus = null;
            foreach (Command cmd in m_applet.Commands)
            {
                if (cmd is CmdSetValidationMsg)
                {
                    var v = (CmdSetValidationMsg)cmd;
                    FieldControl c = FindDeep(v.ControlID) as FieldControl;
                    if (c != null) c.ValidationMessage = v.Message;
                    else m_messages.Add(v.Message);
                }
                else if (cmd is CmdSetFocus) focus = DecoratedName(((CmdSetFocus)cmd).ControlID);
                else if (cmd is CmdShowPageMessage) m_messages.Add(((CmdShowPageMessage)cmd).Message);
                else if (cmd is TreeCommand) ((TreeCommand)cmd).Apply(this);
            }
            m_applet.Commands.Clear();
            m_chrome.Text = Chrome(focus);
            if (m_view.Url == m_viewUrl && AppletSession.Current.Top == m_view) KeepControls();
        }

        /// <summary>The title, the page messages, the message box, the hidden event fields and the script.</summary>
        private string Chrome(string focus)
        {
            var sb = new StringBuilder();
            sb.Append("<style>.wx-validation,.wx-error{color:#b00}.wx-field{display:inline-block;margin:2px 8px 2px 0}fieldset{margin:6px 0}"
                + ".wx-nav{margin:8px 0}.wx-nav button{margin-right:6px}#wx-msgbox{position:fixed;top:30%;left:30%;background:#fff;border:2px solid #333;padding:12px;z-index:10}</style>");
            sb.Append("<script>var wx={raise:function(h,s,a){var f=document.forms[0];f.__wxHandler.value=h;f.__wxSource.value=s||'';f.__wxArg.value=a||'';f.submit();}};</script>");
            sb.Append("<input type=\"hidden\" name=\"__wxHandler\" value=\"\"/><input type=\"hidden\" name=\"__wxSource\" value=\"\"/><input type=\"hidden\" name=\"__wxArg\" value=\"\"/>");
            if (!string.IsNullOrEmpty(m_view.Title)) sb.Append("<h2 class=\"wx-title\">" + HttpUtility.HtmlEncode(m_view.Title) + "</h2>");
            foreach (string m in m_messages) sb.Append("<div class=\"wx-error\">" + HttpUtility.HtmlEncode(m) + "</div>");
            CmdShowMessageBox box = m_applet.MessageBox;
            if (box != null)
            {
                sb.Append("<div id=\"wx-msgbox\" class=\"wx-msgbox-" + box.Type + "\"><p>" + HttpUtility.HtmlEncode(box.Text) + "</p>");
                foreach (string b in box.ButtonNames)
                    sb.Append("<button type=\"button\" id=\"wx-msgbox-" + b + "\" onclick=\"wx.raise('MessageBox','','" + b + "')\">" + b + "</button> ");
                sb.Append("</div>");
            }
            if (focus != null) sb.Append("<script>window.onload=function(){var e=document.getElementById('" + focus + "');if(e)e.focus();};</script>");
            return sb.ToString();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!m_redirected) base.Render(writer);
        }
    }

    /// <summary>Reads and writes the component property that a control's CommonID names.</summary>
    internal static class BindingPath
    {
        private static object Owner(Applet applet, FieldControl c, out PropertyInfo property)
        {
            property = null;
            string[] parts = c.CommonID.Split('.');
            object o = applet.CompList.GetByID(string.IsNullOrEmpty(c.Bind) ? parts[0] : c.Bind);
            for (int i = 1; i < parts.Length && o != null; i++)
            {
                PropertyInfo p = o.GetType().GetProperty(parts[i]);
                if (p == null) return null;
                if (i == parts.Length - 1) { property = p; return o; }
                o = p.GetValue(o, null);
            }
            return null;
        }

        public static object Get(Applet applet, FieldControl c)
        {
            PropertyInfo p;
            object owner = Owner(applet, c, out p);
            return owner == null ? null : p.GetValue(owner, null);
        }

        /// <summary>True when the text is empty or no value of the property's number or date type.</summary>
        public static bool IsUnreadable(Applet applet, FieldControl c, string text)
        {
            PropertyInfo p;
            if (text == null || Owner(applet, c, out p) == null) return false;
            Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            string s = text.Trim().TrimStart('$');
            decimal d;
            DateTime dt;
            if (t == typeof(DateTime)) return !DateTime.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt);
            if (t == typeof(decimal) || t == typeof(double) || t == typeof(int) || t == typeof(long))
                return !decimal.TryParse(s, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d);
            return false;
        }

        public static void Set(Applet applet, FieldControl c, object value)
        {
            PropertyInfo p;
            object owner = Owner(applet, c, out p);
            if (owner == null || !p.CanWrite) return;
            try { p.SetValue(owner, Converter.ChangeType(value, p.PropertyType), null); }
            catch (Exception) { c.ValidationMessage = "This value is not valid here."; }
        }
    }
}
