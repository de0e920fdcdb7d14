// Stand-in page for the screens of other modules (OtherModule.aspx), written for this project: it shows the arguments
// that the OtherModuleApplet was opened with (the moniker is the window's title).
namespace Welririx.UI.Web
{
    using System.Linq;
    using Welririx.Core;

    public class OtherModulePage : Welririx.UI.Web.Controls.Page
    {
        public string Arguments
        {
            get
            {
                OtherModuleApplet applet = Applet as OtherModuleApplet;
                return applet == null ? "" : string.Join(", ", applet.Arguments.Select(Converter.CastToString));
            }
        }
    }
}
