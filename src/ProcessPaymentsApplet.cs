/*
 * Runs a multi-page payment entry wizard with a batch page, an add-payment page, a review page, a
 * final page and a modal edit page. The page being shown is kept in the "CurrentPage" state value:
 * navigation handlers set it and then call SetViewPage, and InitialLoad branches on it to prepare
 * that page before blanking it. SetDefaultValues registers three components in CompList: the
 * batch, a working payment and the batch's payment collection. Handlers share these components by
 * looking them up by ID, and the working payment is cleared after each add but keeps its batch
 * fields. A payment's allocations to specific bills travel through a grid's DataTable, a copy
 * saved in state and a child applet, and are saved together with the payment.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Collections;
using Welririx.Core.AccessControl;
using Welririx.Core.ConfigurationNew.Derived.Billing;
using Welririx.Resources;
using Welririx.CDR;
using Welririx.Search;
using Welririx.Search.SearchLib;
using Welririx.UI;
using Welririx.UI.Reporting;
using Welririx.UI.Web;
using Welririx.UI.Web.Base;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Resources;
using Welririx.UI.Web.UCCs.SearchBox;

namespace Welririx.Billing
{
    #region ProcessPaymentsApplet Definition
    ///*****************************************************************************
    /// 
    /// Component	:	ProcessPaymentsApplet 
    /// Description	:	This is the code behind the ProcessPaymentsApplet VisualApplet
    /// Modify Date	:	03-22-2007
    /// 
    /// Notes       :   Each time the user presses next or previous, 
    ///                 the page that they went to is saved in the state.
    /// 
    ///*****************************************************************************/
    public class ProcessPaymentsApplet : VisualApplet
    {
        #region ResultCodesApplet Definition
        /// <summary>
        /// Error codes this applet attaches to its own Result objects. ContinueAcceptingPayment and
        /// OnClickEditPaymentSave compare the final code with UnMatchedAccountNumber and
        /// InValidPaymentAmount and turn those back into success, because a message has already
        /// been shown for them.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long NULLComponentInCompList = 0;
            public const long NULLPaymentMethodControl = 1;
            public const long NULLComponent = 2;
            public const long ERRORVerifyingCreditCardNumber = 3;
            public const long ERRORVerifyingCreditCardExpirationDate = 4;
            public const long NOTFOUNDControl = 5;
            public const long FAILEDLoad = 6;
            public const long UnMatchedAccountNumber = 7;
            public const long InValidPaymentAmount = 8;
        }
        #endregion

        #region Welririx Constants

        /// <summary>
        /// IDs under which SetDefaultValues registers the batch, the working payment and the
        /// payment collection in CompList. Every handler retrieves the shared components with these
        /// same IDs, so renaming one breaks the lookups everywhere.
        /// </summary>
        private const string _PAYMENTBATCH = "PaymentBatch";
        private const string _PAYMENT = "Payment";
        private const string _PAYMENTS = "Payments";
        /// <summary>
        /// Monikers passed to NewComponent to create business components. They are not CompList
        /// IDs.
        /// </summary>
        private const string _PAYMENTBATCHMoniker = "Welririx.Billing.PaymentBatch";
        private const string _PAYMENTMoniker = "Welririx.Billing.Payment";
        private const string _PAYMENTCOLLECTIONMoniker = "Welririx.Billing.PaymentCollection";
        private const string _PAYSPECIFICBILLMoniker = "Welririx.Billing.PaySpecificBill";
        private const string _PAYSPECIFICBILLSMoniker = "Welririx.Billing.PaySpecificBillCollection";
        private const string _ModifyPaymentAllocationMoniker = "Welririx.Billing.ModifyPaymentAllocationApplet";
        /// <summary>
        /// Payment method codes. The switch statements in OnClickAddPayment, OnClickEditPaymentSave
        /// and SwapPaymentMethodDetails match only these exact uppercase values, and
        /// SwapPaymentMethodDetails resets any other value to CASH.
        /// </summary>
        private const string _CASHPaymentMethod = "CASH";
        private const string _CHECKPaymentMethod = "CHECK";
        private const string _CREDITPaymentMethod = "CREDIT";
        private const string _MISCPaymentMethod = "MISCELLANEOUS";
        /// <summary>
        /// User-control paths that SwapPaymentMethodDetails appends to PagePath to load the
        /// method-specific detail fields into uccPaymentMethod. Cash uses the control held in
        /// _sUserControlBlank.
        /// </summary>
        private const string _sUserControlBlank = "/PaymentModeCash.ascx";
        private const string _sUserControlCreditCard = "/PaymentModeCreditCard.ascx";
        private const string _sUserControlCheck = "/PaymentModeCheck.ascx";
        private const string _sUserControlMiscellaneous = "/PaymentModeMiscellaneous.ascx";
        /// <summary>
        /// The allocation user control, its grid and its state key. RenderPaySpecificBills swaps
        /// the control into _PAYMENTTOSPECIFICBILLSUCC, and the grid is read through
        /// _PAYSPECIFICBILLGrid. The table returned by the allocation applet is kept under
        /// _SVPAYSPECIFICBILL until the grid is cleared or state is cleaned up.
        /// </summary>
        private const string _PAYMENTTOSPECIFICBILLSUCC = "uccPaymentSpecificBill";
        private const string _PaymentSpecificBillASCX = "/PaymentSpecificBill.ascx";
        private const string _SVPAYSPECIFICBILL = "PaySpecificBill";
        private const string _PAYSPECIFICBILLGrid = "grdPaySpecificBill";
        private const string _PAGE = "PaymentSpecificBillsUpdate.aspx";
        private const string _APPLYPaymentStatus = "APPL";
        private const string _PaymentToSpecificBillsUCC = "uccPaymentSpecificBills";
        /// <summary>
        /// Local string ID of the over-allocation message. ValidatePaymentAmount formats it with
        /// the allocated total as {0} and the payment amount as {1}.
        /// </summary>
        private const string _INVALIDALLOCATEDAMOUNT = "INVALIDAllocatedAmount";
        private const string _sADDVIEWCOMMENTSLabel = "lblAddViewComments";
        private const string _sCOMMENTSUserContainer = "uccComments";
        #endregion

        #region Constructor
        /// Component   :	ProcessPaymentsApplet 
        /// Description	:	This is the default constructor for the Applet


        public ProcessPaymentsApplet() { }
        #endregion Constructor

        #region Event Handling
        /// Component   :	CleanUpStateSettings 
        /// Description	:	Clean up state fields that are stored for this Visual Applet.
        /// 

        protected override void CleanUpStateSettings()
        {
            // The base cleanup runs first. Then the wizard position and the saved allocation table
            // are removed, so a new run of the applet starts with no page recorded and no pending
            // allocations.
            base.CleanUpStateSettings();
            ClearStateValue("CurrentPage");
            ClearStateValue(_SVPAYSPECIFICBILL);
        }
        #endregion Event Handling

        #region Event Handler Private Methods
        /// Component   :	SetDefaultValues 
        /// Description	:	Set default values to component collection
        /// Modify date :	5/2/06
        /// Return      :   Success Flag

        protected override Result SetDefaultValues()
        {
            // Each component is created only while the running result is a success, and is
            // registered only when NewComponent yields the expected interface. If one is skipped,
            // later GetByID calls return null and the handlers report NULLComponentInCompList.
            Result result = Result.Success;
            result += base.SetDefaultValues();

            #region Create PaymentBatch Component
            if (result.IsSuccess)
            {
                IPaymentBatch objPaymentBatch = NewComponent(_PAYMENTBATCHMoniker, this.CurrentUser) as IPaymentBatch;
                if (objPaymentBatch != null)
                    CompList.Add(objPaymentBatch, _PAYMENTBATCH);
            }
            #endregion Create PaymentBatch Component

            #region Create Payment Component
            if (result.IsSuccess)
            {
                IPayment objPayment = NewComponent(_PAYMENTMoniker, this.CurrentUser) as IPayment;
                if (objPayment != null)
                    CompList.Add(objPayment, _PAYMENT);
            }
            #endregion Create Payment Component

            #region Create Payments Component
            if (result.IsSuccess)
            {
                // The collection holds the payments of the current batch. LoadPaymentReviewDetails
                // filters and loads it, and the review page uses its count to decide whether Next
                // may be used.
                IPaymentCollection objPaymentCollection = NewComponent(_PAYMENTCOLLECTIONMoniker, this.CurrentUser) as IPaymentCollection;
                if (objPaymentCollection != null)
                    CompList.Add(objPaymentCollection, _PAYMENTS);
            }
            #endregion Create Payments Component

            return result;
        }

        /// <summary>
        /// Gets the url of the current applet page.
        /// </summary>
        protected override string PageUrl
        {
            get 
            {
                // The wizard opens on the batch page. InitView pairs this URL with the matching
                // CurrentPage value.
                return PagePath + "/ProcessPaymentsPaymentBatch.aspx"; 
            }
        }

        /// Component   :	InitView 
        /// Description	:	Rendfer the applet again after progress
        /// Modify date :	5/2/06
        /// Return      :   Success Flag
        public override Result InitView()
        {
            Result result = Result.Success;

            #region Base InitView
            result += base.InitView();
            if (result.IsSuccess)
            {
                // CurrentPage is written before SetViewPage so that InitialLoad, which branches on
                // it, sees the page being shown. The batch page has no branch in InitialLoad and
                // needs no preparation.
                SaveStateValue("CurrentPage", "ProcessPaymentsPaymentBatch.aspx");
                result += SetViewPage(PageUrl);
            }
            #endregion
            return result;
        }

        /// Component   :	InitialLoad 
        /// Description	:	called when the applet is first rendered
        /// Modify date :	5/2/06
        /// Return      :   Success Flag
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            #region Base InitialLoad
            // The page-specific preparation below runs only if the base load succeeded.
            result += base.InitialLoad();
            #endregion Base InitialLoad
            if (result.IsSuccess)
            {
                #region Add Payment
                // The navigation handler that showed this page set CurrentPage. Each branch below
                // prepares its page and then sets CurrentPage to an empty string, so a later load
                // with no navigation in between runs no branch again. An empty or unknown value
                // matches no branch.
                String sCurrentPage = Converter.CastToString(GetStateValue("CurrentPage"));

                if (sCurrentPage.Equals("ProcessPaymentsAddPayment.aspx"))
                {
                    // Add-payment page. It shows the donation controls when the feature switch is
                    // on and fills the method list. It then defaults the working payment's source,
                    // receive time, receiving employee and detail control before rendering the
                    // allocation grid.
                    result += EnableDoantion();
                    result += PopulatePaymentMethodsToDropDown();
                    IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
                    if (objPayment != null)
                    {
                        IPaymentBatch objPaymentBatch = CompList.GetByID(_PAYMENTBATCH) as IPaymentBatch;
                        if (objPaymentBatch != null)
                        {
                            // The payment takes the batch's source code only if a PaymentSource
                            // with that code can be loaded. The lookup result stays in
                            // localResult, so a not-found code leaves the payment's source
                            // untouched without failing the page load.
                            IPaymentSource objPaymentSource = NewComponent("Welririx.Billing.PaymentSource", this.CurrentUser) as IPaymentSource;
                            if (objPaymentSource != null)
                            {
                                string sPaymentBatchSourceCode = objPaymentBatch.Source.Code;
                                objPaymentSource.Code = sPaymentBatchSourceCode;
                                Result localResult = Result.Success;
                                localResult += objPaymentSource.LoadByID();
                                if (localResult.IsSuccess && !localResult.IsNoDataFound)
                                {
                                    objPayment.Source.Code = sPaymentBatchSourceCode;
                                }
                            }
                            else
                                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "PaymentSource component is null in InitialLoad.");
                        }
                        else
                            result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment Batch component is NULL in InitialLoad().");

                        // These stamps run even when the batch lookup failed, because they need
                        // only the payment itself.
                        objPayment.ReceivedDateTime = DateTime.Now;
                        objPayment.ReceivedBy.EmployeeID = this.CurrentUser.Employee.EmployeeID;
                        result += SwapPaymentMethodDetails();
                    }
                    else
                        result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment object is NULL in Complist in InitialLoad().");

                    if (result.IsSuccess)
                    {
                        // RenderPaySpecificBills reads CurrentPage to choose between an empty or
                        // saved grid and stored allocations, so CurrentPage is cleared only after
                        // it returns. When an earlier step failed, neither runs and CurrentPage
                        // stays set.
                        result += RenderPaySpecificBills();
                        SaveStateValue("CurrentPage", "");
                    }
                }
                #endregion Add Payment
                #region Payment Review
                else if (sCurrentPage.Equals("ProcessPaymentsPaymentReview.aspx"))
                {
                    // Review page: load the batch's payments and totals. LoadPaymentReviewDetails
                    // already disables Next when the collection is empty, and the block below
                    // repeats that for the same condition.
                    result += LoadPaymentReviewDetails();

                    //#875 So that if there are no Pending Payments, Disable the OK button.
                    if (result.IsSuccess)
                    {
                        IPaymentCollection objPaymentCollection = CompList.GetByID(_PAYMENTS) as IPaymentCollection;

                        if (objPaymentCollection != null && ((System.Collections.ICollection)objPaymentCollection).Count <= 0)
                        {
                            // A server-side Button found by its decorated name is disabled
                            // directly. Otherwise a client command sets the enabled attribute
                            // instead.
                            Button btnNext = (Button)this.FindControl(GetDecoratedName("btnNext"));
                            if (btnNext != null)
                                btnNext.Enabled = false;
                            else
                                result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("btnNext"), "enabled", false));
                        }
                    }
                    SaveStateValue("CurrentPage", "");
                }
                #endregion Payment Review
                #region Final
                else if (sCurrentPage.Equals("ProcessPaymentsFinal.aspx"))
                {
                    // Final page: the batch is flagged ready to post as soon as this page loads,
                    // before the user chooses in OnClickFinalSave whether to post now or later.
                    IPaymentBatch objPaymentBatch = CompList.GetByID(_PAYMENTBATCH) as IPaymentBatch;
                    if (objPaymentBatch != null)
                        objPaymentBatch.IsReadyToPost = true;
                    else
                        result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment Batch object is NULL in InitialLoad().");

                    SaveStateValue("CurrentPage", "");
                }
                #endregion
                #region Edit Payment
                else if (sCurrentPage.Equals("ProcessPaymentsEditPayment.aspx"))
                {
                    // Edit page, shown in the modal that OnClickPaymentEdit opens after loading
                    // the payment by key.
                    result += PopulatePaymentMethodsToDropDown();

                    IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
                    if (objPayment != null)
                    {
                        // An account key above 1 means the payment is matched to a loaded account,
                        // so its number is shown. Otherwise the payment carries only the typed,
                        // unmatched number in AccountNumber. That number is shown and resolved
                        // again through OnAccountNumberChange, which may find the account now or
                        // reopen the unmatched prompt.
                        if (objPayment.Account.AccountKey > 1)
                            result += SetControlValueContaining("ebAccountNo", objPayment.Account.Number);
                        else
                        {
                            result += SetControlValueContaining("ebAccountNo", objPayment.AccountNumber);
                            result += OnAccountNumberChange();
                        }

                        // The same ordering rule as on the add page applies. The grid is rendered
                        // while CurrentPage still names the edit page, which makes
                        // RenderPaySpecificBills load the stored allocations from the database.
                        result += SwapPaymentMethodDetails();
                        if (result.IsSuccess)
                        {
                            result += RenderPaySpecificBills();
                            SaveStateValue("CurrentPage", "");
                        }
                    }
                    else
                        result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment object is NULL in Complist in InitialLoad().");

                }
                #endregion Edit Payment
            }

            return result;
        }

        /// Component   :	InitialLoad 
        /// Description	:	called when the applet is first loaded with a value. Id will be avaliable to the most different parameters
        /// Modify date :	5/2/06
        /// Parameters  :	
        /// Return      :   Success Flag

        protected override Result InitialLoad(string id)
        {
            Result result = Result.Success;

            #region Base InitialLoad
            // The base handling for the ID runs first, and the label work below depends on its
            // success.
            result += base.InitialLoad(id);
            #endregion Base InitialLoad

            // Only the payment-method user control is handled here, to put localized labels on the
            // check fields. Each FindControl returns null when the loaded control is not the check
            // one, so the cash, card and miscellaneous controls are left alone.
            if ((result.IsSuccess) && (id != null) && (id.Equals("uccPaymentMethod")))
            {
                string sString = string.Empty;

                EditBox ebCheckNumber = (EditBox)this.FindControl("ebCheckNumber");
                if (ebCheckNumber != null)
                {
                    sString = string.Empty;
                    // A failed string load leaves this label unchanged but stays in the
                    // accumulated result. Because each later label is set only while that result
                    // is a success, one failure stops all the remaining labels from being set.
                    result += ServerApplication.Strings.LoadLocalString(ref sString, this, "CHECKNumber");
                    if (result.IsSuccess)
                        ebCheckNumber.LabelText = sString;
                }

                EditBox ebCheckName = (EditBox)this.FindControl("ebCheckName");
                if (ebCheckName != null)
                {
                    sString = string.Empty;
                    result += ServerApplication.Strings.LoadLocalString(ref sString, this, "CHECKName");
                    if (result.IsSuccess)
                        ebCheckName.LabelText = sString;
                }

                EditBox ebRoutingNumber = (EditBox)this.FindControl("ebRoutingNumber");
                if (ebRoutingNumber != null)
                {
                    sString = string.Empty;
                    result += ServerApplication.Strings.LoadLocalString(ref sString, this, "CHECKRouting");
                    if (result.IsSuccess)
                        ebRoutingNumber.LabelText = sString;
                }

                EditBox ebCheckAccountNumber = (EditBox)this.FindControl("ebCheckAccountNumber");
                if (ebCheckAccountNumber != null)
                {
                    sString = string.Empty;
                    result += ServerApplication.Strings.LoadLocalString(ref sString, this, "CHECKAccount");
                    if (result.IsSuccess)
                        ebCheckAccountNumber.LabelText = sString;
                }
            }
            return result;
        }

        /// Component   :	OnIncludeDonationCheckChange 
        /// Description	:	Called when a user check or uncheck include donation check box
        /// Modify date :	12/4/2007
        /// Parameters  :  
        /// Return      :   Success Flag
        public Result OnIncludeDonationCheckChange()
        {
            Result result = Result.Success;

            // The checkbox value is cast straight to bool, so the control must return a boxed
            // bool.
            bool bIncludeDonation = NullDefault.BoolDefault;

            bIncludeDonation = (bool)GetControlValueContaining(GetDecoratedName("includeDonation"));
            // The donation amount box is enabled and required exactly when the checkbox is ticked.
            result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("donationAmount"), "enabled", bIncludeDonation));
            result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("donationAmount"), "Required", bIncludeDonation));

            if (bIncludeDonation)
            {
                // When the box is ticked and no amount above the decimal default has been entered,
                // the configured donation amount is loaded, filled in, and the amount label
                // becomes "Total Amount". An amount the user already entered is kept, and the
                // label is not changed.
                decimal dDonationAmount = Converter.ConvertToDecimal(GetControlValContaining(GetDecoratedName("donationAmount")));
                if (dDonationAmount <= NullDefault.DecimalDefault)
                {
                    IDonationSetup objDonationSetup = (IDonationSetup)ServerApplication.NewComponent("Welririx.Billing.DonationSetup", this.CurrentUser);
                    if (objDonationSetup != null)
                    {
                        result += objDonationSetup.GetDonationSetup();
                        if (objDonationSetup.DonationAmount > NullDefault.DecimalDefault)
                        {
                            result += SetControlValueContaining(GetDecoratedName("donationAmount"), objDonationSetup.DonationAmount);
                            result += SetControlAttribute(GetDecoratedName("amountLabel"), "Text", "text", "Total Amount");
                        }
                    }
                    else
                        result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Donation Setup component is NULL in OnIncludeDonationChange()");
                }
            }
            else
            {
                // Unticking zeroes the donation and restores the "Amount" label, so an old
                // donation is not carried into the payment.
                result += SetControlValueContaining(GetDecoratedName("donationAmount"), 0);
                result += SetControlAttribute(GetDecoratedName("amountLabel"), "Text", "text", "Amount");
            }

            return result;
        }

        /// Component   :	OnAccountNumberChange 
        /// Description	:	Called when the user changes the account number
        /// Modify date :	5/3/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnAccountNumberChange()
        {
            Result result = Result.Success;
            // Resolves the typed account number into the working payment. There are three
            // outcomes: the account is found by its number, found by its legacy number, or not
            // found (unmatched, waiting for the user to accept it). The edit branch of InitialLoad
            // also calls this method.
            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                string sAccountNumber = Convert.ToString(GetControlValContaining("ebAccountNo"));
                // The number is assigned and loaded before the blank check, so with a blank box
                // the method returns right after the load and does not reach the unmatched
                // handling.
                objPayment.Account.Number = sAccountNumber;
                result += objPayment.Account.LoadByID();
                if (sAccountNumber.Trim().Length == 0)
                    return result;

                // The number was not found as an account number, so it is tried as a legacy
                // account number. Plain assignment replaces the not-found result, so the code
                // after it reflects only the legacy lookup.
                if (result.IsNoDataFound)
                {
                    DBOperativeCollection dbColl = new DBOperativeCollection();
                    dbColl.Add(new IDOperativeByCommonID("Billing", "Account.LegacyAccountNumber", ComparisonOperator.Equal, sAccountNumber));
                    result = objPayment.Account.Load(dbColl);

                    if (result.IsSuccess)
                    {
                        // A key of 1 or below after the legacy load means no account exists under
                        // either number. The account reference is dropped, the typed number is
                        // kept in AccountNumber with status UNMATC, and the user is asked to
                        // accept it, which OnCloseAcceptUnmatchedAccountNumber handles. A legacy
                        // match keeps the loaded account and records the typed number in
                        // AccountNumber.
                        if (objPayment.Account.AccountKey <= 1)
                        {
                            objPayment.Account = null;
                            objPayment.AccountNumber = sAccountNumber;
                            objPayment.Status = "UNMATC";

                            // Display a Pop Up to ask confirmation
                            string sTitle = NullDefault.StringDefault;
                            result += ServerApplication.Strings.LoadLocalString(ref sTitle, this, "UnmatchedAccountNumber");
                            string sMessage = NullDefault.StringDefault;
                            result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, "AcceptUnmatchedAccount");
                            result += OpenMessageBox(sTitle, CmdShowMessageBox.MessageBoxType.Warning, sMessage, string.Empty, new EventDelegate(OnCloseAcceptUnmatchedAccountNumber), CmdShowMessageBox.MessageBoxButton.Yes);
                        }
                        else
                            objPayment.AccountNumber = sAccountNumber;
                    }
                }
                else
                {
                    // The account was found by its number. The box is rewritten with the account's
                    // stored number and the unmatched fields are cleared, so a payment that was
                    // unmatched earlier becomes a normal matched one.
                    SetControlValueContaining("ebAccountNo", objPayment.Account.Number);
                    objPayment.AccountNumber = NullDefault.StringDefault;
                    objPayment.Status = NullDefault.StringDefault;
                }
            }
            return result;
        }

        /// Component   :	OnCloseAcceptUnmatchedAccountNumber 
        /// Description	:	Called after the User clicked on a button of the AcceptUnmatchedAccount PopUp
        /// Modify date :	7/19/06
        /// Parameters  :	buttons   - The Button the User has clicked on
        /// Return      :   Success Flag
        public Result OnCloseAcceptUnmatchedAccountNumber(params object[] buttons)
        {
            Result result = Result.Success;

            // buttons must contain at least one element. Only a response of exactly "Ok" accepts
            // the unmatched number, and any other response leaves the payment as
            // OnAccountNumberChange set it.
            if (buttons[0] != null)
            {
                IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
                if (objPayment != null)
                {
                    if (Converter.CastToString(buttons[0]).Equals("Ok"))
                    {
                        // Accepting re-reads the typed number, empties the account and sets its
                        // key to 1. Other methods treat keys above 1 as matched, so with key 1
                        // OnClickAddPayment requires a non-blank AccountNumber instead of checking
                        // the account.
                        objPayment.AccountNumber = Convert.ToString(GetControlValContaining("ebAccountNo"));
                        objPayment.Account.Clear();
                        objPayment.Account.AccountKey = 1;
                        result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebAccountNo")));
                    }
                }
            }
            return result;
        }

        /// Component   :	OnClickAddPayment 
        /// Description	:	Call when the user clicks on the add payment button
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnClickAddPayment()
        {
            Result result = Result.Success;

            #region Validate the controls in the page

            // Nothing happens unless the page's own control validation passes. The steps after it
            // are guarded by bOk, which turns false at the first failed business check, and by
            // result. Each failed check shows its own message.
            if (base.ValidatePageControls())
            {
                #region Add Temporary Payment To Collection

                IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;

                if (objPayment != null)
                {
                    bool bOk = true;
                    // A matched account must accept payments, and an unmatched payment needs a
                    // non-blank typed number. On failure the result is replaced by the message
                    // result, which drops anything collected before.
                    if (objPayment.Account.AccountKey > 1)
                    {
                        if (!objPayment.Account.CanAcceptPayment)
                        {
                            bOk = false;
                            result = DisplayMessage("INValidAccount", CmdShowMessageBox.MessageBoxType.Warning);
                            result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebAccountNo")));
                        }
                    }
                    else
                    {
                        if (objPayment.AccountNumber.Trim().Length == 0)
                        {
                            bOk = false;
                            result = DisplayMessage("INValidAccount", CmdShowMessageBox.MessageBoxType.Warning);
                            result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebAccountNo")));
                        }
                    }

                    #region Validate Cash Rounding
                    if (result.IsSuccess)
                    {
                        // Cash amounts must satisfy the payment's rounding rule. On failure,
                        // IsValidCashRounding fills in a converted amount text, which is appended
                        // to the localized message and shown as a validation message on the amount
                        // field.
                        if (bOk && objPayment.Method.ToUpper().Equals(_CASHPaymentMethod))
                        {
                            string sConvertedAmount = NullDefault.StringDefault;
                            bOk = objPayment.IsValidCashRounding(ref sConvertedAmount);
                            if (!bOk)
                            {
                                string sMessage = NullDefault.StringDefault;
                                result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, "INVALIDCashRounding");
                                if (result.IsSuccess)
                                {
                                    result += Page.AddCommand(new CmdSetValidationMsg(GetDecoratedName("ebAmount"), sMessage + " " + sConvertedAmount + "."));
                                    result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebAmount")));
                                }
                            }
                        }
                    }
                    #endregion

                    if (result.IsSuccess)
                    {
                        if (bOk)
                        {
                            // The payment keeps only the details of its chosen method, and the
                            // other methods' fields are blanked. For cards, the number and
                            // expiration are also validated and bOk takes that outcome. A method
                            // matching none of the cases keeps all its fields.
                            switch (objPayment.Method)
                            {
                                case _CASHPaymentMethod:
                                    ClearCheckInfo(objPayment);
                                    ClearCreditCardInfo(objPayment);
                                    ClearMiscInfo(objPayment);
                                    break;
                                case _CHECKPaymentMethod:
                                    ClearCreditCardInfo(objPayment);
                                    ClearMiscInfo(objPayment);
                                    break;
                                case _CREDITPaymentMethod:
                                    ClearCheckInfo(objPayment);
                                    ClearMiscInfo(objPayment);
                                    result += ValidateCreditCardDetails(out bOk);
                                    break;
                                case _MISCPaymentMethod:
                                    ClearCheckInfo(objPayment);
                                    ClearCreditCardInfo(objPayment);
                                    break;
                            }
                        }
                    }

                    if (result.IsSuccess)
                    {
                        if (bOk)
                        {
                            // The payment is tied to the current batch by key before it is added.
                            IPaymentBatch objPaymentBatch = CompList.GetByID(_PAYMENTBATCH) as IPaymentBatch;
                            if (objPaymentBatch != null)
                                objPayment.PaymentBatch.BatchKey = objPaymentBatch.BatchKey;
                            else
                                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment Batch object is NULL in OnClickAddPayment().");
                        }
                    }

                    // This stage is gated only on bOk. A check payment to an account that does not
                    // accept checks needs a supervisor override when the account allows one, and
                    // the flow resumes in OnReturnFromSupervisorOverride. Otherwise a message is
                    // shown and the payment is not added. All other payments go straight to
                    // ContinueAcceptingPayment.
                    if (bOk)
                    {
                        if (objPayment.Method.ToUpper().Equals(_CHECKPaymentMethod) && !objPayment.Account.IsAcceptChecks)
                        {
                            if (objPayment.Account.IsAllowCheckOverrides)
                            {
                                result += CallChildApplet("Welririx.Resources.SupervisorOverrideApplet", new EventDelegate(OnReturnFromSupervisorOverride), LoadLocalString("NOACCESSACCEPTCHECKS", objPayment.Account.Number), "Supervisor Override", 36328);
                            }
                            else
                            {
                                result += OpenMessageBox(LoadLocalString("NOACCEPTCHECKS", objPayment.Account.Number));
                            }
                        }
                        else
                        {
                            result += this.ContinueAcceptingPayment();
                        }
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Temporary Payment object is NULL in OnClickAddPayment().");

                #endregion Add Temporary Payment To Collection
            }
            #endregion Validate the controls in the page

            return result;
        }

        /// <summary>
        /// The override applet's first argument must convert to true. A missing or false argument
        /// ends the add without a message and leaves the payment as entered on the page.
        /// </summary>
        public Result OnReturnFromSupervisorOverride(params object[] args)
        {
            Result result = Result.Success;

            if (args == null || args.Length == 0 || !Convert.ToBoolean(args[0]) )
                return result;

            return ContinueAcceptingPayment();
        }

        /// <summary>
        /// Adds the working payment with any grid allocations, then resets the page for the next
        /// payment of the same batch. The flag starts true so that a payment without allocations is
        /// added directly. With allocations, the flag takes its value from ValidateAccountNumber.
        /// </summary>
        private Result ContinueAcceptingPayment()
        {
            Result result = Result.Success;
            bool bFromUnmatchedAccount = true;

            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            DataTable dtPaySpecificBill;
            result += GetManagePaySpecificBill(out dtPaySpecificBill);
            if (result.IsSuccess)
            {
                // With allocations, they must belong to the payment's account.
                // ValidateAccountNumber may prompt about a mismatch and return false. Otherwise
                // the first row's gcAccountKey is compared again before Add receives the table.
                if (dtPaySpecificBill.Rows.Count > NullDefault.IntDefault)
                {
                    if (result.IsSuccess)
                        result += ValidateAccountNumber(dtPaySpecificBill, out bFromUnmatchedAccount);
                    if (result.IsSuccess)
                    {
                        if (bFromUnmatchedAccount)
                        {
                            // A key mismatch here produces UnMatchedAccountNumber, which the final
                            // else block turns back into success.
                            if (objPayment.Account.AccountKey == Converter.CastToInt(dtPaySpecificBill.Rows[0]["gcAccountKey"]))
                                result += objPayment.Add(dtPaySpecificBill);
                            else
                                result += new Result(this, ResultCodesApplet.UnMatchedAccountNumber, ResultSeverity.Error, "UnMatched Account Number");
                        }
                    }
                }
                else
                    result += objPayment.Add();
            }

            // After a successful add, the batch number and key, source, receiving employee and
            // method are saved, the payment is cleared, and then they are restored. Consecutive
            // payments therefore share these values without re-entry, and the receive time is
            // stamped again with the current time.
            if (result.IsSuccess && bFromUnmatchedAccount)
            {
                string sNumber = objPayment.PaymentBatch.Number;
                int iBatchKey = objPayment.PaymentBatch.BatchKey;
                string sPaymentsourceCode = objPayment.Source.Code;
                string sPaymentReceivedEmployeeID = objPayment.ReceivedBy.EmployeeID;
                string sPaymentMethod = objPayment.Method;

                result += objPayment.Clear();

                objPayment.PaymentBatch.Number = sNumber;
                objPayment.PaymentBatch.BatchKey = iBatchKey;
                objPayment.Source.Code = sPaymentsourceCode;
                objPayment.ReceivedDateTime = DateTime.Now;
                objPayment.ReceivedBy.EmployeeID = sPaymentReceivedEmployeeID;
                objPayment.Method = sPaymentMethod;
                // The expiration box is blanked only for card payments. The account box is blanked
                // and focused for the next entry.
                if (objPayment.Method.Equals(_CREDITPaymentMethod))
                {
                    result += SetControlValueContaining(GetDecoratedName("ebExpirationDate"), NullDefault.StringDefault);
                }
                result += SetControlValueContaining(GetDecoratedName("ebAccountNo"), NullDefault.StringDefault);
                result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebAccountNo")));
                if (result.IsSuccess)
                {
                    // The allocation grid and its saved state copy are cleared so the next payment
                    // starts with no allocations.
                    result += ClearPaySpecificBills();
                }
                // Specific codes left in the accumulated result are replaced by their warning
                // messages. The last comparison uses a literal numeric code.
                if (result.Code == (long)ResultCodes.AccountIsAlert)
                    result = DisplayMessage("ALERTEDAccount", CmdShowMessageBox.MessageBoxType.Warning);
                else if (result.Code == (long)ResultCodes.AccountNotFound)
                    result = DisplayMessage("UNMATCHEDAccount", CmdShowMessageBox.MessageBoxType.Warning);
                else if (result.Code == 4425992L)
                    result = DisplayMessage("NOTNULLPaymentStatus", CmdShowMessageBox.MessageBoxType.Warning);
            }
            // Error because unmatched account number.
            else
            {
                // When the add did not complete, the two applet codes that follow an already shown
                // message are turned into success. Any other failure is returned as it is.
                if (result.Code == ResultCodesApplet.UnMatchedAccountNumber)
                    result = Result.Success;

                else if (result.Code == ResultCodesApplet.InValidPaymentAmount)
                    result = Result.Success;
            }
            return result;
        }

        /// <summary>
        /// Called when the user clicks on the manage to specific bills button. This will then call the 
        /// apply unapply component in order to apply the payment to a bill.
        /// </summary>
        /// <returns>Result state of the operation.</returns>
        public Result OnClickManageToSpecificBills()
        {
            Result result = Result.Success;

            // Opens the allocation child applet for the current payment. Before it opens, the
            // allocation grid must exist and its rows, if any, must belong to the payment's
            // account. The account must also be matched, and the amount net of donation must be
            // above the decimal default.
            IPayment objPayment = this.CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                GridState grdPaySpecificBill = GetControlValueContaining(_PAYSPECIFICBILLGrid) as GridState;
                if (grdPaySpecificBill != null)
                {
                    bool bFromUnmatchedAccount = NullDefault.BoolDefault;

                    result += ValidateAccountNumber(grdPaySpecificBill.Data.Table, out bFromUnmatchedAccount);

                    if (result.IsSuccess)
                    {
                        if (bFromUnmatchedAccount)
                        {
                            // The account number must be valid in order to continue 
                            if (Converter.CastToString(objPayment.Account.Number) != NullDefault.StringDefault && objPayment.Account.AccountKey > 1)
                            {
                                // Only the non-donation part counts. For example, Amount 120 with
                                // DonationAmount 20 gives 100, which must exceed
                                // NullDefault.DecimalDefault. The child applet still receives the
                                // full Amount, along with the account key and the current grid
                                // table.
                                decimal dPaymentAmount = objPayment.Amount - objPayment.DonationAmount;
                                if (dPaymentAmount > NullDefault.DecimalDefault)
                                {
                                    result += CallChildApplet(_ModifyPaymentAllocationMoniker,
                                        new EventDelegate(OnCloseManagePaymentToSpecificBill),
                                        objPayment.Account.AccountKey,
                                        objPayment.Amount,
                                        grdPaySpecificBill.Data.Table);
                                }
                                else
                                    result += DisplayMessage("INValidAmount", CmdShowMessageBox.MessageBoxType.Warning);
                            }
                            else
                                result += DisplayMessage("INValidAccount", CmdShowMessageBox.MessageBoxType.Warning);
                        }
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Pay Specific Bill component is null in OnClickManageToSpecificBills.");
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnClickManageToSpecificBills.");

            return result;
        }

        /// Component   :	OnCloseManagePaymentToSpecificBill 
        /// Description	:	called after the user clicks the button on the PaymentToSpecificBill component
        /// Modify date :	5/03/06
        /// Parameters  :	p_objPaySpecificBill   - the datatable returned from the call modal finish
        /// Return      :   Success Flag
        public Result OnCloseManagePaymentToSpecificBill(params object[] p_objPaySpecificBill)
        {
            Result result = Result.Success;
            // Handles the return from the allocation applet. With a table argument, the table is
            // only saved in state. With an empty argument array, the saved table is loaded into
            // the grid and the grid is refreshed. If the grid is missing, nothing is done.
            if (p_objPaySpecificBill != null)
            {
                object oGridState = GetControlValueContaining(_PAYSPECIFICBILLGrid);
                if (oGridState != null)
                {
                    GridState grdPaySpecificBill = (GridState)oGridState;
                    if (p_objPaySpecificBill.Length > NullDefault.IntDefault)
                    {
                        // The first argument is cast to DataTable, so an argument of another type
                        // throws here.
                        DataTable dtPaySpecificBill = (DataTable)p_objPaySpecificBill[0];
                        if (dtPaySpecificBill != null)
                            SaveStateValue(_SVPAYSPECIFICBILL, dtPaySpecificBill);
                    }
                    else
                    {
                        object oPaySpecificBillDT = GetStateValue(_SVPAYSPECIFICBILL);
                        if (oPaySpecificBillDT != null)
                        {
                            DataTable dtPaySpecificBill = (DataTable)oPaySpecificBillDT;
                            grdPaySpecificBill.AddData(dtPaySpecificBill);
                            result += grdPaySpecificBill.Refresh(true);
                        }
                    }
                }
            }
            return result;
        }

        /// Component   :	OnConfirmDeletePaySpecificBill 
        /// Description	:	called after the user clicks the yes or no message button
        /// Modify date :	5/03/06
        /// Parameters  :	objYesNo   - value of the button the user pressed
        /// Return      :   Success Flag
        public Result OnConfirmDeletePaySpecificBill(params object[] objYesNo)
        {
            Result result = Result.Success;

            // Answers the account-mismatch prompt; DisplayMessage routes every YesNo message here
            // except the Next and Previous prompts. "Yes" empties the allocation grid so the new
            // account can be kept. Any other answer reloads the account from the grid's first row,
            // which sends the payment back to the account its allocations belong to.
            if (objYesNo.Length > 0)
            {
                object oGridState = GetControlValueContaining(_PAYSPECIFICBILLGrid);
                if (oGridState != null)
                {
                    GridState grdPaySpecificBill = (GridState)oGridState;
                    if (Converter.CastToString(objYesNo[0]).Equals("Yes"))
                    {
                        result += grdPaySpecificBill.ClearData();
                    }
                    else
                    {
                        IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
                        if (objPayment != null)
                        {
                            // This reads row 0, so the grid must still have a row.
                            // ValidateAccountNumber shows the mismatch prompt only when it does.
                            objPayment.Account.AccountKey = Converter.CastToInt(grdPaySpecificBill.Data.Table.Rows[0]["gcAccountKey"]);
                            result += objPayment.Account.LoadByKey();
                        }
                        else
                            result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnConfirmDeletePaySpecificBill.");
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "PaymentSpecificBill component is null in OnConfirmDeletePaySpecificBill().");
            }
            return result;
        }

        /// Component   :	OnConfirmClickNextOnPayInfo 
        /// Description	:	called after the user clicks the yes or no on the confirmation next message button
        /// Modify date :	5/03/06
        /// Parameters  :	objYesNo   - value of the button the user pressed
        /// Return      :   Success Flag
        public Result OnConfirmClickNextOnPayInfo(params object[] objYesNo)
        {
            Result result = Result.Success;

            // objYesNo must have at least one element. Only "Yes" discards the entered data and
            // moves on to review, and any other answer keeps the user on the add page.
            if (Converter.CastToString(objYesNo[0]).Equals("Yes"))
            {
                SaveStateValue("CurrentPage", "ProcessPaymentsPaymentReview.aspx");
                result += SetViewPage(PagePath + "/ProcessPaymentsPaymentReview.aspx");
            }
            return result;
        }

        /// Component   :	OnConfirmClickPreviousOnPayInfo 
        /// Description	:	called after the user clicks the yes or no on the confirmation previous message button
        /// Modify date :	5/03/06
        /// Parameters  :	objYesNo   - value of the button the user pressed
        /// Return      :   Success Flag

        public Result OnConfirmClickPreviousOnPayInfo(params object[] objYesNo)
        {
            Result result = Result.Success;
            if (Converter.CastToString(objYesNo[0]).Equals("Yes"))
            {
                SaveStateValue("CurrentPage", "ProcessPaymentsPaymentBatch.aspx");
                result += SetViewPage(PagePath + "/ProcessPaymentsPaymentBatch.aspx");
            }
            return result;
        }

        /// Component   :	OnClickAddPaymentNext 
        /// Description	:	called when the user clicks on the next button on the add payment page
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnClickAddPaymentNext()
        {
            Result result = Result.Success;
            string sAccountNo = NullDefault.StringDefault;
            double dPaymentAmount = NullDefault.DoubleDefault;
            sAccountNo = Converter.CastToString(GetControlValueContaining("ebAccountNo"));
            dPaymentAmount = Converter.CastToDouble(GetControlValueContaining("ebAmount"));

            // Leaving the add page with an account number or an amount still entered asks first,
            // because DisplayMessage ties the ClickNextPrompt ID to OnConfirmClickNextOnPayInfo.
            // For example, a blank account and an amount equal to the double default go straight
            // to review.
            if (!sAccountNo.Equals(NullDefault.StringDefault) || dPaymentAmount != NullDefault.DoubleDefault)
                result = DisplayMessage("ClickNextPrompt", CmdShowMessageBox.MessageBoxType.YesNo);
            else
            {
                SaveStateValue("CurrentPage", "ProcessPaymentsPaymentReview.aspx");
                result += SetViewPage(PagePath + "/ProcessPaymentsPaymentReview.aspx");
            }
            return result;
        }

        /// Component   :	OnClickAddPaymentPrevious 
        /// Description	:	called when the user clicks on the previous button on the add payment page
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnClickAddPaymentPrevious()
        {
            Result result = Result.Success;
            string sAccountNo = NullDefault.StringDefault;
            double dPaymentAmount = NullDefault.DoubleDefault;
            sAccountNo = Converter.CastToString(GetControlValueContaining("ebAccountNo"));
            dPaymentAmount = Converter.CastToDouble(GetControlValueContaining("ebAmount"));

            // This mirrors OnClickAddPaymentNext. Entered data triggers the ClickPreviousPrompt
            // question, which is answered in OnConfirmClickPreviousOnPayInfo, and an empty page
            // returns to the batch page at once.
            if (!sAccountNo.Equals(NullDefault.StringDefault) || dPaymentAmount != NullDefault.DoubleDefault)
                result = DisplayMessage("ClickPreviousPrompt", CmdShowMessageBox.MessageBoxType.YesNo); //OnConfirmClickPreviousOnPayInfo
            else
            {
                SaveStateValue("CurrentPage", "ProcessPaymentsPaymentBatch.aspx");
                result += SetViewPage(PagePath + "/ProcessPaymentsPaymentBatch.aspx");
            }
            return result;
        }

        /// Component   :	OnClickEditPaymentSave 
        /// Description	:	Call to edit a payment
        /// Modify date :	11/23/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnClickEditPaymentSave()
        {
            Result result = Result.Success;
            // Saves the payment edited in the modal. It checks the account, strips the other
            // methods' details, checks the allocations' account, updates the payment, saves the
            // allocations and closes the modal.
            if (base.ValidatePageControls())
            {
                // This flag is cleared by a failed account or card check; the later checks and
                // the save are then skipped.
                bool bFromUnmatcheAccountNumber = true;
                DataTable dtPaySpecificBill = null;
                
                IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
                if (objPayment != null)
                {
                    // A payment with key 1 or below is unmatched, so it drops its account and
                    // stores the typed number instead.
                    if (objPayment.Account.AccountKey > 1)
                    {
                        if (!objPayment.Account.CanAcceptPayment)
                        {
                            bFromUnmatcheAccountNumber = false;
                            result = DisplayMessage("INValidAccount", CmdShowMessageBox.MessageBoxType.Warning);
                            result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebAccountNo")));
                        }
                    }
                    else
                    {
                        result += objPayment.Account.Clear();
                        objPayment.AccountNumber = Convert.ToString(GetControlValContaining("ebAccountNo"));
                    }

                    switch (objPayment.Method)
                    {
                        case _CASHPaymentMethod:
                            ClearCheckInfo(objPayment);
                            ClearCreditCardInfo(objPayment);
                            ClearMiscInfo(objPayment);
                            break;
                        case _CHECKPaymentMethod:
                            ClearCreditCardInfo(objPayment);
                            ClearMiscInfo(objPayment);
                            break;
                        case _CREDITPaymentMethod:
                            ClearCheckInfo(objPayment);
                            ClearMiscInfo(objPayment);
                            // Card details are checked only if the account check passed, and a bad
                            // card clears the flag.
                            if (bFromUnmatcheAccountNumber) result += ValidateCreditCardDetails(out bFromUnmatcheAccountNumber);
                            break;
                        case _MISCPaymentMethod:
                            ClearCheckInfo(objPayment);
                            ClearCreditCardInfo(objPayment);
                            break;
                    }

                    // The allocations are read from the grid and checked against the payment's
                    // account. A mismatch prompt clears the flag, and the save waits for the
                    // user's answer.
                    if (result.IsSuccess && bFromUnmatcheAccountNumber)
                    {
                        result += GetManagePaySpecificBill(out dtPaySpecificBill);
                        if (result.IsSuccess)
                            result += ValidateAccountNumber(dtPaySpecificBill, out bFromUnmatcheAccountNumber);
                    }

                    if (result.IsSuccess)
                    {
                        if (bFromUnmatcheAccountNumber)
                        {
                            // If the update fails with the UpdateFailureRecordModified code, the
                            // result is replaced by the RECORDChanged error message.
                            result += ((IComponent)objPayment).Update();
                            if (!result.IsSuccess && result.Code == (long)Result.DefaultResultCode.UpdateFailureRecordModified)
                                result = DisplayMessage("RECORDChanged", CmdShowMessageBox.MessageBoxType.Error);
                        }
                    }

                    if (result.IsSuccess)
                    {
                        if (bFromUnmatcheAccountNumber)
                        {
                            // Allocations are saved only after the payment update succeeded. Rows
                            // are applied through the payment, and an empty grid deletes any
                            // stored allocations.
                            if (result.IsSuccess)
                                result += SavePaySpecificBills(dtPaySpecificBill);
                        }
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment object is NULL in OnClickEditPaymentSave().");

                // Closing names OnEditPaymentOver as the handler with a single argument, which
                // makes it reload the review list.
                if (result.IsSuccess && bFromUnmatcheAccountNumber)
                    result += CloseModalView("OnEditPaymentOver", true);
                // Error because unmatched account number.
                else
                {
                    // Failures that already showed a message, including any cleared flag, are
                    // turned into success, so the modal stays open without an extra error.
                    if (result.Code == ResultCodesApplet.UnMatchedAccountNumber)
                        result = Result.Success;
                    else if (result.Code == ResultCodesApplet.InValidPaymentAmount)
                        result = Result.Success;
                    else if(!bFromUnmatcheAccountNumber)
                        result = Result.Success;
                }
            }
            return result;
        }

        /// Component   :	OnClickFinalPrevious 
        /// Description	:	Called when the Previous button is clicked on the final page
        /// Modify date :	8/31/06
        /// Parameters  :	 
        /// Return      :   Success Flag
        public Result OnClickFinalPrevious()
        {
            Result result = Result.Success;

            // Previous on the final page goes back to review. CurrentPage is set so that
            // InitialLoad reloads the review data.
            SaveStateValue("CurrentPage", "ProcessPaymentsPaymentReview.aspx");
            result += SetViewPage(PagePath + "/ProcessPaymentsPaymentReview.aspx");

            return result;
        }

        /// Component   :	OnClickFinalSave 
        /// Description	:	Called when the Save addon is clicked on the final page, this should stamp the payment batch information, unload the page
        /// Modify date :	5/03/06
        /// Parameters  :	 
        /// Return      :   Success Flag
        public Result OnClickFinalSave()
        {
            Result result = Result.Success;

            // Closes the batch by setting status Batched, the end time to now, and ready to post.
            // POSTLATER writes these stamps with Update, and POSTNOW calls Post with the default
            // date. Any other radio value saves nothing, and the view still closes when the result
            // is a success.
            IPaymentBatch objPaymentBatch = CompList.GetByID(_PAYMENTBATCH) as IPaymentBatch;
            if (objPaymentBatch != null)
            {
                /// Stamp the information for the posting
                objPaymentBatch.BatchStatus = PaymentBatchStatus.Batched;
                objPaymentBatch.ToDateTime = DateTime.Now;

                // #1401 Data integrity issue where users can stamp a Payment Batch as 'BATCHED'.  Use a new Property IsReadyToPost instead.
                objPaymentBatch.IsReadyToPost = true;

                // Double check to see which radio button the user selected to post now or later
                String sRadioButtonValue = Converter.CastToString(GetControlValue(GetDecoratedName("rbPostBatch")));
                if (sRadioButtonValue.Equals("POSTLATER"))
                {
                    result += ((IComponent)objPaymentBatch).Update();
                    // If the update fails with the UpdateFailureRecordModified code, the result is
                    // replaced by the RECORDChanged error message.
                    if (!result.IsSuccess && result.Code == (long)Result.DefaultResultCode.UpdateFailureRecordModified)
                        result = DisplayMessage("RECORDChanged", CmdShowMessageBox.MessageBoxType.Error);
                }
                else if (sRadioButtonValue.Equals("POSTNOW"))
                {
                    result += objPaymentBatch.Post(NullDefault.DateTimeDefault);
                }

                if (result.IsSuccess)
                    result += CloseView();

            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "PaymentBatch object is NULL in OnClickFinalSave().");

            return result;
        }

        /// Component   :	OnClickPaymentDelete 
        /// Description	:	called from the after the user click on the payment delete link
        /// Modify date :	5/03/06
        /// Parameters  :	p_Key   - the primary key of the payment record
        /// Return      :   Success Flag
        public Result OnClickPaymentDelete(object p_Key)
        {
            Result result = Result.Success;
            // Deletes the payments whose keys the payments grid lists as deleted. A single fresh
            // payment component is reused, loaded by each key in turn.
            GridState objPaymentPayments = this.GetControlValueContaining("grdPayments") as GridState;

            if (objPaymentPayments != null)
            {
                IPayment objPayment = NewComponent(_PAYMENTMoniker, this.CurrentUser) as IPayment;
                if (objPayment != null)
                {
                    result += DeletePaySpecificBills(objPayment.PaymentKey);

                    if (result.IsSuccess)
                    {
                        // Each key is loaded first, and a key that loads nothing is skipped. Its
                        // load result stays in tempResult, so a skipped key still counts in
                        // iCount. The first failed delete shows "Delete Payment Failed" and stops
                        // the loop, leaving the later keys in place.
                        int iCount = 0;
                        for (int i = 0; i < objPaymentPayments.DeletedKeys.Count; i++)
                        {
                            if (objPayment != null)
                            {
                                int iPaymentKey = Converter.CastToInt(objPaymentPayments.DeletedKeys[i]);
                                objPayment.PaymentKey = iPaymentKey;
                                Result tempResult = Result.Success;
                                tempResult += objPayment.LoadByKey();
                                if (tempResult.IsSuccess && !tempResult.IsNoDataFound)
                                    result += objPayment.Delete();
                            }
                            else
                                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment object is NULL in OnClickPaymentDelete().");

                            if (result.IsSuccess)
                                iCount += 1;
                            else
                            {
                                result += SetControlAttribute("lblError", "Visible", "true");
                                result += SetControlValue("lblError", "Delete Payment Failed");
                                break;
                            }
                        }

                        // The review list and totals are reloaded when at least one key was
                        // processed.
                        if (iCount > 0)
                            result += LoadPaymentReviewDetails();
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment object is NULL in OnClickPaymentDelete().");
            }
            return result;
        }

        /// Component   :	OnClickPaymentEdit 
        /// Description	:	called from EditPayment from ProcessPayments, open the ProcessPaymentsEditPayment.aspx modal windows
        /// Modify date :	5/03/06
        /// Parameters  :	p_Key   - the primary key of the payment record
        /// Return      :   Success Flag

        public Result OnClickPaymentEdit(object p_Key)
        {
            Result result = Result.Success;
            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                // Loads the chosen payment into the shared working payment. CurrentPage is set to
                // the edit page before the 990 by 701 modal opens, so InitialLoad in the modal
                // runs the edit branch. A key that loads no data opens nothing.
                int iPaymentKey = Converter.CastToInt(p_Key);
                objPayment.PaymentKey = iPaymentKey;
                result += objPayment.LoadByKey();
                if (result.IsSuccess && !result.IsNoDataFound)
                {
                    SaveStateValue("CurrentPage", "ProcessPaymentsEditPayment.aspx");
                    result += OpenModalWindow(PagePath + "/ProcessPaymentsEditPayment.aspx", 990, 701, _PAYMENT);
                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment object is NULL in OnClickPaymentEdit().");

            return result;
        }

        /// Component   :	OnClickPaymentBatchNext 
        /// Description	:	if you have not already created a payment batch, this is called, a payment batch will be created and status set to batched
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnClickPaymentBatchNext()
        {
            Result result = Result.Success;

            /// Validate the epage controls
            if (base.ValidatePageControls())
            {
                string sBatchKey = NullDefault.StringDefault;
                IPaymentBatch objPaymentBatch = CompList.GetByID(_PAYMENTBATCH) as IPaymentBatch;
                if (objPaymentBatch != null)
                {
                    // A key above 1 means the batch was already created on an earlier pass through
                    // this page, so it is updated. Otherwise it is stamped with the current start
                    // time and OutOfBalance status and added. sBatchKey is set only on the update
                    // path, which lets the error text below tell a failed update from a failed
                    // create.
                    if (objPaymentBatch.BatchKey > 1)
                    {
                        /// Batch Number exist
                        sBatchKey = Converter.CastToString(objPaymentBatch.BatchKey);
                        result += ((IComponent)objPaymentBatch).Update();
                        if (!result.IsSuccess && result.Code == (long)Result.DefaultResultCode.UpdateFailureRecordModified)
                            result = DisplayMessage("RECORDChanged", CmdShowMessageBox.MessageBoxType.Error);
                    }
                    else
                    {
                        /// Stamp Information 
                        objPaymentBatch.FromDateTime = DateTime.Now;
                        objPaymentBatch.BatchStatus = PaymentBatchStatus.OutOfBalance;
                        result += ((IComponent)objPaymentBatch).Add();
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment Batch object is NULL in OnClickPaymentBatchNext().");

                // On success the error label is hidden and the wizard moves to the add page.
                if (result.IsSuccess)
                {
                    result += SetControlAttribute("lblError", "Visible", "false");
                    if (result.IsSuccess)
                    {
                        SaveStateValue("CurrentPage", "ProcessPaymentsAddPayment.aspx");
                        result += SetViewPage(PagePath + "/ProcessPaymentsAddPayment.aspx");
                    }
                }
                else
                {
                    // On failure the error label shows which operation failed, and the result is
                    // reset to success. The error therefore appears only in the label, and the
                    // user stays on the batch page.
                    result += SetControlAttribute("lblError", "visible", "true");
                    if (sBatchKey.Length <= 0)
                        result += SetControlValueContaining("lblError", "Create Payment Batch failed.");
                    else
                        result += SetControlValueContaining("lblError", "Update Payment Batch failed.");
                    result = Result.Success;
                }
            }
            return result;
        }

        /// Component   :	OnClickPaymentReviewNext 
        /// Description	:	called from the payment review page, this will validate no payments or non associated payments are addedd before continuing both the amount and the count need to be correct
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnClickPaymentReviewNext()
        {
            Result result = Result.Success;

            int iReviewBatchPaymentCount = NullDefault.IntDefault;
            int iReviewBatchPaymentTotalCount = NullDefault.IntDefault;
            double dReviewBatchAmount = NullDefault.DoubleDefault;
            double dReviewBatchTotalAmount = NullDefault.DoubleDefault;
            // The count and amount the user enters must equal the computed totals from
            // LoadPaymentReviewDetails, and each check applies only when the entered value is
            // above zero. Amounts are compared after rounding to two decimals: 250.004 and 250.00
            // both give 250.00 and match, while 250.01 against 250.00 does not. An entered count
            // of 0 skips the count check.
            iReviewBatchPaymentCount = Converter.CastToInt(GetControlValueContaining("ebReviewBatchCount"));
            iReviewBatchPaymentTotalCount = Converter.CastToInt(GetControlValueContaining("ebTotalPayCount"));
            dReviewBatchAmount = Converter.CastToDouble(GetControlValueContaining("ebReviewBatchAmount"));
            dReviewBatchTotalAmount = Converter.CastToDouble(GetControlValueContaining("ebTotalPayAmount"));
            if (iReviewBatchPaymentCount > 0 && iReviewBatchPaymentCount != iReviewBatchPaymentTotalCount)
            {
                result += DisplayMessage("UNMATCHEDPaymentDetails", CmdShowMessageBox.MessageBoxType.Warning);
            }
            else if (dReviewBatchAmount > 0 && Math.Round(dReviewBatchAmount, 2) != Math.Round(dReviewBatchTotalAmount, 2))
            {
                result += DisplayMessage("UNMATCHEDPaymentDetails", CmdShowMessageBox.MessageBoxType.Warning);
            }
            else
            {
                // Even when the totals match, at least one payment must exist before the final
                // page is shown.
                IPaymentCollection objPayments = CompList.GetByID(_PAYMENTS) as IPaymentCollection;

                if (objPayments != null)
                {
                    if (((System.Collections.ICollection)objPayments).Count <= 0)
                        result = DisplayMessage("NOPayment", CmdShowMessageBox.MessageBoxType.Error);
                    else
                    {
                        SaveStateValue("CurrentPage", "ProcessPaymentsFinal.aspx");
                        result += SetViewPage(PagePath + "/ProcessPaymentsFinal.aspx");
                    }
                }

            }
            return result;
        }

        /// Component   :	OnClickPaymentReviewPrevious 
        /// Description	:	called after the user clicks the previous button on the payment review page
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag

        public Result OnClickPaymentReviewPrevious()
        {
            Result result = Result.Success;

            // Previous on the review page returns to the add page, and InitialLoad then runs the
            // add-page preparation again.
            SaveStateValue("CurrentPage", "ProcessPaymentsAddPayment.aspx");
            result += SetViewPage(PagePath + "/ProcessPaymentsAddPayment.aspx");

            return result;
        }

        /// Component   :	OnAccountNumberPopup 
        /// Description	:	called from the account number poup, which searches and returns account number based on filters and selections
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnAccountNumberPopup()
        {
            Result result = Result.Success;

            // The current text of the account box is passed to the search applet, and the
            // selection comes back through OnAccountNumberPopupClosed.
            string sAccountNumber = Converter.CastToString(GetControlValue(GetDecoratedName("ebAccountNo")));
            result += CallChildApplet("Welririx.Billing.AccountNumberPopupApplet", new EventDelegate(OnAccountNumberPopupClosed), sAccountNumber);

            return result;
        }

        public Result OnAccountNumberPopupClosed(params object[] p_SelectedAccountInfo)
        {
            Result result = Result.Success;

            // The first argument is cast to GridState. A null SelectedKey means nothing was
            // chosen, and the payment is left alone. Otherwise the account is loaded by key, its
            // number is shown and the unmatched fields are cleared, as in the found branch of
            // OnAccountNumberChange.
            if (p_SelectedAccountInfo.Length > 0)
            {
                IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
                if (objPayment != null)
                {
                    GridState gridPopupData = (GridState)p_SelectedAccountInfo[0];
                    if (gridPopupData.SelectedKey != null)
                    {
                        string sSelectedKey = Converter.CastToString(gridPopupData.SelectedKey);
                        objPayment.Account.AccountKey = Converter.CastToInt(sSelectedKey);
                        result += objPayment.Account.LoadByKey();
                        result += SetControlValueContaining("ebAccountNo", objPayment.Account.Number);
                        objPayment.AccountNumber = NullDefault.StringDefault;
                        objPayment.Status = NullDefault.StringDefault;
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnAccountNumberPopupClosed().");
            }
            return result;
        }

        /// Component   :	OnAddPaymentSwapPaymentMethod 
        /// Description	:	called after the user changes the payment method and the swap occurs from details
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnAddPaymentSwapPaymentMethod()
        {
            Result result = Result.Success;
            // The add page and the edit page use the same method swap.
            result += SwapPaymentMethodDetails();
            return result;
        }

        /// Component   :	OnEditPaymentSwapPaymentMethod 
        /// Description	:	called after the user changes the payment method and the swap occurs from details
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnEditPaymentSwapPaymentMethod()
        {
            Result result = Result.Success;
            result += SwapPaymentMethodDetails();
            return result;
        }

        /// Component   :	OnEditPaymentOver 
        /// Description	:	called when the modal to edit a payment is finished.
        /// Modify date :	5/03/06
        /// Parameters  :	p_Arg   - optional argument we can pass out of the modal window
        /// Return      :   Success Flag
        public Result OnEditPaymentOver(params object[] p_Arg)
        {
            Result result = Result.Success;

            // The working payment is shared with the modal edit page, so it is cleared here. The
            // batch number and key are kept because OnClickAddPayment ties later payments to the
            // batch through them.
            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                // Clear the payment component however, dont loose the payment batch information
                string sBatchNumber = objPayment.PaymentBatch.Number;
                int iBatchKey = objPayment.PaymentBatch.BatchKey;
                result += objPayment.Clear();
                objPayment.PaymentBatch.Number = sBatchNumber;
                objPayment.PaymentBatch.BatchKey = iBatchKey;
            }

            // Make sure the arguments were past 
            if (p_Arg != null)
            {
                // Only a one-element argument array reloads the review. Any other count just
                // resets the payment.
                if (p_Arg.Length == 1)
                {
                    // Payment was being edited so refetch the payment collection and stamp the payment batch number
                    result += LoadPaymentReviewDetails();
                }
            }

            return result;
        }

        /// Component   :	OnEditPaymentClose 
        /// Description	:	called when the modal to edit a payment is closed (either by save or cancel)
        /// Modify date :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnEditPaymentClose()
        {
            Result result = Result.Success;

            // As in OnEditPaymentOver, the payment is cleared but keeps its batch number and key.
            // The view is then closed whether the edit was saved or cancelled.
            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                // Clear the payment component however, dont loose the payment batch information
                string sBatchNumber = objPayment.PaymentBatch.Number;
                int iBatchKey = objPayment.PaymentBatch.BatchKey;
                result += objPayment.Clear();
                objPayment.PaymentBatch.Number = sBatchNumber;
                objPayment.PaymentBatch.BatchKey = iBatchKey;
            }

            result += CloseView();

            return result;
        }

        /// Component   :	OnCreditCardNumberTextChanged 
        /// Description	:	if the credit card number is changed this is called to validate that it is the proper number for that particular card company
        /// Modify date  :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnCreditCardNumberTextChanged()
        {
            Result result = Result.Success;

            // Validates the card number bound on the payment. On failure the result is replaced by
            // the warning's result and focus returns to the card number box. On success,
            // ValidateCreditCardNumber also stores the card type.
            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                bool bValidIt = false;
                result += ValidateCreditCardNumber(objPayment.CardNumber, out bValidIt);
                if (!bValidIt)
                {
                    result = DisplayMessage("INVALIDCreditCard", CmdShowMessageBox.MessageBoxType.Warning);
                    result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebCreditCardNumber")));
                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnCreditCardNumberTextChanged().");

            return result;
        }

        /// Component   :	OnCreditCardExpirationDateTextChange 
        /// Description	:	if the credit card expiration number is changed this is called to validate MM/YY 
        /// Modify date  :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnCreditCardExpirationDateTextChange()
        {
            Result result = Result.Success;

            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                bool bValidIt = false;
                // The expiration is read as typed, in MM/YY form. ValidateCreditCardExpirationDate
                // also converts a valid value and stores it on the payment.
                string sCardExpirationMonthYear = Converter.CastToString(GetControlValue(GetDecoratedName("ebExpirationDate")));
                result += ValidateCreditCardExpirationDate(sCardExpirationMonthYear, out bValidIt);
                if (!bValidIt)
                {
                    result = DisplayMessage("INVALIDCardExpirationDate", CmdShowMessageBox.MessageBoxType.Warning);
                    result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebExpirationDate")));
                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnCreditCardExpirationDateTextChange().");

            return result;
        }

        /// Component   :	OnClickClose 
        /// Description	:	when the user clicked the X which is hardcoded as an event handler, verify with the user that they want to close the wnidow
        /// Modify date  :	5/03/06
        /// Parameters  :	
        /// Return      :   Success Flag
        public Result OnClickClose()
        {
            Result result = Result.Success;
            // The close prompt appears only when a batch number exists, as decided in
            // ConfirmBeforeCloseWindow.
            result += ConfirmBeforeCloseWindow();
            return result;
        }

        /// Component   :	OnConfirmClose 
        /// Description	:	when the user responded yes to closeing the window, now close it
        /// Modify date  :	5/03/06
        /// Parameters  :	p_Response   - the user response from the prompt yes/no (careful not hardcoded to Yes, it actually returns the same as the button label)
        /// Return      :   Success Flag
        public Result OnConfirmClose(params object[] p_Response)
        {
            Result result = Result.Success;
            // p_Response must have at least one element. ConfirmBeforeCloseWindow also calls this
            // method directly with "Yes" when no batch number exists.
            string sResponse = Converter.CastToString(p_Response[0]);

            if (sResponse.Equals("Yes"))
            {
                result += CloseView();
            }
            return result;
        }
        #endregion Event Handler Private Methods

        #region Private Methods

        /// <summary>
        /// Enables the donation controls.
        /// </summary>
        /// <returns>Success Flag</returns>
        private Result EnableDoantion()
        {
            Result result = Result.Success;

            // The donation checkbox and amount are shown only when the Donation feature switch is
            // activated. The checkbox is set through a client command, while the amount uses
            // SetControlAttribute.
            IFeatureSwitches objFeatureSwitches = (IFeatureSwitches)ServerApplication.NewComponent("Welririx.Billing.FeatureSwitches", this.CurrentUser);
            if (objFeatureSwitches != null)
            {
                result += objFeatureSwitches.LoadBySwitchType(BillingFeatureSwitches.Donation);
                result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("includeDonation"), "visible", objFeatureSwitches.IsActivated));
                result += SetControlAttribute(GetDecoratedName("donationAmount"), "Visible", "visible", objFeatureSwitches.IsActivated);
            }
            return result;
        }

        /// Component   :	CreatePaySpecificBillCloumns 
        /// Description	:	Create the pay specific cloumns if have not created.
        /// Return      :   result - Success Flag
        private Result CreatePaySpecificBillCloumns(ref DataTable p_dtPaySpecificBills)
        {
            Result result = Result.Success;

            // Defines the allocation table layout, and the column order matters.
            // LoadsPaySpecificBills adds rows by position for the first thirteen columns and
            // leaves the six string columns empty. Adding columns that already exist throws, which
            // is caught and reported as an error.
            try
            {
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcPaySpecificBill", typeof(Int32)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcBillKey", typeof(Int32)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcAllocatedAmount", typeof(decimal)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcAdjustmentKey", typeof(int)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcOneoffChargeKey", typeof(int)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcDepositChargeKey", typeof(int)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcDepositAdjustmentKey", typeof(int)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcApplicationFeeKey", typeof(int)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcPayOrder", typeof(int)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcLineItemKey", typeof(long)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcPaidStatus", typeof(bool)));
                // Other code reads this column as gcAccountKey. DataTable name lookup falls back
                // to a case-insensitive match when there is no exact-case one, so those reads find
                // this column.
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcAccountkey", typeof(int)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcLineItemIndicator", typeof(int)));

                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcLineItemSetup", typeof(string)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcAdjustment", typeof(string)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcOneoffCharge", typeof(string)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcDepositCharge", typeof(string)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcDepositAdjustment", typeof(string)));
                p_dtPaySpecificBills.Columns.Add(new DataColumn("gcApplicationFee", typeof(string)));

                // AcceptChanges leaves the new table with no pending changes.
                p_dtPaySpecificBills.AcceptChanges();
            }
            catch
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Failed to load Account Activity object in CreatePaySpecificBillCloumns().");
            }

            return result;
        }

        /// Component   :	ClearPaySpecificBills 
        /// Description	:	Clear the Pay Specific Bills grid.
        /// Return      :   Success Flag
        private Result ClearPaySpecificBills()
        {
            Result result = Result.Success;

            // The saved state copy is removed only after the grid clears, so a failure leaves both
            // in place.
            object oGridState = GetControlValueContaining(_PAYSPECIFICBILLGrid);
            if (oGridState != null)
            {
                GridState grdPaySpecificBill = (GridState)oGridState;
                result += grdPaySpecificBill.ClearData();
                if (result.IsSuccess)
                    ClearStateValue(_SVPAYSPECIFICBILL);
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "PaymentSpecificBill component is null in ClearPaySpecificBills().");

            return result;
        }

        /// <summary>
        /// Deletes the pay specific bill records of a payment.
        /// </summary>
        /// <param name="paymentKey">Key of the payment.</param>
        /// <returns></returns>
        private Result DeletePaySpecificBills(int paymentKey)
        {
            Result result = Result.Success;

            // Loads all allocations stored for the payment key and deletes the loaded collection.
            // The delete runs only when the load succeeds.
            IPaySpecificBillCollection objPaySpecificBill = NewComponent(_PAYSPECIFICBILLSMoniker, this.CurrentUser) as IPaySpecificBillCollection;
            if (objPaySpecificBill != null)
            {
                objPaySpecificBill.Payment = paymentKey;
                result += objPaySpecificBill.Load();
                
                if (result.IsSuccess)
                {
                    result += ((IComponent)objPaySpecificBill).Delete();
                }
                else
                    result +=  new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, " Failed Pay Specific Bill Component in SavePaySpecificBills().");
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Pay Specific Bills Component in SavePaySpecificBills().");

            return result;
        }

        /// Component   :	GetManagePaySpecificBill 
        /// Description	:	Retrieves the Pay Specific Bill Grid.
        /// Return      :   result - Success Flag
        private Result GetManagePaySpecificBill(out DataTable p_dtManagePaySpecificBill)
        {
            Result result = Result.Success;

            // The out table is never null. It is the grid's table when the grid is found, and
            // otherwise an empty table along with a NOTFOUNDControl error.
            p_dtManagePaySpecificBill = new DataTable();

            object oGridState = GetControlValueContaining(_PAYSPECIFICBILLGrid);
            if (oGridState != null)
            {
                GridState grdPaySpecificBill = (GridState)oGridState;
                p_dtManagePaySpecificBill = grdPaySpecificBill.Data.Table;
            }
            else
                result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Pay Specific Bill component is null in GetManagePaySpecificBill.");

            return result;
        }

        /// <summary>
        /// Renders the pay specific bill control in the page view.
        /// </summary>
        /// <returns></returns>
        private Result RendersPaySpecificBills()
        {
            // Builds an empty table with the allocation columns, fills it with the payment's
            // stored allocations and binds it to the grid found on the page. The grid is bound
            // even when loading the rows failed, with whatever rows were added.
            Result result = Result.Success;
            DataTable dtPaySpecificBills = new DataTable();
            result += CreatePaySpecificBillCloumns(ref dtPaySpecificBills);
            if (result.IsSuccess)
            {
                result += LoadsPaySpecificBills(ref dtPaySpecificBills);
                object oGridState = this.FindControl(_PAYSPECIFICBILLGrid);
                if (oGridState != null)
                {
                    Grid grdPaySpecificBill = (Grid)oGridState;
                    result += grdPaySpecificBill.AddData(dtPaySpecificBills);
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "PaymentSpecificBill component is null in LoadPaySpecificBills().");
            }
            return result;
        }

        /// Component   :	ClearCheckInfo 
        /// Description	:	Call to clear the check information fields, not called when payment method is Cash
        /// Return      :   result - Success Flag
        private Result ClearCheckInfo(IPayment p_ObjPayment)
        {
            Result result = Result.Success;

            // Blanks the check fields on the given payment and returns success.
            p_ObjPayment.CheckIssuingBank = NullDefault.StringDefault;
            p_ObjPayment.CheckNumber = NullDefault.StringDefault;
            p_ObjPayment.CheckwriterID = NullDefault.StringDefault;
            p_ObjPayment.CheckAccountholderName = NullDefault.StringDefault;

            return result;
        }

        /// Component   :	ClearCreditCardInfo 
        /// Description	:	Call to clear the credit card information fields, not called when payment method is Cash
        /// Return      :   result - Success Flag
        private Result ClearCreditCardInfo(IPayment p_ObjPayment)
        {
            Result result = Result.Success;

            // Blanks every card field on the given payment, including the expiration date, which
            // is set to the DateTime default.
            p_ObjPayment.CardAuthorization = NullDefault.StringDefault;
            p_ObjPayment.CardBank = NullDefault.StringDefault;
            p_ObjPayment.CardExpirationDate = NullDefault.DateTimeDefault;
            p_ObjPayment.CardholderName = NullDefault.StringDefault;
            p_ObjPayment.CardNumber = NullDefault.StringDefault;
            p_ObjPayment.CardType = NullDefault.StringDefault;

            return result;
        }

        /// Component   :	ClearMiscInfo 
        /// Description	:	Call to clear the misc information fields, not called when payment method is Cash
        /// Return      :   result - Success Flag
        private Result ClearMiscInfo(IPayment p_ObjPayment)
        {
            Result result = Result.Success;

            // Blanks the miscellaneous fields and the miscellaneous type code.
            p_ObjPayment.MiscellaneousIssuedBy = NullDefault.StringDefault;
            p_ObjPayment.MiscellaneousReferenceNumber = NullDefault.StringDefault;
            p_ObjPayment.MiscellaneousType.Code = NullDefault.StringDefault;
            return result;
        }

        /// Component   :	DisplayMessage 
        /// Description	:	Display the message
        /// Modify date :	5/2/06
        /// Parameters  :	p_sMsgId        - message id
        ///                 p_msgType       - message type
        /// Return      :   Success Flag

        private Result DisplayMessage(string p_sMsgID, CmdShowMessageBox.MessageBoxType p_msgType)
        {
            Result result = Result.Success;
            string sMessage = null;

            // Loads the localized text for the ID, and nothing is shown when there is no string
            // service or the text is empty. For YesNo boxes the answer handler is chosen by ID:
            // ClickNextPrompt and ClickPreviousPrompt go to their navigation handlers, and every
            // other YesNo ID goes to OnConfirmDeletePaySpecificBill, with No as the default
            // button. Other types show a plain box. Callers often assign the returned result,
            // which replaces earlier errors.
            if (ServerApplication.Strings != null)
                result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, p_sMsgID);

            if (result.IsSuccess)
            {
                if (sMessage != null && sMessage.Length > 0)
                {
                    if (p_msgType == CmdShowMessageBox.MessageBoxType.YesNo)
                    {
                        if (p_sMsgID.Equals("ClickNextPrompt"))
                            result += OpenMessageBox(sMessage, p_msgType, new EventDelegate(OnConfirmClickNextOnPayInfo), CmdShowMessageBox.MessageBoxButton.No);
                        else if (p_sMsgID.Equals("ClickPreviousPrompt"))
                            result += OpenMessageBox(sMessage, p_msgType, new EventDelegate(OnConfirmClickPreviousOnPayInfo), CmdShowMessageBox.MessageBoxButton.No);
                        else
                            result += OpenMessageBox(sMessage, p_msgType, new EventDelegate(OnConfirmDeletePaySpecificBill), CmdShowMessageBox.MessageBoxButton.No);
                    }
                    else
                        result += OpenMessageBox(sMessage, p_msgType);
                }
            }

            return result;

        }

        /// Component   :	LoadPaymentReviewDetails 
        /// Description	:	loads the payments of the batch and their totals for the review page
        /// Return      :   result - Success Flag
        private Result LoadPaymentReviewDetails()
        {
            Result result = Result.Success;

            // Loads the payments of the current batch into the shared collection and fills the
            // computed total amount and count controls that OnClickPaymentReviewNext compares with
            // the user's figures. It then refreshes the payments grid and disables Next when the
            // batch has no payments.
            IPaymentCollection objPaymentCollections = CompList.GetByID(_PAYMENTS) as IPaymentCollection;
            if (objPaymentCollections != null)
            {
                IPaymentBatch objPaymentBatch = CompList.GetByID(_PAYMENTBATCH) as IPaymentBatch;
                if (objPaymentBatch != null)
                {
                    // The collection is filtered by the batch key, and its MaxCollectionRecords is
                    // set to 0 before the load.
                    objPaymentCollections.PaymentBatch = objPaymentBatch.BatchKey;
                    objPaymentCollections.MaxCollectionRecords = 0;
                    result += ((IComponent)objPaymentCollections).Load();
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment Batch object is NULL in LoadPaymentReviewDetails().");
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment collection object is NULL in LoadPaymentReviewDetails().");

            if (result.IsSuccess)
            {
                double dTotalAMount = NullDefault.DoubleDefault;
                int iTotalCount = NullDefault.IntDefault;
                // Totals are queried only when the load found data. Otherwise the controls show
                // the double and int defaults.
                if (result.IsSuccess && !result.IsNoDataFound)
                {
                    result += objPaymentCollections.GetTotalAmount(ref dTotalAMount);
                    result += objPaymentCollections.GetPaymentCount(ref iTotalCount);
                }

                result += SetControlValueContaining("ebTotalPayAmount", Converter.CastToString(dTotalAMount));
                result += SetControlValueContaining("ebTotalPayCount", Converter.CastToString(iTotalCount));
            }
            if (result.IsSuccess)
            {
                GridState grdPayments = GetControlValueContaining("grdPayments") as GridState;
                if (grdPayments != null)
                {
                    result += grdPayments.Refresh(true);
                }
            }

            //#875 So that if there are no Pending Payments, Disable the OK button.
            if (result.IsSuccess)
            {
                // Disabling Next here means an empty batch cannot move past review.
                if (((System.Collections.ICollection)objPaymentCollections).Count <= 0)
                {
                    Button btnNext = (Button)this.FindControl(GetDecoratedName("btnNext"));
                    if (btnNext != null)
                        btnNext.Enabled = false;
                    else
                        result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("btnNext"), "enabled", false));
                }
            }
            return result;
        }

        /// Component   :	PopulatePaymentMethodsToDropDown 
        /// Description	:	use the configuration file to gather possible payment methods and display them on a dropdown for the user
        /// Return      :   result - Success Flag
        private Result PopulatePaymentMethodsToDropDown()
        {
            Result result = Result.Success;

            if (result.IsSuccess)
            {
                // Each configured ReceivePaymentType entry with a value becomes a drop-down item,
                // with its ID as the text and its value as the value. For the CHECK value, the
                // text is replaced by the localized CHECKSpelling string. Entries with a null
                // value are skipped.
                DropDownBox ddbPaymentMethod = (DropDownBox)this.FindControl(GetDecoratedName("ddbPaymentMethod"));
                if (ddbPaymentMethod != null)
                {
                    BillingConfig objBillingConfig = (BillingConfig)ServerApplication.ConfigContext.GetConfig("Billing");
                    TypesConfigElement objTypeElement = objBillingConfig.Config.Items.GetTypesElement("ReceivePaymentType");
                    foreach (TypeConfigElement objTypeElem in objTypeElement.Types)
                    {
                        string sID = objTypeElem.ID;
                        string sValue = objTypeElem.Value;
                        if (sValue != null)
                        {
                            if (sValue.Equals(_CHECKPaymentMethod))
                                result += ServerApplication.Strings.LoadLocalString(ref sID, this, "CHECKSpelling");
                            ddbPaymentMethod.Items.Add(new DropDownItem(sID, sValue, ""));
                        }
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.NULLPaymentMethodControl, ResultSeverity.Error, "Payment Method control could not be referenced in PopulatePaymentMethodsToDropDown().");
            }
            return result;
        }

        /// Component   :	SwapPaymentMethodDetails 
        /// Description	:	depending on the  method selected, swaps out the user control using the constants defined above
        /// Return      :   result - Success Flag
        private Result SwapPaymentMethodDetails()
        {
            Result result = Result.Success;

            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                if (objPayment.Method != null)
                {
                    // The card control also needs the stored expiration converted to MM/YY text
                    // for its box, and each step runs only if the one before succeeded. A null or
                    // unlisted method is reset to CASH and shown with the cash control.
                    switch (objPayment.Method)
                    {
                        case _CASHPaymentMethod:
                            result += SwapView("uccPaymentMethod", PagePath + _sUserControlBlank);
                            break;
                        case _CREDITPaymentMethod:
                            result += SwapView("uccPaymentMethod", PagePath + _sUserControlCreditCard);
                            if (!result.IsSuccess)
                                break;
                            string sMonthYear = NullDefault.StringDefault;
                            DateTime dtExpiryDate = objPayment.CardExpirationDate;
                            result += objPayment.ConvertDateToMMYY(dtExpiryDate, ref sMonthYear);
                            if (!result.IsSuccess)
                                break;
                            result += SetControlValueContaining("ebExpirationDate", sMonthYear);
                            break;
                        case _CHECKPaymentMethod:
                            result += SwapView("uccPaymentMethod", PagePath + _sUserControlCheck);
                            break;
                        case _MISCPaymentMethod:
                            result += SwapView("uccPaymentMethod", PagePath + _sUserControlMiscellaneous);
                            break;
                        default:
                            objPayment.Method = _CASHPaymentMethod;
                            result += SwapView("uccPaymentMethod", PagePath + _sUserControlBlank);
                            break;
                    }
                }
                else
                {
                    objPayment.Method = _CASHPaymentMethod;
                    result += SwapView("uccPaymentMethod", PagePath + _sUserControlBlank);
                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment object is NULL in Complist in SwapPaymentMethodDetails().");

            return result;
        }

        /// Component   :	ValidateCreditCardDetails 
        /// Description	:	called when the user is trying to save out on the add/edit page, validates both the expiration and the credit card number
        /// Return      :   result - Success Flag
        private Result ValidateCreditCardDetails(out bool p_bOk)
        {
            Result result = Result.Success;
            bool bOk = false;

            // p_bOk is true only when the card number is valid and the expiration date both
            // validates and converts. Each failure replaces the result with its warning and
            // focuses the field, so the caller sees a success result with p_bOk false.
            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                bool bValidCardNumber = false;
                result += ValidateCreditCardNumber(objPayment.CardNumber, out bValidCardNumber);
                if (bValidCardNumber)
                {
                    string sCardExpirationMonthYear = Converter.CastToString(GetControlValue(GetDecoratedName("ebExpirationDate")));
                    result += ValidateCreditCardExpirationDate(sCardExpirationMonthYear, out bValidCardNumber);
                    if (result.IsSuccess && bValidCardNumber)
                        bOk = true;
                    else
                    {
                        result = DisplayMessage("INVALIDCardExpirationDate", CmdShowMessageBox.MessageBoxType.Warning);
                        result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebExpirationDate")));
                    }
                }
                else
                {
                    result = DisplayMessage("INVALIDCreditCard", CmdShowMessageBox.MessageBoxType.Warning);
                    result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebCreditCardNumber")));
                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "NULL Payment object in COMPLIST in ValidateCreditCardDetails().");

            p_bOk = bOk;
            return result;
        }

        /// Component   :	ValidateCreditCardExpirationDate 
        /// Description	:	call when the user requests the expiration for credit cards be checked (either using the credit card number, or when they tab off the field)
        /// Return      :   result - Success Flag
        private Result ValidateCreditCardExpirationDate(string p_sCardExpireMonthYear, out bool p_bValid)
        {
            Result result = Result.Success;
            bool bValid = false;

            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                // A valid MM/YY string is converted to a date and stored as the payment's
                // CardExpirationDate. An invalid one adds an
                // ERRORVerifyingCreditCardExpirationDate error and leaves p_bValid false.
                result += objPayment.IsValidExpirationMonthYear(p_sCardExpireMonthYear, ref bValid);
                if (result.IsSuccess && bValid)
                {
                    DateTime dtDate = NullDefault.DateTimeDefault;
                    result += objPayment.ConvertMMYYToDate(p_sCardExpireMonthYear, ref dtDate);
                    if (result.IsSuccess)
                    {
                        objPayment.CardExpirationDate = dtDate;
                    }
                }
                else
                    result += new Result(this, ResultCodesApplet.ERRORVerifyingCreditCardExpirationDate, ResultSeverity.Error, "Unable to validate expiration date :" + p_sCardExpireMonthYear + ": in ValidateCreditCardExpirationDate().");
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "NULL Payment object in COMPLIST in ValidateCreditCardExpirationDate().");

            p_bValid = bValid;
            return result;
        }

        /// Component   :	ValidateCreditCardNumber 
        /// Description	:	Call when the user requests the credit card number be checked for the type deducing at the same time
        /// Return      :   result - Success Flag
        private Result ValidateCreditCardNumber(string p_sNewCardNumber, out bool p_bValid)
        {
            Result result = Result.Success;
            bool bValid = false;

            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                // The digits of the given number are validated, but the card type is derived from
                // the payment's own CardNumber, which is the value callers pass. CardType is
                // overwritten on each call, with the string default when the number is invalid.
                result += objPayment.ValidateCreditCardDigits(p_sNewCardNumber, ref bValid);
                string sOutCardType = NullDefault.StringDefault;
                if (result.IsSuccess && bValid)
                {
                    result += objPayment.GetCreditCardType(objPayment.CardNumber, ref sOutCardType);
                }
                else
                    result += new Result(this, ResultCodesApplet.ERRORVerifyingCreditCardNumber, ResultSeverity.Error, "Unable to validate credit card number in ValidateCreditCardNumber().");

                objPayment.CardType = sOutCardType;
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "NULL Payment object in COMPLIST in ValidateCreditCardNumber().");

            p_bValid = bValid;
            return result;
        }

        /// Component   :	ConfirmBeforeCloseWindow 
        /// Description	:	helper method which opens a confirmation prompt before the user is allowed to close the window
        /// Return      :   result - Success Flag
        private Result ConfirmBeforeCloseWindow()
        {
            Result result = Result.Success;
            string sMessage = null;
            string sPaymentBatchNumber = NullDefault.StringDefault;
            // With a batch number, the user must confirm a prompt that begins like "Payment Batch
            // # 42.  " followed by the local message. Without a batch number, the window closes at
            // once through OnConfirmClose. An empty CONFIRMATIONMessage text means no prompt and
            // no close.
            result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, "CONFIRMATIONMessage");
            if (result.IsSuccess)
            {
                if (sMessage != null && sMessage.Length > 0)
                {
                    IPaymentBatch objPaymentBatch = CompList.GetByID(_PAYMENTBATCH) as IPaymentBatch;
                    if (objPaymentBatch != null)
                    {
                        sPaymentBatchNumber = objPaymentBatch.Number;
                    }

                    // Have a PaymentBatch Number
                    if (sPaymentBatchNumber != NullDefault.StringDefault)
                    {
                        sMessage = "Payment Batch # " + sPaymentBatchNumber + ".  " + sMessage;
                        result += OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.YesNo, new EventDelegate(OnConfirmClose), CmdShowMessageBox.MessageBoxButton.No);
                    }
                    else
                    {
                        result += OnConfirmClose("Yes");
                    }

                }
            }
            return result;
        }

        /// Component   :	LoadsPaySpecificBills 
        /// Description	:	Loads the pay specific bills of the payment into the data table
        /// Modify date :	5/2/09
        /// Parameters  :	p_dtPaySpecificBills   - Data Table
        /// Return      :   Success Flag

        private Result LoadsPaySpecificBills(ref DataTable p_dtPaySpecificBills)
        {
            Result result = Result.Success;
            // Reads the stored allocations for the working payment's key and appends one row per
            // allocation to the given table.
            IPayment objPayment = (IPayment)CompList.GetByID(_PAYMENT);
            if (objPayment != null)
            {
                IPaySpecificBillCollection objPaySpecificBill = NewComponent(_PAYSPECIFICBILLSMoniker, this.CurrentUser) as IPaySpecificBillCollection;
                if (objPaySpecificBill != null)
                {
                    objPaySpecificBill.Payment = objPayment.PaymentKey;
                    result += objPaySpecificBill.Load();
                    if (result.IsSuccess)
                    {
                        try
                        {
                            object oBillKey;
                            object oAdjKey;
                            object oOneKey;
                            object oDepKey;
                            object oDepAdjKey;
                            object oAppKey;
                            object oLineItemKey;

                            foreach (IPaySpecificBill objPaySB in objPaySpecificBill)
                            {
                                // Each reference key above 1 is written as is, and 1 or below
                                // becomes DBNull so the grid shows an empty cell. For example,
                                // BillKey 57 is written, and AdjustmentKey 0 becomes DBNull.
                                oBillKey = DBNull.Value;
                                if (objPaySB.Bill.BillKey > 1)
                                    oBillKey = objPaySB.Bill.BillKey;

                                oAdjKey = DBNull.Value;
                                if (objPaySB.Adjustment.AdjustmentKey > 1)
                                    oAdjKey = objPaySB.Adjustment.AdjustmentKey;

                                oOneKey = DBNull.Value;
                                if (objPaySB.OneoffCharge.OneoffChargeKey > 1)
                                    oOneKey = objPaySB.OneoffCharge.OneoffChargeKey;

                                oDepKey = DBNull.Value;
                                if (objPaySB.DepositCharge.DepositChargeKey > 1)
                                    oDepKey = objPaySB.DepositCharge.DepositChargeKey;

                                oDepAdjKey = DBNull.Value;
                                if (objPaySB.DepositAdjustment.DepositAdjustmentKey > 1)
                                    oDepAdjKey = objPaySB.DepositAdjustment.DepositAdjustmentKey;

                                oAppKey = DBNull.Value;
                                if (objPaySB.CDRApplicationFee.ApplicationFeeKey > 1)
                                    oAppKey = objPaySB.CDRApplicationFee.ApplicationFeeKey;

                                oLineItemKey = DBNull.Value;
                                if (Converter.CastToLong(objPaySB.LineItem.LineItemKey) > 1)
                                    oLineItemKey = objPaySB.LineItem.LineItemKey;
                                // Values are given by position and follow
                                // CreatePaySpecificBillCloumns. The order is: the allocation key,
                                // bill, allocated amount as text with two decimals, adjustment,
                                // one-off charge, deposit charge, deposit adjustment, application
                                // fee, pay order, line item, paid flag, account key and line item
                                // type indicator. Any exception here is caught and reported as
                                // FAILEDLoad.
                                p_dtPaySpecificBills.Rows.Add(objPaySB.PaySpecificBillKey, oBillKey, objPaySB.OriginalPayAllocationAmount.ToString("N2"), oAdjKey,
                                                            oOneKey, oDepKey, oDepAdjKey, oAppKey, objPaySB.PayOrder,
                                                            oLineItemKey, objPaySB.LineItem.IsPaid, objPaySB.Payment.Account.AccountKey,
                                                            objPaySB.LineItem.LineItemSetup.TypeIndicator);
                            }
                        }
                        catch
                        {
                            result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to load Pay Specific Bill object in LoadsPaySpecificBills().");
                        }
                    }
                    else
                        result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to load Pay Specific Bill object in LoadsPaySpecificBills().");
                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Pay Specific Bill Component in LoadsPaySpecificBills().");

            return result;
        }

        /// <summary>
        /// Saves the user payment applications to specific bills information. 
        /// </summary>
        /// <param name="managePaySpecificBill">The data table object.</param>
        /// <returns></returns>
        private Result SavePaySpecificBills(DataTable managePaySpecificBill)
        {
            Result result = Result.Success;

            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                // When rows are present, they are handed to the payment's ManagePaySpecificBill.
                // When there are no rows, all stored allocations of the payment are deleted, so
                // removing every row from the grid removes them on save.
                if (managePaySpecificBill.Rows.Count > NullDefault.IntDefault)
                {
                    objPayment.ManagePaySpecificBill(managePaySpecificBill);
                }
                else
                    result += DeletePaySpecificBills(objPayment.PaymentKey);
            }

            // If the result carries the UpdateFailureRecordModified code, it is replaced by the
            // RECORDChanged error message.
            if (!result.IsSuccess && result.Code == (long)Result.DefaultResultCode.UpdateFailureRecordModified)
                result = DisplayMessage("RECORDChanged", CmdShowMessageBox.MessageBoxType.Error);

            return result;
        }

        /// Component   :	RendersEmptyPaySpecificBills 
        /// Description	:	Renders an empty PaySpecificBill grid.
        /// Modify date :	10/04/06
        /// Return      :   Success Flag

        private Result RendersEmptyPaySpecificBills()
        {
            Result result = Result.Success;
            DataTable dtPaySpecificBills = new DataTable();

            object oGridState = this.FindControl(_PAYSPECIFICBILLGrid);
            if (oGridState != null)
            {
                // A table saved by OnCloseManagePaymentToSpecificBill is bound as is. Otherwise an
                // empty table with the allocation columns is bound so the grid has its layout.
                object oConPaySpecificBills = GetStateValue(_SVPAYSPECIFICBILL);

                if (oConPaySpecificBills != null)
                {
                    dtPaySpecificBills = (DataTable)oConPaySpecificBills;
                    Grid grdPaySpecificBill = (Grid)oGridState;
                    result += grdPaySpecificBill.AddData(dtPaySpecificBills);
                }
                // Render Empty Grid
                else
                {
                    result += CreatePaySpecificBillCloumns(ref dtPaySpecificBills);
                    if (result.IsSuccess)
                    {
                        Grid grdPaySpecificBill = (Grid)oGridState;
                        result += grdPaySpecificBill.AddData(dtPaySpecificBills);
                    }
                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "PaymentSpecificBill component is null in LoadEmptyPaySpecificBills().");

            return result;
        }

        /// Component   :	RenderPaySpecificBills 
        /// Description	:	Renders the Pay Specific Bill Grid
        /// Modify date  :	10/04/06
        /// Return      :   Success Flag
        private Result RenderPaySpecificBills()
        {
            Result result = Result.Success;
            // The allocation control must be swapped in before its grid can be found. Which data
            // goes in depends on CurrentPage, so callers run this before clearing it. With any
            // other page value, the control is shown and no data is bound.
            result += this.SwapView(_PAYMENTTOSPECIFICBILLSUCC, this.PagePath + _PaymentSpecificBillASCX);
            if (result.IsSuccess)
            {
                string sCurrentPage = Converter.CastToString(GetStateValue("CurrentPage"));
                if (sCurrentPage.Equals("ProcessPaymentsAddPayment.aspx"))
                    result += RendersEmptyPaySpecificBills();
                else if (sCurrentPage.Equals("ProcessPaymentsEditPayment.aspx"))
                    result += RendersPaySpecificBills();
            }
            return result;
        }

        /// Component   :	ValidatePaymentAmount 
        /// Description	:	Validate Payment Amount
        /// Modify date :	6/8/06
        /// Parameters  :	p_dtManagePaySpecificBill   - datatable       
        /// Return      :   Success Flag

        private Result ValidatePaymentAmount(DataTable p_dtManagePaySpecificBill)
        {
            Result result = Result.Success;

            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                decimal dAllocatedAmount = NullDefault.DecimalDefault;
                // Sums gcAllocatedAmount over all rows, and Compute yields DBNull for an empty
                // table. If the sum exceeds the payment amount, the formatted message is shown and
                // InValidPaymentAmount is added. For example, allocations of 60.00 and 50.00 give
                // 110.00 against a 100.00 payment.
                object oSumAmount = p_dtManagePaySpecificBill.Compute("Sum( gcAllocatedAmount )", "");

                if (oSumAmount != DBNull.Value)
                    dAllocatedAmount = (decimal)oSumAmount;
                else
                    dAllocatedAmount = NullDefault.DecimalDefault;

                if (dAllocatedAmount > objPayment.Amount)
                {
                    string sMessage = NullDefault.StringDefault;
                    result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, _INVALIDALLOCATEDAMOUNT);
                    if (result.IsSuccess)
                    {
                        sMessage = string.Format(sMessage, dAllocatedAmount.ToString("N2"), objPayment.Amount.ToString("N2"));
                        result += OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Information);

                        if (result.IsSuccess)
                            result += new Result(this, ResultCodesApplet.InValidPaymentAmount, ResultSeverity.Error, "InValidPaymentAmount");
                    }

                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "PaymentBatch component is null in ValidatePaymentAmount.");

            return result;
        }

        /// Component   :	ValidateAccountNumber 
        /// Description	:	Validate Account Number
        /// Modify date :	6/8/06
        /// Parameters  :	p_dtManagePaySpecificBill   - Datatable        
        /// Return      :   Success Flag

        public Result ValidateAccountNumber(DataTable p_dtManagePaySpecificBill, out bool p_bInvalidAccountNumber)
        {
            Result result = Result.Success;
            // The out flag is true when the flow may go on and false when the user has been shown
            // a message. A non-blank account number is reloaded, and if it is not found,
            // INValidAccount is shown and the flag is false. If it is found with no allocation
            // rows, or with a first row whose gcAccountKey equals the account key, the flag is
            // true. A different key shows the INValidAccountNumber prompt, answered in
            // OnConfirmDeletePaySpecificBill, and the flag is false. A blank number, or a failed
            // load that adds FAILEDLoad, gives true.
            p_bInvalidAccountNumber = false;

            IPayment objPayment = CompList.GetByID(_PAYMENT) as IPayment;
            if (objPayment != null)
            {
                if (Converter.CastToString(objPayment.Account.Number) != NullDefault.StringDefault)
                {
                    result += objPayment.Account.LoadByID();
                    if (result.IsSuccess)
                    {
                        if (!result.IsNoDataFound)
                        {
                            if (p_dtManagePaySpecificBill.Rows.Count > NullDefault.IntDefault)
                            {
                                if ((Converter.CastToInt(p_dtManagePaySpecificBill.Rows[0]["gcAccountKey"])) != objPayment.Account.AccountKey)
                                {
                                    result += DisplayMessage("INValidAccountNumber", CmdShowMessageBox.MessageBoxType.YesNo);
                                    p_bInvalidAccountNumber = false;
                                    return result;
                                }
                                else
                                {
                                    p_bInvalidAccountNumber = true;
                                    return result;
                                }
                            }
                            else
                            {
                                p_bInvalidAccountNumber = true;
                                return result;
                            }
                        }
                        else
                        {
                            result += DisplayMessage("INValidAccount", CmdShowMessageBox.MessageBoxType.Warning);
                            p_bInvalidAccountNumber = false;
                            return result;
                        }
                    }
                    else
                        result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed Load Payment component OnAccountNumberChange.");
                }

                p_bInvalidAccountNumber = true;

            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnAccountNumberChange.");

            return result;
        }
        #endregion
    }
    #endregion ProcessPaymentsApplet Definition
}
