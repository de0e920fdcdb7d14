namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Data;
    using Welririx.Search;
    using Welririx.UI.Web.Controls;

    /// <summary>
    /// Lookup popup for a payment reversal reason: it lists the reasons (only the NSF-type ones when asked), with the
    /// opener's current reason selected, and hands the selected row back as a GridState whose key is the reason code.
    /// </summary>
    public class NSFReturnReasonLookupApplet : SearchApplet
    {
        private const string m_CODE = "CurrentCode";
        private const string m_NSFONLY = "NSFOnly";

        protected override string PageUrl { get { return PagePath + "/NSFReturnReasonLookup.ascx"; } }

        public Result InitView(string p_sReasonCode, bool p_bNSFOnly)
        {
            SaveStateValue(m_CODE, p_sReasonCode);
            SaveStateValue(m_NSFONLY, p_bNSFOnly);
            return InitView(true, PageUrl);
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad() + PerformSearch();
            GridState state = SearchResults.State;
            for (int i = 0; i < state.Data.Count; i++)
                if (Converter.CastToString(state.Row(i).Key) == GetStateValue<string>(m_CODE)) state.Select(new[] { i });
            return result;
        }

        public override Result PerformSearch()
        {
            var ops = new DBOperativeCollection();
            if (GetStateValue<bool>(m_NSFONLY)) ops.Add(new IDOperativeByCommonID("", "PaymentReversalCode.IsNSFType", ComparisonOperator.Equals, 1));
            return PerformSearchAddingWhereOps(ops);
        }
    }
}
