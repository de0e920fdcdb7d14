namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Search;
    using Welririx.UI.Web.Controls;

    /// <summary>
    /// Lookup popup for a payment batch: it searches batches from the number typed in the opener and hands back the
    /// selected batch's key.
    /// </summary>
    public class PaymentBatchPopupApplet : SearchApplet
    {
        private const string m_NUMBER = "NumberTyped";

        protected override string PageUrl { get { return PagePath + "/PaymentBatchPopup.ascx"; } }

        public Result InitView(string p_sBatchNumber)
        {
            SaveStateValue(m_NUMBER, p_sBatchNumber);
            return InitView(true, PageUrl);
        }

        /// <summary>The receive screen also passes the payment's received date; the batch is found by number all the same.</summary>
        public Result InitView(string p_sBatchNumber, object p_ReceivedDate)
        {
            return InitView(p_sBatchNumber);
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            result += SetControlValueContaining("ebBatchNumber", GetStateValue(m_NUMBER));
            return result + PerformSearch();
        }

        public override Result OnSearchSelect()
        {
            Grid grid = SearchResults;
            if (grid == null || grid.State.SelectedRows.Count == 0) return base.OnSearchSelect();
            return CloseView(grid.State.SelectedRows[0].Cells["PaymentBatch.BatchKey"].Value);
        }
    }
}
