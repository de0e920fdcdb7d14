namespace Welririx.Billing
{
    public partial class PaymentSpecificBillsUpdate
    {
        protected global::Welririx.UI.Web.Controls.EditBox ebPayment;

        protected global::Welririx.UI.Web.Controls.EditBox ebBatch;

        protected global::Welririx.UI.Web.Controls.EditBox ebAccount;

        protected global::Welririx.UI.Web.Controls.UserControlContainer uccPaymentSpecificBills;

        protected global::Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

        protected global::Welririx.UI.Web.Controls.GroupArea GroupArea1;

        protected global::Welririx.UI.Web.Controls.EditBox ebPaymentAmount;
    }
}
