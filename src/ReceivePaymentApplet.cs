using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Configuration;
using System.Globalization;
using Welririx.Core;
using static Welririx.UI.Web.Applet;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.Core.Reporting;
using Welririx.Core.Storage;
using Welririx.Core.Transaction;
using Welririx.Core.ConfigurationNew.Derived.Billing;
using Welririx.UI.Web;
using Welririx.Resources;
using Welririx.Security.Cryptography;
namespace Welririx.Billing
{
	public class ReceivePaymentApplet : VisualApplet
	{
		public struct ResultCodesApplet
		{
			// ResultCodesApplet implementation.
			public const long NULLComponent = 0;
			public const long NULLComponentInCompList = 1;
			public const long NULLPaymentMethodControl = 2;
			public const long INVALIDPaymentMethod = 3;
			public const long ERRORVerifyingCreditCardNumber = 4;
			public const long ERRORVerifyingCreditCardExpirationDate = 5;
			public const long FAILEDOperation = 6;
			public const long FAILEDLoad = 7;
			public const long NoFoundControl = 8;
			public const long UnMatchedAccountNumber = 9;
			public const long InValidPaymentAmount = 10;
		}
	
		#region Variable Declaration
		private const string m_PAYMENT = "Payment";
		private const string m_ACCOUNT = "Account";
		private const string m_PAYMENTMoniker = "Welririx.Billing.Payment";
		private const string m_ACCOUNTMoniker = "Welririx.Billing.Account";
		private const string m_PaymentBatchMoniker = "Welririx.Billing.PaymentBatch";
		private const string m_MODIFYPAYMENTALLOCATIONMoniker = "Welririx.Billing.ModifyPaymentAllocationApplet";
		private const string m_INVALIDALLOCATEDAMOUNT = "INVALIDAllocatedAmount";
		// Creating constants for Bill Type
		private const string m_BILLTYPESMoniker = "Welririx.Billing.BillTypeCollection";
		private const string m_PRODUCTFAMILY = "Billing";
		private const string m_BILLTYPESEARCHApplet = "Welririx.Billing.TransactionLookupBillTypePopupApplet";
		private const string m_BILLTYPEEditBox = "ebBillType";
		// constants used for GridView Actions
		private const string m_SVPAYSPECIFICBILL = "PaySpecificBill";
		private const string m_PAYSPECIFICBILLGrid = "grdPaySpecificBill";

		//Creating Constants for Payment Method Types
		private const string m_CASHPaymentMethod = "CASH";
		private const string m_CHECKPaymentMethod = "CHECK";
		private const string m_CREDITPaymentMethod = "CREDIT";
		private const string m_MISCPaymentMethod = "MISCELLANEOUS";
		//Constant to skip account AlertPrompted if the alert is already prompted on UI.
		private const string m_AlertPrompted = "AlertPrompted";
		/// <summary>
		///  ID of the Access Control entry that requires authorization for supervisor / credit overrides.
		///  This value should have been taken from the AccessControl.SupervisorOverrideApplet.ACCESSCONTROL_ID string constant
		///  (in interface project: Welririx.Resources).  However, there is a dependency cycle on that assembly,
		///  and that project will then fail to build.
		/// </summary>
		private const int m_ACCID_SUPERVISOROVERRIDE = 36328;
		
		private const string m_ERR_NOACCESSACCEPTCHECK = "NOACCESSACCEPTCHECK";
		private const string m_ERR_NOACCEPTCHECKS = "NOACCEPTCHECKS";
		
		#endregion Variable Declaration

		#region Applet Methods

		/// <summary>
		/// Page Url Method
		/// </summary>
		protected override string PageUrl { get { return base.PagePath+"/ReceivePayment.aspx";}}

		// MemberVariable of BillingCommonApplet
		private string m_DefaultPaymentMethod = NullDefault.StringDefault;
		/// <SUMMARY>
		///		Applet constructor, adds the applet's information to the common database. 
		/// </SUMMARY> 
		public ReceivePaymentApplet()
			: base()
		{
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			// AlertPrompted is cleared on cleanup, so a later session checks the account alert
			// again when saving.
			this.ClearStateValue(m_AlertPrompted);
		}

		/// <summary>
		/// Method To set the default values in the Page Controls
		/// </summary>
		/// <returns></returns>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			this.PageValidationMode = PageValidationMode.Default;
			result += base.SetDefaultValues();

			//Setting Default Account Details.
			IAccount objAccount = (IAccount)this.NewComponent(m_ACCOUNTMoniker, this.CurrentUser);
			CompList.Add(objAccount, m_ACCOUNT);

			if (result.IsSuccess)
			{
				//Setting Default Payment Details..
				IPayment objPayment = (IPayment)this.NewComponent(m_PAYMENTMoniker, this.CurrentUser);
				IPaymentBatch objPaymentBatch = (IPaymentBatch)this.NewComponent(m_PaymentBatchMoniker, this.CurrentUser);
				if (objPayment != null)
				{
					CompList.Add(objPayment, m_PAYMENT);

					objPayment.ReceivedDateTime = DateTime.Now;
					objPayment.ReceivedBy.EmployeeID = this.CurrentUser.Employee.EmployeeID;
					// The payment is given the back-office batch, so a new entry starts with that
					// batch filled in.
					result += objPayment.PaymentBatch.GetBackOfficeBatch(out objPaymentBatch);
					if (result.IsSuccess)
					{
						objPayment.PaymentBatch = objPaymentBatch;
					}

				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in SetDefaultValuues().");
				}
			}
			return result;
		}

