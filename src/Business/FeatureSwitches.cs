namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    [Table("FeatureSwitch", "SwitchType")]
    public class FeatureSwitches : BusinessComponent, IFeatureSwitches
    {
        [Column] public int SwitchType { get; set; }
        [Column] public bool IsActivated { get; set; }

        /// <summary>Loads the switch; a switch with no row is off.</summary>
        public Result LoadBySwitchType(BillingFeatureSwitches p_SwitchType)
        {
            SwitchType = (int)p_SwitchType;
            return LoadByKey();
        }
    }
}
