/*
 * Maps one Charge row that stands for every non-service charge kind. Each kind-specific key just
 * returns ChargeKey, so the row answers to all five charge interfaces.
 */
namespace Welririx.Billing
{
    using Welririx.CDR;
    using Welririx.Core.Business;

    [Table("Charge", "ChargeKey")]
    public class Charge : BusinessComponent, ICharge
    {
        [Column] public int ChargeKey { get; set; }
        [Column] public decimal Amount { get; set; }
        [Column] public bool IsFullyPaid { get; set; }
        [Column] public FeeStatus FeeStatus { get; set; }

        public int OneoffChargeKey { get { return ChargeKey; } }
        public int AdjustmentKey { get { return ChargeKey; } }
        public int DepositChargeKey { get { return ChargeKey; } }
        public int DepositAdjustmentKey { get { return ChargeKey; } }
        public int ApplicationFeeKey { get { return ChargeKey; } }
    }
}
