/*
 * Drives a modal page that lets a user review one payment and change how it is split across
 * specific bills. SetDefaultValues places a new payment component in CompList under "Payment".
 * InitView sets its key and opens the modal page. When that page first loads, InitialLoad loads
 * the payment and fills the page: header fields, donation controls, the swapped-in bill user
 * control, the manage link and the allocation grid. The manage link opens a child allocation
 * applet. Its callback keeps the edited table in state and later pushes it into the grid. Saving
 * either applies the grid table to the payment or deletes all stored allocations, then closes the
 * view.
 */
using System;
using System.ComponentModel;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.ServerControls;
using Welririx.Billing;
namespace Welririx.Billing
{
	public class PaymentSpecificBillsUpdateApplet : ChildVisualApplet
	{
		#region ResultCodesApplet
		/// <summary>
		/// Codes attached to the fatal Results this applet builds. A caller can read the code to
		/// tell a missing key, a missing component, a failed load and a missing control apart.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NULLPaymentKey = 1;
			public const long NULLComponent = 2;
			public const long FAILEDLoad = 3;
			public const long NOTFOUNDControl= 4;
            public const long NOPaymentKey = 5;
		}
		#endregion ResultCodesApplet
		#region Constant Declarations
        private const string _PAYMENT					= "Payment";
		private const string _PAYMENTMoniker			= "Welririx.Billing.Payment";
        private const string _PAYSPECIFICBILLMoniker	= "Welririx.Billing.PaySpecificBill";
        private const string _MODIFYPAYMENTALLOCATIONMoniker = "Welririx.Billing.ModifyPaymentAllocationApplet";
        private const string _PAYSPECIFICBILLSMoniker = "Welririx.Billing.PaySpecificBillCollection";

        /// <summary>
        /// State key under which OnCloseManagePaymentToSpecificBill keeps the table returned by the
        /// child applet between its two calls.
        /// </summary>
        private const string _SVPAYSPECIFICBILL = "PaySpecificBillDataTable";
		private const string _ebPAYMENTEditBox					= "ebPayment";
		private const string _ebBATCHEditBox					= "ebBatch";
		private const string _ebACCOUNTEDITBox					= "ebAccount";
		private const string _ebPAYMENTAMOUNTEditBox			= "ebPaymentAmount";
		private const string _PAYSPECIFICBILLGrid		= "grdPaySpecificBill";
        private const string _PAYMENTTOSPECIFICBILLSUCC = "uccPaymentSpecificBills";
        private const string _IncludeDonation = "inCludeDonation";
        private const string _DonationAmount = "donationAmount";
        private const string _PAGE							= "PaymentSpecificBillsUpdate.aspx";
        private const string _PAYMENTSPECIFICBILLASCX = "PaymentSpecificBill.ascx";
		/// <summary>
		/// Compared with the payment status after it is upper-cased, so "Applied" or "applied" also
		/// match and hide the manage link.
		/// </summary>
		private const string _APPLYPaymentStatus			= "APPLIED";
		private const int _PAGEWIDTH					= 980;
		private const int _PAGEHEIGHT					= 665;
		#endregion
		#region PageUrl
		protected override string PageUrl
		{
			// PagePath plus the .aspx name, for example
			// "<PagePath>/PaymentSpecificBillsUpdate.aspx"; InitView opens this address as the
			// modal window.
			get{return this.PagePath + '/'+ _PAGE;}
		}
		#endregion PageUrl
		#region Virtual Methods
		#region Applet

