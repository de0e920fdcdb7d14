/*
 * Base part of PaymentBatch, mapped to table PaymentBatch keyed by BatchKey; its text form is the
 * batch number.
 */
namespace Welririx.Billing
{
    using Welririx.Core.Business;

    [Table("PaymentBatch", "BatchKey")]
    public partial class PaymentBatch : BusinessComponent, IPaymentBatch
    {
        [Column] public int BatchKey { get; set; }
        [Column] public string BatchNumber { get; set; }

        public override string ToString() { return BatchNumber; }
    }
}
