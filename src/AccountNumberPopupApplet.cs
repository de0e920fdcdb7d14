namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Search;

    /// <summary>
    /// Lookup popup for an account number: it searches accounts from the number typed in the opener and hands the
    /// selected row back as a GridState (cells "Account.Number", "Account.AccountKey").
    /// </summary>
    public class AccountNumberPopupApplet : SearchApplet
    {
        private const string m_NUMBER = "NumberTyped";

        protected override string PageUrl { get { return PagePath + "/AccountNumberPopup.ascx"; } }

        public Result InitView(string p_sAccountNumber)
        {
            SaveStateValue(m_NUMBER, p_sAccountNumber);
            return InitView(true, PageUrl);
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            result += SetControlValueContaining("ebAccountNumber", GetStateValue(m_NUMBER));
            return result + PerformSearch();
        }
    }
}
