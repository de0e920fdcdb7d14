namespace Welririx.Billing
{
    using System;
    using System.Collections;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    /// <summary>An amount posted to an account, against a line item of a bill or (none) as a credit.</summary>
    public interface IAccountTransaction
    {
        int TransactionNumber { get; set; }
        string TransactionType { get; set; }
        string TransactionDesignator { get; set; }
        decimal Amount { get; set; }
        DateTime TransactionDateTime { get; set; }
        ILineItem LineItem { get; set; }

        /// <summary>What a payment posted to no line item: the amount by which it overpaid the account.</summary>
        Result GetOverPaymentAmount(int p_nPaymentKey, out decimal p_decAmount);
    }

    [Table("AccountTransaction", "TransactionNumber")]
    public class AccountTransaction : BusinessComponent, IAccountTransaction
    {
        [Column] public int TransactionNumber { get; set; }
        [Column] public int AccountKey { get; set; }
        [Column] public int PaymentKey { get; set; }
        [Column] public string TransactionType { get; set; }
        [Column] public string TransactionDesignator { get; set; }
        [Column] public decimal Amount { get; set; }
        [Column] public DateTime TransactionDateTime { get; set; }
        [Relation("LineItemKey", "LineItemKey")] public ILineItem LineItem { get; set; }

        public Result GetOverPaymentAmount(int p_nPaymentKey, out decimal p_decAmount)
        {
            p_decAmount = Converter.CastToDecimal(Database.Scalar(
                "SELECT SUM(Amount) FROM AccountTransaction WHERE PaymentKey = @p0 AND LineItemKey IS NULL", p_nPaymentKey));
            return Result.Success;
        }
    }

    /// <summary>The account transactions of a payment.</summary>
    public interface IAccountTransactionCollection : IEnumerable
    {
        int Payment { get; set; }
        int Count { get; }
        Result Load();
    }

    public class AccountTransactionCollection : BusinessComponentCollection<AccountTransaction>, IAccountTransactionCollection
    {
        public int Payment { get; set; }

        public Result Load() { return LoadWhere("PaymentKey = @p0", Payment); }
    }
}
