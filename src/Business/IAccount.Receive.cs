namespace Welririx.Billing
{
    using System.Collections;
    using Welririx.Core;

    public partial interface IAccount
    {
        /// <summary>
        /// Checks the payment alerts in force on the account (found by its number): the alert APAY fails with code 0x4355ea
        /// (no payment is received), any other with 0x4355eb (the clerk may confirm); the description names the alerts.
        /// </summary>
        Result ValidateAPAYAlertOnAccount();

        /// <summary>
        /// The holds on the account's unpaid billed line items (of that bill type, when its key is above 1), by the
        /// latest record of each item that is not disputed: the names Bankruptcy, Collection and Lien.
        /// </summary>
        Result GetLineItemPendingStates(int p_iBillTypeKey, ref ArrayList p_alPendingStates);
    }
}
