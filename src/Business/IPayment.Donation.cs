namespace Welririx.Billing
{
    public partial interface IPayment
    {
        /// <summary>Whether the payment includes a donation, and how much of the amount it is.</summary>
        bool IsDonationIncluded { get; set; }
        decimal DonationAmount { get; set; }
    }
}
