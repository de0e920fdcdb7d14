/*
 * Declares the web page class for transferring a payment. Protected fields hold its navigation
 * bar, group area and eight edit boxes, and OnInit attaches Page_Load to the Load event before
 * running the base initialization.
 */
namespace Welririx.Billing
{
    using System;
    using Welririx.UI.Web.Controls;


    public class TransferPayment : Page
    {
        protected NavigationBar navBarTransferPayment;

        protected GroupArea gaTransferPayment;

        protected EditBox ebPaymentBatchNumber;
        protected EditBox ebTransferDateTime;
        protected EditBox ebTraceNumber;
        protected EditBox ebPaymentStatus;
        protected EditBox ebAmount;
        protected EditBox ebFromAccountNumber;
        protected EditBox ebToAccountNumber;
        protected EditBox ebTransferBy;
      
        private void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
    }
}