		#region CleanUpStateSettings
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}
		#endregion CleanUpStateSettings

		#region SetDefaultValues
		/// <summary>
		/// Runs the base defaults first and only adds the payment component when they succeed.
		/// InitView, InitialLoad and every handler later fetch it from CompList by the "Payment"
		/// id.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			result += base.SetDefaultValues();
			if (result.IsSuccess)
			{
				
				// If NewComponent does not yield an IPayment, nothing is added and the result
				// stays successful. The later lookups then report NULLComponent instead.
				IPayment l_oPayment = NewComponent(_PAYMENTMoniker, this.CurrentUser) as IPayment;
				if (l_oPayment!=null)
				{
					// Save the Payment object to the Complist
					this.CompList.Add(l_oPayment, _PAYMENT);
				}
			}
			return result;
		}
		#endregion SetDefaultValues

		#region InitView
		/// <summary>
		/// InitView
		///     Opens the modal window for the given payment.
		/// </summary>
		/// <param name="p_PaymentKey">
		///     @Type System.Int32
		///     @Optn Required.
		///     @Desc Key of the payment whose allocation is modified.
        /// </param>
        /// <returns>Result</returns>
		public Result InitView(int p_PaymentKey)
		{
			Result l_oResult = Result.Success;
            // A key equal to NullDefault.IntDefault counts as "no key" and returns a fatal
            // NULLPaymentKey result without opening anything.
            if (p_PaymentKey != NullDefault.IntDefault)
			{
				IPayment l_oPayment;
				l_oPayment = this.CompList.GetByID(_PAYMENT) as IPayment;
				if (l_oPayment!=null)
				{
                    l_oPayment.PaymentKey = p_PaymentKey;
					l_oResult += OpenModalWindow(this.PageUrl,_PAGEWIDTH, _PAGEHEIGHT, "Modify Payment to Specific Bills");
				}
				else
				{
					l_oResult += new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Fatal,"Null Payment Object in complist in InitView( Object p_paymentKey)");
				}
			}
			else
			{
                l_oResult += new Result(this, ResultCodesApplet.NULLPaymentKey, ResultSeverity.Fatal, "NULL Payment Key in InitView().");
			}
			return l_oResult;
		}
		#endregion InitView

		#region InitialLoad
		/// <summary>
		/// On first load of the modal page, the payment must load successfully before RendersPage
		/// runs, because rendering reads its key, batch, account, amount, status and donation
		/// values.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result l_oResult = Result.Success;
			l_oResult += base.InitialLoad();
			if (l_oResult.IsSuccess)
			{
                l_oResult += LoadPayment();
                if (l_oResult.IsSuccess)
                {
                    l_oResult += RendersPage();                   
                }
			}
			return l_oResult;
		}
		#endregion InitialLoad

        #endregion Applet
		#endregion Virtual Methods
		#region Event Handling Section

		#region Event Handlers
        #region OnClickManageToSpecificBills
        /// <summary>
        /// Passes the account key, payment amount and current grid table to the allocation applet.
        /// OnCloseManagePaymentToSpecificBill is registered as the callback to run when it closes.
        /// </summary>
        public Result OnClickManageToSpecificBills()
        {
            Result l_oResult = Result.Success;
            IPayment l_oPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (l_oPayment != null)
            {
                // The "as" cast yields null when no grid state is found or the value is not a
                // GridState; both cases give NOTFOUNDControl.
                GridState l_gmGridState = GetControlValueContaining(_PAYSPECIFICBILLGrid) as GridState;
                if (l_gmGridState != null)
                {
                    // Account keys of 1 or less are treated as no account here. In that case the
                    // child applet is not opened, and the method still returns success.
                    if (l_oPayment.Account.AccountKey > 1)
                    {
                        l_oResult += CallChildApplet(_MODIFYPAYMENTALLOCATIONMoniker, new EventDelegate(OnCloseManagePaymentToSpecificBill), l_oPayment.Account.AccountKey, l_oPayment.Amount, l_gmGridState.Data.Table);
                    }
                }
                else
                {
                    l_oResult += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Fatal, "Pay Specific Bill component is null in OnClickManageToSpecificBills.");
                }
            }
            else
            {
                l_oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, "Payment component is null in OnClickManageToSpecificBills.");
            }
            return l_oResult;
        }
        #endregion OnClickManageToSpecificBills

        #region OnCloseManagePaymentToSpecificBill
        /// <summary>
        /// Works in two steps that share the _SVPAYSPECIFICBILL state value. A call carrying at
        /// least one argument stores the first argument, a DataTable, in state. A call with no
        /// arguments moves the stored table into the grid, refreshes it and clears the state. If
        /// the grid state is missing, or the argument array itself is null, nothing happens and
        /// success is returned.
        /// </summary>
        public Result OnCloseManagePaymentToSpecificBill(params object[] p_objPaySpecificBill)
        {
            Result l_oResult = Result.Success;
            if (p_objPaySpecificBill != null)
            {
                object l_oFindControl = GetControlValueContaining(_PAYSPECIFICBILLGrid);
                if (l_oFindControl != null)
                {
                    GridState l_gmGridState = (GridState)l_oFindControl;
                    // The argument count is compared with NullDefault.IntDefault. Counts above it
                    // take the store branch; other counts take the apply branch.
                    if (p_objPaySpecificBill.Length > NullDefault.IntDefault)
                    {
                        // The first argument is cast directly to DataTable, so any other type
                        // throws here; a null first argument is simply ignored.
                        DataTable l_dtPaySpecificBillTable = (DataTable)p_objPaySpecificBill[0];
                        if (l_dtPaySpecificBillTable != null)
                        {
                            SaveStateValue(_SVPAYSPECIFICBILL,l_dtPaySpecificBillTable);
                        }
                    }
                    else 
                    {
                        object l_oPaySpecificBillTable = GetStateValue(_SVPAYSPECIFICBILL);
                        if (l_oPaySpecificBillTable != null)
                        {
                            DataTable l_dtPaySpecificBillTable = (DataTable)l_oPaySpecificBillTable;
                            // Adds the stored table to the grid state and refreshes it. The state
                            // is cleared afterwards, so a second no-argument call finds nothing
                            // and leaves the grid unchanged.
                            l_gmGridState.AddData(l_dtPaySpecificBillTable);
                            l_oResult += l_gmGridState.Refresh(true);
                            ClearStateValue(_SVPAYSPECIFICBILL);
                        }
                    }
                }
            }
            return l_oResult;
        }
        #endregion OnCloseManagePaymentToSpecificBill

        #region OnSavePaySpecificBill
        /// <summary>
        /// Reads the grid's table. If it has rows, the whole table is handed to the payment's
        /// ManagePaySpecificBill. Otherwise every stored allocation for this payment is loaded and
        /// deleted. The view closes only if every step so far succeeded, so a failure keeps the
        /// modal page open with its errors.
        /// </summary>
        public Result OnSavePaySpecificBill()
        {
            Result l_oResult = Result.Success;
            IPayment l_oPayment = this.CompList.GetByID(_PAYMENT) as IPayment;
            if (l_oPayment != null)
            {
                DataTable l_dtManagePaySpecificBill = null;
                l_oResult += GetManagePaySpecificBill(out l_dtManagePaySpecificBill);
                if (l_oResult.IsSuccess)
                {
                    // Uses NullDefault.IntDefault as the row-count threshold. A table with no more
                    // rows than that means the user cleared all allocations, so the existing ones
                    // are removed instead of updated.
                    if (l_dtManagePaySpecificBill.Rows.Count > NullDefault.IntDefault)
                    {
                        l_oPayment.ManagePaySpecificBill(l_dtManagePaySpecificBill);
                    }
                    else
                    {
                        IPaySpecificBillCollection l_oPaySpecificBillCollection = NewComponent(_PAYSPECIFICBILLSMoniker, this.CurrentUser) as IPaySpecificBillCollection;
                        if (l_oPaySpecificBillCollection != null)
                        {
                            // The collection is keyed by the payment key. Load therefore fetches
                            // only this payment's allocations, and Delete removes exactly those.
                            l_oPaySpecificBillCollection.Payment = l_oPayment.PaymentKey;
                            l_oResult += l_oPaySpecificBillCollection.Load();
                            if (l_oResult.IsSuccess)
                            {
                                l_oResult += l_oPaySpecificBillCollection.Delete();
                            }
                            else
                            {
                                l_oResult += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Fatal, " Failed Pay Specific Bill Component in SavePaySpecificBills().");
                            }
                        }
                        else
                        {
                            l_oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, "Null Pay Specific Bills Component in SavePaySpecificBills().");
                        }
                    }
                }
                // This also runs after a failed table fetch, but then IsSuccess is false and the
                // view stays open.
                if (l_oResult.IsSuccess)
                {
                    l_oResult += base.CloseView();
                }
            }
            else
            {
                l_oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, "NULL Payment Componenet in OnClickPaySpecificBillSave().");
            }
            return l_oResult;
        }
        #endregion OnSavePaySpecificBill
		#endregion Event Handlers
		#endregion Event Handling Method

		#region Private Methods
        #region CheckPaymentToSpecificBillsLink
        /// <summary>
        /// Sets the manage-allocation label from the payment status. For an APPLIED payment the
        /// label is hidden and its InfoViewer cleared, so it triggers nothing. For any other status
        /// it is shown with InfoViewer set to the handler name "OnClickManageToSpecificBills".
        /// </summary>
        private Result CheckPaymentToSpecificBillsLink()
        {
            Result l_oResult = Result.Success;
			IPayment l_oPayment = (IPayment)this.CompList.GetByID(_PAYMENT);
			if (l_oPayment != null)
			{
				object l_oFindControl = FindControl("lblManagePaymentToSpecificBills");
				if (l_oFindControl != null)
				{
					// Direct cast: if a control with this id exists but is not a Label, this line
					// throws instead of returning a Result.
					Label l_oManagePaymentToSpecificBills = (Label)l_oFindControl;
					if (l_oPayment.Status.ToUpper().Equals(_APPLYPaymentStatus))
					{
						l_oManagePaymentToSpecificBills.InfoViewer = NullDefault.StringDefault;
						l_oManagePaymentToSpecificBills.Visible	 = false;
					}
					else
					{
                        l_oManagePaymentToSpecificBills.InfoViewer = "OnClickManageToSpecificBills";
						l_oManagePaymentToSpecificBills.Visible	 = true;
					}
				}
				else
				{
					l_oResult += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Fatal, "NULL Payment Specific Bill Component in SwapAndLoadPaymentToSpecificBills()");
				}
			}
			else
			{
				l_oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, "NULL Payment Component in SwapAndLoadPaymentToSpecificBills()");
			}
			return l_oResult;
        }
        #endregion CheckPaymentToSpecificBillsLink

        #region CreatePaySpecificBillCloumns
        /// <summary>
        /// Defines the grid schema. The first twelve columns match, in order, the twelve values
        /// LoadsPaySpecificBills passes to Rows.Add. The last six text columns are not filled
        /// there, so each new row gets default values in them.
        /// </summary>
        private Result CreatePaySpecificBillCloumns(DataTable p_dtPaySpecificBill)
        {
            Result result = Result.Success;
            try
            {
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcPaySpecificBill", typeof(int)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcBillKey", typeof(int)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAllocatedAmount", typeof(decimal)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAdjustmentKey", typeof(int)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcOneoffChargeKey", typeof(int)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositChargeKey", typeof(int)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositAdjustmentKey", typeof(int)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcApplicationFeeKey", typeof(int)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcPayOrder", typeof(int)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemKey", typeof(long)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcPaidStatus", typeof(bool)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemIndicator", typeof(int)));

                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemSetup", typeof(string)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAdjustment", typeof(string)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcOneoffCharge", typeof(string)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositCharge", typeof(string)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositAdjustment", typeof(string)));
                p_dtPaySpecificBill.Columns.Add(new DataColumn("gcApplicationFee", typeof(string)));
                // AcceptChanges marks the new schema as the table's unchanged starting point
                // before rows are added.
                p_dtPaySpecificBill.AcceptChanges();
            }
            catch
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Fatal,"Failed to load Account Activity object in CreatePaySpecificBillCloumns().");
            }
            return result;
        }
        #endregion CreatePaySpecificBillCloumns

        #region GetManagePaySpecificBill
        /// <summary>
        /// The out table starts as a new empty DataTable, so callers never get null. It is replaced
        /// by the grid's own table only when the grid state is found; otherwise the empty table
        /// comes with a fatal NOTFOUNDControl result.
        /// </summary>
        private Result GetManagePaySpecificBill(out DataTable p_dtManagePaySpecificBill)
        {
            Result l_oResult = Result.Success;
            p_dtManagePaySpecificBill = new DataTable();
            object l_oFindControl = GetControlValueContaining(_PAYSPECIFICBILLGrid);
            if (l_oFindControl != null)
            {
                GridState l_gmGridState = (GridState)l_oFindControl;
                p_dtManagePaySpecificBill = l_gmGridState.Data.Table;
            }
            else
            {
                l_oResult += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Fatal, "Pay Specific Bill component is null in GetManagePaySpecificBill.");
            }
            return l_oResult;
        }
        #endregion GetManagePaySpecificBill

        #region LoadPayment
        /// <summary>
        /// Loads the payment whose key InitView set. A load that succeeds but finds no data is
        /// still turned into a fatal NOPaymentKey result, so rendering never runs on an empty
        /// payment.
        /// </summary>
        private Result LoadPayment()
		{
			Result l_oResult = Result.Success;
			IPayment l_oPayment = (IPayment)this.CompList.GetByID(_PAYMENT);
			if (l_oPayment!=null)
			{
				l_oResult +=l_oPayment.LoadByKey();
				if (l_oResult.IsSuccess)
				{
					if (l_oResult.IsNoDataFound)
					{
						l_oResult += new Result(this,ResultCodesApplet.NOPaymentKey,ResultSeverity.Fatal,"Unable to find the Payment Key in LoadPayment().");
					}
				}
				else
				{
					l_oResult += new Result(this,ResultCodesApplet.FAILEDLoad, ResultSeverity.Fatal,"Unable to load Payment in LoadPayment()");
				}
			}
			else
			{
				l_oResult += new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Fatal,"NULL Payment object in COMPLIST in LoadPayment()");
			}
			return l_oResult;
        }
        #endregion LoadPayment

        #region LoadsPaySpecificBills
        /// <summary>
        /// Adds one row to the given table for each stored allocation of the current payment. The
        /// allocation amount is written as an "N2" string, for example 1234.5 becomes "1,234.50" in
        /// an en-US culture. Any exception while reading an allocation or adding its row becomes
        /// one fatal FAILEDLoad result. Rows added before the failure stay in the table.
        /// </summary>
        private Result LoadsPaySpecificBills(DataTable p_dtPaySpecificBill)
        {
            Result l_oResult = Result.Success;
            IPayment l_oPayment = (IPayment)this.CompList.GetByID(_PAYMENT);
            if (l_oPayment != null)
            {
                IPaySpecificBillCollection l_oPaySpecificBillCollection = NewComponent(_PAYSPECIFICBILLSMoniker, this.CurrentUser) as IPaySpecificBillCollection;
                if (l_oPaySpecificBillCollection != null)
                {
                    l_oPaySpecificBillCollection.Payment = l_oPayment.PaymentKey;
                    l_oResult += l_oPaySpecificBillCollection.Load();
                    if (l_oResult.IsSuccess)
                    {
                        try
                        {
                            foreach (IPaySpecificBill l_oPaySpecificBill in l_oPaySpecificBillCollection)
                            {
                                // Each linked key starts as DBNull and is replaced only when it is
                                // greater than 1. For example, a bill key of 0 or 1 is stored as
                                // DBNull and a bill key of 42 as 42. The same rule applies to the
                                // adjustment, one-off charge, deposit, application fee and line
                                // item keys below.
                                object l_iBillKey = DBNull.Value;
                                if (l_oPaySpecificBill.Bill.BillKey > 1)
                                {
                                    l_iBillKey = l_oPaySpecificBill.Bill.BillKey;
                                }
                                object l_iAdjustmentKey = DBNull.Value;
                                if (l_oPaySpecificBill.Adjustment.AdjustmentKey > 1)
                                {
                                    l_iAdjustmentKey = l_oPaySpecificBill.Adjustment.AdjustmentKey;
                                }
                                object l_iOneoffChargeKey = DBNull.Value;
                                if (l_oPaySpecificBill.OneoffCharge.OneoffChargeKey > 1)
                                {
                                    l_iOneoffChargeKey = l_oPaySpecificBill.OneoffCharge.OneoffChargeKey;
                                }
                                object l_iDepositChargeKey = DBNull.Value;
                                if (l_oPaySpecificBill.DepositCharge.DepositChargeKey > 1)
                                {
                                    l_iDepositChargeKey = l_oPaySpecificBill.DepositCharge.DepositChargeKey;
                                }
                                object l_iDepositAdjustmentKey = DBNull.Value;
                                if (l_oPaySpecificBill.DepositAdjustment.DepositAdjustmentKey > 1)
                                {
                                    l_iDepositAdjustmentKey = l_oPaySpecificBill.DepositAdjustment.DepositAdjustmentKey;
                                }
                                object l_iApplicationFeeKey = DBNull.Value;
                                if (l_oPaySpecificBill.CDRApplicationFee.ApplicationFeeKey > 1)
                                {
                                    l_iApplicationFeeKey = l_oPaySpecificBill.CDRApplicationFee.ApplicationFeeKey;
                                }
                                object l_iLineItemKey = DBNull.Value;
                                if (l_oPaySpecificBill.LineItem.LineItemKey > 1)
                                {
                                    l_iLineItemKey = l_oPaySpecificBill.LineItem.LineItemKey;
                                }
                                // The values must stay in the same order as the first twelve
                                // columns created in CreatePaySpecificBillCloumns, because
                                // Rows.Add matches them by position.
                                p_dtPaySpecificBill.Rows.Add(l_oPaySpecificBill.PaySpecificBillKey,
                                                             l_iBillKey,
                                                             l_oPaySpecificBill.OriginalPayAllocationAmount.ToString("N2"),
                                                             l_iAdjustmentKey,
                                                             l_iOneoffChargeKey,
                                                             l_iDepositChargeKey,
                                                             l_iDepositAdjustmentKey,
                                                             l_iApplicationFeeKey,
                                                             l_oPaySpecificBill.PayOrder,
                                                             l_iLineItemKey,
                                                             l_oPaySpecificBill.LineItem.IsPaid,
                                                             l_oPaySpecificBill.LineItem.LineItemSetup.TypeIndicator);
                            }
                        }
                        catch
                        { 
                            l_oResult += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Fatal, "Failed to load Pay Specific Bill object in LoadsPaySpecificBills()."); 
                        }
                    }
                    else 
                    { 
                        l_oResult += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Fatal, "Failed to load Pay Specific Bill object in LoadsPaySpecificBills()."); 
                    }
                }
            }
            else
            {
                l_oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, "Null Pay Specific Bill Component in LoadsPaySpecificBills().");
            }
            return l_oResult;
        }
        #endregion LoadsPaySpecificBills

        #region LoadPaySpecificBills
        /// <summary>
        /// Builds the grid data in three steps: create the columns, fill the rows from storage,
        /// then hand the table to the grid control. Each step runs only if the previous one
        /// succeeded.
        /// </summary>
        private Result LoadPaySpecificBills()
        {
            Result l_oResult = Result.Success;
            DataTable l_dtPaySpecificBill = new DataTable();
            l_oResult += CreatePaySpecificBillCloumns(l_dtPaySpecificBill);
            if (l_oResult.IsSuccess)
            {
                l_oResult += LoadsPaySpecificBills(l_dtPaySpecificBill);
                if (l_oResult.IsSuccess)
                {
                    object l_oControl = FindControl(_PAYSPECIFICBILLGrid);
                    if (l_oControl != null)
                    {
                        Grid l_grdPaySpecificBill = (Grid)l_oControl;
                        l_oResult += l_grdPaySpecificBill.AddData(l_dtPaySpecificBill);
                    }
                    else
                    {
                        l_oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, "PaymentSpecificBill component is null in LoadPaySpecificBills().");
                    }

                }
            }
            return l_oResult;
        }
        #endregion LoadPaySpecificBills

        #region RendersPage
        /// <summary>
        /// Rendering is skipped, with success, when the payment key is 1 or less or when any of the
        /// four header edit boxes is missing. Otherwise the steps run in a fixed order and stop at
        /// the first failure: fill the header, set up the donation controls, swap in
        /// PaymentSpecificBill.ascx, set the manage link, then load the grid.
        /// </summary>
        private Result RendersPage()
        {
            Result l_oResult = Result.Success;
            IPayment l_oPayment = (IPayment)this.CompList.GetByID(_PAYMENT);
            if (l_oPayment != null)
            {
                if (l_oPayment.PaymentKey > 1)
                {
                    object l_oPaymentEditBox = FindControl(_ebPAYMENTEditBox);
                    object l_oBatchEditBox = FindControl(_ebBATCHEditBox);
                    object l_oAccountEDITBox = FindControl(_ebACCOUNTEDITBox);
                    object l_oPaymentAmountEditBox = FindControl(_ebPAYMENTAMOUNTEditBox);

                    if (l_oPaymentEditBox != null && l_oBatchEditBox != null && l_oAccountEDITBox != null && l_oPaymentAmountEditBox != null)
                    {
                        EditBox l_ebPayment = (EditBox)l_oPaymentEditBox;
                        l_ebPayment.Text = Converter.CastToString(l_oPayment.PaymentKey);
                        EditBox l_oBatch = (EditBox)l_oBatchEditBox;
                        l_oBatch.Text = Converter.CastToString(l_oPayment.PaymentBatch.Number);
                        EditBox l_oAccount = (EditBox)l_oAccountEDITBox;
                        l_oAccount.Text = l_oPayment.Account.Number;
                        EditBox l_oPaymentAmount = (EditBox)l_oPaymentAmountEditBox;
                        // Amounts are shown with the "N2" format, for example 250 becomes
                        // "250.00".
                        l_oPaymentAmount.Text = l_oPayment.Amount.ToString("N2");
                        l_oResult += ShowHideDoantion(l_oPayment);
                        if (l_oResult.IsSuccess)
                        {
                            // The swap happens before the manage link and the grid are looked up,
                            // because both lookups run afterwards by control id.
                            l_oResult += this.SwapView(_PAYMENTTOSPECIFICBILLSUCC, this.PagePath + '/' + _PAYMENTSPECIFICBILLASCX);
                            if (l_oResult.IsSuccess)
                            {
                                l_oResult += CheckPaymentToSpecificBillsLink();
                                if (l_oResult.IsSuccess)
                                {
                                    l_oResult += LoadPaySpecificBills();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                l_oResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Fatal, "NULL Payment object in COMPLIST in LoadPayment()");
            }
            return l_oResult;
        }
        #endregion RendersPage

        /// <summary>
        /// Loads the ShowDonation feature switch, and its IsActivated flag decides whether the
        /// include-donation check box and the donation amount box are visible. Their values still
        /// come from the payment either way. Either control may be missing; the one that is found
        /// is still set.
        /// </summary>
        private Result ShowHideDoantion(IPayment payment)
        {
            Result result = Result.Success;
            IFeatureSwitches l_fsFeatures = (IFeatureSwitches)(ServerApplication.NewComponent("Welririx.Billing.FeatureSwitches", CurrentUser));
            if (l_fsFeatures != null)
            {
                // The result of LoadBySwitchType is added to the returned result, but IsActivated
                // is read whether or not the load succeeded.
                result += l_fsFeatures.LoadBySwitchType(BillingFeatureSwitches.ShowDonation);
                CheckBox includeDoantion = (CheckBox)(FindControl(_IncludeDonation));
                EditBox doantionAmount = (EditBox)(FindControl(_DonationAmount));
                if (includeDoantion != null)
                {
                    includeDoantion.Visible = l_fsFeatures.IsActivated;
                    includeDoantion.Checked = payment.IsDonationIncluded;
                }
                if (doantionAmount != null)
                {
                    doantionAmount.Visible = l_fsFeatures.IsActivated;
                    doantionAmount.Text = payment.DonationAmount.ToString("N2");
                }
            }

            return result;
        }
        #endregion Private Methods
    }
}
