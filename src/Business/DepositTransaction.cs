namespace Welririx.Billing
{
    using System;
    using System.Collections;
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>An amount a payment put towards an account's deposit (a deposit line item of a bill).</summary>
    public interface IDepositTransaction
    {
        int DepositTransactionNumber { get; set; }
        string TransactionType { get; set; }
        decimal TransactionAmount { get; set; }
        DateTime TransactionDateTime { get; set; }
        ILineItem LineItem { get; set; }
    }

    [Table("DepositTransaction", "DepositTransactionNumber")]
    public class DepositTransaction : BusinessComponent, IDepositTransaction
    {
        [Column] public int DepositTransactionNumber { get; set; }
        [Column] public int PaymentKey { get; set; }
        [Column] public string TransactionType { get; set; }
        [Column] public decimal TransactionAmount { get; set; }
        [Column] public DateTime TransactionDateTime { get; set; }
        [Relation("LineItemKey", "LineItemKey")] public ILineItem LineItem { get; set; }
    }

    /// <summary>The deposit transactions of a payment.</summary>
    public interface IDepositTransactionCollection : IEnumerable
    {
        int Payment { get; set; }
        int Count { get; }
        Result Load();
    }

    public class DepositTransactionCollection : BusinessComponentCollection<DepositTransaction>, IDepositTransactionCollection
    {
        public int Payment { get; set; }

        public Result Load() { return LoadWhere("PaymentKey = @p0", Payment); }
    }
}
