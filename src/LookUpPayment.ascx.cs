/*
 * Declares protected fields for a lookup form's controls (labels, group areas, a grid and one of
 * its columns, edit boxes, drop-downs and search ranges) and holds no lookup logic of its own.
 * OnInit calls InitializeComponent, which subscribes the empty Page_Load to Load, and then hands
 * off to the base class.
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
	public class LookUpPayment : System.Web.UI.UserControl
	{
		/// <summary>
		/// Empty; it runs on each Load only because InitializeComponent subscribes it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) 
		{
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The handler is attached before base.OnInit raises Init, so it is in place before
			// Load fires.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new EventHandler(this.Page_Load);
		}

		/// <summary>
		/// ASP.NET can assign these protected fields from declared controls with matching IDs; a
		/// field whose name matches no declared control stays null.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label lbPaymentInformation;
		protected Welririx.UI.Web.Controls.GroupArea gaLookupOptions;
		protected Welririx.UI.Web.Controls.GroupArea gaLookupResults;
		protected Welririx.UI.Web.Controls.Grid grdSearch;
		protected Welririx.UI.Web.Controls.DropDownBox ddPaymentMethod;
		protected Welririx.UI.Web.Controls.EditBox ebBatchNo;
		protected Welririx.UI.Web.Controls.EditBox ebBatchSource;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
		protected Welririx.UI.Web.Controls.EditBox ebResMethod;
		protected Welririx.UI.Web.Controls.EditBox ebPaySource;
		protected Welririx.UI.Web.Controls.EditBox ebCheckNumber;
		protected Welririx.UI.Web.Controls.DropDownBox ddBatchStatus;
		protected Welririx.UI.Web.Controls.DropDownBox ddPayStatus;
		protected Welririx.UI.Web.Controls.Label lbBatchInformation;
		protected Welririx.UI.Web.Controls.SearchRange srPostDate;
		protected Welririx.UI.Web.Controls.EditBox ebPayAmountFrom;
		protected Welririx.UI.Web.Controls.EditBox ebPayAmountTo;
        protected Welririx.UI.Web.Controls.GridColumn gcAcctKey;
        protected Welririx.UI.Web.Controls.SearchRange srPaymentReceivedDate;
	}
}
