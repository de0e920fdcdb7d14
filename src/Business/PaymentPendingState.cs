namespace Welririx.Billing
{
    /// <summary>Why a payment (or the debits it may pay) is held; the first letter of the name is matched by rules.</summary>
    public enum PaymentPendingState
    {
        None, Null, Batch, Clean, Late, PostedPaid, BackOfficePending, CustomerPending, LineItemPending, MultiplePending,
        Bankruptcy, Collection, Lien
    }
}
