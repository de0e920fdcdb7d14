namespace Welririx.Billing
{
    /// <summary>Names shared by the payments module's applets.</summary>
    public static class PaymentApplet
    {
        /// <summary>Monikers of the applets that the module's screens open.</summary>
        public static class AppletMonikers
        {
            public const string NSFReturnReasonLookupApplet = "Welririx.Billing.NSFReturnReasonLookupApplet";
        }
    }
}
