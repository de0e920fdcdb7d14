/*
 * Declares a page class with no logic of its own: protected control fields for bill type, batch
 * number, source, receiver, account number, received value, amount, a donation check box, a
 * payment-method drop-down, container and group areas, and a navigation bar. OnInit runs
 * InitializeComponent, whose only action is to hook the empty Page_Load to Load.
 */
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
	public class ReceivePayment : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// Each protected field stays null in this class; it is populated from the markup control
		/// with the same ID, so the two names must stay in step.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebBillType;
		protected Welririx.UI.Web.Controls.UserControlContainer uccPaySpecificBill;
		protected Welririx.UI.Web.Controls.EditBox ebBatchNumber;
		protected Welririx.UI.Web.Controls.EditBox ebSource;
		protected Welririx.UI.Web.Controls.EditBox ebReceiveBy;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNumber;
		protected Welririx.UI.Web.Controls.EditBox ebReceived;
		protected Welririx.UI.Web.Controls.GroupArea gaPaymentInformation;
		protected Welririx.UI.Web.Controls.GroupArea gaPayment;
		protected Welririx.UI.Web.Controls.UserControlContainer uccPayment;
		protected Welririx.UI.Web.Controls.EditBox ebAmount;
		protected Welririx.UI.Web.Controls.CheckBox cbDonationIncluded;
		protected Welririx.UI.Web.Controls.DropDownBox ddPaymentMethod;
		protected Welririx.UI.Web.Controls.GroupArea gaPaymentSpecificBill;
		protected Welririx.UI.Web.Controls.UserControlContainer uccPaymentSpecificBill;
		protected Welririx.UI.Web.Controls.GroupArea GroupArea1;
		protected Welririx.UI.Web.Controls.NavigationBar nbReceivePayment;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is registered during
			// initialization, before the Load phase that would raise it.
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
