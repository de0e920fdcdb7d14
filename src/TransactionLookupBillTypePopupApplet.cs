namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Search;

    /// <summary>
    /// Lookup popup for a bill type: it searches bill types from the code typed in the opener and hands the selected
    /// row back as a GridState (cells "BillType.BillType", "BillType.BillTypeKey").
    /// </summary>
    public class TransactionLookupBillTypePopupApplet : SearchApplet
    {
        private const string m_CODE = "CodeTyped";

        protected override string PageUrl { get { return PagePath + "/TransactionLookupBillTypePopup.ascx"; } }

        public Result InitView(string p_sBillType)
        {
            SaveStateValue(m_CODE, p_sBillType);
            return InitView(true, PageUrl);
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            result += SetControlValueContaining("ebBillType", GetStateValue(m_CODE));
            return result + PerformSearch();
        }
    }
}
