namespace Welririx.Billing
{
    using Welririx.Core;

    public partial interface IAccount
    {
        /// <summary>
        /// Checks the payment alerts in force on the account (found by its number): the alert APAY fails with code 0x4355ea
        /// (no payment is received), any other with 0x4355eb (the clerk may confirm); the description names the alerts.
        /// </summary>
        Result ValidateAPAYAlertOnAccount();
    }
}
