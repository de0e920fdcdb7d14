namespace Welririx.Billing
{
    using System.Data;
    using Welririx.Core;

    /// <summary>Codes of the warnings that a payment's Add gives: the payment is kept, but the user is told.</summary>
    public enum ResultCodes : long { AccountNotFound = 0x435609, AccountIsAlert = 0x43560a }

    public partial interface IPayment
    {
        /// <summary>
        /// Keys the payment into its batch: pending on a matched account (a warning coded AccountIsAlert when the
        /// account has a payment alert), or UNMATC with the number as keyed when its account key is 1 or less (a
        /// warning coded AccountNotFound).
        /// </summary>
        Result Add();
        /// <summary>Adds the payment and its parts meant for specific debits (the rows of an allocation table).</summary>
        Result Add(DataTable p_dtPaySpecificBill);
        /// <summary>Deletes the payment and its parts meant for specific debits.</summary>
        Result Delete();
    }
}