		/// <summary>
		///     This method will present the user with the visual component if the user has access.
		/// </summary>
		/// <returns> A Welririx.Core.Result object indicating the result of execution. </returns>
		public override Result InitView()
		{
			Result result = Result.Success;
			// Access right 8480 controls whether this screen opens at all. Without it, success is
			// returned and nothing is shown.
			if (this.CurrentUser.HasAccess(8480))
			{
				result += this.SetViewPage(PageUrl);
			}
			return result;
		}
		public  Result InitView(object oAccountKey)
		{
			Result result = Result.Success;
			if (this.CurrentUser.HasAccess(8480))
			{
				IAccount objAccount = (IAccount)this.CompList.GetByID(m_ACCOUNT);
				if (objAccount != null)
				{
					objAccount.AccountKey = (int)oAccountKey;
					result += objAccount.LoadByKey();
					if (result.IsSuccess)
					{
						//Open the modal window as soon as the Load of Default is done
						result += OpenModalWindow(this.PageUrl, 1000, 636, "Receive Payment");
						this.SaveStateValue(m_AlertPrompted, "Y");

					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account component is null in InitView().");
				}
			}
			return result;
		}

		/// <summary>
		///     This method will be called to instantiate/bind any required variables, then load and set the data
		//	 into any user controls and/or display the data within the actual page controls.
		/// </summary>
		/// <returns> A Welririx.Core.Result object indicating the result of execution. </returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad();

			if (result.IsSuccess)
			{
				IAccount objAccount = (IAccount)this.CompList.GetByID(m_ACCOUNT);
				if (objAccount != null)
				{

					//If Account Number/ AccountKey is passed
					if (objAccount.AccountKey > 1)
					{
						IPayment objPayment = (IPayment)this.CompList.GetByID(m_PAYMENT);
						if (objPayment != null)
						{
							// Account Number - baing set here. 
							objPayment.Account = objAccount;
							result += this.SetControlAttribute("ebAccountNumber", "Enabled", false);
							result += this.SetControlAttribute("ebAccountNumber", "HasPopupButton", false);
						}
						else
						{
							result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in InitialLoad().");
						}
					}
					if (result.IsSuccess)
					{
						result += this.EnableDoantion();
					}
					if (result.IsSuccess)
					{
						//The Payment Method - Cash, Check, Credit
						result += this.PopulatePaymentMethodDropDown();
						//Defaulting the Payment Method to Credit. 
						if (result.IsSuccess)
						{
							result += this.SetControlValue("ddPaymentMethod", m_DefaultPaymentMethod);
						}
						// Loading the Necessary User Control, depending on the selection(Default is Credit - UserControl is PaymentModeCreditCard)
						if (result.IsSuccess)
						{
							result += this.OnPaymentMethodSelectionChange();
						}
						// Loading the Payment Batch Information( Default Information), as the UIBinding between these controls are Custom in Nature.
						if (result.IsSuccess)
						{
							result += this.OnPaymentBatchTextChange();
						}
					}
					// To Render the Pay Specific Bill Information.
					if (result.IsSuccess)
					{
						result += this.RenderPaySpecificBills();
					}

					// To load the Line Item Pending State Dropdown.
					if (result.IsSuccess)
					{
						//Loading the line items which has Account Key = NULL AND BillTypeKey = "0"
						result += PopulateLIPaymentPendingStateDropDown(objAccount, NullDefault.IntDefault);
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account component is null in InitialLoad().");
				}
			}
			return result;
		}

		protected override Result InitialLoad(string id)
		{
			Result result = Result.Success;
			
			result += base.InitialLoad(id);
			
			if (result.IsSuccess &&
				id != null &&
				id.Equals("uccPayment"))
			{
				// The check labels are localized only when the uccPayment view is loaded. Missing
				// edit boxes, as in the non-check views, are skipped.
				string strText = string.Empty;
				
				EditBox checkNumberEditBox = (EditBox)FindControl("ebCheckNumber");
				if (checkNumberEditBox != null)
				{
					strText = string.Empty;
					result += ServerApplication.Strings.LoadLocalString(out strText, this, "CHECKNumber");
					if (result.IsSuccess)
					{
						checkNumberEditBox.LabelText = strText;
					}
				}
				
				EditBox checkNameEditBox = (EditBox)FindControl("ebCheckName");
				if (checkNameEditBox != null)
				{
					strText = string.Empty;
					result += ServerApplication.Strings.LoadLocalString(out strText, this, "CHECKName");
					if (result.IsSuccess)
					{
						checkNameEditBox.LabelText = strText;
					}
				}
				
				EditBox checkRoutingEditBox = (EditBox)FindControl("ebRoutingNumber");
				if (checkRoutingEditBox != null)
				{
					strText = string.Empty;
					result += ServerApplication.Strings.LoadLocalString(out strText, this, "CHECKRouting");
					if (result.IsSuccess)
					{
						checkRoutingEditBox.LabelText = strText;
					}
				}
				
				EditBox checkAcctNumberEditBox = (EditBox)FindControl("ebCheckAccountNumber");
				if (checkAcctNumberEditBox != null)
				{
					strText = string.Empty;
					result += ServerApplication.Strings.LoadLocalString(out strText, this, "CHECKAccount");
					if (result.IsSuccess)
					{
						checkAcctNumberEditBox.LabelText = strText;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Method - To enable / dissable Donation amount.
		/// </summary>
		/// <returns></returns>
		public Result OnIncludeDonationCheckChange()
		{
			Result result = Result.Success;
			bool bIsIncludeDonationChecked = NullDefault.BoolDefault;
			//Get the Value of the Check Box
			bIsIncludeDonationChecked = (bool)this.GetControlValueContaining(this.GetDecoratedName("includeDonation"));

			//Set the ebDonationAmount to Enabled / Dissabled
			result += Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("donationAmount"), "enabled", bIsIncludeDonationChecked));
			result += Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("donationAmount"), "Required", bIsIncludeDonationChecked));
			if (bIsIncludeDonationChecked)
			{
				decimal decDonationAmount = Converter.ConvertToDecimal(this.GetControlValContaining(this.GetDecoratedName("donationAmount")));
				// The configured donation default is filled in only when the amount is zero or
				// below, so a value already typed is kept.
				if (decDonationAmount <= NullDefault.DecimalDefault)
				{
					// Updating the Conrol with default Donation Amount
					IDonationSetup objDonationSetup = (IDonationSetup)ServerApplication.NewComponent("Welririx.Billing.DonationSetup", this.CurrentUser);
					if (objDonationSetup != null)
					{
						result += objDonationSetup.GetDonationSetup();
						if (objDonationSetup.DonationAmount > NullDefault.DecimalDefault)
						{
							result += this.SetControlValueContaining(this.GetDecoratedName("donationAmount"), objDonationSetup.DonationAmount);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Donation Setup component is NULL in OnIncludeDonationChange()");
					}
				}
			}
			else
			{
				// Unchecking resets the amount to 0, so no stale donation is carried into the
				// payment.
				result += this.SetControlValueContaining(this.GetDecoratedName("donationAmount"), 0);
			}
			return result;
		}

		public override Result DefaultClearRule()
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				result += objPayment.Clear();
				this.SetControlValueContaining(this.GetDecoratedName("ebExpirationDate"), NullDefault.StringDefault);

			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in DefaultClearRule.");
			}

			if (result.IsSuccess)
			{
				result += ClearPaySpecificBills();
			}
			if (result.IsSuccess)
			{
				result += base.DefaultClearRule();
			}
			return result;
		}

