namespace Welririx.Billing
{
    public partial interface IPayment
    {
        PaymentPendingState PendType { get; set; }
        decimal DonationAmount { get; set; }
        string CheckNumber { get; set; }
        IPaymentSource Source { get; set; }
        IBillType BillType { get; set; }
    }

    public partial interface IPaymentBatch
    {
        /// <summary>The batch number (BatchNumber).</summary>
        string Number { get; set; }
        string PostStatus { get; set; }
        System.DateTime PostedDateTime { get; set; }
        IPaymentSource Source { get; set; }
    }
}
