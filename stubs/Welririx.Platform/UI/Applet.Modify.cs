// Stand-in for members of the platform's applet base (Welririx.UI.Web.Applet) that the modify-payment applet calls,
// written for this project.
namespace Welririx.UI.Web
{
    using System.Web.UI.WebControls;
    using Welririx.Core;
    using Welririx.Search;
    using Welririx.UI.Web.Controls;

    public abstract partial class Applet
    {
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
}
