// Stand-in for the CDR product's application fees (Welririx.CDR), written for this project from the callers in src/:
// a fee and its status, which the billing module's charges carry.
namespace Welririx.CDR
{
    public enum FeeStatus { Unpaid, PartiallyPaid, Paid, Waived }

    public interface IApplicationFee
    {
        int ApplicationFeeKey { get; }
        FeeStatus FeeStatus { get; }
    }
}
