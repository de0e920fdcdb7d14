/*
 * Stores, as columns, whether a payment includes a donation and how much it is.
 */
namespace Welririx.Billing
{
    using Welririx.Core.Business;

    public partial class Payment
    {
        [Column] public bool IsDonationIncluded { get; set; }
        [Column] public decimal DonationAmount { get; set; }
    }
}
