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
	/// Code-behind for the last step, where staff choose to post the batch now or later. Field
	/// names must match the control IDs in the markup for ASP.NET to bind them.
	/// </summary>
	public class ProcessPaymentsFinal : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.RadioButton rbPostLater;
		protected Welririx.UI.Web.Controls.Label lblFinal;
		protected Welririx.UI.Web.Controls.RadioButton rbPostNow;
		protected Welririx.UI.Web.Controls.Label lblError;
		protected Welririx.UI.Web.Controls.NavigationBar nbFinal;
		protected Welririx.UI.Web.Controls.RadioButtonArray rbPostBatch;
		protected Welririx.UI.Web.Controls.GroupArea gaFinal;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Keep InitializeComponent ahead of base.OnInit so handlers exist before
			// initialisation continues.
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
