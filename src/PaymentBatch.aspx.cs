/*
 * Declares the fields and handler wiring for a page that has no behaviour of its own. It holds
 * protected control fields for source, description, a waive-penalty check box, batch count and
 * amount, a comments area, three buttons and an error label. OnInit calls InitializeComponent,
 * which attaches the empty Page_Load to the Load event.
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
	public class ProcessPaymentsPaymentBatch : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// These fields are never assigned here; in an ASP.NET code-behind each receives the markup
		/// control whose ID matches its name, so renaming one means renaming that control too.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebSource;
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
		protected Welririx.UI.Web.Controls.CheckBox chkWaivePenalty;
		protected Welririx.UI.Web.Controls.GroupArea gaPaymentBatch;
		protected Welririx.UI.Web.Controls.GroupArea gaComments;
		protected Welririx.UI.Web.Controls.NavigationBar nbProcessPayment;
		protected Welririx.UI.Web.Controls.Button btnNext;
		protected Welririx.UI.Web.Controls.Button btnSpacer;
		protected Welririx.UI.Web.Controls.Button btnClose;
		protected Welririx.UI.Web.Controls.EditBox ebBatchCount;
		protected Welririx.UI.Web.Controls.EditBox ebBatchAmount;
		protected Welririx.UI.Web.Controls.TextTemplate ttCommentsLink;
		protected Welririx.UI.Web.Controls.UserControlContainer uccComments;
		protected Welririx.UI.Web.Controls.Label lblError;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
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
