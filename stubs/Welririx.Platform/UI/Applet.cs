// Stand-in for the platform's applet bases (Welririx.UI.Web), written for this project: an applet lives in the
// ASP.NET session, shows its views one above the other in the browser window, and closes back to its opener.
namespace Welririx.UI.Web
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using System.Web.UI.WebControls;
    using Welririx.Core;
    using Welririx.Core.Security;
    using Welririx.Search;
    using Welririx.UI.Web.Controls;

    /// <summary>Components of an applet by id.</summary>
    public class ComponentList
    {
        private readonly Dictionary<string, object> m_items = new Dictionary<string, object>();

        public void Add(object component, string id) { m_items[id] = component; }
        public object GetByID(string id) { object o; return id != null && m_items.TryGetValue(id, out o) ? o : null; }
        public void Remove(string id) { m_items.Remove(id); }
        public bool Contains(string id) { return m_items.ContainsKey(id); }
    }

    /// <summary>The posted values of the view's controls (by decorated name) and the control that raised the event.</summary>
    public class ViewContext
    {
        private readonly Hashtable m_values = new Hashtable();
        public IDictionary ControlValues { get { return m_values; } }
        public string SourceID { get; set; }
        /// <summary>The applet's instance id and the page that shows it now (or last showed it).</summary>
        public string InstanceId { get; internal set; }
        public Welririx.UI.Web.Controls.Page Page { get; internal set; }
    }

    /// <summary>One page of an applet shown in the window.</summary>
    public class View
    {
        public Applet Applet;
        public string Url;
        public string Title;
        public bool Modal;
        public bool Loaded;
        /// <summary>The view state of the page's controls, kept between requests.</summary>
        public object SavedState;
    }

    /// <summary>The applets and views of one browser session.</summary>
    public class AppletSession
    {
        private int m_nextId;
        internal readonly Dictionary<string, Applet> Applets = new Dictionary<string, Applet>();
        public readonly List<View> Views = new List<View>();
        public User User;
        /// <summary>What the last top-level applet handed back when it closed, for the desktop to show.</summary>
        public string LastClosed;

        public static AppletSession Current
        {
            get
            {
                var session = HttpContext.Current.Session;
                AppletSession s = session["Welririx.AppletSession"] as AppletSession;
                if (s == null)
                {
                    s = new AppletSession { User = User.FromConfig() };
                    session["Welririx.AppletSession"] = s;
                }
                return s;
            }
        }

        public Applet Find(string id)
        {
            Applet a;
            return id != null && Applets.TryGetValue(id, out a) ? a : null;
        }

        /// <summary>The view on top, or null when only the desktop is left.</summary>
        public View Top { get { return Views.Count > 0 ? Views[Views.Count - 1] : null; } }

        /// <summary>Creates an applet by the full name of its class, sets its defaults and calls the InitView that fits the arguments.</summary>
        public Result Start(string moniker, Applet parent, EventDelegate onClose, object[] args, out Applet applet)
        {
            applet = null;
            Type t = ServerApplication.FindType(moniker);
            if (t == null || !typeof(Applet).IsAssignableFrom(t))
            {
                // Screens of other modules are not part of this module: the stand-in shows what was asked.
                t = typeof(OtherModuleApplet);
            }
            applet = (Applet)Activator.CreateInstance(t);
            applet.Session = this;
            applet.Moniker = moniker;
            applet.InstanceID = (++m_nextId).ToString();
            applet.Parent = parent;
            if (parent != null || onClose != null) applet.ParentDelegate = new AppletDelegate(onClose, parent);
            Applets[applet.InstanceID] = applet;
            Result r = applet.RunSetDefaultValues();
            if (!r.IsSuccess) return r;
            if (applet is OtherModuleApplet) return r + ((OtherModuleApplet)applet).Open(args ?? new object[0]);
            return r + applet.InvokeInitView(args ?? new object[0]);
        }

        internal void Remove(Applet applet)
        {
            Views.RemoveAll(v => v.Applet == applet);
            Applets.Remove(applet.InstanceID);
        }

        public string UrlOf(View v)
        {
            return v.Url + (v.Url.Contains("?") ? "&" : "?") + "aid=" + v.Applet.InstanceID;
        }
    }

    /// <summary>When the page's controls are checked.</summary>
    public enum PageValidationMode { Default, None }

    public abstract class Applet
    {
        private readonly ComponentList m_compList = new ComponentList();
        private readonly ViewContext m_vcontext = new ViewContext();
        private readonly Dictionary<string, object> m_state = new Dictionary<string, object>();
        internal readonly List<Command> Commands = new List<Command>();
        internal readonly Dictionary<string, Dictionary<string, object>> Attributes = new Dictionary<string, Dictionary<string, object>>();
        internal readonly Dictionary<string, string> SwappedViews = new Dictionary<string, string>();
        internal readonly Dictionary<string, System.Web.UI.Control> SwappedControls = new Dictionary<string, System.Web.UI.Control>();
        internal CmdShowMessageBox MessageBox;
        internal AppletSession Session;

        public string InstanceID { get { return VContext.InstanceId; } internal set { VContext.InstanceId = value; } }
        public string Moniker { get; internal set; }
        public Applet Parent { get; internal set; }
        public AppletDelegate ParentDelegate { get; set; }
        public ComponentList CompList { get { return m_compList; } }
        public ViewContext VContext { get { return m_vcontext; } }
        public User CurrentUser { get { return Session.User; } }

        /// <summary>The page that shows the applet now (or last showed it).</summary>
        public Welririx.UI.Web.Controls.Page Page { get { return VContext.Page; } internal set { VContext.Page = value; } }

        protected virtual string PageUrl { get { return NullDefault.StringDefault; } }

        /// <summary>Virtual folder of the module's pages ("" at the site root).</summary>
        protected string PagePath
        {
            get { return (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/'); }
        }

        protected virtual Result SetDefaultValues() { return Result.Success; }
        protected virtual void CleanUpStateSettings() { m_state.Clear(); }
        public virtual Result InitView() { return Result.Success; }
        public virtual Result InitView(object p_Key) { return Result.Success; }

        /// <summary>Shows the page in the applet's own place in the window.</summary>
        public virtual Result InitView(bool p_bModal, string p_sPageUrl)
        {
            return p_bModal ? OpenModalWindow(p_sPageUrl, 0, 0, NullDefault.StringDefault) : SetViewPage(p_sPageUrl);
        }

        protected virtual Result InitialLoad() { return Result.Success; }
        protected virtual Result InitialLoad(string p_sContainerID) { return Result.Success; }
        public virtual Result DefaultClearRule() { return Result.Success; }

        internal Result RunSetDefaultValues() { return SetDefaultValues(); }
        internal Result RunInitialLoad() { return InitialLoad(); }
        internal Result RunInitialLoad(string containerId) { return InitialLoad(containerId); }
        internal void RunCleanUp() { CleanUpStateSettings(); }

        /// <summary>
        /// Calls the public InitView whose parameters fit the arguments by count and runtime type; the applet's own
        /// overloads come before the platform's, and a number or text converts to the other when nothing fits as is.
        /// </summary>
        internal Result InvokeInitView(object[] args)
        {
            var candidates = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.Name == "InitView" && m.GetParameters().Length == args.Length).ToList();
            if (candidates.Any(m => m.DeclaringType.Assembly != typeof(Applet).Assembly))
                candidates = candidates.Where(m => m.DeclaringType.Assembly != typeof(Applet).Assembly).ToList();
            MethodInfo best = null;
            int bestScore = -1;
            foreach (MethodInfo m in candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                int score = 0;
                bool fits = true;
                for (int i = 0; i < ps.Length && fits; i++)
                {
                    Type p = ps[i].ParameterType;
                    if (args[i] == null) fits = !p.IsValueType;
                    else if (p == args[i].GetType()) score += 2;
                    else if (p.IsInstanceOfType(args[i])) score += 1;
                    else fits = p == typeof(string) || p.IsPrimitive;
                }
                if (fits && score > bestScore) { best = m; bestScore = score; }
            }
            if (best == null) return new Result(this, 1, ResultSeverity.Error, GetType().Name + " has no InitView for " + args.Length + " argument(s).");
            ParameterInfo[] parameters = best.GetParameters();
            return (Result)best.Invoke(this, args.Select((a, i) => Converter.ChangeType(a, parameters[i].ParameterType)).ToArray());
        }

        // ---------------------------------------------------------------- components and state
        public object NewComponent(string moniker, object user) { return ServerApplication.NewComponent(moniker, user); }
        public object NewComponent(string moniker) { return ServerApplication.NewComponent(moniker, CurrentUser); }
        public T NewComponent<T>() where T : class { return ServerApplication.NewComponent(typeof(T).FullName, CurrentUser) as T; }

        public Result SaveStateValue(string key, object value) { m_state[key] = value; return Result.Success; }
        public object GetStateValue(string key) { object o; return m_state.TryGetValue(key, out o) ? o : null; }
        public T GetStateValue<T>(string key) { object o = GetStateValue(key); return o is T ? (T)o : default(T); }
        public Result ClearStateValue(string key) { m_state.Remove(key); return Result.Success; }

        // ---------------------------------------------------------------- views
        private View OwnTop { get { return Session.Views.LastOrDefault(v => v.Applet == this); } }

        /// <summary>Shows the page in place of the applet's current page, or as its first page.</summary>
        public Result SetViewPage(string url)
        {
            View own = OwnTop;
            if (own != null) { own.Url = url; own.Loaded = false; own.SavedState = null; }
            else Session.Views.Add(new View { Applet = this, Url = url });
            return Result.Success;
        }

        public Result OpenWindow(string url, int width, int height)
        {
            Session.Views.Add(new View { Applet = this, Url = url });
            return Result.Success;
        }

        public Result OpenModalWindow(string url, int width, int height, string title)
        {
            Session.Views.Add(new View { Applet = this, Url = url, Title = title, Modal = true });
            return Result.Success;
        }

        /// <summary>Closes the applet's top page; with no page left the applet ends and its opener hears the values.</summary>
        public Result CloseView(params object[] returnValues)
        {
            View own = OwnTop;
            if (own != null) Session.Views.Remove(own);
            if (OwnTop != null) return Result.Success;
            CleanUpStateSettings();
            Session.Remove(this);
            object[] values = returnValues ?? new object[0];
            // A message box opened just before closing shows over the opener (or on the desktop).
            CmdShowMessageBox box = MessageBox != null && MessageBox.Callback == null ? MessageBox : null;
            if (box != null && Parent != null && Parent.MessageBox == null) Parent.MessageBox = box;
            if (ParentDelegate != null && ParentDelegate.Handler != null) return ParentDelegate.Handler(values);
            if (Parent == null)
                Session.LastClosed = Moniker + " closed" + (values.Length > 0 ? " with " + string.Join(", ", values.Select(Converter.CastToString)) : " with no values") + "."
                    + (box != null ? " " + box.Text : "");
            return Result.Success;
        }

        public Result CloseModalView(params object[] returnValues) { return CloseView(returnValues); }

        /// <summary>Closes the modal view, then calls the applet's own method of that name with the values.</summary>
        public Result CloseModalView(string eventProcName, params object[] args)
        {
            return CloseView() + Page.InvokeHandler(this, eventProcName, new object[] { args });
        }

        /// <summary>Opens a child applet; its InitView gets the arguments, and onClose gets what it hands back.</summary>
        public Result CallChildApplet(string moniker, EventDelegate onClose, params object[] args)
        {
            Applet child;
            return Session.Start(moniker, this, onClose, args, out child);
        }

        /// <summary>Calls a public method of another live applet by name.</summary>
        public Result CallEventProc(Applet target, string procName, object sender, params object[] args)
        {
            if (target == null) return new Result(this, 1, ResultSeverity.Error, "No applet for " + procName);
            return Page.InvokeHandler(target, procName, new object[] { args ?? new object[0] });
        }

        // ---------------------------------------------------------------- controls of the current page
        public bool ValidatePageControls() { return Page == null || Page.ValidateControls(); }

        public string GetDecoratedName(string id) { return Page != null ? Page.DecoratedName(id) : id; }

        public System.Web.UI.Control FindControl(string id) { return Page != null ? Page.FindDeep(id) : null; }

        public object GetControlValue(string decoratedName) { return Page != null ? Page.CurrentValue(decoratedName) : VContext.ControlValues[decoratedName]; }

        public Result SetControlValue(string decoratedName, object value)
        {
            VContext.ControlValues[decoratedName] = value;
            if (Page != null) Page.PushValue(decoratedName, value);
            return Result.Success;
        }

        private string KeyContaining(string part)
        {
            return VContext.ControlValues.Keys.Cast<string>().Where(k => k.Contains(part)).OrderBy(k => k.Length).FirstOrDefault();
        }

        public object GetControlValueContaining(string part)
        {
            string key = KeyContaining(part);
            return key == null ? null : VContext.ControlValues[key];
        }

        public Result SetControlValueContaining(string part, object value)
        {
            string key = KeyContaining(part);
            return key == null ? new Result(this, 1, ResultSeverity.Warning, "No control " + part) : SetControlValue(key, value);
        }

        /// <summary>Sets an attribute (Visible, Enabled, ReadOnly, Text, ...) of a control until it is set again.</summary>
        public Result SetControlAttribute(string decoratedName, string attribute, object value)
        {
            Dictionary<string, object> attrs;
            if (!Attributes.TryGetValue(decoratedName, out attrs)) Attributes[decoratedName] = attrs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            attrs[attribute] = value;
            return Result.Success;
        }

        /// <summary>The same, for a property that has a name of its own in the browser.</summary>
        public Result SetControlAttribute(string decoratedName, string attribute, string clientAttribute, object value)
        {
            return SetControlAttribute(decoratedName, attribute, value);
        }

        /// <summary>
        /// Loads a fresh user control into a container of the page (it stays there, as it is, on later requests), then
        /// runs InitialLoad(containerId).
        /// </summary>
        public Result SwapView(string containerId, string url)
        {
            SwappedViews[containerId] = url;
            if (Page == null) return Result.Success;
            Page.Swap(containerId, url, true);
            return InitialLoad(containerId);
        }

        // ---------------------------------------------------------------- message boxes
        public Result OpenMessageBox(string text)
        {
            return OpenMessageBox(text, CmdShowMessageBox.MessageBoxType.Information, null, CmdShowMessageBox.MessageBoxButton.OK);
        }

        public Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type)
        {
            return OpenMessageBox(text, type, null, CmdShowMessageBox.MessageBoxButton.OK);
        }

        public Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
        {
            MessageBox = new CmdShowMessageBox(text, type, buttons) { Callback = callback };
            return Result.Success;
        }

        /// <summary>A box with a title before its text.</summary>
        public Result OpenMessageBox(string title, CmdShowMessageBox.MessageBoxType type, string text, string helpTopic, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
        {
            return OpenMessageBox(string.IsNullOrEmpty(title) ? text : title + ": " + text, type, callback, buttons);
        }

        /// <summary>The applet's local string, its {0}, {1}, ... filled with the values.</summary>
        public string LoadLocalString(string id, params object[] args)
        {
            string text = null;
            ServerApplication.Strings.LoadLocalString(ref text, this, id);
            return args.Length > 0 ? string.Format(text, args) : text;
        }

        public PageValidationMode PageValidationMode { get; set; }
        /// <summary>False while the page holds changes not saved.</summary>
        public bool IsClean { get; set; }

        /// <summary>The navigation bar's Save.</summary>
        public virtual Result DefaultSaveRule() { return Result.Success; }

        public T GetControlValContaining<T>(string part)
        {
            object value = GetControlValueContaining(part);
            return value == null ? default(T) : (T)Converter.ChangeType(value, typeof(T));
        }

        /// <summary>A message box with a caption and a size; the stand-in shows the caption before the text.</summary>
        public Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type, string caption, string helpTopic, int width, int height,
            bool resizable, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
        {
            return OpenMessageBox(caption, type, text, helpTopic, callback, buttons);
        }

        /// <summary>Whether the applet's results show in its own window; the stand-in always shows them there.</summary>
        public bool PerformToWindow { get; set; } = true;

        public object GetControlValContaining(string part) { return GetControlValueContaining(part); }

        /// <summary>A message box of the given size and caption; the stand-in shows the text with an OK button.</summary>
        public Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type, int width, int height, bool modal, string caption, string helpTopic)
        {
            return OpenMessageBox(text, type, null, CmdShowMessageBox.MessageBoxButton.OK);
        }

        /// <summary>
        /// Opens the generic search that the raising control names (its GenericSearch attribute: a criteria .ascx);
        /// the callback gets the GridState of the row chosen, or nothing when the window is closed.
        /// </summary>
        public Result OpenGenericSearchWindow(EventDelegate p_Callback, bool p_bModal, bool p_bSearchNow)
        {
            WebControl source = FindControl(VContext.SourceID ?? "") as WebControl;
            string ascx = source == null ? null : source.Attributes["GenericSearch"];
            if (string.IsNullOrEmpty(ascx)) return new Result(this, 1, ResultSeverity.Error, "The control " + VContext.SourceID + " names no generic search.");
            return CallChildApplet(typeof(GenericSearchApplet).FullName, p_Callback, PagePath + "/" + ascx, p_bModal, p_bSearchNow);
        }
    }

    /// <summary>An applet with pages of its own.</summary>
    public abstract class VisualApplet : Applet
    {
        /// <summary>Calls a public method, by name, of the live applet that the context names.</summary>
        public static Result CallEventProc(VisualContext p_Context, string procName, object sender, params object[] args)
        {
            Applet target = AppletSession.Current.Find(p_Context.AppletID);
            return target == null ? new Result(sender, 1, ResultSeverity.Error, "No applet for " + procName) : target.CallEventProc(target, procName, sender, args);
        }
    }

    /// <summary>An applet opened by another one, usually in a modal window.</summary>
    public abstract class ChildVisualApplet : VisualApplet
    {
    }

    /// <summary>
    /// Stand-in for the screens of the larger program's other modules (account, bill, batch viewers ...): it shows the
    /// moniker and the arguments it was opened with, and closes with no values.
    /// </summary>
    public class OtherModuleApplet : ChildVisualApplet
    {
        public object[] Arguments { get; private set; }

        internal Result Open(object[] args)
        {
            Arguments = args;
            return OpenModalWindow(PagePath + "/OtherModule.aspx", 400, 200, Moniker);
        }
    }
}
