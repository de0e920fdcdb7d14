namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Resources;

    /// <summary>A payment received for an account, within a payment batch.</summary>
    public partial interface IPayment
    {
        int PaymentKey { get; set; }
        decimal Amount { get; set; }
        /// <summary>APPL, OAPL, OVER, ALERT, UNMATC, RESOLV, REVERS, XFER, or empty while pending.</summary>
        string Status { get; set; }
        string TraceNumber { get; set; }
        /// <summary>How an unmatched payment was settled: RES (resolved), XFER (transferred), APPL (applied).</summary>
        string UnmatchedResolution { get; set; }
        /// <summary>The account number as it was keyed in, kept when no account matched it.</summary>
        string AccountNumber { get; set; }
        string Method { get; set; }
        DateTime ReceivedDateTime { get; set; }
        DateTime ResolvedDateTime { get; set; }

        IAccount Account { get; set; }
        IPaymentBatch PaymentBatch { get; set; }
        IResolutionCode Resolution { get; set; }
        IEmployee ResolvedBy { get; set; }

        Result LoadByKey();
        Result Update();
        Result Clear();

        /// <summary>Records the resolution of an unmatched payment: code, by whom and when.</summary>
        Result ResolvePayment();
    }

    /// <summary>A code that says how an unmatched payment was resolved.</summary>
    public interface IResolutionCode
    {
        string Code { get; set; }
        string Description { get; set; }
        Result LoadByKey();
    }
}
