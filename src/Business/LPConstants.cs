namespace Welririx.Billing
{
    /// <summary>Constants of the payment screens: the pending-state panel and result codes of the payment component.</summary>
    public static class LPConstants
    {
        public const string MonikerAccount = "Welririx.Billing.Account";
        public const string PaymentPendingStateControl = "uccPendingState";
        public const string PaymentPendingStateCR = "PaymentPendingStateDropDown.ascx";
        public const string PendingState = "ddPendingState";

        /// <summary>The configuration names no payment method.</summary>
        public const long NODEPAYMENTMETHOD = 7512602;
        /// <summary>A cash amount is not a whole multiple of the smallest coin.</summary>
        public const long INVALIDCASHMINAMOUNT = 7512603;
    }
}
