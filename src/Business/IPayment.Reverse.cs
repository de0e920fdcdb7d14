namespace Welririx.Billing
{
    using System;
    using Welririx.Core;

    /// <summary>Reversing a payment, as far as the payment viewer calls it.</summary>
    public partial interface IPayment
    {
        /// <summary>Why the payment was reversed.</summary>
        IPaymentReversalCode PaymentReversalCode { get; set; }

        /// <summary>Reverses an applied payment (APPL, OVER, OAPL).</summary>
        Result ReversePayment(DateTime p_dtReversed);
    }

    /// <summary>A reason for reversing a payment.</summary>
    public interface IPaymentReversalCode
    {
        string Code { get; set; }
        string Description { get; set; }
    }
}
