namespace Welririx.Billing
{
    using System;
    using Welririx.Core.Business;

    /// <summary>What the payment viewer and the payment lookup read of a payment's batch.</summary>
    public partial interface IPaymentBatch
    {
        /// <summary>When the batch was posted; DateTimeDefault while it is not.</summary>
        DateTime PostedDateTime { get; set; }
        /// <summary>Y once the batch is posted, N before.</summary>
        string PostStatus { get; set; }
        IPaymentSource Source { get; set; }
    }

    public partial class PaymentBatch
    {
        [Column] public DateTime PostedDateTime { get; set; }
        [Column] public string PostStatus { get; set; }
        [Relation("SourceCode", "Code")] public IPaymentSource Source { get; set; }
    }
}
