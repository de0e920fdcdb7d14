namespace Welririx.Billing
{
	public partial class ReverseNSFPayment
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::Welririx.UI.Web.Controls.EditBox ebReversalCode;

		protected global::Welririx.UI.Web.Controls.NavigationBar nvNSF;

		protected global::Welririx.UI.Web.Controls.Button BtnSave;

		protected global::Welririx.UI.Web.Controls.Button btnSpacer;

		protected global::Welririx.UI.Web.Controls.Button btnClose;
	}
}
