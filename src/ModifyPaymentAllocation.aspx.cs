namespace Welririx.Billing
{
    /// <summary>Page of the tree of debits that a payment can be allocated to (ModifyPaymentAllocationApplet).</summary>
    public class ModifyPaymentAllocation : Welririx.UI.Web.Controls.Page
    {
    }
}
