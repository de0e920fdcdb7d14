using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.ClassBuilder;
using Welririx.Core.Framework;
using Welririx.Core.ListBuilder;
using Welririx.Core.ProcessForm;
using Welririx.Core.Search;
using static Welririx.Core.ServerApplication;
using Welririx.Core.SqlQuery;
using Welririx.Core.StateManagement;
using Welririx.Core.Validation;
using Welririx.Presentation;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Framework;

namespace Welririx.Billing
{
	/// <summary>
	/// Page for the payment allocation dialog; the labels and edit box are looked up by ID from
	/// PaymentAllocationApplet, so their names must match its constants.
	/// </summary>
	public class PaymentAllocation : Page
	{
		protected GroupArea GroupArea1;
		protected NavigationBar NavigationBar1;
		protected Button button1;
		protected Button button2;
		protected Button button3;
		protected Label lblUnPaidAmountText;
		protected Label lblAllocatedAmountText;
		protected Label lblAllocatedAmount;
		protected EditBox edNewAllocatedAmount;
		protected Label lblLineItemType;
		protected Label lblUnPaidAmount;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is attached before the
		/// page lifecycle raises Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
