namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>The payments of one batch (loaded through IComponent.Load), in the order they were keyed in.</summary>
    public interface IPaymentCollection : IComponentCollection
    {
        /// <summary>The key of the batch.</summary>
        int PaymentBatch { get; set; }
        /// <summary>The most payments to load; 0 loads them all.</summary>
        int MaxCollectionRecords { get; set; }
        Result GetTotalAmount(ref double p_dTotalAmount);
        Result GetPaymentCount(ref int p_iCount);
    }
}
