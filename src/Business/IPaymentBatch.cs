namespace Welririx.Billing
{
    using Welririx.Core;

    /// <summary>A batch of payments keyed in together and posted together.</summary>
    public partial interface IPaymentBatch
    {
        int BatchKey { get; set; }
        string BatchNumber { get; set; }
        PaymentBatchStatus BatchStatus { get; set; }
        Result LoadByKey();
    }
}
