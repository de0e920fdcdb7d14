// Stand-in for more of the platform's client commands (Welririx.UI.Web.Controls), written for this project.
namespace Welririx.UI.Web.Controls
{
    using Welririx.Core;

    /// <summary>A message across the top of the page (the id and the flag say where and how; here it is always on top).</summary>
    public class CmdSetPageLevelMsg : CmdShowPageMessage
    {
        public CmdSetPageLevelMsg(string id, string message, bool show) : base(message) { }
    }

    /// <summary>Sets an attribute of a control (Enabled, Visible, Required, ...); names are not case-sensitive.</summary>
    public class CmdSetControlAttribute : Command
    {
        public CmdSetControlAttribute(string controlId, string attribute, object value) { ControlID = controlId; Attribute = attribute; Value = value; }
        public string ControlID { get; private set; }
        public string Attribute { get; private set; }
        public object Value { get; private set; }
    }

    public partial class GridState
    {
        /// <summary>Removes every row (the columns stay).</summary>
        public Result ClearData()
        {
            m_data.Table.Clear();
            Select(new int[0]);
            return Result.Success;
        }
    }
}
