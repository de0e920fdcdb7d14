// Stand-in for the platform's client command that changes a control's property (Welririx.UI.Web.Controls), written
// for this project: the page sets the property when it renders.
namespace Welririx.UI.Web.Controls
{
    /// <summary>Sets a property of a control (by its id or decorated name): enabled, visible, required ...</summary>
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
