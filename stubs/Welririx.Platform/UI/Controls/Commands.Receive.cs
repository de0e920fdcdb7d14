// Stand-in for more of the platform's client commands (Welririx.UI.Web.Controls), written for this project.
namespace Welririx.UI.Web.Controls
{
    /// <summary>A message across the top of the page (the id and the flag say where and how; here it is always on top).</summary>
    public class CmdSetPageLevelMsg : CmdShowPageMessage
    {
        public CmdSetPageLevelMsg(string id, string message, bool show) : base(message) { }
    }
}
