namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;

    public partial class Payment
    {
        public const string StatusReversed = "REVERS";
        public const long NOTReversibleResultCode = 7512102;

        [Relation("ReversalCode", "Code")] public IPaymentReversalCode PaymentReversalCode { get; set; }

        /// <summary>An applied payment (APPL, OVER, OAPL) takes the status REVERS.</summary>
        public Result ReversePayment(DateTime p_dtReversed)
        {
            if (Status != StatusApplied && Status != "OVER" && Status != "OAPL")
                return new Result(this, NOTReversibleResultCode, ResultSeverity.Error, "Payment with status " + Status + " cannot be reversed.");
            Status = StatusReversed;
            return Update();
        }
    }

    [Table("PaymentReversalCode", "Code")]
    public class PaymentReversalCode : BusinessComponent, IPaymentReversalCode
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }
    }
}
