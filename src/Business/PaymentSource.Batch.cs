namespace Welririx.Billing
{
    using Welririx.Core;

    public partial interface IPaymentSource
    {
        /// <summary>Loads the source by its Code; NoDataFound when there is none.</summary>
        Result LoadByID();
    }

    public partial class PaymentSource
    {
        public Result LoadByID() { return LoadByKey(); }
    }
}
