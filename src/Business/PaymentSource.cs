namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>Where payments come from (counter, mail, lockbox ...), by code.</summary>
    public interface IPaymentSource
    {
        string Code { get; set; }
        string Description { get; set; }
        /// <summary>Load and LoadByID load the source by its Code; NoDataFound when there is none.</summary>
        Result Load();
        Result LoadByID();
    }

    [Table("PaymentSource", "Code")]
    public class PaymentSource : BusinessComponent, IPaymentSource
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }

        public Result LoadByID() { return LoadByKey(); }

        public override string ToString() { return Code; }
    }
}
