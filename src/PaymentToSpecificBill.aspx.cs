/*
 * Code-behind for the pay-specific-bill page. It only declares the group area, navigation bar and
 * grid controls and attaches an empty Page_Load during OnInit.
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
    public class PaymentToSpecificBill : Welririx.UI.Web.Controls.Page
    {
        protected GroupArea GroupArea1;
        protected NavigationBar NavigationBar1;
        /// <summary>
        /// Its id matches the grid name PaymentToSpecificBillApplet uses to fill this page from
        /// state and to read the edited rows back on save.
        /// </summary>
        protected Grid grdPaySpecificBill;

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
            this.Load += new EventHandler(Page_Load);
        }
    }
}
