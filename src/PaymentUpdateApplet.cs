/*
 * Drives a modal page for editing an existing billing payment. The opener passes a payment key to
 * InitView, which stores it on the payment component created in SetDefaultValues and opens the
 * page; InitialLoad fills the payment method list, loads the payment, builds the pending-state
 * list and swaps in the user control for the payment's method. Every handler works on that one
 * payment component, fetched from CompList under the "Payment" ID, and most return an accumulated
 * Result. Popups come in pairs: a click method opens a search window or child applet with a
 * callback, and the matching closed method copies the selected grid row into the payment or the
 * page. Saving checks bill type, account number, cash rounding and, for credit payments, the card
 * details, then UpdatePayment clears the other methods' fields, writes the payment and closes the
 * window with its key; a changed account number first goes through a Yes/No box answered in
 * OnConfirmDeletePaySpecificBill.
 */
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Exceptions;
using Welririx.Core.Serialization;
using Welririx.Framework.Enterprise.Logging;
using Welririx.Resources;
using Welririx.UI.Web.Commands;
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.Billing
{
	/// <summary>
	/// Child applet whose state lives in the shared CompList. Handlers never keep their own copy of
	/// the payment: each looks it up again by ID and reports a NULLComponent result when it is
	/// missing.
	/// </summary>
	public class PaymentUpdateApplet :  Welririx.UI.Web.ChildVisualApplet
	{
		#region Constants

		/// <summary>
		/// ID under which SetDefaultValues stores the payment component in CompList and under which
		/// every handler retrieves it; changing it in one place only would make all lookups return
		/// null.
		/// </summary>
		private const string m_PAYMENT							= "Payment";

		/// <summary>
		/// Moniker passed to NewComponent to create the payment component once per view in
		/// SetDefaultValues.
		/// </summary>
		private const string m_PAYMENTMoniker					= "Welririx.Billing.Payment";
		/// <summary>
		/// Moniker for the collection of bills this payment is allocated to; a fresh collection is
		/// created and loaded by payment key wherever the allocations are needed, rather than being
		/// kept in CompList.
		/// </summary>
		private const string m_PAYSPECIFICBILLSMoniker			= "Welririx.Billing.PaySpecificBillCollection";
		
		/// <summary>
		/// Child applet opened by OnAccountNumberCustomPopupClick; its selection comes back to
		/// OnAccountNumberPopupClosed as a GridState.
		/// </summary>
		private const string  m_ACCOUNTNUMBERPopUpApplet		= "Welririx.Billing.AccountNumberPopupApplet";
		
		/// <summary>
		/// Moniker for the bill type collection that ValidateBillType loads, filtered to active
		/// bill types, to check a typed code.
		/// </summary>
		private const string m_BILLTYPESMoniker						= "Welririx.Billing.BillTypeCollection";
		/// <summary>
		/// Child applet opened by OnBillTypePopupSelect; it receives the current bill type code and
		/// answers through OnBillTypePopupClose.
		/// </summary>
		private const string m_BILLTYPESEARCHApplet					= "Welririx.Billing.TransactionLookupBillTypePopupApplet";
		
		/// <summary>
		/// Control ID that ValidateBillType passes to SetLocalValidationMessage to receive focus
		/// and the invalid bill type message.
		/// </summary>
		private const string m_BILLTYPEEditBox						= "ebBillType";

		/// <summary>
		/// Payment method codes. ClearPayment and SwapPaymentMethod compare them against the
		/// upper-cased method, so they must stay upper case to match;
		/// PopulatePaymentMethodDropDownBox compares the list values to the check code without
		/// upper-casing.
		/// </summary>
		private const string m_CASHPaymentMode						= "CASH";
		private const string m_CHECKPaymentMode						= "CHECK";
		private const string m_CREDITPaymentMode					= "CREDIT";
		private const string m_DEBITPaymentMode						= "DEBIT";
		private const string m_DIRECTDEBITPaymentMode				= "DIRECT DEBIT";
		private const string m_MISCELLANEOUSPaymentMode				= "MISCELLANEOUS";

		/// <summary>
		/// ID of the payment method drop down filled in PopulatePaymentMethodDropDownBox.
		/// </summary>
		private const string m_DropDownPaymentMethod				= "ddPaymentMt";

		/// <summary>
		/// Edit box showing the received-by employee's full name; LoadPayment fills it from the
		/// payment and OnReceivedByPopUpClosed from the popup row.
		/// </summary>
		private const string m_EditBoxReceivedByName				= "ebReceivedName";
		/// <summary>
		/// Edit box holding the card expiry as MM/YY text. Its decorated name is read for
		/// validation and written by SwapPaymentMethod.
		/// </summary>
		private const string m_EditBoxExpireDate					= "ebExpirationDate";

		/// <summary>
		/// ID of the placeholder that SwapView fills with one of the payment mode user controls;
		/// InitialLoad(string) also uses it to recognise when that control has been loaded.
		/// </summary>
		private const string m_PaymentMode							= "uccPaymentMode";

		// Page URL constants
		private const string m_PAGE						= "PaymentUpdate.aspx";
		/// <summary>
		/// User controls swapped into the payment mode placeholder, one per method; both cash and
		/// direct debit use the cash control.
		/// </summary>
		private const string m_CreditCardASCX				= "PaymentModeCreditCard.ascx";
		private const string m_DebitCardASCX				= "PaymentModeDebitCard.ascx";
		private const string m_CashASCX					= "PaymentModeCash.ascx";
		private const string m_MiscASCX					= "PaymentModeMiscellaneous.ascx";
		private const string m_CheckASCX					= "PaymentModeCheck.ascx";

		/// <summary>
		/// Width and height in pixels of the modal window that InitView opens.
		/// </summary>
		private const int	m_PAGEWIDTH						= 550;
		private const int	m_PAGEHEIGHT					= 520;

		#endregion Constants

		#region ResultCodes

		/// <summary>This struct represents ResultCode used in the PaymentUpdateApplet class.</summary>
		public struct ResultCodesApplet
		{
			/// <summary>Generic Failure.</summary>
			public const long FAILEDOperation				= 0;
			/// <summary>Null Payment Key.</summary>
			public const long NULLPaymentKey				= 1;
			/// <summary>Null Component.</summary>
			public const long NULLComponent					= 2;
			/// <summary>Failed to Load.</summary>
			public const long FAILEDLoad					= 3;
			/// <summary>Not Found the control.</summary>
			public const long NOTFOUNDControl				= 4;
			/// <summary>No Payment Key Exists.</summary>
			public const long NOPaymentKey					= 5;
			/// <summary>Account number changed when pay specific bills exists</summary>
			public const long CHANGEDAccountNumber			= 6;
		}
		#endregion ResultCodes

		#region Overrides
		/// <summary>
		/// Page that InitView opens in the modal window, built from the applet's PagePath.
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				// PagePath and the page name are joined with a single slash, so PagePath is
				// expected to have no trailing slash.
				return this.PagePath  + "/" + m_PAGE;
			}
		}

		/// <summary>This method overrides the base class to call base class cleanup.</summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}

		/// <summary>This method overrides thr base class to create and add payment and transaction component.</summary>
		/// <returns></returns>
		protected override Result SetDefaultValues()
		{
			// Base defaults run first, and the payment is only created when they succeed.
			Result result = Result.Success;

			result += base.SetDefaultValues();

			if (result.IsSuccess)
			{
				// Create and add payment component.
				IPayment objPayment = NewComponent( m_PAYMENTMoniker, CurrentUser ) as IPayment;

				// If the component cannot be created nothing is added and no failure is reported
				// here; the missing payment shows up later as NULLComponent results from InitView
				// and the handlers.
				if(objPayment != null)
				{
					// Stored under m_PAYMENT so that every handler in this applet shares this same
					// instance.
					CompList.Add(objPayment, m_PAYMENT);
				}
			}

			return result;
		}

		/// <summary>
		/// This method is called by the OpenChildView which passes in the Payment Key component identifier.
		/// </summary>
		/// <param name="p_PaymentKey"></param>
		/// <returns></returns>
		public override Result InitView(object p_PaymentKey)
		{
			Result result = Result.Success;

			// A user without this access right gets a success result and no window, with no
			// message.
			if (CurrentUser.HasAccess(8513))
			{

				if (p_PaymentKey != null)
				{
				
					IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
					if (objPayment != null)
					{
						// Only the key is set here; the payment itself is loaded later by
						// LoadPayment, which relies on this key for LoadByKey.
						objPayment.PaymentKey = Converter.CastToInt(p_PaymentKey);
						// Opens this applet's page at the fixed size; InitialLoad then runs for
						// that page.
						result += OpenModalWindow(PageUrl, m_PAGEWIDTH, m_PAGEHEIGHT,  "Modify Payment Information");
					}
					else
					{
						result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Null Payment Object in complist in InitView( Object p_paymentKey)" );
					}
				}
				else
				{
					result += new Result( this, ResultCodesApplet.NULLPaymentKey, ResultSeverity.Severe, "NULL Payment Key in InitView()." );
				}
			}
			return result;
		}
		/// <summary>This Method overrides the base class method to load payment information and populate payment drop down box.</summary>
		/// <returns></returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			// Base loading must succeed before the drop down and payment are loaded.
			result += base.InitialLoad();

			if(result.IsSuccess)
			{
				result += PopulatePaymentMethodDropDownBox();
				if(result.IsSuccess)
				{
					// PopulatePaymentMethodDropDownBox can return a success-level result that
					// still carries the not-found-file or no-payment-method code after it has
					// shown its message; in those two cases the payment is not loaded and the view
					// is closed instead.
					if (result.Code != (long)Logger.ResultCode.NotFoundFile && result.Code != LPConstants.NODEPAYMENTMETHOD)
					{
						result += LoadPayment();
						if (result.IsSuccess)
						{
							// The control swap depends on the loaded payment's Method, so it must
							// follow LoadPayment.
							result += SwapPaymentMethod();
						}
					}
					else
					{
						result += CloseView(true, null);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// This Overridden method of InitialLoad passed in the string specifying the name label name of the credit card panel.
		/// This method set the varying labels depending on the country.
		/// </summary>
		/// <param name="id">label used for labels text that vary by locale.</param>
		/// <returns></returns>
		protected override Result InitialLoad(string id)
		{
			Result result = Result.Success;

			result += base.InitialLoad(id);
			// Runs only for the payment mode placeholder, so the check labels are relabelled each
			// time a payment mode control is loaded into it; other IDs just get the base
			// behaviour.
			if( result.IsSuccess && id != null && id.Equals(m_PaymentMode) )
			{
				string temp = string.Empty;
				// The check controls exist only when the check user control is swapped in, so each
				// lookup may return null and is skipped then.
				EditBox ebCheckNumber = (EditBox) FindControl("ebCheckNumber");
				if( ebCheckNumber != null )
				{
					temp = string.Empty;
					// Each label text is a locally loaded string, and a label is set only while
					// the accumulated result still reports success.
					result += ServerApplication.Strings.LoadLocalString( ref temp, this, "CHECKNumber" );
					if( result.IsSuccess )
					{
						ebCheckNumber.LabelText = temp;
					}
				}

				EditBox ebCheckName = (EditBox) FindControl("ebCheckName");
				if( ebCheckName != null )
				{
					temp = string.Empty;
					result += ServerApplication.Strings.LoadLocalString( ref temp, this, "CHECKName" );
					if( result.IsSuccess )
					{
						ebCheckName.LabelText = temp;
					}
				}

				EditBox routingNumber = (EditBox) FindControl("ebRoutingNumber");
				if( routingNumber != null )
				{
					temp = string.Empty;
					result += ServerApplication.Strings.LoadLocalString( ref temp, this, "CHECKRouting" );
					if( result.IsSuccess )
					{
						routingNumber.LabelText = temp;
					}
				}

				EditBox ebCheckAccountNumber = (EditBox) FindControl("ebCheckAccountNumber");
				if( ebCheckAccountNumber != null )
				{
					temp = string.Empty;
					result += ServerApplication.Strings.LoadLocalString( ref temp, this, "CHECKAccount" );
					if( result.IsSuccess )
					{
						ebCheckAccountNumber.LabelText = temp;
					}
				}
			}
			return result;
		}
		#endregion Overrides

		#region Event Handlers

		/// <summary>This method opens the Account Number popup.</summary>
		/// <returns></returns>
		public Result OnAccountNumberCustomPopupClick()
		{
			Result result = Result.Success;

			// Opens the account search applet with no initial value; the selection arrives in
			// OnAccountNumberPopupClosed.
			result += CallChildApplet(	m_ACCOUNTNUMBERPopUpApplet, 
				new EventDelegate	(OnAccountNumberPopupClosed), 
				NullDefault.StringDefault);
			return result;
		}
		/// <summary>This method sets the account number and populates Pending State Drop Down.</summary>
		/// <param name="p_AccountNo"></param>
		/// <returns></returns>
		public Result OnAccountNumberPopupClosed(params object[] p_AccountNo)
		{
			Result result = Result.Success;

			// Anything other than a GridState as the first argument, including a cancelled popup
			// with no arguments, leaves the payment unchanged.
			if (p_AccountNo != null && p_AccountNo.Length > 0 && p_AccountNo[0] is GridState)
			{
				GridState state				= (GridState) p_AccountNo[0];
				// The first selected row is taken as the chosen account.
				GridState.GridRow selRow	= state.SelectedRows[0];
				int iNewAccountKey			= NullDefault.IntDefault;

				IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					// The payment gets the new account number, while the key goes into a separate
					// account object built only to query pending states.
					objPayment.Account.Number = Converter.CastToString(selRow.Cells["Account.Number"].Value);
					iNewAccountKey = Converter.CastToInt(selRow.Cells["Account.AccountKey"].Value);

					if (result.IsSuccess)
					{
						// A new account component carrying just the key is enough for
						// PopulateLIPaymentPendingStatesDropDown, which asks the account for the
						// line item pending states of the payment's bill type.
						IAccount objAccount				= ServerApplication.NewComponent<IAccount>();
						objAccount.AccountKey			= iNewAccountKey;
						result += PopulateLIPaymentPendingStatesDropDown(objAccount, objPayment.BillType.BillTypeKey, objPayment.PendType);
					}
				}
			}
			
			// Restores the default perform target after the child popup, whether or not a row was
			// chosen.
			this.PerformToWindow = true;
			
			return result;
		}
		/// <summary>This method populates the pending state drop down when the account number is changed.</summary>
		/// <returns></returns>
		public Result OnAccountNumberTextChanged()
		{
			Result result = Result.Success;
			try
			{
				IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					// A fresh account is created and loaded by the number typed into the payment,
					// so the pending states reflect the account the number now refers to, not the
					// one loaded with the payment.
					IAccount objAccount = NewComponent("Welririx.Billing.Account", CurrentUser) as IAccount;
					if (objAccount != null)
					{
						objAccount.Number = objPayment.Account.Number;
						// The drop down is rebuilt only when this load succeeds.
						result += objAccount.Load();
						if (result.IsSuccess)
						{
							result += PopulateLIPaymentPendingStatesDropDown(objAccount, objPayment.BillType.BillTypeKey, objPayment.PendType);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Account component is null in OnAccountNumberTextChanged.");
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Payment component is null in OnAccountNumberTextChanged.");
				}
			}
			catch(Exception except)
			{
				// Any exception raised by the loads is turned into a FAILEDOperation result with
				// the exception message appended, so the handler never throws.
				result += new Result(this,  ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe, "Error In OnAccountNumberTextChanged()." + except.Message);
			}
			return result;
		}
		/// <summary>This method deletes the paySpecificBills when the payment amount is changed and allocated amount exceeds payment amount.</summary>
		/// <returns></returns>
		public Result OnChangePaymentAmount()
		{
			Result result = Result.Success;

			// The allocations are loaded fresh by payment key each time the amount changes.
			IPaySpecificBillCollection objPaySpecificBills = NewComponent(m_PAYSPECIFICBILLSMoniker, CurrentUser) as IPaySpecificBillCollection;
			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				if(objPaySpecificBills != null)
				{
					objPaySpecificBills.Payment = objPayment.PaymentKey;
					result += objPaySpecificBills.Load();
					if (result.IsSuccess)
					{
						// With no allocations there is nothing to compare, and the amount change
						// is accepted silently.
						if (!result.IsNoDataFound)
						{
							decimal dAmount = NullDefault.DecimalDefault;
							// dAmount starts from NullDefault.DecimalDefault and sums the original
							// allocation of every bill.
							foreach (IPaySpecificBill objPaySpecificBill in objPaySpecificBills)
							{
								dAmount += objPaySpecificBill.OriginalPayAllocationAmount;
							}
							// The donation part is not available for bills. Example: amount 100,
							// donation 10 and allocations of 60 and 40 give 90 against 100, so the
							// message is shown with 100.00.
							if (objPayment.Amount - objPayment.DonationAmount < dAmount)
							{
								// This only shows a message box; no bill is deleted here.
								// Assignment replaces the accumulated result with the message's
								// result.
								result = DisplayMessage("INVALIDPaymentAmount", CmdShowMessageBox.MessageBoxType.MsgOk, dAmount);
							}
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Severe, " Failed Pay Specific Bill Component in OnChangePaymentAmount().");
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Null Pay Specific Bills Component in OnChangePaymentAmount().");
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Null Payment Component in OnChangePaymentAmount().");
			}
			return result;
		}
		/// <summary>This method is called when one or more Pay Specific Bills must be removed related to Payment.</summary>
		/// <param name="objYesNo"></param>
		/// <returns></returns>
		public Result OnConfirmDeletePaySpecificBill( params object[] objYesNo )
		{
			Result result = Result.Success;
			// An empty argument array does nothing and returns success.
			if (objYesNo.Length > 0)
			{
				IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					IPaySpecificBillCollection objPaySpecificBills = NewComponent(m_PAYSPECIFICBILLSMoniker, CurrentUser) as IPaySpecificBillCollection;
					if( objPaySpecificBills != null )
					{
						objPaySpecificBills.Payment = objPayment.PaymentKey;								
						result += objPaySpecificBills.Load();
						if( result.IsSuccess )
						{
							string sValue = Converter.CastToString(objYesNo[0]);
							// Only the exact text Yes from the message box deletes the bills; any
							// other answer keeps them.
							if (sValue.Equals("Yes"))
							{
								// DeletePaySpecificBills deletes every loaded allocation and then
								// saves the payment through UpdatePayment.
								result += DeletePaySpecificBills(objPaySpecificBills);
							}
							else
							{
								// On No, the account number is put back to the one recorded on the
								// first allocated bill, undoing the change that triggered the
								// question.
								IPaySpecificBill objPaySpecificBill = objPaySpecificBills[0] as IPaySpecificBill;

								objPayment.Account.Number = objPaySpecificBill.Payment.Account.Number;
							}
						}
					}
					else
					{
						result += new Result( this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Severe, "PaySpecificBillCollection is Not Loaded in OnConfirmDeletePaySpecificBill." );
					}
				}
				else
				{
					result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Null Payment Object in OnConfirmDeletePaySpecificBill." );
				}
			}
			return result;
		}
		/// <summary>This method validates the credit card expiration date when the ExpiryDate textbox content changes.</summary>
		/// <returns></returns>
		public Result OnCreditCardExpirationDateTextChange()
		{
			Result result = Result.Success;

			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				bool bValid = false;
				// The raw MM/YY text is read from the edit box, not from the payment, because the
				// payment holds the expiry as a date.
				string sCardExpireMonthYear = Converter.CastToString(this.GetControlValue(GetDecoratedName(m_EditBoxExpireDate)));
				// On a valid entry this also writes the converted date into the payment's
				// CardExpirationDate.
				result += ValidateCreditCardExpirationDate(objPayment, sCardExpireMonthYear, out bValid);
				if (result.IsSuccess && !bValid)
				{
					// For an invalid date the message result replaces the accumulated result, and
					// focus is moved back to the expiry box.
					result = DisplayMessage("INVALIDCardExpirationDate", CmdShowMessageBox.MessageBoxType.MsgOk);

					result += Page.AddCommand( new CmdSetFocus(GetDecoratedName(m_EditBoxExpireDate)) );
				}
			}
			else
			{
				result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Null Payment Object in complist in InitView( Object p_paymentKey)" );
			}
			return result;
		}
		/// <summary>This method validates the credit card number when the Credit Card Number textbox content is changed.</summary>
		/// <returns></returns>
		public Result OnCreditCardNumberTextChanged()
		{
			Result result = Result.Success;

			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				bool	bValid = false;
				// ValidateCreditCardNumber also overwrites the payment's CardType, leaving it
				// empty when the number is invalid.
				result += ValidateCreditCardNumber(objPayment, out bValid);
				if (result.IsSuccess && !bValid)
				{
					// An invalid number shows a message and puts focus back on the card number
					// box.
					result = DisplayMessage("INVALIDCreditCard", CmdShowMessageBox.MessageBoxType.MsgOk);

					result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebCreditCardNumber")));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Payment component is null in OnCreditCardNumberTextChanged().");
			}
			return result;
		}
		/// <summary>This method calls a poplulate type popup applet.</summary>
		/// <returns></returns>
		public Result OnSourcePopUpClick()
		{
			Result result = Result.Success;

			// Opens the generic search window with OnSourcePopUpClosed as the callback.
			result += OpenGenericSearchWindow(	new EventDelegate( OnSourcePopUpClosed ), 
				true, 
				true);
			return result;
		}
		/// <summary>This method populates the source code and description after the popup is closed.</summary>
		/// <param name="p_Return"></param>
		/// <returns></returns>
		public Result OnSourcePopUpClosed(params object[] p_Return)
		{
			Result result = Result.Success;

			if (p_Return != null)
			{
				//Get payment component from complist
				IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					// Only a GridState with a selected row updates the source; each cell is copied
					// only when the row has it, so a missing cell leaves the current value in
					// place.
					if (p_Return.Length > 0 && p_Return[0] is GridState)
					{
						GridState state				= (GridState) p_Return[0];
						GridState.GridRow selRow	= state.SelectedRows[0];

						if (selRow.Cells["PaymentSource.Code"] != null)
						{
							objPayment.Source.Code = Converter.CastToString(selRow.Cells["PaymentSource.Code"].Value);
						}
						if (selRow.Cells["PaymentSource.Description"] != null)
						{
							objPayment.Source.Description = Converter.CastToString(selRow.Cells["PaymentSource.Description"].Value);
						}
					}
				}
				else
				{
					result += new Result(this,  ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Payment object in OnSourcePopUpClosed().");
				}
			}

			return result;
		}
		/// <summary>This method calls a ReceivedBy popup applet.</summary>
		/// <returns></returns>
		public Result OnReceivedByPopUpClick()
		{
			Result result = Result.Success;

			// Opens the generic search window with OnReceivedByPopUpClosed as the callback.
			result += OpenGenericSearchWindow(	new EventDelegate( OnReceivedByPopUpClosed ), 
				true, 
				true);
			return result;
		}
		/// <summary>This method populates the ReceivedBy Name and employeeID after the popup is closed.</summary>
		/// <param name="p_Return"></param>
		/// <returns></returns>
		public Result OnReceivedByPopUpClosed(params object[] p_Return)
		{
			Result result = Result.Success;

			if (p_Return != null)
			{
				// The display name is built from the first and last name cells; with only the last
				// name present it starts with the default text followed by a space.
				string sEmpName = NullDefault.StringDefault;

				if (p_Return.Length > 0 && p_Return[0] is GridState)
				{
					GridState state				= (GridState) p_Return[0];
					GridState.GridRow selRow	= state.SelectedRows[0];

					if (selRow.Cells["Employee.Contact.Identity.FirstName"] != null)
					{
						sEmpName = Converter.CastToString(selRow.Cells["Employee.Contact.Identity.FirstName"].Value);
					}
					if (selRow.Cells["Employee.Contact.Identity.LastName"] != null)
					{
						sEmpName = sEmpName + " " + Converter.CastToString(selRow.Cells["Employee.Contact.Identity.LastName"].Value);
					}
					
					// Populate the EmployeeID
					if (selRow.Cells["Employee.EmployeeID"] != null)
					{
						// The employee ID goes to the ebReceivedBy control and is set only when
						// the row carries that cell.
						result += SetControlValueContaining("ebReceivedBy", 
							Converter.CastToString(selRow.Cells["Employee.EmployeeID"].Value));
					}
					// The name box is written whenever a GridState arrived, even when neither name
					// cell was present.
					result += SetControlValueContaining(m_EditBoxReceivedByName, 
						sEmpName);
				}
			}

			return result;
		}
		/// <summary>This method handles the map change on the payment method drop down list.</summary>
		/// <returns></returns>
		public Result OnClickPaymentMethod()
		{
			Result result = Result.Success;

			// Swaps in the user control matching the method now held by the payment.
			result += SwapPaymentMethod();

			return result;
		}
		
		/// <summary>This method validates inputs and performs the actions necessary to save the changes made to Payment.</summary>
		/// <returns></returns>
		public Result OnClickSave()
		{
			Result result = Result.Success;
 
			// Nothing is saved and no result is added when the page's own control validation
			// fails.
			if (ValidatePageControls())
			{
				IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					// Starts true so that a payment with no bill type code skips the bill type
					// check and can still be saved.
					bool bValidateBillType = true;
					if (objPayment.BillType.BillType != NullDefault.StringDefault)
					{
						// Looks up the typed code among active bill types and copies the match
						// into the payment; when none matches the flag is false and the control
						// gets a validation message.
						result += ValidateBillType(objPayment, out bValidateBillType);
					}
					if (result.IsSuccess)
					{
						if (bValidateBillType)
						{
							// When existing allocations belong to a different account, this shows
							// a Yes/No box and adds a failing CHANGEDAccountNumber result, so the
							// update below is skipped and the save continues only through
							// OnConfirmDeletePaySpecificBill.
							result += ValidateAccountNumber(objPayment);
							bool bValidCash = true;
							if (result.IsSuccess)
							{
								// Cash rounding is checked only for cash payments; other methods
								// keep bValidCash true.
								if (objPayment.Method.ToUpper().Equals(m_CASHPaymentMode))
								{
									string sMinCash = NullDefault.StringDefault;
									// sMinCash is filled by the payment and appended to the
									// localized message shown next to the amount box.
									bValidCash = objPayment.IsValidCashRounding(ref sMinCash);
									if (!bValidCash)
									{
										string sMessage = NullDefault.StringDefault;
										result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, "INVALIDCashRounding");
										if (result.IsSuccess)
										{
											// The message is the localized text, a space, the
											// minimum cash value and a full stop.
											result += Page.AddCommand( new CmdSetValidationMsg(GetDecoratedName("ebAmount"), sMessage + " " + sMinCash + ".") );
											result += Page.AddCommand( new CmdSetFocus(GetDecoratedName("ebAmount")) );
										}
									}
								}
							}
							if (result.IsSuccess && bValidCash != false)
							{
								// UpdatePayment validates the page again, clears other methods'
								// fields, checks card details for credit payments, writes the
								// payment and closes the window.
								result += UpdatePayment(objPayment);
							}
							else if (result.Code == LPConstants.INVALIDCASHMINAMOUNT)
							{
								// Only show the warning message about the cash amount not
								// being valid. Do not prevent the user from updating the
								// payment information.
								result = Result.Success;
							}
						}
					}
				}
				else
				{
					result += new Result(this,  ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Payment object in COMPLIST in OnClickSave().");
				}
			}
			return result;
		}
		/// <summary>
		/// This method calls the BillType search popup.
		/// </summary>
		/// <returns></returns>
		public Result OnBillTypePopupSelect()
		{
			Result result = Result.Success;

			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if ( objPayment != null )
			{
				// The current bill type code is passed to the search applet; its selection returns
				// through OnBillTypePopupClose.
				result += CallChildApplet(	m_BILLTYPESEARCHApplet, 
					new EventDelegate	(OnBillTypePopupClose), 
					objPayment.BillType.BillType);
			}
			else
			{
				result += new Result(this,  ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Component Payment object in OnBillTypePopupSelect().");
			}
			return result;
		}
		/// <summary>
		/// This method assigns the BillType value based on the Popup grid selection.
		/// This method populates Pending state DropDown.
		/// </summary>
		/// <param name="p_GridState">GridState passed in from the popup's selection</param>
		/// <returns></returns>
		public Result OnBillTypePopupClose( params object[] p_GridState )
		{
			Result result = Result.Success;
			
			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				if ( p_GridState != null && p_GridState.Length > 0 )
				{
					// The first argument is cast straight to GridState, so the popup is expected
					// to return one whenever it returns any argument.
					GridState gsResult = (GridState) p_GridState[0];
					if ( gsResult.SelectedRows.Count > 0 )
					{
						// Code, description and key are all copied from the first selected row, so
						// the payment's bill type matches the selection without a further lookup.
						objPayment.BillType.BillType			= Converter.CastToString(gsResult.SelectedRows[0].Cells["BillType.BillType"].Value);
						objPayment.BillType.Description			= Converter.CastToString(gsResult.SelectedRows[0].Cells["BillType.Description"].Value);
						objPayment.BillType.BillTypeKey			= Converter.CastToInt(gsResult.SelectedRows[0].Cells["BillType.BillTypeKey"].Value);

						if (result.IsSuccess)
						{
							// Pending states depend on the bill type key, so the drop down is
							// rebuilt for the new key.
							result += PopulateLIPaymentPendingStatesDropDown(objPayment.Account, objPayment.BillType.BillTypeKey, objPayment.PendType);
						}
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Payment component is null in OnBillTypePopupClose().");
			}
			// Restore the Default Perform
			this.PerformToWindow = true;
			return result;
		}
		/// <summary>
		/// This method validates the BillType information when the BillType is changed.
		/// This method populates Pending state DropDown.
		/// </summary>
		/// <returns></returns>
		public Result OnBillTypeChange()
		{
			Result result = Result.Success;

			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				bool bValidBillType = false;

				// The flag stays false when the code is empty or no active bill type matches.
				result += ValidateBillType(objPayment, out bValidBillType);
				if (result.IsSuccess)
				{
					if (!bValidBillType)
					{
						// The typed code is saved before Clear so it can be put back: the user
						// still sees what was typed while the key and description are reset.
						string sBillType = objPayment.BillType.BillType;
						result += objPayment.BillType.Clear();
						if (result.IsSuccess)
						{
							objPayment.BillType.BillType = sBillType;
						}
					}
					// Runs for valid and invalid codes alike; after an invalid code the rebuilt
					// list uses the cleared bill type key.
					result += PopulateLIPaymentPendingStatesDropDown(objPayment.Account, objPayment.BillType.BillTypeKey, objPayment.PendType);
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Payment component is nul in OnBillTypeChange().");
			}
			return result;
		}

		/// <summary>
		/// This method enable Donation Amount check box based on Include Donation Check box.
		/// </summary>
		/// <returns></returns>
		public Result OnIncludeDonationCheckChange ()		
		{
	
			Result result					= Result.Success;

			bool bChecked					= NullDefault.BoolDefault;

			// The check box value is cast directly to bool.
			bChecked =(bool)GetControlValueContaining(GetDecoratedName("includeDonation"));
			if (bChecked)
			{
				// Checking the box enables the donation amount box.
				result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("donationAmount"), "enabled", bChecked));

				decimal dAmount		= Convert.ToDecimal(GetControlValContaining(GetDecoratedName("donationAmount")));
				// An amount not above NullDefault.DecimalDefault is treated as not yet entered and
				// is filled from the donation setup; an amount already entered is kept.
				if (dAmount <= NullDefault.DecimalDefault)
				{
					//get default value for Donation Amout from ref table
					IDonationSetup donationSetup = (IDonationSetup)ServerApplication.NewComponent("Welririx.Billing.DonationSetup",   CurrentUser);
					if (donationSetup != null)
					{
						result						+= donationSetup.GetDonationSetup();
						// The setup amount is written only when it is above
						// NullDefault.DecimalDefault, so an empty setup leaves the box unchanged.
						if (donationSetup.DonationAmount > NullDefault.DecimalDefault)
						{
							result					+= SetControlValueContaining(GetDecoratedName("donationAmount"), donationSetup.DonationAmount);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Donation Setup component is NULL in OnIncludeDonationChange()");
					}
				}
			}
			else
			{
				// Unchecking resets the amount to the text 0 before disabling the box.
				result += SetControlValueContaining(GetDecoratedName("donationAmount"), Converter.CastToString(0));
				result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("donationAmount"), "enabled", bChecked));
			}
			return result;
		}

		/// <summary>This method controls the visibility of donation components</summary>
		/// <returns></returns>
		private Result EnableDonation()
		{
			Result result= Result.Success;
			// Visibility of both donation controls follows the donation feature switch.
			IFeatureSwitches objFeature = (IFeatureSwitches)ServerApplication.NewComponent("Welririx.Billing.FeatureSwitches", CurrentUser);
			if (objFeature != null)
			{
				result += objFeature.LoadBySwitchType(BillingFeatureSwitches.DonationFeature);
				CheckBox includeDonation = this.FindControl("includeDonation") as CheckBox;
				if (includeDonation != null)
				{
					// Both controls are shown only when the switch is activated.
					includeDonation.Visible = objFeature.IsActivated;
				}
				EditBox donationAmount = this.FindControl("donationAmount") as EditBox;
				if (donationAmount != null)
				{
					donationAmount.Visible = objFeature.IsActivated;
					IPayment  objPayment = (IPayment)this.CompList.GetByID(m_PAYMENT);
					// The amount box is editable only when the loaded payment already includes a
					// donation; OnIncludeDonationCheckChange changes this later as the box is
					// ticked.
					donationAmount.Enabled = objPayment.IsDonationIncluded ;
				}
			}
			else
			{
				// Assignment replaces any earlier result, which is just Success at this point.
				result = new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Feature Switches Component is missing in EnableDonation().");
			}
			return result;
		}
		#endregion  #region Event Handlers

		#region Method Definition

		/// <summary>This method clears the check Information.</summary>
		/// <param name="objPayment"></param>
		private void ClearCheckInfo(IPayment objPayment)
		{
				// Resets the check fields so that a payment saved with another method keeps no
				// check data.
				objPayment.CheckIssuingBank		= NullDefault.StringDefault;
				objPayment.CheckNumber			= NullDefault.StringDefault;
				objPayment.CheckwriterID		= NullDefault.StringDefault;
				objPayment.CheckAccountholderName = NullDefault.StringDefault;
		}
		/// <summary>This method clears the Credit Card information.</summary>
		/// <param name="objPayment"></param>
		private void	 ClearCreditCardInfo(IPayment objPayment)
		{
				// Resets all card fields, including the expiry date, to their defaults.
				objPayment.CardAuthorization	= NullDefault.StringDefault;
				objPayment.CardBank				= NullDefault.StringDefault;
				objPayment.CardExpirationDate	= NullDefault.DateTimeDefault;
				objPayment.CardholderName		= NullDefault.StringDefault;
				objPayment.CardNumber			= NullDefault.StringDefault;
				objPayment.CardType				= NullDefault.StringDefault;
		
		}
		/// <summary>This method clears the Misc information.</summary>
		/// <param name="objPayment"></param>
		private void ClearMiscInfo(IPayment objPayment)
		{
				// Resets the miscellaneous fields, including the type code held on the payment's
				// MiscellaneousType.
				objPayment.MiscellaneousIssuedBy				= NullDefault.StringDefault;
				objPayment.MiscellaneousReferenceNumber			= NullDefault.StringDefault;
				objPayment.MiscellaneousType.Code				= NullDefault.StringDefault;
		}
		/// <summary>This method just call PaySpecificBill's delete and Payment's Update.</summary>
		/// <param name="p_objPaySpecificBills"></param>
		/// <returns></returns>
		private Result DeletePaySpecificBills(IPaySpecificBillCollection p_objPaySpecificBills)
		{
			Result result = Result.Success;

			// Allocations are deleted one at a time and the loop stops at the first failure, so a
			// partial failure can leave earlier deletions done and later ones still in place.
			foreach (IPaySpecificBill pyPaySpecificBill in p_objPaySpecificBills)
			{
				result += pyPaySpecificBill.Delete();
				if (result.HasFailed)
				{
					break;
				}
			}

			// The payment is saved only when every deletion succeeded.
			if (result.IsSuccess)
			{
				IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					if (result.IsSuccess)
					{
						// UpdatePayment closes the modal view when the update succeeds, so after a
						// Yes answer the window closes here.
						result += UpdatePayment(objPayment);
					}
				}
				else
				{
					result += new Result(this,  ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "NULL Payment object in COMPLIST in OnClickSave().");
				}
			}
			return result;
		}
		/// <summary>This method retrieves the text message for the given messageid and displays it using the CmdShowMessageBox.</summary>
		/// <param name="p_sMsgID"></param>
		/// <param name="p_msgType"></param>
		/// <returns></returns>
		private Result DisplayMessage(string p_sMsgID, CmdShowMessageBox.MessageBoxType p_msgType)
		{
			Result result = Result.Success;
			// The message ID doubles as fallback text when no string table is available.
			string sMessage = p_sMsgID;

			if (ServerApplication.Strings != null)
			{
				result += ServerApplication.Strings.LoadLocalString(ref sMessage, p_sMsgID);
			}
			if( result.IsSuccess && sMessage != null && sMessage.Length > 0 )
			{
				// Every Yes/No message raised through this overload sends its answer to
				// OnConfirmDeletePaySpecificBill, with No as the default button; a Yes/No box used
				// for any other question would be answered by that handler too.
				if (p_msgType == CmdShowMessageBox.MessageBoxType.MsgYesNo)
				{
					result += OpenMessageBox(sMessage, p_msgType, new EventDelegate(OnConfirmDeletePaySpecificBill), CmdShowMessageBox.MessageBoxButton.No );
				}
				else
				{
					// OK messages open a 500 by 200 box titled Update Payment Information with no
					// callback.
					result += OpenMessageBox(sMessage, p_msgType, 500, 200, true,"Update Payment Information",  "");
				}
			}

			return result;
		}
		/// <summary>
		/// Variant for messages that contain a placeholder for the allocated total.
		/// </summary>
		private Result DisplayMessage(string p_sMsgID, CmdShowMessageBox.MessageBoxType p_msgType, decimal p_dAllocatedAmount)
		{
			Result result = Result.Success;
			string sMessage = p_sMsgID;

			if (ServerApplication.Strings != null)
			{
				result += ServerApplication.Strings.LoadLocalString(ref sMessage, p_sMsgID);
			}
			// Nothing is shown when the total is not above NullDefault.DecimalDefault or the text
			// is empty.
			if( result.IsSuccess && sMessage.Length > NullDefault.IntDefault && p_dAllocatedAmount > NullDefault.DecimalDefault)
			{
				// The total is formatted with two decimals and group separators, for example
				// 1234.5 becomes 1,234.50 under a culture using those separators.
				string sNewMessage = string.Format(sMessage, p_dAllocatedAmount.ToString("N2"));
				result += OpenMessageBox(sNewMessage, p_msgType, 500, 200, true, "Update Payment Information", "");
			}

			return result;
		}
		/// <summary>This method loads the Payment for a supplied Payment Key.</summary>
		/// <returns></returns>
		private Result LoadPayment()
		{
			Result result = Result.Success;
			IPayment objPayment = (IPayment) CompList.GetByID(m_PAYMENT);

			if(objPayment != null)
			{
				// Loads by the PaymentKey that InitView set on the component.
				result += objPayment.LoadByKey();
			
				if(result.IsSuccess)
				{
					// A successful load that found no row is turned into a severe NOPaymentKey
					// result, which stops the rest of InitialLoad.
					if (result.IsNoDataFound)
					{
						result += new Result( this, ResultCodesApplet.NOPaymentKey, ResultSeverity.Severe, "Unable to find the Payment Key in LoadPayment()." );
					}
					else
					{
						EditBox ctrlReceivedName = (EditBox) FindControl(m_EditBoxReceivedByName);
						if (ctrlReceivedName != null)
						{
							// The received-by name box is filled from the loaded contact as first
							// name, a space and last name.
							ctrlReceivedName.Text = objPayment.ReceivedBy.Contact.Identity.FirstName + 
								" " + 
								objPayment.ReceivedBy.Contact.Identity.LastName;
						}
						else
						{
							result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Severe, "Control not found in LoadPayment()" );
						}

						if (result.IsSuccess)
						{
							// The pending state list is built only after the payment is loaded,
							// since it needs the payment's account, bill type key and current pend
							// type.
							result += PopulateLIPaymentPendingStatesDropDown(objPayment.Account, objPayment.BillType.BillTypeKey, objPayment.PendType);
						}
						if(result.IsSuccess)
						{
							// Donation controls are set up last, when the earlier steps succeeded.
							result += EnableDonation();
						}
					}
				}
				else
				{
					result += new Result( this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Severe, "Unable to load Payment in LoadPayment()" );
				}
			}
			else
			{
				result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "NULL Payment object in COMPLIST in LoadPayment()" );
			}

			return result;
		}
		/// <summary>This method populates the payment method drop down.</summary>
		/// <returns></returns>
		private Result PopulatePaymentMethodDropDownBox()
		{
			Result result = Result.Success;
			if (result.IsSuccess)
			{
				// The drop down is cast directly, so FindControl must find a DropDownBox with this
				// ID.
				DropDownBox uiPaymentMethod = (DropDownBox) FindControl(m_DropDownPaymentMethod);
				IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
				if(objPayment != null)
				{
					DataTable dtblPaymentMethodList = new DataTable();
					// The payment fills the table; each row supplies an id column, used as display
					// text, and a value column, used as the method code.
					result += objPayment.GetPaymentMethodList( ref dtblPaymentMethodList );
					if (result.IsSuccess)
					{
						// This code comes with a successful call and means no payment method is
						// configured; the list is left empty and InitialLoad closes the view.
						if (result.Code == LPConstants.NODEPAYMENTMETHOD)
						{
							result += DisplayMessage("INVALIDNodePaymentMethod", CmdShowMessageBox.MessageBoxType.MsgOk);
						}
						else
						{
							for (int i = 0; i < dtblPaymentMethodList.Rows.Count; i++) 
							{
								string sPaymentMethodID = Converter.CastToString(dtblPaymentMethodList.Rows[ i ] ["id"]);
								string sPaymentMethodValue = Converter.CastToString(dtblPaymentMethodList.Rows[ i ] ["value"]);
								// For the check method the display text is replaced with the
								// locally loaded spelling, while the value stays CHECK.
								if (sPaymentMethodValue.Equals(m_CHECKPaymentMode))
								{
									result += ServerApplication.Strings.LoadLocalString(ref sPaymentMethodID, this, "CHECKSpelling");
								}
								uiPaymentMethod.Items.Add(new DropDownItem(sPaymentMethodID, sPaymentMethodValue, string.Empty));
							}
						}
					}
					else if(result.Code == (long)Logger.ResultCode.NotFoundFile)
					{
						// The message result replaces the failure, keeping the not-found code for
						// InitialLoad to test.
						result = DisplayMessage("NOTFOUNDFile", CmdShowMessageBox.MessageBoxType.MsgOk) + new Result(this, result.Code, ResultSeverity.Warning, result.Description);
					}
					else
					{
						// Any other failure becomes a generic FAILEDOperation result.
						result += new Result(this,  ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe, 
							"General Error to Populate Payment Method in PopulatePaymentMethodDropDownBox().");
					}
				}
				else
				{
					result += new Result(this,  ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment is Null in PopulatePaymentMethodDropDownBox().");
				}
			}
			return result;
		}
		/// <summary>This method clears the Payment Fields.</summary>
		/// <param name="p_objPayment"></param>
		private void ClearPayment(IPayment p_objPayment)
		{
			// Keeps only the fields of the current method, so data entered under a method chosen
			// earlier is not saved; a method matching none of the cases clears nothing.
			switch(p_objPayment.Method.ToUpper())
			{
				case m_CASHPaymentMode:
				{
					ClearCheckInfo(p_objPayment);
					ClearCreditCardInfo(p_objPayment);
					ClearMiscInfo(p_objPayment);
					break;
				}
				case m_CREDITPaymentMode:
				{
					ClearCheckInfo(p_objPayment);
					ClearMiscInfo(p_objPayment);
					break;
				}
				case m_CHECKPaymentMode:
				{
					ClearCreditCardInfo(p_objPayment);
					ClearMiscInfo(p_objPayment);
					break;
				}
				case m_MISCELLANEOUSPaymentMode:
				{
					ClearCheckInfo(p_objPayment);
					ClearCreditCardInfo(p_objPayment);
					break;
				}
				case m_DEBITPaymentMode:
				{
					// Debit keeps the card number, holder, bank and authorization but drops the
					// expiry date and card type, which the debit control does not use.
					p_objPayment.CardExpirationDate	= NullDefault.DateTimeDefault;
					p_objPayment.CardType			= NullDefault.StringDefault;
					ClearCheckInfo(p_objPayment);
					ClearMiscInfo(p_objPayment);
					break;
				}
				// Direct debit uses the cash control, so like cash it clears every method-specific
				// group.
				case m_DIRECTDEBITPaymentMode:
				{
					ClearCheckInfo(p_objPayment);
					ClearCreditCardInfo(p_objPayment);
					ClearMiscInfo(p_objPayment);
					break;
				}
			}
		}
		/// <summary>This method uses the existing payment object to swap in the new user control.</summary>
		/// <returns></returns>
		private Result SwapPaymentMethod()
		{
			Result result = Result.Success;

			IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				// A method that matches none of these cases leaves the current user control in
				// place and returns success.
				switch(objPayment.Method.ToUpper())
				{
					case m_CASHPaymentMode:
					{
						result += SwapView(m_PaymentMode, PagePath + "/" + m_CashASCX);
						break;
					}
					case m_CREDITPaymentMode:
					{
						result += SwapView(m_PaymentMode, PagePath + "/" + m_CreditCardASCX);
						// The credit control has no date field bound to the payment, so a stored
						// expiry is written into the edit box as MM/YY text.
						if (objPayment.CardExpirationDate != NullDefault.DateTimeDefault)
							result += SetControlValue(GetDecoratedName(m_EditBoxExpireDate), ConvertDateToMMYY(objPayment.CardExpirationDate));
						break;
					}
					case m_CHECKPaymentMode:
					{
						result += SwapView(m_PaymentMode, PagePath + "/" + m_CheckASCX);
						break;
					}
					case m_MISCELLANEOUSPaymentMode:
					{
						result += SwapView(m_PaymentMode, PagePath + "/" + m_MiscASCX);
						break;
					}
					case m_DEBITPaymentMode:
					{
						result += SwapView(m_PaymentMode, PagePath + "/" + m_DebitCardASCX);
						break;
					}
					case m_DIRECTDEBITPaymentMode:
					{
						// Direct debit reuses the cash user control.
						result += SwapView(m_PaymentMode, PagePath + "/" + m_CashASCX);
						break;
					}
				}
			}
			else
			{
				result += new Result(this,  ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Payment object in COMPLIST in SwapPaymentMethod().");
			}

			return result;
		}
		/// <summary>This method convert a date to MM/YY format.</summary>
		/// <param name="p_dtExpirationDate"></param>
		/// <returns></returns>
		private string ConvertDateToMMYY(DateTime p_dtExpirationDate)
		{
			string sCardExpire = NullDefault.StringDefault;
			string sMonth = Converter.CastToString(p_dtExpirationDate.Month);
			string sYear = Converter.CastToString(p_dtExpirationDate.Year);

			// Single-digit months are zero-padded, so month 3 becomes 03.
			if (sMonth.Length < 2)
			{
				sMonth = "0" + sMonth;
			}
			// The two-digit year is taken from the third and fourth characters of the year, which
			// assumes a four-digit year.
			sCardExpire = sMonth + "/" + sYear.Substring(2, 2);
			return sCardExpire;
		}
		/// <summary>This method will attempt to update the Payment component.</summary>
		/// <param name="p_objPayment"></param>
		/// <returns></returns>
		private Result UpdatePayment(IPayment p_objPayment)
		{
			Result result = Result.Success;

			// Page validation runs again here because this method is also reached from
			// DeletePaySpecificBills, not only from OnClickSave.
			if (ValidatePageControls())
			{
				bool bValidPayment = true;

				// Clear Payment object
				if (result.IsSuccess)
				{
					// The method text is captured before clearing; credit card checks run only
					// when it equals CREDIT exactly.
					string sPaymentMethod = Converter.CastToString(p_objPayment.Method);
					// Clearing happens before the card validation, so fields of other methods are
					// reset even if the card check then stops the save.
					ClearPayment(p_objPayment);
					if (sPaymentMethod.Equals(m_CREDITPaymentMode))
					{
						// Shows its own messages and sets bValidPayment false when the number or
						// expiry is invalid, which skips the update.
						result += ValidateCreditCardDetails(p_objPayment, out bValidPayment);
					}
				}
				if (result.IsSuccess)
				{
					if (bValidPayment)
					{
						result += p_objPayment.Update();
	
						if ( result.IsSuccess )
						{
							// On success the modal view closes and hands the payment key back to
							// the opener.
							result += CloseModalView( true, p_objPayment.PaymentKey );
						}
						else if (result.Code == 6007)
						{
							result += DisplayMessage("NODataFound", CmdShowMessageBox.MessageBoxType.MsgOk);
							result += CloseModalView();
						}
					}
				}
				else
				{
					// Reached when the card validation result failed, before any update was
					// attempted.
					result += new Result(this, ResultCodesApplet.FAILEDOperation,ResultSeverity.Severe,"ValidateCreditCardDetails method fails in OnClickSave().");
				}
			}

			return result;
		}
		/// <summary>This method validates the credit card expiration date.</summary>
		/// <param name="p_objPayment"></param>
		/// <param name="p_sCardExpireMonthYear"></param>
		/// <param name="p_bValid"></param>
		/// <returns></returns>
		private Result ValidateCreditCardExpirationDate(IPayment p_objPayment, string p_sCardExpireMonthYear, out bool p_bValid )
		{
			Result result = Result.Success;

			bool bValid = false;
			// The payment decides whether the MM/YY text is acceptable before any conversion is
			// attempted.
			result += p_objPayment.IsValidExpirationMonthYear(p_sCardExpireMonthYear, ref bValid);
			if (result.IsSuccess)
			{
				if (bValid)
				{	
					DateTime dtExpirationDate = NullDefault.DateTimeDefault;
					// Only a valid text is converted, and the payment's expiry date changes only
					// when the conversion succeeds.
					result += p_objPayment.ConvertMMYYToDate(p_sCardExpireMonthYear, ref dtExpirationDate);
					if (result.IsSuccess)
					{
						p_objPayment.CardExpirationDate = dtExpirationDate;
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe, "ConvertMMYYToDate method has failed in ValidateCreditCardExpirationDate().");
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe, "Unable to validate expiration date :"+p_sCardExpireMonthYear+": in ValidateCreditCardExpirationDate().");
			}
			// The out flag reports the validity check alone, so it can be true even when the
			// conversion then failed.
			p_bValid = bValid;
			return result;
		}
		/// <summary>This method validates the credit card number.</summary>
		/// <param name="p_objPayment"></param>
		/// <param name="p_bValid"></param>
		/// <returns></returns>
		private Result ValidateCreditCardNumber(IPayment p_objPayment, out bool p_bValid)
		{
			Result result = Result.Success;

			bool bValid = false;
			// The digit check runs on the card number already held by the payment.
			result += p_objPayment.ValidateCreditCardDigits(p_objPayment.CardNumber, ref bValid);
			string sCardType = NullDefault.StringDefault;
			if (result.IsSuccess)
			{
				if (bValid)
				{
					// The card type is looked up only for a number that passed the digit check.
					result += p_objPayment.GetCreditCardType(p_objPayment.CardNumber,ref sCardType);
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe, "Unable to validate credit card number  in ValidateCreditCardNumber().");
			}
			// CardType is always overwritten, so an invalid number leaves the payment without a
			// card type.
			p_objPayment.CardType = sCardType;
			p_bValid = bValid;
			return result;
		}
		/// <summary>This method validates the credit card details.</summary>
		/// <param name="p_objPayment"></param>
		/// <param name="p_bIsValidateCreditCardDetails"></param>
		/// <returns></returns>
		private Result ValidateCreditCardDetails(IPayment p_objPayment, out bool p_bIsValidateCreditCardDetails)
		{
			Result result = Result.Success;

			bool bValid = false;
			result += ValidateCreditCardNumber(p_objPayment, out bValid);
            if (result.IsSuccess)
			{
				if (bValid)
				{
					// Set up the Credit Card Expiration Date
					string sCardExpireMonthYear = Converter.CastToString(this.GetControlValue(GetDecoratedName(m_EditBoxExpireDate)));
					result += ValidateCreditCardExpirationDate(p_objPayment, sCardExpireMonthYear, out bValid);
					if (result.IsSuccess && !bValid)
					{
						// An invalid expiry shows a message, replaces the accumulated result and
						// moves focus to the expiry box; the out flag stays false.
						result = DisplayMessage("INVALIDCardExpirationDate", CmdShowMessageBox.MessageBoxType.MsgOk);

						result += Page.AddCommand( new CmdSetFocus(GetDecoratedName(m_EditBoxExpireDate)) );
					}
				}
				else
				{
					// An invalid number shows a message, replaces the accumulated result and moves
					// focus to the card number box; the expiry is not checked.
					result = DisplayMessage("INVALIDCreditCard", CmdShowMessageBox.MessageBoxType.MsgOk);

					result += Page.AddCommand(new CmdSetFocus(GetDecoratedName("ebCreditCardNumber")));
				}
			}
			// The flag is true only when both the number and the expiry passed.
			p_bIsValidateCreditCardDetails = bValid;
			
			return result;
		}
		/// <summary>This method checks if PaySpecificBill exists, if does it validates the account numbers.</summary>
		/// <param name="p_objPayment"></param>
		/// <returns></returns>
		private Result ValidateAccountNumber(IPayment p_objPayment)
		{
			Result result = Result.Success;

			if (p_objPayment != null)
			{
				// An empty account number skips the check and returns success.
				if (Converter.CastToString(p_objPayment.Account.Number) != NullDefault.StringDefault)
				{
					IPaySpecificBillCollection objPaySpecificBills = NewComponent(m_PAYSPECIFICBILLSMoniker, CurrentUser) as IPaySpecificBillCollection;
					if (objPaySpecificBills != null)
					{
						objPaySpecificBills.Payment = p_objPayment.PaymentKey;
						result += objPaySpecificBills.Load();
					}
					if (result.IsSuccess)
					{
						// With no allocated bills the account number may change freely.
						if (!result.IsNoDataFound)
						{
							// Only the first allocated bill is compared, taking its payment's
							// account as the account the allocations belong to.
							IPaySpecificBill objPaySpecificBill = objPaySpecificBills[0] as IPaySpecificBill;

							if (p_objPayment.Account.Number != objPaySpecificBill.Payment.Account.Number)
							{
								// Asks whether to delete the allocations; the answer is handled by
								// OnConfirmDeletePaySpecificBill through the Yes/No path of
								// DisplayMessage.
								result += DisplayMessage("INVALIDAccountNumber", CmdShowMessageBox.MessageBoxType.MsgYesNo);
								// The failing result stops OnClickSave from updating until the
								// user answers.
								result += new Result( this, ResultCodesApplet.CHANGEDAccountNumber, ResultSeverity.Severe, "Account Number Changed OnConfirmDeletePaySpecificBill." );
							}
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Severe, "Payment component is null in OnAccountNumberChange.");
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Payment component is null in OnAccountNumberChange.");
			}
			return result;
		}
		/// <summary>This method validates the Bill Type code.</summary>
		/// <param name="p_objPayment"></param>
		/// <param name="p_bIsBillTypeValid"></param>
		/// <returns></returns>
		private Result ValidateBillType(IPayment p_objPayment, out bool p_bIsBillTypeValid)
		{
			Result result = Result.Success;
			bool bValid = NullDefault.BoolDefault;
			string sBillType = p_objPayment.BillType.BillType;
			// An empty code returns success with the flag false, and nothing is looked up.
			if (sBillType.Length > 0)
			{
				IBillTypeCollection objBillType = NewComponent(m_BILLTYPESMoniker, CurrentUser) as IBillTypeCollection;
				if (objBillType != null)
				{
					// Only bill types with ACTIVE status are matched.
					result += objBillType.LoadBillTypes(p_objPayment.BillType.BillType, "ACTIVE");
					if (result.IsSuccess)
					{
						if (objBillType.Count > 0)
						{
							// The first match is copied into the payment's bill type, filling in
							// its key and description.
							result += p_objPayment.BillType.CopyFrom(objBillType[0] as IBillType);
							bValid = true;
						}
						else
						{
							// No match sets focus and a localized message on the bill type box;
							// the result stays successful and the flag false.
							result += SetLocalValidationMessage(m_BILLTYPEEditBox, "InvalidBillType");
						}
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "BillTypes component is null in ValidateBillType().");
				}
			}
			p_bIsBillTypeValid = bValid;
			return result;
		}
		/// <summary>This method sets the control message based on the message ID(sMessageID) passing LPConstants.</summary>
		/// <param name="sControlID"></param>
		/// <param name="sMessageID"></param>
		/// <returns></returns>
		private Result SetLocalValidationMessage(string sControlID, string sMessageID)
		{
			Result result		= Result.Success;

			string sMessage		= NullDefault.StringDefault;
			// The message is loaded first; focus and the validation text are added only when it
			// loads, focus before text.
			result += ServerApplication.Strings.LoadLocalString(ref sMessage, this, sMessageID);
			if (result.IsSuccess)
			{
				result += Page.AddCommand( new CmdSetFocus(sControlID) );
			}
			if (result.IsSuccess)
			{
				result += Page.AddCommand( new CmdSetValidationMsg(sControlID, sMessage) );
			}

			return result;
		}
		/// <summary>This method populates the LineItemPaymentPendingStates.</summary>
		/// <param name="account"></param>
		/// <param name="p_iBillTypeKey"></param>
		/// <param name="p_ePendTypeValue"></param>
		/// <returns></returns>
		private Result PopulateLIPaymentPendingStatesDropDown(IAccount account, int p_iBillTypeKey, PaymentPendingState p_ePendTypeValue)
		{
			Result result					 = Result.Success;
			IAccount objAccount				 = NewComponent(LPConstants.MonikerAccount, CurrentUser) as IAccount;
			// The pending state user control is swapped in before the drop down is looked up,
			// since the drop down lives inside it.
			result							 += SwapView(LPConstants.PaymentPendingStateControl, PagePath + "/" + LPConstants.PaymentPendingStateCR);

			if (result.IsSuccess)
			{
				DropDownBox ddbPendingState = (DropDownBox) FindControl(LPConstants.PendingState);
				if (ddbPendingState != null)
				{
					if (objAccount != null)
					{
						ArrayList arrPendingStates = new ArrayList();
						// States come from the account passed in, for the given bill type key.
						// Assignment replaces the accumulated result, including the result of the
						// swap.
						result		= account.GetLineItemPendingStates(p_iBillTypeKey, ref arrPendingStates);
						if (result.IsSuccess)
						{
							// The list is rebuilt from scratch, always starting with PostedPaid,
							// followed by each returned state as both text and value.
							ddbPendingState.Items.Clear();
							ddbPendingState.Items.Add(new DropDownItem(Converter.CastToString(PaymentPendingState.PostedPaid),Converter.CastToString(PaymentPendingState.PostedPaid),NullDefault.StringDefault));
							if (arrPendingStates.Count > 0)
							{
								foreach (Object objPendingState in arrPendingStates)
								{
									ddbPendingState.Items.Add(new DropDownItem(Converter.CastToString(objPendingState),Converter.CastToString(objPendingState),NullDefault.StringDefault));
								}
							}
							// Selects the payment's current pend type by its string form, so that
							// value has to be among the items added above to be shown as selected.
							ddbPendingState.SelectedValue = Converter.CastToString(p_ePendTypeValue);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Severe, "Account component is null in PopulateLIPendingStatesDropDown.");
					}
				}
			}
			return result;
		}
		#endregion  #region Method Definition

	}
}
