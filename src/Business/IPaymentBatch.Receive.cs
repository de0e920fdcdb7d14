namespace Welririx.Billing
{
    using Welririx.Core;

    public partial interface IPaymentBatch
    {
        /// <summary>Whether a payment saved into the batch is posted at once.</summary>
        bool IsAutoPost { get; }
        bool IsPaymentBatchOpen { get; }
        /// <summary>Posts the batch's pending payments when it posts automatically (see IsAutoPost).</summary>
        Result PostWhenAutoPost();
        /// <summary>Loads the batch by its number.</summary>
        Result LoadByID();
        /// <summary>The newest open back-office batch (an empty batch and NoDataFound when there is none).</summary>
        Result GetBackOfficeBatch(out IPaymentBatch p_objPaymentBatch);
    }
}
