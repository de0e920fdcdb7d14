namespace Welririx.Billing
{
    public partial interface IPaymentBatch
    {
        /// <summary>The batch number (BatchNumber).</summary>
        string Number { get; set; }
    }
}
