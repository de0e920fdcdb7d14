/*
 * Drives a modal page that shows a caller-supplied table of line items in a pay-specific-bill grid
 * and returns the edited table to the applet that opened it. InitView stores the table in state
 * and opens the page. InitialLoad reads it back into the grid. OnSavePaymentToSpecificBill sends
 * the grid's table to the parent's "OnClosePaymentToSpecificBill" event, and then closes the modal
 * view. CleanUpStateSettings drops the stored table.
 */
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using System;
using System.Data;

namespace Welririx.Billing
{
    public class PaymentToSpecificBillApplet : ChildVisualApplet
    {
        #region ResultCodesApplet
        public struct ResultCodesApplet
        {
            /// <summary>
            /// These two codes are separate from the codes in PaymentSpecificBillsUpdateApplet.
            /// Only this applet's Results carry them.
            /// </summary>
            public const long NULLStateValue = 0;
            public const long NOTFOUNDControl = 1;
        }
        #endregion ResultCodesApplet

        #region Constant Declarations
        /// <summary>
        /// State key shared by InitView, which writes the table, RenderPage, which reads it, and
        /// CleanUpStateSettings, which clears it.
        /// </summary>
        private const string m_SVLINEITEMS = "LineItems";
        private const string m_PAYSPECIFICBILLGrid = "grdPaySpecificBill";
        private const string m_PAGEURL = "PaymentToSpecificBill.aspx";
        private const int m_PAGEHEIGHT = 485;
        private const int m_PAGEWIDTH = 986;
        private const string m_PAGETITLE = "Payment Specific Bills";
        #endregion

        #region PageUrl
        protected override string PageUrl
        {
            get { return this.PagePath + '/' + m_PAGEURL; }
        }
        #endregion PageUrl

        #region PaymentToSpecificBillApplet
        public PaymentToSpecificBillApplet()
        { }
        #endregion PaymentToSpecificBillApplet

        #region Virtual Methods

        #region Applet

        #region SetDefaultValues
        protected override Result SetDefaultValues()
        {
            Result l_oResult = Result.Success;
            l_oResult += base.SetDefaultValues();
            return l_oResult;
        }
        #endregion SetDefaultValues

        #region CleanUpStateSettings
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            this.ClearStateValue(m_SVLINEITEMS);
        }
        #endregion CleanUpStateSettings

        #region InitView
        /// <summary>
        /// The table is stored and the window opened only when the current user has the
        /// PAYMENTTOPAYSPECIFICBILLMAINTAIN operation. Without it, the method returns success and
        /// nothing opens.
        /// </summary>
        public Result InitView(DataTable p_dtLineItems)
        {
            Result l_oResult = Result.Success;

            if (this.CurrentUser.HasAccess((int)LocalSecurityOperations.PAYMENTTOPAYSPECIFICBILLMAINTAIN)&& l_oResult.IsSuccess)
            {
                SaveStateValue(m_SVLINEITEMS, p_dtLineItems);
                l_oResult += OpenModalWindow(this.PageUrl, m_PAGEWIDTH, m_PAGEHEIGHT, m_PAGETITLE);
            }
            return l_oResult;
        }
        #endregion InitView

        #region InitialLoad
        protected override Result InitialLoad()
        {
            Result l_oResult = Result.Success;
            l_oResult += base.InitialLoad();
            if (l_oResult.IsSuccess)
            {
                l_oResult += RenderPage();
            }
            return l_oResult;

        }
        #endregion InitialLoad

        #endregion Applet

        #endregion Virtual Methods

        #region Events
        #region OnSavePaymentToSpecificBill
        public Result OnSavePaymentToSpecificBill()
        {
            Result l_oResult = Result.Success;
            object l_oFindControl = GetControlValueContaining(m_PAYSPECIFICBILLGrid);
            if (l_oFindControl != null)
            {
                GridState l_gmGridState = (GridState)l_oFindControl;
                if (l_gmGridState != null)
                {
                    // Builds a context aimed at the parent applet from ParentDelegate's applet id
                    // and moniker. It then invokes the parent's "OnClosePaymentToSpecificBill"
                    // handler with the grid's table as the single argument.
                    l_oResult += VisualApplet.CallEventProc(new VisualContext(this.VContext.InstanceId, this.VContext.Page, null, this.ParentDelegate.AppletID, this.ParentDelegate.Moniker), "OnClosePaymentToSpecificBill", null, l_gmGridState.Data.Table);
                }
                else
                {
                    l_oResult += new Result(this, ResultCodesApplet.NULLStateValue, ResultSeverity.Fatal, "Null State Line Item Object in OnSavePaymentToSpecificBill().");
                }
            }
            // The modal view closes if the parent call succeeded, and also when no grid state was
            // found. In that case nothing is sent back.
            if (l_oResult.IsSuccess)
            {
                l_oResult += base.CloseModalView();
            }

            return l_oResult;
        }
        #endregion OnSavePaymentToSpecificBill
        #endregion Events

        #region RenderPage
        /// <summary>
        /// Needs InitView to have stored the table first. If the state value is missing, the grid
        /// stays empty and a fatal NULLStateValue result is returned. The stored value is cast
        /// straight to DataTable.
        /// </summary>
        private Result RenderPage()
        {
            Result l_oResult = Result.Success;
            object l_oFindControl = FindControl(m_PAYSPECIFICBILLGrid);
            if (l_oFindControl != null)
            {
                Grid l_grdPaySpecificBill = (Grid)l_oFindControl;
                object l_oStateValue = GetStateValue(m_SVLINEITEMS);
                if (l_oStateValue != null)
                {
                    l_oResult += l_grdPaySpecificBill.AddData((DataTable)l_oStateValue);
                }
                else
                {
                    l_oResult += new Result(this, ResultCodesApplet.NULLStateValue, ResultSeverity.Fatal, " Null State Line Item Object in RenderPage().");
                }
            }
            else
            {
                l_oResult += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Fatal, " Null Control Object in RenderPage().");
            }
            return l_oResult;
        }
        #endregion RenderPage
    }
}
