namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>The module's features that can be switched on and off (table FeatureSwitch).</summary>
    public enum BillingFeatureSwitches { Donation, ShowDonation, DonationAmount, DonationFeature, DonationEnabled }

    public interface IFeatureSwitches
    {
        bool IsActivated { get; }
        /// <summary>Loads the switch; one not in the table is off.</summary>
        Result LoadBySwitchType(BillingFeatureSwitches p_eSwitch);
    }

    [Table("FeatureSwitch", "SwitchType")]
    public class FeatureSwitches : BusinessComponent, IFeatureSwitches
    {
        [Column] public string SwitchType { get; set; }
        [Column] public bool IsActivated { get; set; }

        public Result LoadBySwitchType(BillingFeatureSwitches p_eSwitch)
        {
            return LoadBy("SwitchType", p_eSwitch.ToString());
        }
    }
}
