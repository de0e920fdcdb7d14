namespace Welririx.Billing
{
    using Welririx.Core.Business;

    /// <summary>Where payments come from (counter, mail, lockbox ...), by code.</summary>
    public partial interface IPaymentSource
    {
        string Code { get; set; }
        string Description { get; set; }
    }

    [Table("PaymentSource", "Code")]
    public partial class PaymentSource : BusinessComponent, IPaymentSource
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }

        public override string ToString() { return Code; }
    }
}
