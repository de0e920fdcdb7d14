// Stand-in for the platform's applet addressing (Welririx.UI.Web), written for this project: which applet opened a
// child and how it hears back, and a context that names an applet for CallEventProc.
namespace Welririx.UI.Web
{
    using Welririx.UI.Web.Controls;

    /// <summary>The opener of a child applet: its instance id and moniker, and the handler that hears the child close.</summary>
    public class AppletDelegate
    {
        public AppletDelegate(EventDelegate handler, Applet opener)
        {
            Handler = handler;
            if (opener == null) return;
            AppletID = opener.InstanceID;
            Moniker = opener.Moniker;
        }

        public EventDelegate Handler { get; private set; }
        public string AppletID { get; private set; }
        public string Moniker { get; private set; }
    }

    /// <summary>Names an applet (by instance id) from within the page of another one.</summary>
    public class VisualContext
    {
        public VisualContext(string instanceId, Page page, object source, string appletId, string moniker)
        {
            InstanceId = instanceId;
            Page = page;
            AppletID = appletId;
            Moniker = moniker;
        }

        public VisualContext(string instanceId, Page page, object source, string appletId, string moniker, object state, object args)
            : this(instanceId, page, source, appletId, moniker)
        {
        }

        public string InstanceId { get; private set; }
        public Page Page { get; private set; }
        public string AppletID { get; private set; }
        public string Moniker { get; private set; }
    }
}
