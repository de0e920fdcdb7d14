/*
 * Maps one part of a payment set aside for a specific bill, line item or charge, and loads a
 * payment's parts in their paying order.
 */
namespace Welririx.Billing
{
    using Welririx.CDR;
    using Welririx.Core;
    using Welririx.Core.Business;

    [Table("PaySpecificBill", "PaySpecificBillKey")]
    public class PaySpecificBill : BusinessComponent, IPaySpecificBill
    {
        [Column] public int PaySpecificBillKey { get; set; }
        [Column] public decimal OriginalPayAllocationAmount { get; set; }
        [Column] public int PayOrder { get; set; }
        [Relation("PaymentKey", "PaymentKey")] public IPayment Payment { get; set; }
        [Relation("BillKey", "BillKey")] public IBill Bill { get; set; }
        [Relation("LineItemKey", "LineItemKey")] public ILineItem LineItem { get; set; }
        /// <summary>
        /// Each of the five charge relations joins its own column to ChargeKey;
        /// Payment.ManagePaySpecificBill sets the unused ones to 0.
        /// </summary>
        [Relation("AdjustmentKey", "ChargeKey")] public IAdjustment Adjustment { get; set; }
        [Relation("OneoffChargeKey", "ChargeKey")] public IOneoffCharge OneoffCharge { get; set; }
        [Relation("DepositChargeKey", "ChargeKey")] public IDepositCharge DepositCharge { get; set; }
        [Relation("DepositAdjustmentKey", "ChargeKey")] public IDepositAdjustment DepositAdjustment { get; set; }
        [Relation("ApplicationFeeKey", "ChargeKey")] public IApplicationFee CDRApplicationFee { get; set; }
    }

    public class PaySpecificBillCollection : ComponentCollection<PaySpecificBill>, IPaySpecificBillCollection
    {
        /// <summary>
        /// The key of the payment whose parts Load reads; set it before calling Load.
        /// </summary>
        public int Payment { get; set; }

        public override Result Load()
        {
            // PayOrder gives the sequence, and the row key breaks ties between equal orders.
            return LoadWhere("PaymentKey = @p0 ORDER BY PayOrder, PaySpecificBillKey", Payment);
        }
    }
}
