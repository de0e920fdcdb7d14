namespace Welririx.Billing
{
    /// <summary>Why a payment (or the debits it may pay) is held, stored by its name; the first letter of the name is
    /// matched by rules and by the payment lookup. A payment under no hold has Null (the stored default, and the
    /// default of a payment made in code).</summary>
    public enum PaymentPendingState
    {
        Null, None, Batch, Clean, Late, PostedPaid, BackOfficePending, CustomerPending, LineItemPending, MultiplePending,
        Bankruptcy, Collection, Lien
    }
}
