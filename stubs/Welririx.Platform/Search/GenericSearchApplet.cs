// Stand-in for the platform's generic search window (Applet.OpenGenericSearchWindow), written for this project: the
// control that raised the popup names, in its GenericSearch attribute, the criteria user control (.ascx, with the grid
// grdSearch) to search with; the selected row goes back to the opener as a GridState.
namespace Welririx.Search
{
    using Welririx.Core;

    public class GenericSearchApplet : SearchApplet
    {
        private const string m_SEARCHNOW = "SearchNow";

        public Result InitView(string p_sAscxUrl, bool p_bModal, bool p_bSearchNow)
        {
            SaveStateValue(m_SEARCHNOW, p_bSearchNow);
            return InitView(p_bModal, p_sAscxUrl);
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            return GetStateValue<bool>(m_SEARCHNOW) ? result + PerformSearch() : result;
        }
    }
}
