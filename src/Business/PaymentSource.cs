namespace Welririx.Billing
{
    using Welririx.Core.Business;

    /// <summary>Where payments come from (mail, lockbox, counter ...).</summary>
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

    /// <summary>The kind of a miscellaneous payment (money order, gift certificate ...).</summary>
    public interface IMiscellaneousType
    {
        string Code { get; set; }
        string Description { get; set; }
    }

    [Table("MiscellaneousType", "Code")]
    public class MiscellaneousType : BusinessComponent, IMiscellaneousType
    {
        [Column] public string Code { get; set; }
        [Column] public string Description { get; set; }

        public override string ToString() { return Code; }
    }
}
