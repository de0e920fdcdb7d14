namespace Welririx.Billing
{
    using System.Collections;
    using Welririx.Core;

    public partial interface IAccount
    {
        /// <summary>The pending states (names of PaymentPendingState) of the account's line items, of the bill type's bills when it has a key above 1.</summary>
        Result GetLineItemPendingStates(int p_iBillTypeKey, ref ArrayList p_States);
    }
}
