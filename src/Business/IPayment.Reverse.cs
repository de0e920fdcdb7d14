namespace Welririx.Billing
{
    using System;
    using Welririx.Core;

    public partial interface IPayment
    {
        /// <summary>Why the payment was reversed.</summary>
        IPaymentReversalCode PaymentReversalCode { get; set; }
        /// <summary>Whether ReverseNSFPayment reverses the payment as bounced (NSF) or plainly; not stored.</summary>
        bool IsNSFReversal { get; set; }

        /// <summary>Reverses an applied payment with no fee (now, when no time is given).</summary>
        Result ReversePayment(DateTime p_dtReversal);
        /// <summary>Reverses an applied payment for its reversal reason, as NSF when IsNSFReversal, with the NSF fee unless waived.</summary>
        Result ReverseNSFPayment(DateTime p_dtReversal, bool p_bWaiveNSFFee);
    }

    /// <summary>A reason for reversing a payment; an NSF-type reason is a bounced payment.</summary>
    public interface IPaymentReversalCode
    {
        string Code { get; set; }
        string Description { get; set; }
        bool IsNSFType { get; set; }
        /// <summary>The reason waives the NSF fee.</summary>
        bool IsOverrideNSFFee { get; set; }
        Result LoadByKey();
    }
}
