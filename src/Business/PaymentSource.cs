namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Business;

    /// <summary>Where payments come from (counter, mail, lockbox ...), by code.</summary>
    public interface IPaymentSource
    {
        string Code { get; set; }
        string Description { get; set; }
        Result LoadByKey();
    }

    [Table("PaymentSource", "Code")]
    public class PaymentSource : BusinessComponent, IPaymentSource
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }

        public override string ToString() { return Code; }
    }
}
