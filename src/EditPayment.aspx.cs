using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
	/// <summary>
	/// Code-behind for the single-payment edit page. It only declares controls; any behaviour comes
	/// from the base Page class and the markup.
	/// </summary>
	public class ProcessPaymentsEditPayment : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.EditBox ebSource;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
		protected Welririx.UI.Web.Controls.DropDownBox ddbPaymentMethod;
		protected Welririx.UI.Web.Controls.EditBox ebAmount;
		protected Welririx.UI.Web.Controls.CheckBox chkDonation;
		protected Welririx.UI.Web.Controls.UserControlContainer uccPaymentMethod;
		protected Welririx.UI.Web.Controls.GroupArea gaEditPayment;
		protected Welririx.UI.Web.Controls.UserControlContainer uccPaymentSpecificBill;
		protected Welririx.UI.Web.Controls.GroupArea gaPaymentSpecificBill;
		protected Welririx.UI.Web.Controls.GroupArea gaPaymentDetails;
		protected Welririx.UI.Web.Controls.NavigationBar nbEditPayment;

		/// <summary>
		/// Intentionally empty; removing the handler wiring changes nothing today, but keep it if
		/// logic is added here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// the base class finishes initialising.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
	}
}
