namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>The donation offered with a payment.</summary>
    public interface IDonationSetup
    {
        decimal DonationAmount { get; }
        /// <summary>Loads the active setup; NoDataFound (and no amount) when there is none.</summary>
        Result GetDonationSetup();
    }

    [Table("DonationSetup", "DonationSetupKey")]
    public class DonationSetup : BusinessComponent, IDonationSetup
    {
        [Column] public int DonationSetupKey { get; set; }
        [Column] public decimal DonationAmount { get; set; }
        [Column] public bool IsActive { get; set; }

        public Result GetDonationSetup()
        {
            return LoadBy("IsActive", 1);
        }
    }
}
