namespace Welririx.Billing
{
    /// <summary>Why a payment (or the debits it may pay) is held; the first letter of the name is matched by rules.
    /// A payment under no hold has Null (the stored default).</summary>
    public enum PaymentPendingState
    {
        None, Null, Batch, Clean, Late, PostedPaid, BackOfficePending, CustomerPending, LineItemPending, MultiplePending,
        Bankruptcy, Collection, Lien
    }
}
