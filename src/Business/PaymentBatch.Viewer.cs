namespace Welririx.Billing
{
    using System;
    using Welririx.Core.Business;

    /// <summary>What the payment viewer shows of a payment's batch.</summary>
    public partial interface IPaymentBatch
    {
        /// <summary>When the batch was posted; DateTimeDefault while it is not.</summary>
        DateTime PostedDateTime { get; set; }
    }

    public partial class PaymentBatch
    {
        [Column] public DateTime PostedDateTime { get; set; }
    }
}
