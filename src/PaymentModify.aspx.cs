/*
 * Code-behind for a payment page. It declares protected fields for the page's edit boxes,
 * drop-down, donation check box, user-control container and navigation bar, and attaches an empty
 * Page_Load handler during OnInit.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    public class PaymentUpdate : Welririx.UI.Web.Controls.Page
    {
        protected EditBox ebSource;
        protected EditBox ebAmount;
        protected DropDownBox ddPaymentMt;
        protected EditBox ebAccountNo;
        protected UserControlContainer uccPaymentMode;
        protected EditBox ebReceivedBy;
        protected EditBox ebReceivedDate;
        protected Welririx.UI.Web.Controls.CheckBox chkDonation;
        protected EditBox ebSourceDes;
        protected EditBox ebReceivedName;
        protected NavigationBar navBarModfyPayment;

        private void Page_Load(object sender, EventArgs e)
        {
           
        }

        protected override void OnInit(EventArgs e)
        {
            // The Load handler is attached here, before base.OnInit runs, so it is registered
            // before the page's Load event fires.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