		/// <summary>
		/// Validate the Page before executing the Save Rule
		/// </summary>
		/// <returns></returns>
		public override Result DefaultSaveRule()
		{
			Result result = Result.Success;
			if (this.ValidatePageControls())
			{
				IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					// "Y" is saved by InitView(object) after opening the screen for a given
					// account. In that case the account alert is not checked again on save.
					string strAlertPrompted = Converter.CastToString(GetStateValue(m_AlertPrompted));
					if (strAlertPrompted != "Y")
					{
						result += objPayment.Account.ValidateAPAYAlertOnAccount();
					}
					if (result.IsSuccess)
					{
						// Execute Save Rule
						result += this.SavePayment();
					}
					else if (result.Code == 0x4355ea)
					{
						// We foolishly added one more difference between the two conditions: stop processing on none,
						//  soft warning on this specific error code.
						result = OpenMessageBox(result.Description, CmdShowMessageBox.MessageBoxType.Exclamation,
							ServerApplication.Strings.LoadLocalString("AlertCaption", objPayment.Account),
							null, 500, 150, false, null,
							CmdShowMessageBox.MessageBoxButton.Yes);
					}
					else if (result.Code == 0x4355eb)
					{
						result = OpenMessageBox(result.Description, CmdShowMessageBox.MessageBoxType.Question,
							ServerApplication.Strings.LoadLocalString("AlertCaption", objPayment.Account),
							null, 500, 150, false, new EventDelegate(this.OnAlertConfirm),
							CmdShowMessageBox.MessageBoxButton.Yes | CmdShowMessageBox.MessageBoxButton.No);
					}
				}
			}
			// IsClean is set whether or not validation passed or the save ran.
			this.IsClean = true;
			return result;

		}
		/// <summary>
		/// Allow Payment if user confirms  -Yes for the Alert
		/// </summary>
		/// <param name="objButtonClick"></param>
		/// <returns></returns>
		public Result OnAlertConfirm(params object[] objButtonClick)
		{
			Result result = Result.Success;
			if (objButtonClick != null
				&& Welririx.Core.Converter.CastToString(objButtonClick[0]).ToUpper().Equals("YES"))
			{
				// Save Payment if user confirms Yes
				result += this.SavePayment();
			}
			return result;

		}

		/// <summary>
		/// Saving the Payment
		/// </summary>
		/// <returns></returns>
		public Result SavePayment()
		{
			Result result = Result.Success;
			// validation flag, will be used to decide whether to save or not
			bool bValid = false;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				bool bValidBillType = true;
				// Validating the Bill type entered
				if (objPayment.BillType.BillType != NullDefault.StringDefault)
				{
					result += this.ValidateBillType(objPayment, out bValidBillType);
				}
				if (result.IsSuccess)
				{
					if (bValidBillType)
					{
						//Validating the Batch Number Provided. 
						result += this.ValidatePaymentBatch(out bValid);
						if (result.IsSuccess && !bValid)
						{
							result += Page.AddCommand(new CmdSetFocus(this.GetDecoratedName("ebBatchNumber")));
						}
						if (result.IsSuccess)
						{
							// Validating the Credit Card/ Expiry Details
							if (bValid && objPayment.Method.Equals(ReceivePaymentApplet.m_CREDITPaymentMethod))
							{
								result += this.ValidateCreditCardDetails(out bValid);
							}
						}
						if (result.IsSuccess)
						{
							// Validating the Cash Rounding (Which is basically just replicating the cash module issue)
							if (bValid && objPayment.Method.ToUpper().Equals(ReceivePaymentApplet.m_CASHPaymentMethod))
							{
								string strValidCashRounding = NullDefault.StringDefault;
								bValid = objPayment.IsValidCashRounding(out strValidCashRounding);
								if (!bValid)
								{
									string validationMessage = NullDefault.StringDefault;
									result += ServerApplication.Strings.LoadLocalString(out validationMessage, this, "INVALIDCashRounding");
									if (result.IsSuccess)
									{
										result += Page.AddCommand(new CmdSetValidationMsg(this.GetDecoratedName("ebAmount"),
											validationMessage + " " + strValidCashRounding + "."));
										result += Page.AddCommand(new CmdSetFocus(this.GetDecoratedName("ebAmount")));
										}
								}
							}
						}
						if (result.IsSuccess)
						{
							if (bValid)
							{
								//Get the Pay Specific Bill Object
								DataTable dtManagePaySpecificBill;
								result += this.GetManagePaySpecificBill(out dtManagePaySpecificBill);

								//Validating the Account Number
								result += this.ValidateAccountNumber(dtManagePaySpecificBill, out bValid);
								if (result.IsSuccess)
								{
									if (bValid)
									{
										//Load the Account based on the AccountKey
										result += objPayment.Account.LoadByKey();
										// Get Access to accept the check from supervisor.
										if (objPayment.Method.ToUpper().Equals(m_CHECKPaymentMethod) && objPayment.Account.IsAcceptChecks == false)

										{
											if (objPayment.Account.IsAllowCheckOverrides)
											{
												// The save resumes in
												// OnReturnFromSupervisorOverride, not here. This
												// call only opens the child applet.
												result += CallChildApplet("Welririx.Resources.SupervisorOverrideApplet",
													new EventDelegate(this.OnReturnFromSupervisorOverride),
													GetLocalizedMessage(ReceivePaymentApplet.m_ERR_NOACCESSACCEPTCHECK, objPayment.Account.Number),
													"Supervisor Override", ReceivePaymentApplet.m_ACCID_SUPERVISOROVERRIDE);
											}
											else
												result += OpenMessageBox(this.GetLocalizedMessage(ReceivePaymentApplet.m_ERR_NOACCESSACCEPTCHECK, objPayment.Account.Number));
										}
										else
										{
											result += this.ContinueAcceptingPayment();
										}
									}
								}
							}
						}
						// UnMatchedAccountNumber and InValidPaymentAmount have already been shown
						// to the user in a message box, so they are reset to success here and do
						// not surface as page errors.
						if (result.Code == ResultCodesApplet.UnMatchedAccountNumber)
						{
							result = Result.Success;
						}
						if (result.Code == ResultCodesApplet.InValidPaymentAmount)
						{
							result = Result.Success;
						}
						// Any failed validation has already shown its own message or set focus, so
						// the save ends quietly with success.
						if (bValid == false)
						{
							result = Result.Success;
						}
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in DefaultSaveRule.");
			}
			return result;
		}

		private string GetLocalizedMessage(string p_sMsgID, params string[] args)
		{
			Result result = Result.Success;
			string localizedMessage = p_sMsgID;
			//read the error messages from the config file
			if (ServerApplication.Strings != null)
			{
				if (args != null && args.Length > 0)
				{
					result += ServerApplication.Strings.LoadLocalString(out localizedMessage, this, p_sMsgID, args);
				}
				else
				{
					result += ServerApplication.Strings.LoadLocalString(out localizedMessage, this, p_sMsgID);
				}
			}
			return localizedMessage;
		}
		/// <summary>
		/// Method To perform after the Supervisor Override Applet is Closed
		/// 
		///<param name="args">object Array with a boolean, specifying whether the payment needs to be processed, and
		///				a string which is the value of the old supervisor id</param>
		/// </summary> 

		public Result OnReturnFromSupervisorOverride(params object[] args)
		{
			Result result = Result.Success;
			// args[0] must convert to true for the payment to go ahead. A missing or empty array
			// ends the flow without saving.
			if (args != null && args.Length>0 && Convert.ToBoolean(args[0]))
			{
				result += this.ContinueAcceptingPayment();
			}
			return result;
		}
		

		private Result ContinueAcceptingPayment()
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				//Get the Pay Specific Bill Object
				DataTable dtManagePaySpecificBill;
				result += this.GetManagePaySpecificBill(out dtManagePaySpecificBill);
				if (result.IsSuccess)
				{
					result += this.ValidateAccountAndAmount(objPayment, dtManagePaySpecificBill);
				}
				// The same two handled codes are reset here, because this method is also reached
				// from the supervisor override callback, outside SavePayment.
				if (result.Code == ResultCodesApplet.UnMatchedAccountNumber)
				{
					result = Result.Success;
				}
				if (result.Code == ResultCodesApplet.InValidPaymentAmount)
				{
					result = Result.Success;
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in DefaultSaveRule.");
			}
			return result;
		}

		/// <summary>
		/// Method to validate the Account between the Payment Screen and the Pay Specific Bill to make sure that account given is same in both cases
		/// </summary>
		/// <param name="p_objPayment"></param>
		/// <param name="p_dtManagePaySpecificBill"></param>
		/// <returns></returns>
		private Result ValidateAccountAndAmount(IPayment p_objPayment, DataTable p_dtManagePaySpecificBill)
		{
			Result result = Result.Success;
			// With allocations present, every row's account is assumed to match row 0. Only row
			// 0's gcAccountKey is compared with the payment's account.
			if (p_dtManagePaySpecificBill.Rows.Count > NullDefault.IntDefault)
			{
				
				if (Converter.CastToInt(p_objPayment.Account.AccountKey) == Converter.CastToInt(p_dtManagePaySpecificBill.Rows[0]["gcAccountKey"]))
				{
					result += this.ValidatePaymentAmount(p_dtManagePaySpecificBill);
					if (result.IsSuccess)
						result += this.SavePayment(p_objPayment, p_dtManagePaySpecificBill);
				}
				else
				{
					result += OpenMessageBox(" UnMatched Account Number ");
					result += new Result(this, ResultCodesApplet.UnMatchedAccountNumber, ResultSeverity.Error, "UnMatched Account Number");
				}
			}
			else
			{
				result += this.SavePayment(p_objPayment, p_dtManagePaySpecificBill);
			}
			return result;
		}
		/// <summary>
		/// Method to Save the Payment
		/// </summary>
		/// <param name="p_objPayment"></param>
		/// <param name="p_dtManagePaySpecificBill"></param>
		/// <returns></returns>
		private Result SavePayment(IPayment p_objPayment, DataTable p_dtManagePaySpecificBill)
		{
			Result result = Result.Success;
			//Saving the Payment with Allocated Bills or not
			if (p_dtManagePaySpecificBill.Rows.Count > NullDefault.IntDefault)
			{
				result += p_objPayment.Add(p_dtManagePaySpecificBill);
			}
			//If no Specific Bill Was Paid.
			else
			{
				result += p_objPayment.Add();
			}
			if (result.IsSuccess)
			{
				//Clearing the Pay specific bill after successfuly processing the payment
				result += this.ClearPaySpecificBills();
				//Replace the Global Values in UI with this account created
				result += this.OnSuccessfulReceivePayment();
				// Display just the Message instead of Error 
				if (p_objPayment.PaymentBatch.IsAutoPost)
				{
					//Autopost is configured and this scenario of Post Payment
					if (result.Code == 0x43560a)
					{
						result = this.DisplayMessage("ALERTEDAccount", CmdShowMessageBox.MessageBoxType.Warning);
					}
					else if (result.Code == 0x435609)
					{
						result = this.DisplayMessage("UNMATCHEDAccount", CmdShowMessageBox.MessageBoxType.Warning);
					}
					else if (result.Code == 0x435608)
					{
						result = this.DisplayMessage("NOTNULLPaymentStatus", CmdShowMessageBox.MessageBoxType.Warning);
					}
					else if (result.Code == 0x6620eb)
					{
						result = this.DisplayMessage("NOTFOUNDActivePaymentLineItemSetups", result.Description, CmdShowMessageBox.MessageBoxType.Warning);
					}
					else
					{
						// Display Posted Payment Message
						result += Page.AddCommand(new CmdSetPageLevelMsg("", this.LoadLocalString("POSTEDPayment"), true));
					}

					
				}
				else
				{
					// Display Out of Balance Received Message
					result += Page.AddCommand(new CmdSetPageLevelMsg("", this.LoadLocalString("RECEIVEDPayment"), true));
				}
				
			}
			
			return result;
		}
		
		#endregion

		#region Control Events

		/// <summary>
		/// Method For Account Number Popup
		/// </summary>
		/// <returns></returns>
		public Result OnAccountNumberPopup()
		{
			Result result = Result.Success;
			string strAccountNumber = Converter.CastToString(this.GetControlValue(this.GetDecoratedName("ebAccountNumber")));
			result += this.CallChildApplet("Welririx.Billing.AccountNumberPopupApplet", new EventDelegate(OnAccountNumberPopupClosed), strAccountNumber);
			return result;
		}

		/// <summary>
		/// Method to Check the close of Account Number Popup Window 
		/// </summary>
		/// <param name="p_SelectedAccountInfo"></param>
		/// <returns></returns>
		public Result OnAccountNumberPopupClosed(params object[] p_SelectedAccountInfo)
		{
			Result result = Result.Success;
			if (p_SelectedAccountInfo.Length > 0)
			{
				IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					GridState gridPopupData = (GridState)p_SelectedAccountInfo[0];
					// A popup closed with no selection leaves the account unchanged.
					if (gridPopupData.SelectedKey != null)
					{
						string strAccountKey = Converter.CastToString(gridPopupData.SelectedKey);
						objPayment.Account.AccountKey = Converter.CastToInt(strAccountKey);
						result += objPayment.Account.LoadByKey();
						if (result.IsSuccess)
						{
							result += this.PopulateLIPaymentPendingStateDropDown(objPayment.Account, objPayment.BillType.BillTypeKey);
						}
					}

				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnAccountNumberPopupClosed.");
				}
			}
			this.PerformToWindow = true;
			return result;
		}

		/// <summary>
		/// Method when the Account Number is Changed - Triggered.
		/// </summary>
		/// <returns></returns>
		public Result OnAccountNumberTextChanged()
		{
			Result result = Result.Success;
			try
			{
				IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					IAccount objAccount = this.NewComponent(ReceivePaymentApplet.m_ACCOUNTMoniker, this.CurrentUser) as IAccount;
					if (objAccount != null)
					{
						objAccount.Number = objPayment.Account.Number;
						result += objAccount.Load();
						if (result.IsSuccess)
						{
							if (objAccount.AccountKey > 1)
							{
								result += this.PopulateLIPaymentPendingStateDropDown(objAccount, objPayment.BillType.BillTypeKey);
							}
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Account component is null in OnAccountNumberTextChanged.");
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnAccountNumberTextChanged.");
				}
			}
			catch (Exception e)
			{
				result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Error In OnAccountNumberTextChanged()." + e.Message);
			}
			return result;
		}

		/// <summary>
		/// Method To Click On to manage the specific bill grid button
		/// </summary>
		/// <returns></returns>
		public Result OnClickManageToSpecificBills()
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				GridState gridManagePaySpecificBill = this.GetControlValueContaining(m_PAYSPECIFICBILLGrid) as GridState;
				if (gridManagePaySpecificBill != null)
				{

					DataTable dtManagePaySpecificBill = gridManagePaySpecificBill.Data.Table;
					bool bValid = NullDefault.BoolDefault;
					result += this.ValidateAccountNumber(dtManagePaySpecificBill, out bValid);
					if (result.IsSuccess)
					{
						if (bValid)
						{
							if (objPayment.Account.Number != NullDefault.StringDefault && objPayment.Account.AccountKey > 1)
							{
								// The donation is taken out first, so only the bill-payable part
								// can be allocated. For example, an Amount of 120.00 with a
								// DonationAmount of 20.00 gives 100.00 to allocate.
								decimal decPaymentAmt = objPayment.Amount - objPayment.DonationAmount;
								// A zero or negative remainder never opens the allocation applet
								// and shows a warning instead.
								if (decPaymentAmt > NullDefault.DecimalDefault)
								{
									PaymentPendingState enmPendingState = PaymentPendingState.MultiplePending;
									// Only the first character of the selected pending state is
									// used. 'M' and any unlisted letter leave MultiplePending. An
									// empty selection makes the [0] index throw.
									char ch = Converter.CastToString(this.GetControlValueContaining(this.GetDecoratedName("ddPendingState")))[0];
									switch (ch)
									{
										case 'B':
											enmPendingState = PaymentPendingState.BackOfficePending;
											break;
										case 'C':
											enmPendingState = PaymentPendingState.CustomerPending;
											break;
										case 'L':
											enmPendingState = PaymentPendingState.LineItemPending;
											break;
										case 'N':
											enmPendingState = PaymentPendingState.None;
											break;
										case 'M':
											break;
									}
									result += this.CallChildApplet(ReceivePaymentApplet.m_MODIFYPAYMENTALLOCATIONMoniker, new EventDelegate(OnCloseManagePaymentToSpecificBill), objPayment.Account.AccountKey, decPaymentAmt, dtManagePaySpecificBill, enmPendingState);
								}
								else
								{
									result += this.DisplayMessage("INValidPaymentAmount", CmdShowMessageBox.MessageBoxType.Warning);
								}
							}
							else
							{
								result += this.DisplayMessage("INVALIDAccount", CmdShowMessageBox.MessageBoxType.Warning);
							}
						}
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NoFoundControl, ResultSeverity.Error, "Pay Specific Bill component is null in OnClickManageToSpecificBills.");
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnClickManageToSpecificBills.");
			}
			return result;
		}

		/// <summary>
		/// Method when user cloeses the manage pay specific bills screen
		/// </summary>
		/// <param name="p_objPaySpecificBill">The Object containing the Datatable that is returned from the Pop up window"</param>
		/// <returns></returns>
		public Result OnCloseManagePaymentToSpecificBill(params object[] p_objPaySpecificBill)
		{

			Result result = Result.Success;
			if (p_objPaySpecificBill != null)
			{
				object objPayAccountSpecificBillGrid = this.GetControlValueContaining(m_PAYSPECIFICBILLGrid);
				if (objPayAccountSpecificBillGrid != null)
				{

					GridState grdPayAccountSpecificBillGrid = (GridState)objPayAccountSpecificBillGrid;

					// A non-empty return stores the edited table in page state. An empty return
					// means the popup was cancelled, so the last stored table is put back into the
					// grid and the stored copy is cleared.
					if (p_objPaySpecificBill.Length > NullDefault.IntDefault)
					{
						DataTable dtPaySpecificBill = (DataTable)p_objPaySpecificBill[0];
						if (dtPaySpecificBill != null)
						{
							//Saving the Details of the PaySpecificBill on PageState for retrival.
							this.SaveStateValue(ReceivePaymentApplet.m_SVPAYSPECIFICBILL, dtPaySpecificBill);
						}
					}
					else
					{
						//Switching back when user cancels the window in the ManageToPaySpecificBill
						object objPageData = this.GetStateValue(ReceivePaymentApplet.m_SVPAYSPECIFICBILL);
						if (objPageData != null)
						{
							DataTable dtSavedPageData = (DataTable)objPageData;
							grdPayAccountSpecificBillGrid.AddData(dtSavedPageData);
							result += grdPayAccountSpecificBillGrid.Refresh(true);
							this.ClearStateValue(ReceivePaymentApplet.m_SVPAYSPECIFICBILL);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// This method handles event specific to confirmation of deletion of rows in the grid.
		/// </summary>
		/// <param name="objYesNo"></param>
		/// <returns></returns>
		public Result OnConfirmDeletePaySpecificBill(params object[] objYesNo)
		{

			Result result = Result.Success;
			if (objYesNo.Length > 0)
			{
				object objPayAccountSpecificBillGrid = this.GetControlValueContaining(m_PAYSPECIFICBILLGrid);
				if (objPayAccountSpecificBillGrid != null)
				{
					GridState grdPaySpecificBillGrid = (GridState)objPayAccountSpecificBillGrid;
					IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
					//Dialog result will be received in objYesNo[0]
					if (Converter.CastToString(objYesNo[0]).Equals("Yes"))
					{
						result += grdPaySpecificBillGrid.ClearData();
					}
					else
					{
						//Account Key needs to be refreshed in Page scope to reflect the data properly
						if (objPayment != null)
						{

							// Answering No restores the account from row 0 of the grid. This
							// assumes the grid has at least one row, which holds when the question
							// comes from ValidateAccountNumber.
							objPayment.Account.AccountKey = Converter.CastToInt(grdPaySpecificBillGrid.Data.Table.Rows[0]["gcAccountKey"]);
							result += objPayment.Account.LoadByKey();
						}
						else
						{
							result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnConfirmDeletePaySpecificBill.");
						}
					}
					result += Page.AddCommand(new CmdSetFocus("ebAmount"));
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "PaymentSpecificBill component is null in OnConfirmDeletePaySpecificBill().");
				}
			}
			return result;
		}


		/// <summary>
		/// Verifying the Credit Card Number Entered 
		/// </summary>
		/// <returns></returns>
		public Result OnCreditCardNumberTextChanged()
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				
				bool bValid = false;
				result += this.ValidateCreditCardNumber(objPayment.CardNumber, out bValid);
				if (!bValid)
				{
					result = this.DisplayMessage("INVALIDCreditCard", CmdShowMessageBox.MessageBoxType.Warning);
					// Any earlier result is discarded and replaced by the warning result.
					result += Page.AddCommand(new CmdSetFocus(this.GetDecoratedName("ebCreditCardNumber")));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnCreditCardNumberTextChanged.");
			}
			return result;
		}

		/// <summary>
		/// Verifying the Credit Card Expiration Date Entered is correct format
		/// </summary>
		/// <returns></returns>
		public Result OnCreditCardExpirationDateTextChange()
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				bool bValid = false;
				string strExpirationMonthYear = Converter.CastToString(this.GetControlValue(this.GetDecoratedName("ebExpirationDate")));
				result += this.ValidateCreditCardExpirationDate(strExpirationMonthYear, out bValid);
				if (!bValid)
				{
					result = this.DisplayMessage("INVALIDCardExpirationDate", CmdShowMessageBox.MessageBoxType.Warning);
					result += Page.AddCommand(new CmdSetFocus(this.GetDecoratedName("ebExpirationDate")));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnCreditCardExpirationDateTextChange.");
			}
			return result;
		}

		/// <summary>
		/// When the Payment Method(Cash/ Check/ Credit, etc are changed, the corresponding user controls are swapped in)
		/// </summary>
		/// <returns></returns>
		public Result OnPaymentMethodSelectionChange()
		{
			Result result = Result.Success;
			string strPaymentMethod = Converter.CastToString(this.GetControlValue("ddPaymentMethod"));

			if(!String.IsNullOrEmpty(strPaymentMethod))
			{
				strPaymentMethod = strPaymentMethod.ToUpper();
			}

			// Values are upper-cased before comparing. An empty or unknown method returns
			// INVALIDPaymentMethod and keeps the current view.
			if (strPaymentMethod.Equals(ReceivePaymentApplet.m_CASHPaymentMethod))
			{
				result += this.SwapView("uccPayment", this.PagePath + "/PaymentModeCash.ascx");
			}
			else if (strPaymentMethod.Equals(ReceivePaymentApplet.m_CREDITPaymentMethod))
			{
				result += this.SwapView("uccPayment", this.PagePath + "/PaymentModeCreditCard.ascx");
			}
			else if (strPaymentMethod.Equals(ReceivePaymentApplet.m_CHECKPaymentMethod))
			{
				result += this.SwapView("uccPayment", this.PagePath + "/PaymentModeCheck.ascx");
			}
			else if (strPaymentMethod.Equals(ReceivePaymentApplet.m_MISCPaymentMethod))
			{
				result += this.SwapView("uccPayment", this.PagePath + "/PaymentModeMiscellaneous.ascx");
			}
			else
			{
				result += new Result(this, ReceivePaymentApplet.ResultCodesApplet.INVALIDPaymentMethod, ResultSeverity.Error, "Selected Payment Method is invalid in OnPaymentMethodSelectionChange().");
			}
			return result;
		}

		/// <summary>
		/// The Payment Batch Popup
		/// </summary>
		/// <returns></returns>
		public Result OnPaymentBatchNumberPopup()
		{
			Result result = Result.Success;
			string strPaymentBatchNumber = Converter.CastToString(this.GetControlValue(this.GetDecoratedName("ebBatchNumber")));
			object objPaymentReceivedDate = this.GetControlValue(this.GetDecoratedName("ebReceived"));
			result += this.CallChildApplet("Welririx.Billing.PaymentBatchPopupApplet", new EventDelegate(OnPaymentBatchNumberPopupClosed), strPaymentBatchNumber, objPaymentReceivedDate);
			return result;
		}

		/// <summary>
		/// Once the Payment batch popup is closed, the values are returned to the screen
		/// </summary>
		/// <param name="p_SelectedPaymentBatch"></param>
		/// <returns></returns>
		public Result OnPaymentBatchNumberPopupClosed(params object[] p_SelectedPaymentBatch)
		{
			Result result = Result.Success;  
			if (p_SelectedPaymentBatch.Length > 0)
			{
				IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
				if (objPayment != null)
				{
					// The popup returns the batch key first. Loading by key fills in the batch
					// before the batch details are reloaded.
					objPayment.PaymentBatch.BatchKey = Converter.CastToInt(p_SelectedPaymentBatch[0]);
					result += objPayment.PaymentBatch.LoadByKey();
					if (result.IsSuccess)
					{
						result += this.OnPaymentBatchTextChange();
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnPaymentBatchNumberPopupClosed.");
				}
			}
			return result;
		}

		/// <summary>
		/// On page load, the default payment batch is loaded onto the ui controls
		/// </summary>
		/// <returns></returns>
		public Result OnPaymentBatchTextChange()
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				result += objPayment.PaymentBatch.LoadByID();
				if (result.IsSuccess)
				{
					//Load the source to populate the code with the description
					IPayment objPaymentClone = (IPayment)this.NewComponent(ReceivePaymentApplet.m_PAYMENTMoniker, this.CurrentUser);
					if (objPaymentClone != null)
					{
						string strSource = objPayment.PaymentBatch.Source.Code;
						objPaymentClone.Source.Code = strSource;
						Result resultLoad = Result.Success;
						resultLoad += objPaymentClone.Source.Load();
						// The batch's source code is copied to the payment only if that code loads
						// as a source. Otherwise the payment's source is left alone.
						if (resultLoad.IsSuccess && !resultLoad.IsNoDataFound)
						{
							objPayment.Source.Code = strSource;
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnPaymentBatchTextChange.");
					}
				}

			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "PaymentBatch component is null in OnPaymentBatchTextChange.");
			}
			return result;
		}

		/// <summary>
		/// The Argument section is where the Bill Type is selected by the user
		/// </summary>
		/// <returns></returns>
		public Result OnBillTypePopupSelect()
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				result += this.CallChildApplet(m_BILLTYPESEARCHApplet, new EventDelegate(OnBillTypePopupClose), objPayment.BillType.BillType);
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Component Payment object in OnBillTypePopupSelect().");
			}

			return result;

		}

		/// <summary>
		/// Argument selection populates into the ui section
		/// </summary>
		/// <param name="p_GridState"></param>
		/// <returns></returns>
		public Result OnBillTypePopupClose(params object[] p_GridState)
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				if (p_GridState != null && p_GridState.Length > 0)
				{
					GridState gridSelectedBillType = (GridState)p_GridState[0];
					// The popup returns the selected bill type as a grid. Nothing is copied when
					// no row was selected, but the pending states are still refreshed.
					if (gridSelectedBillType.SelectedRows.Count > 0)
					{
						objPayment.BillType.BillType = Converter.CastToString(gridSelectedBillType.SelectedRows[0].Cells["BillType.BillType"].Value);
						objPayment.BillType.BillTypeKey = Converter.CastToInt(gridSelectedBillType.SelectedRows[0].Cells["BillType.BillTypeKey"].Value);
						result += objPayment.BillType.LoadByKey();
					}
				}
				if (result.IsSuccess)
				{
					result += this.PopulateLIPaymentPendingStateDropDown(objPayment.Account, objPayment.BillType.BillTypeKey);
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is null in OnBillTypePopupClose().");
			}
			this.PerformToWindow = true;
			return result;
		}

		/// <summary>
		/// Method to handle the On Bill Type Change.
		/// </summary>
		/// <returns></returns>
		public Result OnBillTypeChange()
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{

				bool bValidBillType = false;
				if (objPayment.BillType.BillType != NullDefault.StringDefault)
				{
					result += this.ValidateBillType(objPayment, out bValidBillType);
					if (result.IsSuccess)
					{
						// An unknown bill type clears the bill type component but keeps the typed
						// text, so the entry stays visible with its validation message.
						if (!bValidBillType)
						{
							string strBillType = objPayment.BillType.BillType;
							result += objPayment.BillType.Clear();
							if (result.IsSuccess)
							{
								objPayment.BillType.BillType = strBillType;
							}
						}
						// The pending states are reloaded only when a bill type key above 1 has
						// been resolved.
						if (result.IsSuccess && objPayment.BillType.BillTypeKey > 1)
						{
							result += this.PopulateLIPaymentPendingStateDropDown(objPayment.Account, objPayment.BillType.BillTypeKey);
						}
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Payment component is nul in OnBillTypeChange().");
			}
			return result;
		}
		#endregion Control Events

		#region Control Methods

		/// <summary>
		/// Method to control the Donation Visibility
		/// </summary>
		/// <returns></returns>
		private Result EnableDoantion()
		{
			Result result = Result.Success;
			IFeatureSwitches objFeatureSwitches = (IFeatureSwitches)ServerApplication.NewComponent("Welririx.Billing.FeatureSwitches", this.CurrentUser);
			if (objFeatureSwitches != null)
			{
				result += objFeatureSwitches.LoadBySwitchType(BillingFeatureSwitches.DonationEnabled);
				// Both donation controls are shown or hidden from the one DonationEnabled switch.
				result += this.Page.AddCommand(new CmdSetControlAttribute(this.GetDecoratedName("includeDonation"), "visible", objFeatureSwitches.IsActivated));
				result += this.SetControlAttribute(this.GetDecoratedName("donationAmount"), "Visible", "visible", objFeatureSwitches.IsActivated);
			}
			return result;
		}

		/// <summary>
		/// Method handling entered Bill Type verification
		/// </summary>
		/// <param name="p_objPayment"></param>
		/// <param name="p_bIsBillTypeValid"></param>
		/// <returns></returns>
		private Result ValidateBillType(IPayment p_objPayment, out bool p_bIsBillTypeValid)
		{
			Result result = Result.Success;

			bool bValidBillType = NullDefault.BoolDefault;
			string strBillType = p_objPayment.BillType.BillType;
			IBillTypeCollection colBillType = this.NewComponent(ReceivePaymentApplet.m_BILLTYPESMoniker, this.CurrentUser) as IBillTypeCollection;
			if (colBillType != null)
			{
				result += colBillType.LoadBillTypes(p_objPayment.BillType.BillType, "ACTIVE");
				if (result.IsSuccess)
				{
					if (colBillType.Count > 0)
					{
						// Only the first active match is used when several bill types match the
						// entered text.
						IBillType objBillType = (IBillType)colBillType[0];
						result += p_objPayment.BillType.CopyFrom(objBillType);
						bValidBillType = true;
					}
					else
					{
						result += this.SetLocalValidationMessage(ReceivePaymentApplet.m_BILLTYPEEditBox, "InvalidBillType");
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "BillTypes component is null in ValidateBillType().");
			}
			p_bIsBillTypeValid = bValidBillType;
			return result;
		}

		private Result SetLocalValidationMessage(string sControlID, string sMessageID)
		{
			Result result = Result.Success;
			string localizedString = NullDefault.StringDefault;
			result += ServerApplication.Strings.LoadLocalString(out localizedString, this, sMessageID);
			if (result.IsSuccess)
			{
				result += Page.AddCommand(new CmdSetFocus(sControlID));
			}
			if (result.IsSuccess)
			{
				result += Page.AddCommand(new CmdSetValidationMsg(sControlID, localizedString));
			}

			return result;
		}

		/// <summary>
		/// Create a Datatable along with the Column Template for the Datatable for the Pay Specific Bill.
		/// </summary>
		/// <param name="p_dtPaySpecificBill"></param>
		/// <returns></returns>
		private Result CreatePaySpecificBillCloumns(DataTable p_dtPaySpecificBill)
		{
			Result result = Result.Success;
			try
			{
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcPaySpecificBill", typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcBillKey", typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAllocatedAmount", typeof(Decimal)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAdjustmentKey", typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcOneoffChargeKey", typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositChargeKey", typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositAdjustmentKey", typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcApplicationFeeKey", typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcPayOrder", typeof(int)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemKey", typeof(long)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemCode", typeof(String)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemSetup", typeof(String)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcAdjustment", typeof(String)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcOneoffCharge", typeof(String)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositCharge", typeof(String)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcDepositAdjustment", typeof(String)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcApplicationFee", typeof(String)));
				p_dtPaySpecificBill.Columns.Add(new DataColumn("gcLineItemIndicator", typeof(int)));
				p_dtPaySpecificBill.AcceptChanges();
			}
			catch
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Failed to load Account Activity object in CreatePaySpecificBillCloumns().");
			}
			return result;
		}

		/// <summary>
		/// Method To Clear the Contents of the Managed Pay Specific Bill
		/// </summary>
		/// <returns></returns>
		private Result ClearPaySpecificBills()
		{
			Result result = Result.Success;
			object objPayAccountSpecificBillGrid = this.GetControlValueContaining(m_PAYSPECIFICBILLGrid);
			if (objPayAccountSpecificBillGrid != null)
			{
				GridState grdPayAccountSpecificBillGrid = (GridState)objPayAccountSpecificBillGrid;
				result += grdPayAccountSpecificBillGrid.ClearData();
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "PaymentSpecificBill component is null in ClearPaySpecificBills().");
			}
			return result;
		}

		/// <summary>
		/// To Disply the Message on the basis of the Message ID
		/// </summary>
		/// <param name="p_sMsg"></param>
		/// <param name="p_enmMessagetype"></param>
		/// <returns></returns>
		private Result DisplayMessage(string p_sMsgID, CmdShowMessageBox.MessageBoxType p_msgType)
		{
			Result result = Result.Success;
			string strErrMsg = NullDefault.StringDefault;
			if (ServerApplication.Strings != null)
			{
				result += ServerApplication.Strings.LoadLocalString(out strErrMsg, this, p_sMsgID);
			}
			if (result.IsSuccess && strErrMsg != null && strErrMsg.Length > 0)
			{
				if (p_msgType == CmdShowMessageBox.MessageBoxType.YesNo)
				{
					// YesNo messages are sent to OnConfirmDeletePaySpecificBill, with No as the
					// default button.
					result += this.OpenMessageBox(strErrMsg, p_msgType, new EventDelegate(this.OnConfirmDeletePaySpecificBill), CmdShowMessageBox.MessageBoxButton.No);
				}

				else
				{
					result += this.OpenMessageBox(strErrMsg, p_msgType);
				}
			}
			return result;
		}


		/// <summary>
		///  To Disply the Message on the basis of the Message ID and Msg Description 
		/// </summary>
		/// <param name="p_sMsgID"></param>
		/// <param name="p_sMsgDescription"></param>
		/// <param name="p_msgType"></param>
		/// <returns></returns>
		private Result DisplayMessage(string p_sMsgID, string p_sMsgDescription, CmdShowMessageBox.MessageBoxType p_msgType)
		{
			Result result = Result.Success;
			if (result.IsSuccess && p_sMsgDescription != null && p_sMsgDescription.Length > 0)
			{
				// Removes the component prefix from the description before showing it.
				p_sMsgDescription = p_sMsgDescription.Replace("Welririx.Billing.Payment: ", "");
				result += this.OpenMessageBox(p_sMsgDescription, p_msgType);
			}
			return result;
		}

		/// <summary>
		/// Method To get all the contents of the Managed Pay Specific Bill
		/// The Pay Specific Bill Datatable is a combination of the Page State Value, the updated value and
		/// 	the newly added value
		/// </summary>
		/// <param name="p_dtManagePaySpecificBill"></param>
		/// <returns></returns>
		private Result GetManagePaySpecificBill(out DataTable p_dtManagePaySpecificBill)
		{
			Result result = Result.Success;
			p_dtManagePaySpecificBill = new DataTable();
			object objManageToSpecificBillGrid = this.GetControlValueContaining(m_PAYSPECIFICBILLGrid);
			if (objManageToSpecificBillGrid != null)
			{
				GridState grdManageToSpecificBillGrid = (GridState)objManageToSpecificBillGrid;
				// the each row data has a distinct gcPaySpecificBill column for corelation with the lineitem grid
				p_dtManagePaySpecificBill = grdManageToSpecificBillGrid.Data.Table;
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NoFoundControl, ResultSeverity.Error, "Pay Specific Bill component is null in GetManagePaySpecificBill.");
			}
			return result;
		}


		/// <summary>
		/// Load the PaySpecificBill.ascx userControl into the specific bill section.
		/// </summary>
		/// <returns></returns>
		private Result RenderPaySpecificBills()
		{
			Result result = Result.Success;
			if (result.IsSuccess)
			{
				result += this.SwapView("uccPaymentSpecificBill", this.PagePath + "/PaymentSpecificBill.ascx");
			}

			if (result.IsSuccess)
			{
				// Builds the empty allocation table whose columns the grid and the allocation
				// applet rely on. gcAccountKey is not among them.
				DataTable objSpecificBillDataTable = new DataTable();
				result += this.CreatePaySpecificBillCloumns(objSpecificBillDataTable);
				if (result.IsSuccess)
				{
					//Load the PaymentSpecificBill.ascx
					Grid grdPaySpecificBill = this.FindControl(m_PAYSPECIFICBILLGrid) as Grid;
					if (grdPaySpecificBill != null)
					{
						result += grdPaySpecificBill.AddData(objSpecificBillDataTable);
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NoFoundControl, ResultSeverity.Error, "PaymentSpecificBill component is null in LoadPaySpecificBills().");
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NoFoundControl, ResultSeverity.Error, "PaymentSpecificBill User Control is null in LoadPaySpecificBills().");
			}
			return result;
		}

		/// <summary>
		/// Method when the Payment Receive is successful, the Default Values of the Batch
		/// Received BY, Payment Method Type need to be updated
		/// </summary>
		/// <returns></returns>
		private Result OnSuccessfulReceivePayment()
		{
			Result result = Result.Success;
			string strBatchNumber = NullDefault.StringDefault;
			int iBatchKey = NullDefault.IntDefault;
			string strSource = NullDefault.StringDefault;
			string strReceievdBy = NullDefault.StringDefault;
			string strPaymentMethod = NullDefault.StringDefault;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			IAccount objAccount = this.CompList.GetByID(m_ACCOUNT) as IAccount;
			if (objPayment != null)
			{
				strBatchNumber = objPayment.PaymentBatch.Number;
				iBatchKey = objPayment.PaymentBatch.BatchKey;
				strSource = objPayment.Source.Code;
				strReceievdBy = objPayment.ReceivedBy.EmployeeID;
				strPaymentMethod = objPayment.Method;

				// DefaultClearRule wipes the payment. Batch, source, receiver and method are saved
				// first and restored after it, so the next entry starts from them with a new
				// received time.
				result += this.DefaultClearRule();
				objPayment.PaymentBatch.Number = strBatchNumber;
				objPayment.PaymentBatch.BatchKey = iBatchKey;
				objPayment.Source.Code = strSource;
				objPayment.ReceivedDateTime = DateTime.Now;
				objPayment.ReceivedBy.EmployeeID = strReceievdBy;
				objPayment.Method = strPaymentMethod;
				// The payment is pointed back at the page's default Account component, not the
				// account just paid.
				objPayment.Account = objAccount;
				result += this.SetControlValue("ebBatchNumber", objPayment.PaymentBatch.Number);
				result += this.SetControlValue("ebReceiveBy", objPayment.ReceivedBy.EmployeeID);
				result += this.SetControlValue("ddPaymentMethod", objPayment.Method);
				result += Page.AddCommand(new CmdSetFocus(this.GetDecoratedName("ebSource")));
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in OnSuccessfulReceivePayment.");
			}

			return result;
		}

		/// <summary>
		/// Populating the attention Drop Down Box with Data and Populating same into the UI
		/// </summary>
		/// <returns></returns>
		private Result PopulatePaymentMethodDropDown()
		{
			Result result = Result.Success;
			if (result.IsSuccess)
			{
				DropDownBox ddPaymentMethod = (DropDownBox)this.FindControl("ddPaymentMethod");
				if (ddPaymentMethod != null)
				{
                    BillingConfig objBillingConfig = (BillingConfig)ServerApplication.ConfigContext.GetConfig(ReceivePaymentApplet.m_PRODUCTFAMILY);
                    TypesConfigElement objConfigElement = objBillingConfig.Config.Items.GetTypesElement("ReceivePaymentType");
                    string strText, strValue;
                    
                    foreach (TypeConfigElement objNode in objConfigElement.Types)
                    {
                        strText = objNode.ID;
                        strValue = objNode.Value;
                        if (strValue != null)
                        {
                            // CHECK gets a localized label in place of its configured ID. The
                            // other types show their ID as is.
                            if (strValue.Equals(m_CHECKPaymentMethod))
                            {
                                result += ServerApplication.Strings.LoadLocalString(out strText, this, "CHECKSpelling");
                            }

                            ddPaymentMethod.Items.Add(new DropDownItem(strText, strValue, ""));
                            
                            // The first configured type becomes the default, but CREDIT always
                            // takes over if it appears in the list.
                            if (m_DefaultPaymentMethod.Equals(NullDefault.StringDefault))
                            {
                                m_DefaultPaymentMethod = strValue;
                            }
                            else if (!m_DefaultPaymentMethod.Equals(NullDefault.StringDefault) &&
                                        strValue.Equals(m_CREDITPaymentMethod))
                            {
                                m_DefaultPaymentMethod = strValue;
                            }
                        }
                    }
				}
				else
				{
					result += new Result(this, ReceivePaymentApplet.ResultCodesApplet.NULLPaymentMethodControl, ResultSeverity.Error, "Payment Method control could not be referenced in PopulatePaymentMethodDropDown.");
				}
			}
			return result;
		}

		/// <summary>
		/// Validates the Account Number against the Account Key of the managed Account Activity if it exists.
		/// </summary>
		/// <param name="p_dtManagePaySpecificBill"></param>
		/// <param name="p_bValidAccountNumber"></param>
		/// <returns></returns>
		private Result ValidateAccountNumber(DataTable p_dtManagePaySpecificBill, out bool p_bValidAccountNumber)
		{
			Result result = Result.Success;
			bool bValidateAccountKey = true;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				result += objPayment.Account.LoadByID();
				if (result.IsSuccess)
				{
					// No matching account and an account that cannot accept payment both show
					// INVALIDAccount and make the result false.
					if (!result.IsNoDataFound)
					{
						// Check if Account can accept payment
						if (!objPayment.Account.CanAcceptPayment)
						{
							bValidateAccountKey = false;
							result = this.DisplayMessage("INVALIDAccount", CmdShowMessageBox.MessageBoxType.Warning);
						}
						// A different account from the one already in the allocation grid asks
						// Yes/No. Yes clears the grid and No restores the grid's account (see
						// OnConfirmDeletePaySpecificBill).
						if (bValidateAccountKey && p_dtManagePaySpecificBill.Rows.Count > NullDefault.IntDefault && Converter.CastToInt(p_dtManagePaySpecificBill.Rows[0]["gcAccountKey"]) != Converter.CastToInt(objPayment.Account.AccountKey))
						{
							result = this.DisplayMessage("INVALIDAccountNumber", CmdShowMessageBox.MessageBoxType.YesNo);
							bValidateAccountKey = false;
						}
					}
					else
					{
						bValidateAccountKey = false;
						result = this.DisplayMessage("INVALIDAccount", CmdShowMessageBox.MessageBoxType.Warning);
					}

				}

			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in ValidAccountNumber().");
			}
			p_bValidAccountNumber = bValidateAccountKey;
			return result;
		}

		/// <summary>
		/// Method to validate the Credit Card Details
		/// For a Credit Card Account: The Credit Card Expiration must be verified only if the CC Number is valid
		/// </summary>
		/// <param name="p_bOk"></param>
		/// <returns></returns>
		private Result ValidateCreditCardDetails(out bool p_bOk)
		{
			Result result = Result.Success;
			bool bValid = false;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				bool bValidCCNumber = false;
				result += this.ValidateCreditCardNumber(objPayment.CardNumber, out bValidCCNumber);
				// The expiry date is checked only after the card number passes. Either failure
				// replaces the result with a warning and sets focus on that field.
				if (bValidCCNumber)
				{
					bool bValidCCExpirationDate = false;
					string strExpirationMonthYear = Converter.CastToString(this.GetControlValue(this.GetDecoratedName("ebExpirationDate")));
					result += this.ValidateCreditCardExpirationDate(strExpirationMonthYear, out bValidCCExpirationDate);
					if (result.IsSuccess && bValidCCExpirationDate != false)
					{
						bValid = true;
					}
					else
					{
						result = this.DisplayMessage("INVALIDCardExpirationDate", CmdShowMessageBox.MessageBoxType.Warning);
						result += Page.AddCommand(new CmdSetFocus(this.GetDecoratedName("ebExpirationDate")));
					}

				}
				else
				{
					result = this.DisplayMessage("INVALIDCreditCard", CmdShowMessageBox.MessageBoxType.Warning);
					result += Page.AddCommand(new CmdSetFocus(this.GetDecoratedName("ebCreditCardNumber")));
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "NULL Payment object in COMPLIST in ValidateCreditCardDetails().");
			}
			p_bOk = bValid;
			return result;
		}

		/// <summary>
		/// The Method is to verify the credit card validation using the internal component, And then populate
		/// the value to the payment component
		/// </summary>
		/// <param name="p_sCardExpireMonthYear"></param>
		/// <param name="p_bValid"></param>
		/// <returns></returns>
		private Result ValidateCreditCardExpirationDate(string p_sCardExpireMonthYear, out bool p_bValid)
		{
			Result result = Result.Success;
			bool bValid = false;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				result += objPayment.IsValidExpirationMonthYear(p_sCardExpireMonthYear, out bValid);
				// The date is converted and stored on the payment only after it is confirmed
				// valid. An invalid entry leaves CardExpirationDate unchanged.
				if (result.IsSuccess && bValid != false)
				{
					DateTime dtExpireDate = NullDefault.DateTimeDefault;
					result += objPayment.ConvertMMYYToDate(p_sCardExpireMonthYear, out dtExpireDate);
					if (result.IsSuccess)
					{
						objPayment.CardExpirationDate = dtExpireDate;
					}
				}
				else
				{
					result += new Result(this, ReceivePaymentApplet.ResultCodesApplet.ERRORVerifyingCreditCardExpirationDate, ResultSeverity.Error, "Unable to validate expiration date :" + p_sCardExpireMonthYear + ": in ValidateCreditCardExpirationDate().");
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "NULL Payment object in COMPLIST in ValidateCreditCardExpirationDate().");
			}
			p_bValid = bValid;
			return result;
		}

		/// <summary>
		/// The Validate Credit Card Method is to verify the credit card validation using the internal component, And then populate
		/// the value to the payment component
		/// </summary>
		/// <param name="p_sNewCardNumber"></param>
		/// <param name="p_bValid"></param>
		/// <returns></returns>
		private Result ValidateCreditCardNumber(string p_sNewCardNumber, out bool p_bValid)
		{
			Result result = Result.Success;
			bool bValid = false;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			string strCreditCardType = NullDefault.StringDefault;
			if (objPayment != null)
			{
				// A value that does not parse as a number skips the digit check and leaves bValid
				// false. CardType is then cleared to the default.
				if (this.IsNumeric(p_sNewCardNumber))
				{
					result += objPayment.ValidateCreditCardDigits(p_sNewCardNumber, out bValid);
					if (bValid)
					{
						// The card type comes from objPayment.CardNumber, not from the argument.
						// The two agree only when the caller passes the payment's own number.
						result += objPayment.GetCreditCardType(objPayment.CardNumber, ref strCreditCardType);
					}
					else
					{
						result += new Result(this, ResultCodesApplet.ERRORVerifyingCreditCardNumber, ResultSeverity.Error, "Unable to validate credit card number in ValidateCreditCardNumber().");
					}
				}
				objPayment.CardType = strCreditCardType;
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "NULL Payment object in COMPLIST in ValidateCreditCardNumber().");
			}
			p_bValid = bValid;
			return result;
		}

		/// <summary>
		/// This is validation of the type that the value can be parsed to integer.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private bool IsNumeric(object value)
		{
			bool bIsNumeric = false;
			try
			{
				// NumberStyles.Any accepts signs, separators and currency symbols, so passing here
				// does not mean the text contains only digits.
				double theValue = double.Parse(value.ToString(), NumberStyles.Any, NumberFormatInfo.CurrentInfo);
				bIsNumeric = true;
			}
			catch
			{
			}
			return bIsNumeric;
		}

		/// <summary>
		/// Check to make sure that sum of allocated amount is not more than what is entered manually
		/// </summary>
		/// <param name="p_dtManagePaySpecificBill"></param>
		/// <returns></returns>
		private Result ValidatePaymentAmount(DataTable p_dtManagePaySpecificBill)
		{
			Result result = Result.Success;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				decimal decAllocatedAmt = NullDefault.DecimalDefault;
				object objManagePaySpecificBillAmt = p_dtManagePaySpecificBill.Compute("Sum( gcAllocatedAmount )", "");
				// Sum over an empty table or all-null amounts gives DBNull, which counts as zero
				// allocated.
				if (objManagePaySpecificBillAmt != DBNull.Value)
				{
					decAllocatedAmt = (Decimal)objManagePaySpecificBillAmt;
				}
				else
				{
					decAllocatedAmt = NullDefault.DecimalDefault;
				}
				// Allocations above the payment amount are refused. For example, 150.00 allocated
				// against a 100.00 payment shows the message, filled with "150.00" and "100.00",
				// and returns InValidPaymentAmount.
				if (decAllocatedAmt > objPayment.Amount)
				{
					string strErrorDescription = NullDefault.StringDefault;
					result += ServerApplication.Strings.LoadLocalString(out strErrorDescription, this, m_INVALIDALLOCATEDAMOUNT);
					if (result.IsSuccess)
					{
						strErrorDescription = String.Format(strErrorDescription, decAllocatedAmt.ToString("N2"), objPayment.Amount.ToString("N2"));
						result += OpenMessageBox(strErrorDescription, CmdShowMessageBox.MessageBoxType.Question);
						if (result.IsSuccess)
						{
							result += new Result(this, ResultCodesApplet.InValidPaymentAmount, ResultSeverity.Error, "InValidPaymentAmount");
						}
					}
				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "PaymentBatch component is null in ValidatePaymentAmount.");
			}
			return result;
		}

		/// <summary>
		/// To Verify the Payment Batch Number from the UI
		/// </summary>
		/// <param name="p_bValid"></param>
		/// <returns></returns>
		private Result ValidatePaymentBatch(out bool p_bValid)
		{
			Result result = Result.Success;
			bool bValidBatchNumber = false;
			IPayment objPayment = this.CompList.GetByID(m_PAYMENT) as IPayment;
			if (objPayment != null)
			{
				result += objPayment.PaymentBatch.LoadByID();
				if (result.IsSuccess)
				{
					if (!result.IsNoDataFound)
					{
						bValidBatchNumber = objPayment.PaymentBatch.IsPaymentBatchOpen;
					}
					// A batch that was not found is treated like a closed batch and gets the same
					// message.
					if (!bValidBatchNumber)
					{
						result = this.DisplayMessage("INVALIDOpenBatchNumber", CmdShowMessageBox.MessageBoxType.Warning);
					}
				}

				if (result.IsSuccess)
				{
					if (bValidBatchNumber)
					{
						bool bDateInRange = false;
						bool bTimeInRange = false;
						// A default From or To date means no bound on that side. Otherwise the
						// current time must fall between them, inclusive.
						if (objPayment.PaymentBatch.FromDateTime == NullDefault.DateTimeDefault)
						{
							bDateInRange = true;
						}
						else if (DateTime.Now >= objPayment.PaymentBatch.FromDateTime)
						{
							bDateInRange = true;
						}
						if (objPayment.PaymentBatch.ToDateTime == NullDefault.DateTimeDefault)
						{
							bTimeInRange = true;
						}
						else if (DateTime.Now <= objPayment.PaymentBatch.ToDateTime)
						{
							bTimeInRange = true;
						}
						bValidBatchNumber = bDateInRange && bTimeInRange;
						if (!bValidBatchNumber)
						{
							result = this.DisplayMessage("INACTIVEBatchNumber", CmdShowMessageBox.MessageBoxType.Warning);
						}
					}

				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Error, "Payment component is null in ValidatePaymentBatch.");
			}
			p_bValid = bValidBatchNumber;
			return result;
		}

		/// <summary>
		/// Method To load the List for Line Item Pending State Drop Down
		/// </summary>
		/// <returns></returns>
		private Result PopulateLIPaymentPendingStateDropDown(IAccount account, int p_iBillTypeKey)
		{
			Result result = Result.Success;

			string ID = "ddPendingState";
			// The current selection is read before SwapView reloads the control, because the
			// reload would otherwise lose it.
			string selectedValue = this.GetControlValContaining<string>(ID);

			if (result.IsSuccess)
			{
				result += SwapView("uccPendingState", PagePath + "/PaymentPendingStateDropDown.ascx");
			}
			if (result.IsSuccess)
			{
				DropDownBox viewPendingStateDropDownBox = (DropDownBox)FindControl(ID);
				if (viewPendingStateDropDownBox != null)
				{
					ArrayList lstPendingStates = new ArrayList();
					result += account.GetLineItemPendingStates(p_iBillTypeKey, ref lstPendingStates);
					if (result.IsSuccess)
					{
						viewPendingStateDropDownBox.Items.Clear();
						// None is added before the account's states, so the list is never empty
						// even when GetLineItemPendingStates returns nothing.
						viewPendingStateDropDownBox.Items.Add(new DropDownItem(Converter.CastToString(PaymentPendingState.None), Converter.CastToString(PaymentPendingState.None), NullDefault.StringDefault));

						if (lstPendingStates.Count > 0)
						{
							foreach (object objPaymentPendingState in lstPendingStates)
							{
								viewPendingStateDropDownBox.Items.Add(new DropDownItem(Converter.CastToString(objPaymentPendingState), Converter.CastToString(objPaymentPendingState), NullDefault.StringDefault));
							}
						}

						if (viewPendingStateDropDownBox.Items.Cast<DropDownItem>().Any(item => item.Value == selectedValue))
						{
							viewPendingStateDropDownBox.SelectedValue = selectedValue;
						}
						else
						{
							viewPendingStateDropDownBox.SelectedValue = Converter.CastToString(PaymentPendingState.None);
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "No Item Found in ArrayList in PopulateLineItemDropDown.");
					}
				}
			}
			return result;
		}
		#endregion Control Functions
	}
}
