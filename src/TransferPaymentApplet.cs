namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Resources;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;



    ///<summary>
    /// The TransferPaymentApplet is used to Transfer the Payments to 
    /// some acount.
    ///</summary>
    public class TransferPaymentApplet : ChildVisualApplet
    {

        //Payment component use to transfer the payment
        private const string m_Payment = "Payment";
        //Moniker of the Payment component.
        private const string m_PAYMENTMoniker = "Welririx.Billing.Payment";
        //Moniker that is used in ValidateAccountNumber
        private const string m_ACCOUNTMoniker = "Welririx.Billing.Account";
        //Name of applet that we call from this applet.
        private const string m_ACCOUNTNUMBERPOPUPApplet = "Welririx.Billing.AccountNumberPopupApplet";
        //Page to which this applet is linked
        private const string m_PAGE = "TransferPayment.aspx";
        //Title of the popup page
        private const string m_PAGETITLE = "Transfer Payment to Correct Account";
        //height and width of popup page
        private const int m_PAGEWIDTH = 400;
        private const int m_PAGEHEIGHT = 290;

        //Control names used.
        private const string m_EditBoxToAccountNumber = "ebToAccountNumber";

        //Page URL of this applet
        protected override string PageUrl { get { return PagePath + "/TransferPayment.aspx"; } }
        #region "Applet result codes and argument declaration"
        /// <summary>
        /// Codes for Results raised by this applet. NODATAFound marks a payment key that loads no
        /// record.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long FAILEDOperation = 0;
            public const long NULLPaymentKey = 1;
            public const long NULLComponent = 2;
            public const long FAILEDLoad = 3;
            public const long NODATAFound = 4;
        }
        #endregion

        #region "Clean up method and SetDefault Method"
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        /// <summary>
        /// Initialize all the applet component
        /// </summary>
        /// <returns></returns>
        protected override Result SetDefaultValues()
        {
            Result objResult = Result.Success;
            objResult += base.SetDefaultValues();
            if (objResult.IsSuccess)
            {
                //Create an instance of the Payment
                IPayment objPayment = NewComponent(m_PAYMENTMoniker, CurrentUser) as IPayment;
                if (objPayment != null)
                {
                    //Initially Add the reference of the Payment in the complist of the applet...
                    CompList.Add(objPayment, m_Payment);
                }
            }
            return objResult;
        }


        #endregion

        #region "All user methods"

        /// <summary>
        /// Child applet overrides InitView Need to call when user wants
        /// to open this page.
        /// </summary>
        /// <param name="p_iPaymentKey"></param>
        /// <returns></returns>
        public Result InitView(int p_iPaymentKey)
        {
            Result objResult = Result.Success;
            // Keys of zero or below are rejected. The key is only stored here, and the record is
            // loaded later in InitialLoad, once the window exists.
            if (p_iPaymentKey > 0)
            {
                //get the payment from the CompList
                IPayment objPayment = CompList.GetByID(m_Payment) as IPayment;
                if (objPayment != null)
                {
                    objPayment.PaymentKey = p_iPaymentKey;
                }
                else //for Payment component
                {
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Payment Object in complist in InitView( Object p_paymentKey)");
                }
            }
            else //for p_iPaymentKey
            {
                objResult += new Result(this, ResultCodesApplet.NULLPaymentKey, ResultSeverity.Error, "NULL Payment Key in InitView().");
            }

            // One check covers both failure branches above, so no window opens for a bad key or a
            // missing component.
            if (objResult.IsSuccess)
            {
                objResult += this.OpenModalWindow(this.PageUrl, m_PAGEWIDTH, m_PAGEHEIGHT, m_PAGETITLE);
            }
            return objResult;
        }

        /// <summary>
        /// Initial load for this page.
        /// </summary>
        /// <returns></returns>
        protected override Result InitialLoad()
        {
            Result objResult = Result.Success;
            objResult += base.InitialLoad();

            if (objResult.IsSuccess)
            {
                IPayment objPayment = CompList.GetByID(m_Payment) as IPayment;
                if (objPayment != null)
                {
                    Result objLoadResult = Result.Success;//for load 
                    objLoadResult += objPayment.LoadByKey();
                    if (objLoadResult.IsSuccess)
                    {
                        // A load that succeeds but finds no row is still success-coded, so this is
                        // checked separately and turned into an error.
                        if (!objLoadResult.IsNoDataFound)
                        {
                            //Set the Default values for controls
                            objLoadResult += SetDefaultControlValues(ref objPayment);
                        }   
                        else
                        {
                            objLoadResult += new Result(this, ResultCodesApplet.NODATAFound, ResultSeverity.Error, "Payment record not found in InitialLoad().");
                        }
                    } 
                    else // for load
                    {
                        objLoadResult += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load Payment in InitialLoad().");
                    }
                    // The load results are gathered in objLoadResult and merged once, so
                    // base.InitialLoad's result is not mixed into the no-data check.
                    objResult += objLoadResult;
                }
                else //for Payment
                {
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Payment Object in complist in InitialLoad().");
                }
            }
            return objResult;
        }


        /// <summary>
        /// The clear rule reuses the InitialLoad defaults: it blanks the target account and
        /// restamps the time and the resolver.
        /// </summary>
        public override Result DefaultClearRule()
        {
            Result objResult = Result.Success;
            IPayment objPayment = CompList.GetByID(m_Payment) as IPayment;
            if (objPayment != null)
            {
                objResult += SetDefaultControlValues(ref objPayment);
            }
            else //for complist
            {
                objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in DefaultClearRule().");
            }
            return objResult;
        }
        #endregion

        #region "Event Handler Source"

        /// <summary>
        /// Event handler for the To Account Number EditBox OnChange control.
        /// </summary>
        /// <returns></returns>
        public Result OnAccountNumberChange()
        {
            Result objResult = Result.Success;

            IPayment objPayment = CompList.GetByID(m_Payment) as IPayment;
            if (objPayment != null)
            {
                bool bInvalidAccountNumber = false;
                // The invalid flag is ignored here. On a change, validation only shows a message
                // or opens the lookup.
                objResult += ValidateAccountNumber(ref objPayment, out bInvalidAccountNumber);
            }
            else //for objPayment
            {
                objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Payment object in complist in OnAccountNumberChange().");
            }
            return objResult;
        }

        /// <summary>
        /// Event handler for the OnClick event of Account Number Popup button
        /// </summary>
        /// <returns></returns>
        public Result OnClickAccountNumberPopup()
        {
            Result objResult = Result.Success;

            IPayment objPayment = CompList.GetByID(m_Payment) as IPayment;
            if (objPayment != null)
            {
                objResult += OpenAccountNumberPopup(objPayment.Account.Number);
            }
            else
            {
                objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnAccountNumberCustomPopupClick().");
            }
            return objResult;
        }

        /// <summary>
        /// This method is used when user click on a "X" button on Account Number
        /// custom anchor.
        /// </summary>
        /// <param name="p_objAccountNo"></param>
        /// <returns></returns>
        public Result OnCloseAccountNumberPopup(params object[] p_objAccountNo)
        {
            Result objResult = Result.Success;
            // Arguments other than a GridState, such as a closed lookup, leave the account
            // unchanged. Row 0 is read without a check, so the grid is expected to always have a
            // selection.
            if (p_objAccountNo != null && p_objAccountNo.Length > 0 && p_objAccountNo[0] is GridState)
            {
                GridState objGState = (GridState)p_objAccountNo[0];
                IPayment objPayment = CompList.GetByID(m_Payment) as IPayment;
                if (objPayment != null)
                {
                    objPayment.Account.Number = Converter.CastToString(objGState.SelectedRows[0].Cells["Account.Number"].Value);
                }
                else
                {
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnAccountNumberPopupClosed().");
                }
            }
            return objResult;
        }

        /// <summary>
        /// Call this method when event handler of OnClick button of TransferPayment 
        /// is called
        /// </summary>
        /// <returns></returns>
        public Result OnClickTransferPayment()
        {
            Result objResult = Result.Success;
            if (ValidatePageControls())
            {
                IPayment objPayment = CompList.GetByID(m_Payment) as IPayment;
                if (objPayment != null)
                {
                    bool bInvalidAccountNumber = false;
                    objResult += ValidateAccountNumber(ref objPayment, out bInvalidAccountNumber);
                    if (objResult.IsSuccess)
                    {
                        // An invalid account exits with the result Success-coded and the window
                        // open. The message or lookup that ValidateAccountNumber raised tells the
                        // user why.
                        if (!bInvalidAccountNumber)
                        {

                            //Call transfer payment method
                            if (objPayment.Status.ToUpper().Equals("UNMATC"))
                            {
                                // The default DateTime is passed as the transfer time. What that
                                // means is up to TransferUnMatchedPayment.
                                objResult += objPayment.TransferUnMatchedPayment(NullDefault.DateTimeDefault);
                            }


                            if (objResult.IsSuccess)
                            {
                                objResult += this.CloseModalView(true, "Save");
                            }
                            else
                            {
                                objResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "TransferPayment method has failed in OnClickTransferPayment().");
                            }
                        }

                    }
                    else //for Validating account number
                    {
                        objResult += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Could not validate Account Number in OnClickTransferPayment().");
                    }
                }
                else // for payment
                {
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Payment object in complist in OnClickTransferPayment().");
                }
            }
            return objResult;
        }
        #endregion

        #region "private/protected  methods"

        /// <summary>
        /// This method is used to Set message on the EditBox.
        /// </summary>
        /// <param name="p_sMsgID"></param>
        /// <param name="p_sControlID"></param>
        /// <returns></returns>
        private Result DisplayMessage(string p_sMsgID, string p_sControlID)
        {
            Result objResult = Result.Success;
            string sErrorMessage = NullDefault.StringDefault;
            // A message is shown only when the localized string for p_sMsgID loads and is
            // non-empty. Otherwise the call adds nothing to the page.
            objResult += ServerApplication.Strings.LoadLocalString(out sErrorMessage, this, p_sMsgID);
            if (objResult.IsSuccess && sErrorMessage != null && sErrorMessage.Length > 0)
            {
                objResult += Page.AddCommand(new CmdSetValidationMsg(p_sControlID, sErrorMessage));
            }
            return objResult;
        }


        /// <summary>
        /// This method is used to call Account Number Popup Applet in same Modal
        /// windows.
        /// </summary>
        /// <param name="p_sAccountNumber"></param>
        /// <returns></returns>
        private Result OpenAccountNumberPopup(string p_sAccountNumber)
        {
            Result objResult = Result.Success;
            // Opens the account lookup with the current number as its starting value.
            // OnCloseAccountNumberPopup receives the chosen row when the lookup closes.
            objResult += CallChildApplet(m_ACCOUNTNUMBERPOPUPApplet, new EventDelegate(OnCloseAccountNumberPopup), p_sAccountNumber);
            return objResult;
        }


        /// <summary>
        /// Initial load sets the defaul value for the controls.
        /// </summary>
        /// <param name="p_objPayment"></param>
        /// <returns></returns>
        private Result SetDefaultControlValues(ref IPayment p_objPayment)
        {

            // The ref parameter is never reassigned, so the caller's payment object is the one
            // changed.
            Result objResult = Result.Success;

            p_objPayment.Account.Number = NullDefault.StringDefault;
            // Local web-server time, unlike the server date used by ResolvePaymentApplet.
            p_objPayment.ResolvedDateTime = DateTime.Now;
            objResult += p_objPayment.ResolvedBy.CopyFrom(CurrentUser.Employee);
            return objResult;
        }


        /// <summary>
        /// This method validate Account number.
        /// </summary>
        /// <param name="p_objPayment"></param>
        /// <param name="p_bInvalidAccountNumber"></param>
        /// <returns></returns>
        private Result ValidateAccountNumber(ref IPayment p_objPayment, out bool p_bInvalidAccountNumber)
        {
            // Checks the payment's target account number by loading a fresh Account component.
            // p_bInvalidAccountNumber is true when no account was found or the load failed.
            Result objResult = Result.Success;
            p_bInvalidAccountNumber = false;
            bool bInvalidAccnt = false;

            //Get an object variable to a new account.
            IAccount objAccount = NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;
            if (objAccount != null)
            {
                // A throwaway Account component is loaded for this number, so the payment's own
                // Account is not replaced.
                objAccount.Number = p_objPayment.Account.Number;

                //Load the account
                objResult += objAccount.Load();

                //Set the custom anchor control data
                if (objResult.IsSuccess)
                {
                    if (!objResult.IsNoDataFound)
                    {
                        // The number is copied back as Load returned it, so the payment keeps the
                        // stored form of the number.
                        p_objPayment.Account.Number = objAccount.Number;
                    }
                    else //for IsNoDataFound
                    {

                        //Set message for invalid account number
                        bInvalidAccnt = true;
                        // A success with no data means no such account. The user sees the
                        // "InvalidAccountNumber" message on the To Account box.
                        objResult += DisplayMessage("InvalidAccountNumber", m_EditBoxToAccountNumber);
                    }
                }
                else //for objAccount.Load()
                {
                    bInvalidAccnt = true;

                    //invalid account number

                    //Reset objresult as Success so applet does not error out.
                    if (objResult.Code == 2016)
                    {
                        // For load code 2016 the error is dropped and the account lookup opens
                        // instead, so the user can pick an account. Other load errors are returned
                        // as they are.
                        objResult = Result.Success;
                        objResult += OpenAccountNumberPopup(p_objPayment.Account.Number);
                    }
                }
            }
            else //for objAccount
            {
                objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Account Collection object in ValidateAccountNumber().");
            }
            // The flag is set on every path, including a missing Account component, where it stays
            // false and the error is reported in the result instead.
            p_bInvalidAccountNumber = bInvalidAccnt;
            return objResult;
        }

        #endregion

    }
}
