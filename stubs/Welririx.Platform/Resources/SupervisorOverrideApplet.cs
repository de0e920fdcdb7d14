// Stand-in for the Resources product's supervisor override screen, written for this project: no supervisor signs in
// here, so it always answers "not approved": it tells the opener's page so and closes with false.
namespace Welririx.Resources
{
    using Welririx.Core;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;

    public class SupervisorOverrideApplet : ChildVisualApplet
    {
        public Result InitView(string p_sMessage, string p_sTitle, int p_iOperation)
        {
            if (Parent != null && Parent.Page != null) Parent.Page.AddCommand(new CmdShowPageMessage(p_sTitle + ": " + p_sMessage + " Not approved."));
            return CloseView(false);
        }
    }
}
