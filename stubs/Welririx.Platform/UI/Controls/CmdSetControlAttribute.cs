// Stand-in for the platform's attribute command (Welririx.UI.Web.Controls), written for this project: the page sets
// the named property of the control (Enabled, Visible, Required ..., in any case) until the applet sets it again.
namespace Welririx.UI.Web.Controls
{
    public class CmdSetControlAttribute : Command
    {
        public CmdSetControlAttribute(string controlId, string attribute, object value)
        {
            ControlID = controlId;
            Attribute = attribute;
            Value = value;
        }

        public string ControlID { get; private set; }
        public string Attribute { get; private set; }
        public object Value { get; private set; }
    }
}
