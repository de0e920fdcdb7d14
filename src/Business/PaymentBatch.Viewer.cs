namespace Welririx.Billing
{
    using System;
    using Welririx.Core.Business;

    /// <summary>What the payment viewer shows of a payment's batch.</summary>
    public partial interface IPaymentBatch
    {
        string Number { get; set; }
        /// <summary>When the batch was posted; DateTimeDefault while it is not.</summary>
        DateTime PostedDateTime { get; set; }
    }

    public partial class PaymentBatch
    {
        public string Number { get { return BatchNumber; } set { BatchNumber = value; } }
        [Column] public DateTime PostedDateTime { get; set; }
    }
}
