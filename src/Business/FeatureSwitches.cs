namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>
    /// The module's features that can be switched on and off (table FeatureSwitch). The screens name the one donation
    /// switch in different words, so those names are one switch.
    /// </summary>
    public enum BillingFeatureSwitches
    {
        DonationAmount = 1,
        ShowDonation = DonationAmount,
        DonationFeature = DonationAmount,
        Donation = DonationAmount,
        DonationEnabled = DonationAmount
    }

    public interface IFeatureSwitches
    {
        bool IsActivated { get; }
        /// <summary>Loads the switch; one not in the table is off.</summary>
        Result LoadBySwitchType(BillingFeatureSwitches p_eSwitch);
    }

    [Table("FeatureSwitch", "SwitchType")]
    public class FeatureSwitches : BusinessComponent, IFeatureSwitches
    {
        [Column] public int SwitchType { get; set; }
        [Column] public bool IsActivated { get; set; }

        public Result LoadBySwitchType(BillingFeatureSwitches p_eSwitch)
        {
            SwitchType = (int)p_eSwitch;
            return LoadByKey();
        }
    }
}
