namespace Welririx.Billing
{
    using System;
    using Welririx.Core;

    /// <summary>
    /// Where a batch is, stored as its letter: open while it is keyed in (out of balance until its totals agree),
    /// closed once batched (ready to post).
    /// </summary>
    public enum PaymentBatchStatus { OutOfBalance = 'O', Batched = 'C' }

    public partial interface IPaymentBatch
    {
        string Description { get; set; }
        /// <summary>The count and total of payments the batch is expected to hold (its control totals).</summary>
        int ControlCount { get; set; }
        decimal ControlAmount { get; set; }
        bool IsWaivePenalty { get; set; }
        /// <summary>When keying in began and ended.</summary>
        DateTime FromDateTime { get; set; }
        DateTime ToDateTime { get; set; }
        bool IsReadyToPost { get; set; }

        /// <summary>Applies the batch's pending payments to their accounts on that date (now, when none is given).</summary>
        Result Post(DateTime p_dtPostingDate);
    }
}
