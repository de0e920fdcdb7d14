namespace Welririx.Billing
{
    /// <summary>
    /// The pending state of a payment. The Payment table keeps only its first letter (N, B, C, L, M, P), which is also
    /// what the payment search filters on; None and Null both read as "no pending state".
    /// </summary>
    public enum PaymentPendingState
    {
        None, Null, Batch, Clean, Late, MultiplePending, PostedPaid,
        Bankruptcy, Collection, Lien, BackOfficePending, CustomerPending, LineItemPending
    }
}
