/*
 * Maps account transactions and loads those of one payment in posting order. A payment's
 * overpayment is the sum of what it posted to no line item.
 */
namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;

    [Table("AccountTransaction", "AccountTransactionKey")]
    public partial class AccountTransaction : BusinessComponent, IAccountTransaction
    {
        [Column] public int AccountTransactionKey { get; set; }
        [Column] public int AccountKey { get; set; }
        [Column] public int PaymentKey { get; set; }
        [Column] public string TransactionType { get; set; }
        [Column] public string TransactionDesignator { get; set; }
        [Column] public decimal Amount { get; set; }
        [Column] public DateTime TransactionDateTime { get; set; }
        [Relation("LineItemKey", "LineItemKey")] public ILineItem LineItem { get; set; }

        /// <summary>
        /// The transaction number is simply the row key.
        /// </summary>
        public int TransactionNumber { get { return AccountTransactionKey; } }

        public Result GetOverPaymentAmount(int p_nPaymentKey, out decimal p_decAmount)
        {
            // With no such rows SUM gives NULL, so the amount is whatever CastToDecimal makes of
            // that; the result is Success either way.
            p_decAmount = Converter.CastToDecimal(Database.Scalar(
                "SELECT SUM(Amount) FROM AccountTransaction WHERE PaymentKey = @p0 AND LineItemKey IS NULL", p_nPaymentKey));
            return Result.Success;
        }
    }

    public partial class AccountTransactionCollection : ComponentCollection<AccountTransaction>, IAccountTransactionCollection
    {
        /// <summary>
        /// Payment is the key that Load filters on, so set it before calling Load.
        /// </summary>
        public int Payment { get; set; }

        public override Result Load() { return LoadWhere("PaymentKey = @p0 ORDER BY AccountTransactionKey", Payment); }
    }
}
