namespace Welririx.Billing
{
    using Welririx.Core;

    /// <summary>
    /// The feature switches of the billing module. The screens name the one donation switch in different words, so
    /// those names are one switch.
    /// </summary>
    public enum BillingFeatureSwitches
    {
        DonationAmount = 1,
        ShowDonation = DonationAmount,
        DonationFeature = DonationAmount,
        Donation = DonationAmount,
        DonationEnabled = DonationAmount
    }

    /// <summary>One feature switch: whether that feature is turned on.</summary>
    public interface IFeatureSwitches
    {
        bool IsActivated { get; }
        Result LoadBySwitchType(BillingFeatureSwitches p_SwitchType);
    }
}
