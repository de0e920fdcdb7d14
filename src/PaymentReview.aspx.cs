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
	/// Code-behind for reviewing a batch's payments in a grid alongside totals. Renaming a field
	/// without renaming the matching control ID in the markup leaves the field null.
	/// </summary>
	public class ProcessPaymentsPaymentReview : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.EditBox ebBatchNo;
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
		protected Welririx.UI.Web.Controls.EditBox ebSource;
		protected Welririx.UI.Web.Controls.Grid grdPayments;
		/// <summary>
		/// Totals from the payments and the batch's stated count and amount are held in separate
		/// fields, so each pair can be shown side by side.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebTotalPayAmount;
		protected Welririx.UI.Web.Controls.EditBox ebTotalPayCount;
		protected Welririx.UI.Web.Controls.GroupArea gaPaymentBatch;
		protected Welririx.UI.Web.Controls.GroupArea gaPayments;
		protected Welririx.UI.Web.Controls.CheckBox chkReviewWaivePenalty;
		protected Welririx.UI.Web.Controls.EditBox ebReviewBatchAmount;
		protected Welririx.UI.Web.Controls.EditBox ebReviewBatchCount;
		protected Welririx.UI.Web.Controls.NavigationBar nbPaymentReview;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are wired in InitializeComponent before calling the base OnInit.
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
