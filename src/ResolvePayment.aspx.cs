/*
 * Declares the web page class for resolving a payment. Protected fields hold its edit boxes,
 * buttons, group area and navigation bar, and OnInit attaches Page_Load to the Load event.
 */
namespace Welririx.Billing
{
    using System;
    using Welririx.Core.Business;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Core;

    public class ResolvePayment : Page
    {
        protected EditBox ebTraceNumber;
        protected EditBox ebAmount;
        protected EditBox ebStatus;
        protected EditBox ebResoultionCode;
        protected EditBox ebResolvedBy;
        protected EditBox ebResolvedOn;
        protected Button btnPrint;
        protected Button btnClear;
        protected Button btnClose;
        protected Button btnResolvePayment;
        protected EditBox ebBatchNumber;
        protected GroupArea gaResolve;
        protected NavigationBar navBarReslovePayment;
      
        private void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent runs before base.OnInit, so the Load handler is attached before
            // the base page finishes its own initialization.
            InitializeComponent();
            base.OnInit(e);
        }

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
    }
}
