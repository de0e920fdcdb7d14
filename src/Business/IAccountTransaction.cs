namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>A posting on an account: a charge, a discount or a payment (against a line item, or none as a credit).</summary>
    public partial interface IAccountTransaction
    {
        int TransactionNumber { get; }
        string TransactionType { get; }
        string TransactionDesignator { get; }
        decimal Amount { get; }
        DateTime TransactionDateTime { get; }
        ILineItem LineItem { get; }

        /// <summary>What a payment posted to no line item: the amount by which it overpaid the account.</summary>
        Result GetOverPaymentAmount(int p_nPaymentKey, out decimal p_decAmount);
    }

    /// <summary>Account transactions; Load() loads those of one payment.</summary>
    public partial interface IAccountTransactionCollection : IComponentCollection
    {
        /// <summary>The key of the payment.</summary>
        int Payment { get; set; }
        Result Load();
    }
}
