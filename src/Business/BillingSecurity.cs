namespace Welririx.Billing
{
    /// <summary>The rights of the billing module that are checked by name (the UserRight table holds their numbers).</summary>
    public enum BillingSecurity
    {
        LookUpPayment = 8510
    }
}
