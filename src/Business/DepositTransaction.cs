/*
 * Maps postings to deposit line items and loads those of one payment in number order. The
 * posting's charge is held once and handed out as deposit adjustment, deposit charge or
 * application fee.
 */
namespace Welririx.Billing
{
    using System;
    using Welririx.CDR;
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>
    /// A posting to a deposit line item of a bill (a deposit charge or adjustment, or a CDR deposit fee), and what a
    /// payment put towards it.
    /// </summary>
    public interface IDepositTransaction
    {
        int DepositTransactionNumber { get; }
        string TransactionType { get; }
        decimal TransactionAmount { get; }
        DateTime TransactionDateTime { get; }
        ILineItem LineItem { get; }
        IDepositAdjustment DepositAdjustment { get; }
        IDepositCharge DepositCharge { get; }
        IApplicationFee ApplicationFee { get; }
    }

    /// <summary>
    /// Keyed by DepositTransactionNumber rather than a Key column.
    /// </summary>
    [Table("DepositTransaction", "DepositTransactionNumber")]
    public class DepositTransaction : BusinessComponent, IDepositTransaction
    {
        [Column] public int DepositTransactionNumber { get; set; }
        /// <summary>
        /// A payment's postings carry its key. LineItem.DepositTransactions keeps only rows without
        /// one, while this collection loads the rows with the payment's key.
        /// </summary>
        [Column] public int PaymentKey { get; set; }
        [Column] public string TransactionType { get; set; }
        [Column] public decimal TransactionAmount { get; set; }
        [Column] public DateTime TransactionDateTime { get; set; }
        [Relation("LineItemKey", "LineItemKey")] public ILineItem LineItem { get; set; }
        [Relation("ChargeKey", "ChargeKey")] public ICharge Charge { get; set; }

        /// <summary>
        /// The same object is returned three ways and none checks the setup type, so read the one
        /// that fits the line item.
        /// </summary>
        public IDepositAdjustment DepositAdjustment { get { return Charge; } }
        public IDepositCharge DepositCharge { get { return Charge; } }
        public IApplicationFee ApplicationFee { get { return Charge; } }
    }

    /// <summary>The deposit transactions of a payment.</summary>
    public interface IDepositTransactionCollection : IComponentCollection
    {
        int Payment { get; set; }
        Result Load();
    }

    public class DepositTransactionCollection : ComponentCollection<DepositTransaction>, IDepositTransactionCollection
    {
        /// <summary>
        /// Set Payment before Load, because it is the only filter.
        /// </summary>
        public int Payment { get; set; }

        public override Result Load() { return LoadWhere("PaymentKey = @p0 ORDER BY DepositTransactionNumber", Payment); }
    }
}
