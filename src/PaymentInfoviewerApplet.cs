using System;
using System.Data;
using System.Configuration;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Connections;
using Welririx.Core.Xml;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Security;
using Welririx.Security.Authentication;
using Welririx.Data;
using Welririx.EDMS;
using Welririx.Billing;
using Welririx.Cashiering;
using Welririx.Billing.UI.Controls;
using Welririx.Resources;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for PaymentInfoViewerApplet.
	/// </summary>
	public class PaymentInfoviewerApplet : Welririx.UI.Web.InfoViewerApplet
	{

		#region Constants
		//components
		private const string m_Payment="Payment";
		private const string m_DrawerTransactions="DrawerTransactionCollection";
		private const string m_AccountTransaction="AccountTransaction";
		private const string m_AccountTransactions="AccountTransactionCollection";
		private const string m_DepositTransaction="DepositTransaction";
		private const string m_DepositTransactions="DepositTransactionCollection";
		private const string m_DISPUTE = "Dispute";

		//Monikers
		private const string m_PAYMENTMoniker="Welririx.Billing.Payment";
		private const string m_DISPUTEMoniker = "Welririx.Billing.Dispute";
		private const string m_DISPUTESMoniker = "Welririx.Billing.DisputeCollection";
		private const string m_DRAWERTRANSACTIONSMoniker="Welririx.Cashiering.DrawerTransactionCollection";
		private const string m_ACCOUNTTRANSACTIONSMoniker="Welririx.Billing.AccountTransactionCollection";
		private const string m_ACCOUNTTRANSACTIONMoniker="Welririx.Billing.AccountTransaction";
		private const string m_DEPOSITTRANSACTIONSMoniker="Welririx.Billing.DepositTransactionCollection";
		private const string m_DEPOSITTRANSACTIONMoniker="Welririx.Billing.DepositTransaction";
		private const string m_EMPLOYEEInfoViewerApplet="Welririx.Resources.EmployeeViewerApplet";
		private const string m_PAYMENTBATCHInfoViewerApplet="Welririx.Billing.PaymentBatchInfoViewerApplet";
		private const string m_MODIFYPAYMENTApplet="Welririx.Billing.PaymentUpdateApplet";
		private const string m_ACCOUNTINFORMATIONVIEWERApplet="Welririx.Billing.AccountInformationViewerApplet";
		private const string m_RESOLVEPAYMENTApplet="Welririx.Billing.ResolvePaymentApplet";
		private const string m_BILLINFOVIEWERMoniker="Welririx.Billing.BillInfoViewerApplet";
		private const string m_TRANSACTIONINFOVIEWERMoniker="Welririx.Billing.TransactionInfoViewerApplet";
		private const string m_ACCOUNTAPPLETMoniker="Welririx.Billing.AccountInformationViewerApplet";
		private const string m_MANAGEDSIPUTEAPPLETMoniker = "Welririx.Billing.ManageDisputeApplet";
		private const string m_DISPUTEINFOVIEWERAPPLETMoniker ="Welririx.Billing.DisputeInfoViewerApplet";
		private const string m_REVERSENSFPAYMENTAPPLETMoniker ="Welririx.Billing.ReverseNSFPaymentApplet";       
		private const string m_REVERSEPAYMENTAPPLETMoniker ="Welririx.Billing.ReversePaymentApplet";       
		private const string m_PAYMENTSPECIFICBILLSUPDATEMoniker ="Welririx.Billing.PaymentSpecificBillsUpdateApplet";  
		private const string m_TRANSFERPAYMENTAPPLETMoniker ="Welririx.Billing.TransferPaymentApplet";

		//payment modes
		private const string m_CASHPaymentMode="CASH";
		private const string m_CHECKPaymentMode="CHECK";
		private const string m_CREDITPaymentMode="CREDIT";
		private const string m_DEBITPaymentMode="DEBIT";
		private const string m_DIRECTDEBITPaymentMode="DIRECT DEBIT";
		private const string m_MISCELLANEOUSPaymentMode="MISCELLANEOUS";

		//payment status
		private const string m_ALERTPaymentStatus="ALERT";
		private const string m_APPLYPaymentStatus="APPL";
		private const string m_OVERPaymentStatus="OVER";
		private const string m_REVERSPaymentStatus="REVERS";
		private const string m_RESOLVPaymentStatus="RESOLV";
		private const string m_UNMATCPaymentStatus="UNMATC";
		private const string m_TRANSFERPaymentStatus="XFER";
		private const string m_OVERPaymentAppliedStatus="OAPL";
		//new constant for OVERAPPLIED
		private const string m_OVERAPPLIEDPaymentStatus="OAPL";

		//payment unmatched resolution
		private const string m_APPLPaymentUnmatchedResolution="APPL";
		private const string m_RESPaymentUnmatchedResolution="RES";
		private const string m_TRANSFERPaymentUnmatchedResolution="XFER";

		//accessrights
		private const int m_MODIFYPAYMENTAccessRight =8513;
		private const int m_REVERSEPAYMENTAccessRight =8517; 
		private const int m_TRANSFERPAYMENTAccessRight = 8518;
		private const int m_RESOLVEPAYMENTAccessRight = 8519;
		private const int m_APPLYALERTPAYMENTAccessRight = 8520;

		//page
		private const string m_PAGE="PaymentInfoviewer.aspx";

		//paymentinformation ascx page
		private const string m_PaymentInformationASCX="PaymentInformation.ascx";

		//messages
		private const string m_PAYMENTNSF="PaymentNSF";
		private const string m_PAYMENTREVERSE="PaymentReverse";
		private const int m_PAGEWIDTH=725;
		private const int m_PAGEHEIGHT=750;

		private const string m_STATE_TransactionNumber = "TransactionNumber"; 
		private const string m_ICON_Transaction = @"\Billing\Payment Info Viewer\32x32_Transactions.gif";
		private const string m_ICON_Payment = @"\Billing\Payment Info Viewer\32x32_Payment.gif";
		private const string m_ICON_Status = @"\Billing\Payment Info Viewer\32x32_PaymentStatus.gif";
		private const string m_ICON_Information = @"\Billing\Payment Info Viewer\32x32_PaymentInfo.gif";

		//control names
		private const string m_DISPUTELabel="lblDispute";

		//view access right
		private const int accid_Payment_View = 8511;

		#endregion

		protected override string PageUrl
		{
			get {return PagePath +"/"+ m_PAGE;}
		}

		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			// Components are registered under fixed ids. Every handler looks them up with
			// CompList.GetByID, and the grids bind to them by those names.
			result += base.SetDefaultValues();

			if (result.IsSuccess)
			{
				//Create a payment object here
				IPayment objPayment=(NewComponent(m_PAYMENTMoniker,CurrentUser) as IPayment);
				if(objPayment!=null)
				{
					this.CompList.Add(objPayment,m_Payment);
				}

				//Create a Drawer transaction collection here
				IDrawerTransactionCollection objDrawerTransactions=(NewComponent(m_DRAWERTRANSACTIONSMoniker,CurrentUser) as IDrawerTransactionCollection);
				if(objDrawerTransactions!=null)
				{
					this.CompList.Add(objDrawerTransactions,m_DrawerTransactions);
				}

				//create an account transaction
				IAccountTransaction objAccountTransaction=(NewComponent(m_ACCOUNTTRANSACTIONMoniker) as IAccountTransaction);
				if(objAccountTransaction!=null)
				{
					this.CompList.Add(objAccountTransaction,m_AccountTransaction);
				}

				//create an account transaction collection
				IAccountTransactionCollection objAccountTransactions=(NewComponent(m_ACCOUNTTRANSACTIONSMoniker) as IAccountTransactionCollection);
				if(objAccountTransactions!=null)
				{
					this.CompList.Add(objAccountTransactions,m_AccountTransactions);
				}

				//create an deposit transaction
				IDepositTransaction objDepositTransaction=(NewComponent(m_DEPOSITTRANSACTIONMoniker) as IDepositTransaction);
				if(objDepositTransaction!=null)
				{
					this.CompList.Add(objDepositTransaction,m_DepositTransaction);
				}

				//create an deposit transaction collection
				IDepositTransactionCollection objDepositTransactions=(NewComponent(m_DEPOSITTRANSACTIONSMoniker) as IDepositTransactionCollection);
				if(objDepositTransactions!=null)
				{
					this.CompList.Add(objDepositTransactions,m_DepositTransactions);
				}

				//create dispute object
				IDispute objDispute=(NewComponent(m_DISPUTEMoniker,CurrentUser) as IDispute);
				if(objDispute!=null)
				{
					this.CompList.Add(objDispute,m_DISPUTE);
				}

			}
			return result;
		}
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}

		public override Result InitView(object p_PaymentKey)
		{
			Result result = Result.Success;

			// Does the user have the security privileges to view this page
			if (CurrentUser.HasAccess(accid_Payment_View))
			{
			    // The base viewer is started before the key is checked, so navigation works even
			    // if this payment cannot be shown. Without the view right, nothing happens and
			    // success is returned.
			    result+=InitInfoViewer(p_PaymentKey,m_Payment);
				
				if(result.IsSuccess)
				{
					if(p_PaymentKey!=null)
					{
						IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
						if(objPayment!=null)
						{
							// Only the key is set here. The payment itself is loaded later, in
							// InitialLoad through LoadAndRenderPage.
							objPayment.PaymentKey=Converter.CastToInt(p_PaymentKey);

							//call the openwindow
							result+=this.OpenWindow(this.PageUrl,m_PAGEWIDTH,m_PAGEHEIGHT);
						}
						else
						{
							result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"Null Payment Object in complist in InitView( Object p_paymentKey)");
						}
					}
					else
					{
					    result+=new Result(this,ResultCodesApplet.NULLPaymentKey,ResultSeverity.Error,"Invalid  Payment key in InitView( Object p_paymentKey)");
					}
				}					
			}

			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result+=base.InitialLoad();
			if(result.IsSuccess)
			{
				result+=this.LoadAndRenderPage();
			}

			return result;
		}

		public override Result InfoNextButtonClicked(object p_PaymentKey, bool p_bWindowClosed)
		{
			Result result = Result.Success;
			if(p_PaymentKey!=null)
			{				
				result += base.InfoNextButtonClicked(p_PaymentKey, p_bWindowClosed);

				// A key that converts to the null string default would load nothing, so the page
				// is only re-rendered for a real key.
				if (  result.IsSuccess && p_PaymentKey != null && 
				Converter.CastToString(p_PaymentKey) != NullDefault.StringDefault)
				{
				   result += LoadAndRenderPage();
				}
			}
			return result;
		}

		public override Result InfoPreviousButtonClicked(object p_PaymentKey, bool p_bWindowClosed)
		{
			Result result = Result.Success;
			if(p_PaymentKey!=null)
			{				
				result += base.InfoPreviousButtonClicked(p_PaymentKey, p_bWindowClosed);

				if (  result.IsSuccess && p_PaymentKey != null && 
				Converter.CastToString(p_PaymentKey) != NullDefault.StringDefault)
				{
					result += LoadAndRenderPage();					
				}
			}
			return result;
		}

		public Result OnClickModifyPaymentInformationLink()
		{
			Result result=Result.Success;
			if(CurrentUser.HasAccess(m_MODIFYPAYMENTAccessRight))
			{
				//get the payment object from complist
				IPayment pay=(CompList.GetByID(m_Payment) as IPayment);
				if(pay!=null)
				{
					result+=this.CallChildApplet(m_MODIFYPAYMENTApplet,new EventDelegate(OnModifyPaymentPopupClosed),Converter.CastToString(pay.PaymentKey));
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickModifyPaymentInformationLink().");
				}
			}
			return result;
		}

		public Result OnClickBatchNumberLink()
		{
			Result result = Result.Success;

			//get the payment object from complist
			IPayment pay=(CompList.GetByID(m_Payment) as IPayment);
			if(pay!=null)
			{
				result+=CallChildApplet(m_PAYMENTBATCHInfoViewerApplet,null,pay.PaymentBatch.BatchKey );
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickBatchNumberLink().");
			}
		
			return result;
		}


		public Result OnClickReversePaymentLink()
		{
			Result result = Result.Success;

			if(CurrentUser.HasAccess(m_REVERSEPAYMENTAccessRight))
			{
				//get the payment object from complist
				IPayment pay=(CompList.GetByID(m_Payment) as IPayment);
				if(pay!=null)
				{
					// A reversal from this link takes effect immediately, with no confirmation and
					// no child applet. The null-default date passed here is left for
					// ReversePayment to interpret.
					result+=pay.ReversePayment(NullDefault.DateTimeDefault);
					if(result.IsSuccess)
					{
						result+=this.RenderInfoViewerPage(pay);

					}
					else
					{
						result+=new Result(this,0,ResultSeverity.Error,"ReversePyment method has failed in OnClickReversePaymentLink().");
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickReversePaymentLink().");
				}
			}
			return result;
		}

		public Result OnClickTransferToAccountLink()
		{
			Result result = Result.Success;
			if(CurrentUser.HasAccess(m_TRANSFERPAYMENTAccessRight))
			{
				//get the payment object from complist
				IPayment pay=(CompList.GetByID(m_Payment) as IPayment);
				if(pay!=null)
				{
					result+=CallChildApplet(m_TRANSFERPAYMENTAPPLETMoniker,new EventDelegate(OnTransferPaymentPopupClosed),pay.PaymentKey);
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickTransferToAccountLink().");
				}
			}

			return result;
		}

		public Result OnTransferPaymentPopupClosed(params object [] p_Return)
		{
			Result result=Result.Success;
			// The child applet returns values only when something was saved. If it was cancelled,
			// the page is left as it is.
			if(p_Return!=null && p_Return.Length>0)
			{
				result+=LoadAndRenderPage();
			}

			return result;
		}

		public Result OnClickResolvePaymentLink()
		{
			Result result = Result.Success;

			if(CurrentUser.HasAccess(m_RESOLVEPAYMENTAccessRight))
			{
				//get the payment object from complist
				IPayment pay=(CompList.GetByID(m_Payment) as IPayment);
				if(pay!=null)
				{
					result+=CallChildApplet(m_RESOLVEPAYMENTApplet,new EventDelegate(OnResolvePaymentPopupClosed),pay.PaymentKey);
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickResolvePaymentLink().");
				}
			}
		
			return result;
		}

		public Result OnClickApplyPaymentLink()
		{
			Result result = Result.Success;

			if(CurrentUser.HasAccess(m_APPLYALERTPAYMENTAccessRight))
			{
				//get the payment object from complist
				IPayment pay=(CompList.GetByID(m_Payment) as IPayment);
				if(pay!=null)
				{
					// Applying an alert payment takes effect immediately, and the page is then
					// re-rendered from the same object without reloading it.
					result+=pay.ApplyAlertPayment(NullDefault.DateTimeDefault);
					if(result.IsSuccess)
					{
						//render the info viewer page
						result+=this.RenderInfoViewerPage(pay);
					}
					else
					{
						result+=new Result(this,0,ResultSeverity.Error,"ApplyAlertPayment method has failed in OnClickApplyPaymentLink().");
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickApplyPaymentLink().");
				}
			}
			return result;
		}

		public Result OnClickAccountNoLink()
		{
			Result result = Result.Success;

			//get the payment object from complist
			IPayment pay=(CompList.GetByID(m_Payment) as IPayment);
			if(pay!=null)
			{
				int nAccountKey = pay.Account.AccountKey;
				//check accountkey is not min value
				if(nAccountKey>1)
				{
					result+=CallChildApplet(m_ACCOUNTINFORMATIONVIEWERApplet,null,nAccountKey);
				}
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickAccountNoLink().");
			}
			return result;
		}

		public Result OnClickCustomerBillZoom(params object[] p_Return)
		{
			Result result = Result.Success;
			if(p_Return!= null)
			{
				if(p_Return.Length>0)
				{
					int nBillKey = Converter.CastToInt(p_Return[0]);
					result+=CallChildApplet(m_BILLINFOVIEWERMoniker,null,nBillKey);
				}
			}
			return result;
		}

		public Result OnClickDepositTransactionNumberZoom(params object [] DepTranNumber)
		{
			Result result = Result.Success;
			//get the grdTransactions control from the control list
			GridState objGridState=(GridState)this.GetControlValueContaining( "grdDepositTransaction");
			// The grid state is only checked for presence. The clicked transaction number comes
			// from the parameters, and an empty parameter array is reported as a missing control.
			if(objGridState!=null && DepTranNumber.Length>NullDefault.IntDefault)
			{
				// The "D_" prefix tells the transaction viewer that the number is a deposit
				// transaction. Account transaction zooms pass the plain number instead.
				result+=CallChildApplet(m_TRANSACTIONINFOVIEWERMoniker,null,"D_"+DepTranNumber[0]);
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"Unable to find control grdTransactions in OnClickTransactionNumber().");
			}
			return result;
		}


		public Result OnClickAccountTransactionNumberZoom(params object [] p_Return)
		{
			Result result = Result.Success;
			if(p_Return!= null)
			{
				if(p_Return.Length>0)
				{
					int AccTranNumber = Converter.CastToInt(p_Return[0]);										
		           result+=CallChildApplet(m_TRANSACTIONINFOVIEWERMoniker,null,AccTranNumber);
				}
			}
			return result;
		}


		/// <summary>
		/// this method will open the upatespecificbills applet
		/// </summary>
		/// <returns></returns>
		public Result OnClickPaymentToSpecificBills()
		{
			Result result = Result.Success;

			//get the payment object from complist
			IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
			if(objPayment!=null)
			{
				result+=CallChildApplet( m_PAYMENTSPECIFICBILLSUPDATEMoniker,null,objPayment.PaymentKey );
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickPaymentToSpecificBills().");
			}
		    return result;
		}


		/// <summary>
		/// The method calls during the NSF hyperlink click
		/// </summary>
		/// <returns>Result</returns>
        public Result OnClickNSFPaymentReversal()
		{
			Result result = Result.Success;

			//get the payment object from complist
			IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
			if(objPayment!=null)
			{
				//check payment current status
				if(objPayment.Status.Equals(m_APPLYPaymentStatus) || objPayment.Status.Equals(m_OVERPaymentStatus) || objPayment.Status.Equals(m_OVERAPPLIEDPaymentStatus))
				{
                   //Fetch message text for confirmation message.
					string sMessageText=NullDefault.StringDefault;
					result+=GetMessage(m_PAYMENTNSF,out sMessageText);

					//open confirmation message box
					if(sMessageText.Length>0)
					{
						result+=OpenMessageBox(sMessageText,CmdShowMessageBox.MessageBoxType.Question,new EventDelegate(ProcessNSFPaymentReversal) ,CmdShowMessageBox.MessageBoxButton.No | CmdShowMessageBox.MessageBoxButton.Yes);
					}

					//check for any error
					if(!result.IsSuccess)
					{
						result+=new Result(this,0,ResultSeverity.Error,"Unable to open confirmation message box in OnClickNSFPaymentReversal().");
					}
				}
				else
				{
					result+=this.OpenMessageBox("NSF Payment with status "+Converter.CastToString(objPayment.Status)+" cannot be reversed."
						,CmdShowMessageBox.MessageBoxType.Stop
						,null
						,CmdShowMessageBox.MessageBoxButton.OK);
				}
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in OnClickNSFPaymentReversal().");
			}
			return result;
		}
		
		/// <summary>
		/// Method to process NSF Payment reversal
		/// </summary>
		/// <param name="p_objParams">Object[] containing as first param the answer of the confirmation message box</param>
		/// <returns>Result</returns>
		public Result ProcessNSFPaymentReversal(params object[] p_objParams)
		{
			Result result = Result.Success;
			// The first element carries the button the user pressed. Only "Yes" goes on, and a
			// "No" answer returns success without doing anything.
			if(p_objParams[0].Equals("Yes"))
			{
				//get the payment object from complist
				IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
				if(objPayment!=null)
				{
						// call the reverse payment page
						result+=CallChildApplet(m_REVERSEPAYMENTAPPLETMoniker,new EventDelegate(OnCloseNSFPaymentReversal),objPayment.PaymentKey,true);
					
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in ProcessNSFPaymentReversal().");
				}
			}
			return result;
		}

		/// <summary>
		/// Method call after the Close or finish of the NSF payment reversal page.
		/// </summary>
		/// <param name="p_objNSFPaymentReversal">values returned by the reverse payment page.</param>
		/// <returns>Result</returns>
        public Result  OnCloseNSFPaymentReversal(params object[] p_objNSFPaymentReversal)
		{
			Result result=Result.Success;
			//get the payment object from complist
			IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
			if(objPayment!=null)
			{
				// load the payment pbject
				result+=objPayment.LoadByKey();
				if(result.IsSuccess)
				{
					//render the info viewer page 
					result+=RenderInfoViewerPage(objPayment);

					if(result.IsSuccess)
					{
						// NSF visibility is reset after the render, because the new status can
						// make the link invalid.
						if(objPayment.Status.Equals(m_APPLYPaymentStatus) || objPayment.Status.Equals(m_OVERPaymentStatus) || objPayment.Status.Equals(m_OVERAPPLIEDPaymentStatus))
						{
							//show the NSF link
							result+=SetControlAttribute(GetDecoratedName("ttNSF"),"Visible",true);
						}
						else
						{
							//hide the NSF link
							result+=SetControlAttribute(GetDecoratedName("ttNSF"),"Visible",false);
						}
					}
				}
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClosePaymentReversal().");
			}
			return result;
		}

		/// <summary>
		/// The method calls during the Reversal hyperlink click
		/// </summary>
		/// <returns>Result</returns>
		public Result OnClickPaymentReverse()
		{
			Result result = Result.Success;
			if(CurrentUser.HasAccess(m_REVERSEPAYMENTAccessRight))
			{
				//get the payment object from complist
				IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
				if(objPayment!=null)
				{
					//check payment current status
					if(objPayment.Status.Equals(m_APPLYPaymentStatus) || objPayment.Status.Equals(m_OVERPaymentStatus) || objPayment.Status.Equals(m_OVERAPPLIEDPaymentStatus))
					{
                        //Fetch message text for confirmation message.
						string sMessageText=NullDefault.StringDefault;
						result+=GetMessage(m_PAYMENTREVERSE,out sMessageText);

						//open confirmation message box
						if(sMessageText.Length>0)
						{
							result+=OpenMessageBox(sMessageText,CmdShowMessageBox.MessageBoxType.Question,new EventDelegate(ProcessPaymentReversal) ,CmdShowMessageBox.MessageBoxButton.No | CmdShowMessageBox.MessageBoxButton.Yes);
						}

						//check for any error
						if(!result.IsSuccess)
						{
							result+=new Result(this,0,ResultSeverity.Error,"Unable to open confirmation message box in OnClickPaymentReverse().");
						}
					}
					else
					{
						result+=this.OpenMessageBox("Payment with status "+Converter.CastToString(objPayment.Status)+" cannot be reversed."
							,CmdShowMessageBox.MessageBoxType.Stop
							,null
							,CmdShowMessageBox.MessageBoxButton.OK);
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in OnClickPaymentReverse().");
				}
			}
			return result;
		}

		/// <summary>
		/// Method to process Payment reversal
		/// </summary>
		/// <param name="p_objParams">Object[] containing as first param the answer of the confirmation message box</param>
		/// <returns>Result</returns>
		public Result ProcessPaymentReversal(params object[] p_objParams)
		{
			Result result = Result.Success;
			if(p_objParams[0].Equals("Yes"))
			{
				//get the payment object from complist
				IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
				if(objPayment!=null)
				{
					// call the reverse payment page
					result+=CallChildApplet(m_REVERSEPAYMENTAPPLETMoniker,new EventDelegate(OnClosePaymentReversal),objPayment.PaymentKey,false);
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in ProcessPaymentReversal().");
				}
			}
			return result;
		}

		/// <summary>
		/// Method call after the Close or finish of the payment reversal page.
		/// </summary>
		/// <param name="p_objPaymentReversal">values returned by the reverse payment page.</param>
		/// <returns>Result</returns>
        public Result OnClosePaymentReversal(params object [] p_objPaymentReversal)
		{
			Result result = Result.Success;
			//get the payment object from complist
			IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
			if(objPayment!=null)
			{
				// load the payment pbject
				result+=objPayment.LoadByKey();
				if(result.IsSuccess)
				{
					//render the info viewer page 
					result+=RenderInfoViewerPage(objPayment);

					// Unlike the NSF handler, this visibility step runs even when the render
					// failed.
					if(objPayment.Status.Equals(m_APPLYPaymentStatus) || objPayment.Status.Equals(m_OVERPaymentStatus) || objPayment.Status.Equals(m_OVERAPPLIEDPaymentStatus))
					{
						//show the NSF link
						result+=SetControlAttribute(GetDecoratedName("ttNSF"),"Visible",true);
					}
					else
					{
						//hide the NSF link
						result+=SetControlAttribute(GetDecoratedName("ttNSF"),"Visible",false);
					}

				}
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClosePaymentReversal().");
			}
			return result;
		}

		public Result OnClickReceivedByLink()
		{
			Result result = Result.Success;

			//get the payment object from complist
			IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
			if(objPayment!=null)
			{
				result+=CallChildApplet(m_EMPLOYEEInfoViewerApplet,null,objPayment.ReceivedBy.EmployeeID);
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickReceivedByLink().");
			}
			return result;
		}

		public Result OnClickResolvedByLink()
		{
			Result result = Result.Success;

			//get the payment object from complist
			IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
			if(objPayment!=null)
			{
				result+=CallChildApplet(m_EMPLOYEEInfoViewerApplet,null,objPayment.ResolvedBy.EmployeeID);
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in OnClickResolvedByLink().");
			}
			return result;
		}

	    public Result OnResolvePaymentPopupClosed(params object[] p_Return)
		{
			Result result=Result.Success;
			if(p_Return!=null && p_Return.Length>0)
			{
				result+=LoadAndRenderPage();
			}
			return result;
		}

		public Result OnModifyPaymentPopupClosed(params object [] p_Return)
		{
			Result result=Result.Success;
			if(p_Return!=null && p_Return.Length>0)
			{
				// After modify payment applet is close reloaded the infoviewer page.

				result+=LoadAndRenderPage();
			}

			return result;
		}

		/// <summary>
		/// The method calls during the Dispute hyperlink click
		/// </summary>
		/// <returns>Result</returns>
		public Result OnClickDispute()
		{
			Result result = Result.Success;

			//get the payment object from complist
			IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
			if(objPayment!=null)
			{
				//call the manage dispute applet
				result+=CallChildApplet(m_MANAGEDSIPUTEAPPLETMoniker,new EventDelegate(OnDisputeClose),0,0L,objPayment.PaymentKey);
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Dispute object in COMPLIST in OnClickDispute().");
			}

			return result;
		}

		/// <summary>
		/// Method call after the Close or finish of Managedispute page.
		/// </summary>
		/// <param name="p_objPayment">object containg paymentkey.</param>
		/// <returns>Result</returns>
		public Result OnDisputeClose(params object[] p_objPayment)
		{
			Result result=Result.Success;

			if(p_objPayment!=null&&p_objPayment.Length>0)
			{
				int nPaymentKeyValue=Converter.CastToInt(p_objPayment[0]);
                //a returned value of 1 means the page is not reloaded
				if(nPaymentKeyValue != 1)
				{
					if(result.IsSuccess)
					{
						//Render the info viewer page.
						result+=LoadAndRenderPage();
					}
				}
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLPaymentKey,ResultSeverity.Error,"Payment Key not found in OnDisputeClose().");
			}

			return result;
		}
		/// <summary>
		/// The method calls during the Dispute Code hyperlink click
		/// </summary>
		/// <returns>Result</returns>
		public Result OnClickDisputeCode()
		{
			Result result = Result.Success;
			IDispute objDispute=(CompList.GetByID(m_DISPUTE) as IDispute);
			if(objDispute!=null)
			{
				
				//call the dispute info viewer applet
				long lModifyAction=0;
                // The payment key is taken from the dispute object that LoadDisputedPayment filled
                // during the last render.
                result+=CallChildApplet(m_DISPUTEINFOVIEWERAPPLETMoniker,new EventDelegate(OnDisputeCodeClose),0,lModifyAction,objDispute.Payment.PaymentKey);
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Dispute object in COMPLIST in OnClickDisputeCode().");
			}
			return result;
		}

		/// <summary>
		/// Method call after the Close or finish of page.
		/// </summary>
		/// <param name="p_objDispute">object containing Dispute.</param>
		/// <returns>Result</returns>
		public Result OnDisputeCodeClose(params object[] p_objDispute)
		{
			Result result=Result.Success;

			result+=LoadAndRenderPage();
			return result;
		}

		/// <summary>
		/// The method calls during the Assignedto name hyperlink click
		/// </summary>
		/// <returns>Result</returns>
		public Result OnClickAssignedToName()
		{
			Result result=Result.Success;
			IDispute objDispute=(CompList.GetByID(m_DISPUTE) as IDispute);
			if(objDispute!=null)
			{
				//call the employee info viewer applet
				result+=CallChildApplet(m_EMPLOYEEInfoViewerApplet,new EventDelegate(OnAssignedToNameClose),objDispute.AssignedTo.EmployeeID);
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Dispute object in COMPLIST in OnClickAssignedToName().");
			}
			return result;
		}

		/// <summary>
		/// Method call after the Close or finish of the EmployeeInfoViewer page.
		/// </summary>
		/// <param name="p_objDispute">object containing Dispute.</param>
		/// <returns>Result</returns>
		public Result OnAssignedToNameClose(params object[] p_objDispute)
		{
			Result result=Result.Success;
			result+=LoadAndRenderPage();
			return result;
		}


		#region private methods

		/// <summary>
		/// Method to fetch a message text from the local string resources.
		/// </summary>
		/// <param name="p_sMessageID">string message id</param>
		/// <param name="p_sMessageText">message text</param>
		/// <returns>Result</returns>
		private Result GetMessage(string p_sMessageID,out string p_sMessageText)
		{
			Result result = Result.Success;
			p_sMessageText=NullDefault.StringDefault;
			// With an empty id nothing is looked up and the text stays at the string default.
			// Callers treat an empty text as "do not ask".
			if(p_sMessageID.Length>NullDefault.IntDefault)
			{
				//Loading message text
				result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref p_sMessageText,this ,p_sMessageID);
			}
			return result;
		}


		/// <summary>
		/// Method called on load page and after every hyperlink clicked event.
		/// </summary>
		/// <returns>Result</returns>
		private Result LoadAndRenderPage()
		{
			Result result=Result.Success;

			//get the payment object from complist
			IPayment objPayment=(CompList.GetByID(m_Payment) as IPayment);
			if(objPayment!=null)
			{
				result+=objPayment.LoadByKey();
				if(result.IsSuccess)
				{
					// A successful load that finds no row still counts as success. It is checked
					// separately so that a missing payment is reported instead of rendering empty
					// fields.
					if(!result.IsNoDataFound)
					{
						//render the info viewer page
						result+=RenderInfoViewerPage(objPayment);
					}
					else
					{
						result+=new Result(this,ResultCodesApplet.NOTFOUNDData,ResultSeverity.Error,"Payment record is not found in LoadAndRenderPage().");
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Unable to load Payment in LoadAndRenderPage().");
				}
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Payment object in COMPLIST in LoadAndRenderPage().");
			}

			return result;
		}

	    /// <summary>
		/// Method to render the payment info viewer page
		/// </summary>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderInfoViewerPage(IPayment p_objPayment)
		{
			Result result=Result.Success;

			//SwapView
            result+=SwapView("uccPaymentInfo",PagePath+"/"+m_PaymentInformationASCX);

			GroupArea objMainArea=(GroupArea)FindControl("gaMain");
			if(objMainArea!=null)
			{
				DynamicGUI objDynamicGUI=new DynamicGUI(objMainArea);
				if(objDynamicGUI!=null)
				{
					//render PAYMENT SECTION
					result+=RenderPaymentSection(objDynamicGUI,p_objPayment);				
					if(result.IsSuccess)
					{
						// Render STATUS SECTION
						objDynamicGUI.SetToDefaultParent();
						result+=RenderStatusSection(objDynamicGUI,p_objPayment);
						// The reversal and information sections are only built when the status
						// section succeeded. The transaction section additionally needs the
						// information section to succeed.
						if(result.IsSuccess)
						{
							if(result.IsSuccess)
							{
							// Render Specific Bills and PaymentReversalSection
							objDynamicGUI.SetToDefaultParent();
							 result+=RenderPaySpecificBillsAndPaymentReversalSection(objDynamicGUI,p_objPayment);
							}
							else
							{
								result+=new Result(this,0,ResultSeverity.Error,"Method RenderPaySpecificBillsAndPaymentReversalSection() of creating runtime controls  has failed in RenderInfoViewerPage().");
							}

							//render INFORMATION SECTION
							objDynamicGUI.SetToDefaultParent();
						    result+=RenderInformationSection(objDynamicGUI,p_objPayment);
							if(result.IsSuccess)
							{
							// Render TRANSACTION SECTION
							objDynamicGUI.SetToDefaultParent();
							result+=RenderTransactionSection(objDynamicGUI,p_objPayment);
							}
							else
							{
								result+=new Result(this,0,ResultSeverity.Error,"Method RenderInformationSection() of creating runtime controls  has failed in RenderInfoViewerPage().");
							}
						}
						else
						{
							result+=new Result(this,0,ResultSeverity.Error,"Method RenderStatusSection()of creating runtime controls has failed in RenderInfoViewerPage().");
						}
					}
					else
					{
						result+=new Result(this,0,ResultSeverity.Error,"Method RenderPaymentSection() of creating runtime controls has failed in RenderInfoViewerPage().");
					}
				}
				else
				{
					result+=new Result(this,0,ResultSeverity.Error,"Unable to load DynamicGUI file in RenderInfoviewerPage().");
				}
			}
			else
			{
			    result+=new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"Unable to find group-area in RenderInfoviewerPage().");
			}

			return result;
		}

		/// <summary>
		/// Method to render payment section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderPaymentSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			// check whether payment is disputed or the account is omitted or replaced
			if(p_objPayment.IsDisputed || p_objPayment.Account.Status==AccountStatus.Omitted || p_objPayment.Account.Status==AccountStatus.Replaced)
			{
				Welririx.UI.Web.Controls.Label objDisputeLabel=this.FindControl( m_DISPUTELabel)as Welririx.UI.Web.Controls.Label;
				if(objDisputeLabel!=null)
				{
					//label should not shown
					objDisputeLabel.Visible=false;
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"Unable to find label in RenderPaymentSection().");
				}
			}

			//Add PAYMENT group area
			result+=p_objDynamicGUI.AddGroupArea("gaSectionPayment","PAYMENT",m_ICON_Payment);

			//set parent to "gaSectionPayment"
			p_objDynamicGUI.SetParent("gaSectionPayment");

			//Adding template for payment information
			string sPaymentInformation="{0} {1} {2}{3}";
			sPaymentInformation+="Trace # "+ p_objPayment.TraceNumber;			
			

			result+=p_objDynamicGUI.AddTextTemplate("ttPaymentInformation",sPaymentInformation,500,true,"BulletImage.gif");

			//set parent to "ttPaymentInformation"
			p_objDynamicGUI.SetParent("ttPaymentInformation");

			//Adding Batch number label
			result+=p_objDynamicGUI.AddLabel("ttPaymentInformationChildLabel1","Batch #");

			result+=p_objDynamicGUI.AddLabel("ttPaymentInformationChildLabel2","&nbsp;","",true);
			result+=p_objDynamicGUI.AddLabel("ttPaymentInformationChildLabel3","<B>"+p_objPayment.PaymentBatch.Number+"</B>","OnClickBatchNumberLink",true);
	
			result+=p_objDynamicGUI.AddLabel("ttPaymentInformationChildLabel4","&nbsp;","",true);
			return result;
		}

		/// <summary>
		/// Method to render status section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderStatusSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;


		// The empty status is a payment that has no status yet. It is shown as not applied, and it
		// is the only case besides transfer where Modify Payment can appear here. Any status not
		// listed in this switch renders no STATUS section, but the dispute block below still runs.
		switch(p_objPayment.Status)
		{
		case "":
			{
				// add group area for the STATUS section
				result+=p_objDynamicGUI.AddGroupArea("gaSectionStatus","STATUS",m_ICON_Status);

				// set the parent for further creation of controls
				p_objDynamicGUI.SetParent("gaSectionStatus");

				// add text template for status
				result+=p_objDynamicGUI.AddTextTemplate("ttStatus","{0}",300,true,"BulletImage.gif");

				// set the parent
				p_objDynamicGUI.SetParent("ttStatus");

				// add label to show payment not applied
				result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel1","Payment not applied ");

				// set the parent
				p_objDynamicGUI.SetParent("gaSectionStatus");

				// check for user has access to modify the payment
				// check for payment has been applied or not ( RegisterTransactionNumber <=1) then show modify payment link 
				if(result.IsSuccess && CurrentUser.HasAccess(m_MODIFYPAYMENTAccessRight) && p_objPayment.CashRegisterTransNumber.RegisterTransactionNumber<=1 )
				{
					// add link to modify payment
					result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel2","Modify Payment Information","OnClickModifyPaymentInformationLink",true,DynamicGUI.ControlAlignment.Right,false);
						
				}

				break;
			}
		// OAPL shares the applied layout. OVER has its own layout that shows the overpaid amount.
		case m_APPLYPaymentStatus:
		case m_OVERPaymentAppliedStatus://new state "OAPL"
			{
				// For APPLY and OVERAPPLIED status
				result+=RenderApplyStatusSection(p_objDynamicGUI,p_objPayment);
				break;
			}
		case m_UNMATCPaymentStatus:
			{
				// For UNMATCHED status
				result+=RenderUnmatchStatusSection(p_objDynamicGUI,p_objPayment);
				break;
			}
		case m_ALERTPaymentStatus:
			{
				// For Alert status
				result+=RenderAlertStatusSection(p_objDynamicGUI,p_objPayment);
				break;
			}
		case m_OVERPaymentStatus:
			{
				// For  OVERAPPLIED status
				result+=RenderOverStatusSection(p_objDynamicGUI,p_objPayment);
				break;
			}
		case  m_RESOLVPaymentStatus:
			{
				// For RESOLVED status
				result+=RenderResolveStatusSection(p_objDynamicGUI,p_objPayment);
				break;
			}
		case m_REVERSPaymentStatus:
			{
				// For payment Reversal status
				result+=p_objDynamicGUI.AddGroupArea("gaSectionStatus","STATUS",m_ICON_Status);

				// set the parent for further creation of controls
				p_objDynamicGUI.SetParent("gaSectionStatus");

				// add text template for status
				result+=p_objDynamicGUI.AddTextTemplate("ttStatus","{0}",300,true,"BulletImage.gif");

				// set the parent
				p_objDynamicGUI.SetParent("ttStatus");

				//payment reversal status
				result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel1","Payment reversed");

				// set the parent
				p_objDynamicGUI.SetParent("gaSectionStatus");

				// add text templates
				result+=p_objDynamicGUI.AddTextTemplate("ttReversalReason","{0}",300,true,"BulletImage.gif");
				p_objDynamicGUI.SetParent("ttReversalReason");

				// Say "Reversal Reason TA - Test Payment Reversal Code"
				string sPaymentReversal="Reversal Reason "+ p_objPayment.PaymentReversalCode.Code+ " - "+ p_objPayment.PaymentReversalCode.Description;
				result+=p_objDynamicGUI.AddLabel("ttReversalLabel",sPaymentReversal);

				break;
			}
		case m_TRANSFERPaymentStatus:
			{
				//for XFER - Transfer status
				result+=RenderTransferStatusSection(p_objDynamicGUI,p_objPayment);
				break;			
			}

		default:
			break;
		}
	
		// Dispute details are added under gaSectionStatus for every status. This relies on each
		// case above having created that group area; for statuses that build nothing, the dispute
		// labels have no STATUS parent.
		if(result.IsSuccess)
		{
			IDispute objDispute=(CompList.GetByID(m_DISPUTE) as IDispute);
			if(objDispute!=null)
			{
				// load dispute information for the payment
				result+=LoadDisputedPayment(p_objPayment.PaymentKey,objDispute);
				if(result.IsSuccess)
				{
					// No-data is a normal outcome meaning the payment has no dispute, and nothing
					// is rendered for it. Only a failed load is reported as an error.
					if(!result.IsNoDataFound)
					{
						//render the disputed information
						result+=RenderDisputedInfo(p_objDynamicGUI,p_objPayment,objDispute);
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Unable to load disputed Payment record in RenderStatusSection().");
				}
		    }
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"Null dispute object in COMPLIST in RenderStatusSection().");
			}
		}

			return result;
	    }

		/// <summary>
		/// Method to render over status section in PAYMENT STATUS section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderOverStatusSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			//add group area for the STATUS section
			result+=p_objDynamicGUI.AddGroupArea("gaSectionStatus","STATUS",m_ICON_Status);
			if(result.IsSuccess)
			{
				//get the over applied amount
				decimal decOverAmount;
				//get the account transaction object from complist
				IAccountTransaction objAccountTransaction=(CompList.GetByID(m_AccountTransaction) as IAccountTransaction);
				if(objAccountTransaction!=null)
				{
					// The overpaid amount is read from account transactions, not from the payment.
					// For example, it could be shown as "Overpayment $12,779.87".
					result+=objAccountTransaction.GetOverPaymentAmount(p_objPayment.PaymentKey,out decOverAmount);
					if(result.IsSuccess)
					{
						// set the parent for further creation of controls
						p_objDynamicGUI.SetParent("gaSectionStatus");

						// add text template for status
						result+=p_objDynamicGUI.AddTextTemplate("ttPaymentOperation","{0}",300,true,"BulletImage.gif");

						// set the parent
						p_objDynamicGUI.SetParent("ttPaymentOperation");

						// Say "Overpayment $12,779.87"
						result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel1","Overpayment "+decOverAmount.ToString("C"));
					}

					// check the reverse access right and that the account status is not in Omitted state
					if(result.IsSuccess && CurrentUser.HasAccess(m_REVERSEPAYMENTAccessRight) && p_objPayment.Account.Status!=AccountStatus.Omitted)
					{
						// set the parent for further creation of controls
						p_objDynamicGUI.SetParent("gaSectionStatus");
						
						//add link to reverse payment.
						result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel2","Reverse Payment","OnClickPaymentReverse",true,DynamicGUI.ControlAlignment.Right,false);
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"AccountTransaction objcet is null in RenderOverStatusSection");
				}
			}

			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderOverStatusSection().");
			}
			return result;
		}

		/// <summary>
		/// Method to render unmatch status section in PAYMENT STATUS section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderUnmatchStatusSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			//add group area for the STATUS section
			result+=p_objDynamicGUI.AddGroupArea("gaSectionStatus","STATUS",m_ICON_Status);

			// set the parent for further creation of controls
			p_objDynamicGUI.SetParent("gaSectionStatus");

			// add text template for status
			result+=p_objDynamicGUI.AddTextTemplate("ttStatus","{0}",300,true,"BulletImage.gif");

			// set the parent
			p_objDynamicGUI.SetParent("ttStatus");

			// Say "Payment unmatched "
			result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel1","Payment unmatched ");

			// Transfer and resolve links depend on separate rights, so either one, both or neither
			// can appear beside an unmatched payment.
			if(result.IsSuccess)
			{
				if(CurrentUser.HasAccess(m_TRANSFERPAYMENTAccessRight))
				{
					// set the parent for further creation of controls
					p_objDynamicGUI.SetParent("gaSectionStatus");
					//add link to transfer to correct account
					result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel2","Transfer To Correct Account","OnClickTransferToAccountLink",true,DynamicGUI.ControlAlignment.Right,false);
				}

				// set the parent for further creation of controls
				p_objDynamicGUI.SetParent("gaSectionStatus");

				// add text template for status
				result+=p_objDynamicGUI.AddTextTemplate("ttPaymentOperation","{0}",300,true,"BulletImage.gif");

				// set the parent
				p_objDynamicGUI.SetParent("ttPaymentOperation");


				// Say "Account # ... not found"
				result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel1","Account # "+p_objPayment.AccountNumber+" not found");

				if(result.IsSuccess && CurrentUser.HasAccess(m_RESOLVEPAYMENTAccessRight))
				{
					// set the parent for further creation of controls
					p_objDynamicGUI.SetParent("gaSectionStatus");

					// Say "Resolve Payment"
					result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel2","Resolve Payment","OnClickResolvePaymentLink",true,DynamicGUI.ControlAlignment.Right,false);
				}
			}

			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderUnmatchsStatusSection().");
			}

			return result;
		}

		/// <summary>
		/// Method to render applied status section in PAYMENT STATUS section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderApplyStatusSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			//get the description corresponding to this status
			string sPaymentDescription=NullDefault.StringDefault;

			//add group area for the STATUS section
			result+=p_objDynamicGUI.AddGroupArea("gaSectionStatus","STATUS",m_ICON_Status);

			// set the parent for further creation of controls
			p_objDynamicGUI.SetParent("gaSectionStatus");
			
            // Three cases follow, keyed on how an unmatched payment was resolved. An empty
            // resolution means the payment was applied directly. APPL or XFER means it was applied
            // after being unmatched, and only this branch shows who applied it and the "Despite
            // Alert(s)" list. Any other resolution adds nothing under STATUS beyond the group
            // area.
            if (p_objPayment.UnmatchedResolution.Equals(NullDefault.StringDefault))
            {
                // add text template for status
                result += p_objDynamicGUI.AddTextTemplate("ttStatus", "{0}", 300, true, "BulletImage.gif");

                // set the parent
                p_objDynamicGUI.SetParent("ttStatus");
                
                // Say "Payment applied"
                result += p_objDynamicGUI.AddLabel("ttStatusChildLabel1", "Payment applied");

                // set the parent
                p_objDynamicGUI.SetParent("gaSectionStatus");

                if (result.IsSuccess)
                {
                    // check the reverse access right and that the account status is neither omitted nor replaced
                    if (CurrentUser.HasAccess(m_REVERSEPAYMENTAccessRight) &&
                        p_objPayment.Account.Status != AccountStatus.Omitted &&
                        p_objPayment.Account.Status != AccountStatus.Replaced)
                    {
                        // show the Reverse payment option
                        result += p_objDynamicGUI.AddLabel("ttStatusChildLabel2", "Reverse Payment", "OnClickPaymentReverse", true, DynamicGUI.ControlAlignment.Right, false);
                    }

                    // set the parent
                    p_objDynamicGUI.SetToDefaultParent();
                }
            }
            else if (p_objPayment.UnmatchedResolution.Equals(m_APPLPaymentUnmatchedResolution) ||
                    p_objPayment.UnmatchedResolution.Equals(m_TRANSFERPaymentUnmatchedResolution))
            {
                // add text template for status
                result += p_objDynamicGUI.AddTextTemplate("ttStatus", "{0}", 300, true, "BulletImage.gif");

                // set the parent
                p_objDynamicGUI.SetParent("ttStatus");

                // Say "Payment applied"
                result += p_objDynamicGUI.AddLabel("ttStatusChildLabel1", "Payment applied");

                // set the parent
                p_objDynamicGUI.SetParent("gaSectionStatus");

                if (result.IsSuccess)
                {
                    // check the reverse access right and that the account status is neither omitted nor replaced
                    if (CurrentUser.HasAccess(m_REVERSEPAYMENTAccessRight) &&
                        p_objPayment.Account.Status != AccountStatus.Omitted &&
                        p_objPayment.Account.Status != AccountStatus.Replaced)
                    {
                        // show the Reverse payment option
                        result += p_objDynamicGUI.AddLabel("ttStatusChildLabel2", "Reverse Payment", "OnClickPaymentReverse", true, DynamicGUI.ControlAlignment.Right, false);
                    }

                    // check for resolve by
                    if (p_objPayment.ResolvedBy.Contact.Identity.FirstName != NullDefault.StringDefault)
                    {
                        //build the string 'Applied by'
                        sPaymentDescription = "Applied by " + p_objPayment.ResolvedBy.Contact.Identity.FirstName + " " + p_objPayment.ResolvedBy.Contact.Identity.LastName;

                        // check for resolve date time
                        if (Converter.CastToString(p_objPayment.ResolvedDateTime) != NullDefault.StringDefault)
                        {
                            //add the resolve date time
                            sPaymentDescription = sPaymentDescription + " on " + Converter.CastToString(p_objPayment.ResolvedDateTime);
                        }
                    }

                    if (sPaymentDescription != NullDefault.StringDefault)
                    {
                        // add text template for status
                        result += p_objDynamicGUI.AddTextTemplate("ttPaymentOperation", "{0}", 400, true, "BulletImage.gif");

                        // set the parent
                        p_objDynamicGUI.SetParent("ttPaymentOperation");

                        // Say "Applied by ... on ..."
                        result += p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel1", sPaymentDescription);

                        // set the parent
                        p_objDynamicGUI.SetParent("gaSectionStatus");
                    }

                    // This counter does two jobs. It numbers the per-alert control ids
                    // (ttDespiteAlert1, ttDespiteAlert2, ...) so they stay unique, and while it is
                    // still 1 it marks that the heading has not been added yet.
                    int iLabelCount = 1;
                    // set the parent
                    p_objDynamicGUI.SetParent("gaSectionStatus");

                    // An alert is listed only when four things hold: the batch has a posted time,
                    // the alert is a payment alert, its effective date is on or before the
                    // posting, and it has no expiry date or expires after the posting. So an alert
                    // effective on the posting instant is shown, and one expiring at that instant
                    // is not.
                    foreach (IAccountAlert objAccountAlert in p_objPayment.Account.Alerts)
                    {
                        //alerts are shown only if the batch is posted
                        if (p_objPayment.PaymentBatch.PostedDateTime != NullDefault.DateTimeDefault)
                        {
                            //check for payment alerts
                            if (objAccountAlert.AlertDefinition.Type.Equals(AlertDefinitionType.Payment))
                            {
                                //check for the posted datetime and effective datetime
                                if (p_objPayment.PaymentBatch.PostedDateTime >= objAccountAlert.EffectiveDate)
                                {
                                    //check for the posted datetime and expire datetime
                                    if (objAccountAlert.ExpireDate == NullDefault.DateTimeDefault || p_objPayment.PaymentBatch.PostedDateTime < objAccountAlert.ExpireDate)
                                    {
                                        // Alerts with no description are skipped and do not
                                        // advance the counter. The heading therefore appears only
                                        // above the first alert that is actually printed.
                                        if (objAccountAlert.AlertDefinition.Description != NullDefault.StringDefault)
                                        {
                                            //add heading "Despite Alert(s):"
                                            if (iLabelCount == 1)
                                            {
                                                // add text template for status
                                                result += p_objDynamicGUI.AddTextTemplate("ttDespiteAlert", "{0}", 300, true, "BulletImage.gif");

                                                // set the parent
                                                p_objDynamicGUI.SetParent("ttDespiteAlert");
                                                result += p_objDynamicGUI.AddLabel("lblDespiteAlert", "Despite Alert(s):");
                                            }

                                            // set the parent
                                            p_objDynamicGUI.SetParent("gaSectionStatus");

                                            // add the alert definition description
                                            result += p_objDynamicGUI.AddTextTemplateAndLabel("ttDespiteAlert" + iLabelCount, "lblDespiteAlert" + iLabelCount, objAccountAlert.AlertDefinition.Description, 300, DynamicGUI.ControlIndentation.x1);
                                            iLabelCount++;
                                        } //check for alertDesc i.e "" or null
                                    } //check for the posted datetime and expire datetime ENDS
                                }//check for the posted datetime and effective datetime ENDS
                            }//check for the alert type ENDS
                        }
                    }
                }
            }
			
			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderApplyStatusSection().");
			}

			return result;
	}




		/// <summary>
		/// Method to render alert status section in PAYMENT STATUS section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderAlertStatusSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			result+=p_objDynamicGUI.AddGroupArea("gaSectionStatus","STATUS",m_ICON_Status);

			//set the parent
			p_objDynamicGUI.SetParent("gaSectionStatus");

			// add text template for status
			result+=p_objDynamicGUI.AddTextTemplate("ttStatus","{0}",300,true,"BulletImage.gif");

			//set the parent
			p_objDynamicGUI.SetParent("ttStatus");

			//add label with text "Payment not applied"
			result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel1","Payment not applied ");

			//set the parent
	    	p_objDynamicGUI.SetParent("gaSectionStatus");
			
			// To show the alerts
			//look at the payment alerts associated to the account
			//and show the alert description

			int iCtlCounter=1;

			// The Apply Alert Payment link is added before the alert list, so it sits at the top
			// of the STATUS area whether or not any alert qualifies.
			if(result.IsSuccess)
			{
				//show the link if the user has authority to apply an alert payment
				if(CurrentUser.HasAccess(m_APPLYALERTPAYMENTAccessRight))
				{
					//label ControlAlignment
					result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel2","Apply Alert Payment","OnClickApplyPaymentLink",true,DynamicGUI.ControlAlignment.Right,false);
				}
				
				//set the parent
				p_objDynamicGUI.SetParent("gaSectionStatus");

				// The same posted, type and date-window filter is used in RenderApplyStatusSection
				// and RenderResolveStatusForPaymentAlert. A change to the rule has to be made in
				// all three places.
				foreach(IAccountAlert objAccountAlert in p_objPayment.Account.Alerts)
				{
					//alerts are shown only if the batch is posted
					if(p_objPayment.PaymentBatch.PostedDateTime!= NullDefault.DateTimeDefault)
					{
						//check for payment alerts
						if(objAccountAlert.AlertDefinition.Type.Equals(AlertDefinitionType.Payment))
						{
							//check for the posted datetime and effective datetime STARTS
							if(p_objPayment.PaymentBatch.PostedDateTime >= objAccountAlert.EffectiveDate)
							{
								//check for the posted datetime and expire datetime STARTS
								if(objAccountAlert.ExpireDate == NullDefault.DateTimeDefault || p_objPayment.PaymentBatch.PostedDateTime < objAccountAlert.ExpireDate)
								{

									// The Resolve Payment link is attached once, together with the
									// "Due to Alert(s):" heading, when the first alert is printed.
									// The block below adds it only when no alert was printed, so
									// the link never appears twice.
									if(objAccountAlert.AlertDefinition.Description != NullDefault.StringDefault)
									{
										//add heading "Due to Alert(s):" along with the resolve payment link
										if(iCtlCounter==1)
										{
											// add text template for status
											result+=p_objDynamicGUI.AddTextTemplate("ttDueAlert","{0}",300,true,"BulletImage.gif");
											
											//set the parent
											p_objDynamicGUI.SetParent("ttDueAlert");

											result+=p_objDynamicGUI.AddLabel("lblDueAlert","Due to Alert(s):");
											
											// set the parent
											p_objDynamicGUI.SetParent("gaSectionStatus");

											//add resolve payment link
											if(result.IsSuccess && CurrentUser.HasAccess(m_RESOLVEPAYMENTAccessRight))
											{

												//label CheckEmpty
												result+=p_objDynamicGUI.AddLabel("ttPaymentALERTOperationChildLabel2","Resolve Payment","OnClickResolvePaymentLink",true,DynamicGUI.ControlAlignment.Right,false);

												// set the parent
												p_objDynamicGUI.SetParent("gaSectionStatus");

											}
										}

										//add all the alerts 
										//just use the label string without retriving actual message text
										result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttDueAlert"+iCtlCounter,"lblDueAlert"+iCtlCounter,objAccountAlert.AlertDefinition.Description,300,DynamicGUI.ControlIndentation.x1);
										iCtlCounter ++;


									}//check for alertDesc i.e "" or null			
								}//check for the posted datetime and expire datetime ENDS
							}//check for the posted datetime and effective datetime ENDS
						}//check for the alert type ENDS
					}//alert shows only if the batch is posted, just ignore the alerts
				}
			}

			//set the parent
			p_objDynamicGUI.SetParent("gaSectionStatus");

			//if no alerts/block alerts found
			if(iCtlCounter==1 && result.IsSuccess && CurrentUser.HasAccess(m_RESOLVEPAYMENTAccessRight))
			{
				//add the resolve as default
				result+=p_objDynamicGUI.AddLabel("lblTemp","");

				//set the parent
				p_objDynamicGUI.SetParent("gaSectionStatus");

				//label CheckEmpty
				result+=p_objDynamicGUI.AddLabel("ttPaymentALERTOperationChildLabel2","Resolve Payment","OnClickResolvePaymentLink",true,DynamicGUI.ControlAlignment.Right,false);
			}

			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderAlertStatusSection().");
			}

			return result;
		}



		/// <summary>
		/// Method to check wheter payment is posted or not by looking for its account or deposit transactions
		/// </summary>
		/// <param name="p_nPaymentKey">payment key</param>
		/// <returns>bool</returns>
		private bool IsPaymentPosted(int p_nPaymentKey)
		{
			// This treats a payment as posted if at least one account transaction or one deposit
			// transaction refers to it. A failed load simply counts as "not posted" and no error
			// is reported to the caller.
			bool bPosted=false;
			Result result=Result.Success;
			IAccountTransactionCollection objAccountTransactions=Core.ServerApplication.NewComponent( m_ACCOUNTTRANSACTIONSMoniker,CurrentUser) as IAccountTransactionCollection;
			if(objAccountTransactions!=null)
			{
				objAccountTransactions.Payment=p_nPaymentKey;
				result+=objAccountTransactions.Load();
				if(result.IsSuccess&&objAccountTransactions.Count>0)
				{
					bPosted=true;
				}
			}

			// Deposit transactions are only checked when no account transaction was found, which
			// saves a second load for the common case.
			if(!bPosted)
			{
				IDepositTransactionCollection objDepositTransactions=Core.ServerApplication.NewComponent( m_DEPOSITTRANSACTIONSMoniker,CurrentUser) as IDepositTransactionCollection;
				if(objDepositTransactions!=null)
				{
					objDepositTransactions.Payment=p_nPaymentKey;
					result+=objDepositTransactions.Load();
					if(result.IsSuccess&&objDepositTransactions.Count>0)
					{
						bPosted=true;
					}
				}
			}
			return bPosted;
		}

		/// <summary>
		/// Method to render Transfer status section in PAYMENT STATUS section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderTransferStatusSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			//add group area for the STATUS section
			result+=p_objDynamicGUI.AddGroupArea("gaSectionStatus","STATUS",m_ICON_Status);
			
			//set the parent
			p_objDynamicGUI.SetParent("gaSectionStatus");

			//when the payment has been transfered from a suspense account and has been posted, this label should be shown
			if(result.IsSuccess&&IsPaymentPosted(p_objPayment.PaymentKey))
			{
				//add text template for status
				result+=p_objDynamicGUI.AddTextTemplate("ttStatus","{0}",300,true,"BulletImage.gif");

				//set the parent
				p_objDynamicGUI.SetParent("ttStatus");

				//add label with text "Payment applied"
				result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel1","Payment applied");

				//set the parent
				p_objDynamicGUI.SetParent("gaSectionStatus");
			}

			//show the reverse payment link only for a posted payment
			if(result.IsSuccess)
			{

			// Reverse is offered only for a posted transfer on an account that is neither omitted
			// nor replaced. Modify, further down, is offered only when the transfer is not posted,
			// so the two links are never shown together.
			if(CurrentUser.HasAccess(m_REVERSEPAYMENTAccessRight) && p_objPayment.Account.Status!=AccountStatus.Omitted 
				&& p_objPayment.Account.Status!= AccountStatus.Replaced && result.IsSuccess && IsPaymentPosted(p_objPayment.PaymentKey))
			{
				//label CheckEmpty
				result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel2","Reverse Payment","OnClickPaymentReverse",true,DynamicGUI.ControlAlignment.Right,false);
			}
			
			result+=p_objDynamicGUI.AddTextTemplate("ttPaymentOperation","{0} {1}",400,true,"BulletImage.gif");

			//set the parent
			p_objDynamicGUI.SetParent("ttPaymentOperation");
			// An XFER resolution means the payment was first unmatched and then transferred. The
			// wording here differs for that case, and a separate "originally unmatched" line is
			// added below for it.
			if(p_objPayment.UnmatchedResolution == m_TRANSFERPaymentUnmatchedResolution)
			{
				result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel1","Payment transferred to Account # ");
			}
			else
			{
				result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel1","Unmatched Payment transferred to Account # ");
			}

			//account number
			result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel2", Converter.CastToString(p_objPayment.Account.Number) ,"OnClickAccountNoLink",true);
		
			//set the parent
			p_objDynamicGUI.SetParent("gaSectionStatus");
		
			//check is user has access to modify the payment
			//show only if a multiple tendered cash register transaction has not been created and the payment is not posted
			if(CurrentUser.HasAccess(m_MODIFYPAYMENTAccessRight) && p_objPayment.CashRegisterTransNumber.RegisterTransactionNumber<=1
				&& result.IsSuccess && !IsPaymentPosted(p_objPayment.PaymentKey))
			{
				//label CheckEmpty
				result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel2","Modify Payment Information","OnClickModifyPaymentInformationLink",true,DynamicGUI.ControlAlignment.Right,false);
			}

			// Say "Transferred by ... on ..."
			if(p_objPayment.ResolvedBy.Contact.Identity.FirstName!=NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplate("ttTransferedBy","{0} {1} {2}",400,true,"BulletImage.gif");
			
				//set the parent
				p_objDynamicGUI.SetParent("ttTransferedBy");

				result+=p_objDynamicGUI.AddLabel("ttTransferedByChildLabel1","Transferred by&nbsp;","",true);

				result+=p_objDynamicGUI.AddLabel("ttTransferedByChildLabel2","<b>"+p_objPayment.ResolvedBy.Contact.Identity.FirstName+" " +p_objPayment.ResolvedBy.Contact.Identity.LastName+"</b>","OnClickResolvedByLink",true);
								
				result+=p_objDynamicGUI.AddLabel("ttTransferedByChildLabel3","&nbsp;on " + Converter.CastToString(p_objPayment.ResolvedDateTime),"",true);

				//set the parent
				p_objDynamicGUI.SetParent("gaSectionStatus");
			}

            // for XFER - Transfer status - if resolution is XFER then payment was originally UNMATCHED
			if(p_objPayment.UnmatchedResolution == m_TRANSFERPaymentUnmatchedResolution)
			{
                // Payment originally unmatched
                result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttPayOriginalunmatched","ttPayOriginalunmatchedlbl1", "Payment originally unmatched", 300);
            }
                
            // Account Not Found
            result+=p_objDynamicGUI.AddTextTemplate("ttAccount","{0}",400,true,"BulletImage.gif");

            //set the parent
            p_objDynamicGUI.SetParent("ttAccount");

            //Say "Account # ... was not found"
            result+=p_objDynamicGUI.AddLabel("ttAccount","Account # "+p_objPayment.AccountNumber+" was not found");
			}

			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderTransferStatusSection().");
			}

			return result;
		}

		/// <summary>
		/// Method to render resolve status section in PAYMENT STATUS section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderResolveStatusSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			string sPaymentDescription=NullDefault.StringDefault;

			// Only an RES resolution renders anything, including the STATUS group area. A RESOLV
			// payment with any other resolution gets no status section from this method.
			if(p_objPayment.UnmatchedResolution.Equals(m_RESPaymentUnmatchedResolution))
			{
				// add group area for the STATUS section
				result+=p_objDynamicGUI.AddGroupArea("gaSectionStatus","STATUS",m_ICON_Status);

				// set the parent for further creation of controls
				p_objDynamicGUI.SetParent("gaSectionStatus");

				// Here any payment alert on the account counts, with no posting-date window. The
				// alert layout can therefore be chosen even when the filtered list in
				// RenderResolveStatusForPaymentAlert ends up printing no alerts.
				bool bAlerts=false;

				//check whether the account has a payment alert
				foreach(IAccountAlert objAccountAlert in p_objPayment.Account.Alerts)
				{
					if(objAccountAlert.AlertDefinition.Type.Equals(AlertDefinitionType.Payment))
					{
						bAlerts=true;
						break;
					}
				}//loop

				//payment with alert
				if(bAlerts)
				{
					result+=RenderResolveStatusForPaymentAlert( p_objDynamicGUI, p_objPayment);
				}//payment without any alert
				else
				{
					// add text template for status
					result+=p_objDynamicGUI.AddTextTemplate("ttStatus","{0}",500,true,"BulletImage.gif");

					// set the parent
					p_objDynamicGUI.SetParent("ttStatus");

					// Say "Unmatched payment resolved by  VO - Virtual Operations"
					sPaymentDescription="Unmatched payment resolved by  "+Converter.CastToString(p_objPayment.Resolution)+ " - "+ p_objPayment.Resolution.Description ;
					result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel1",sPaymentDescription);

					// set the parent
					p_objDynamicGUI.SetParent("gaSectionStatus");

					// check for resolved by
					if(p_objPayment.ResolvedBy.Contact.Identity.FirstName!=NullDefault.StringDefault)
					{
						// add text template for status
						result+=p_objDynamicGUI.AddTextTemplate("ttPaymentOperation","{0}{1}{2}",500,true,"BulletImage.gif");

						// set the parent
						p_objDynamicGUI.SetParent("ttPaymentOperation");
	
						// Say "Resolved by ... on ..."
						result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel1","Resolved by&nbsp;","",true);

						result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel2","<b>"+p_objPayment.ResolvedBy.Contact.Identity.FirstName+" " +p_objPayment.ResolvedBy.Contact.Identity.LastName+"</b>","OnClickResolvedByLink",true);
				
						result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel3","&nbsp;on " + Converter.CastToString(p_objPayment.ResolvedDateTime),"",true);

						// set the parent
						p_objDynamicGUI.SetParent("gaSectionStatus");
					}


					// Say "Resolution Budget # - "
					//add text template for status
					result+=p_objDynamicGUI.AddTextTemplate("ttResolutionBudget","{0}",400,true,"BulletImage.gif");

					// set the parent
					p_objDynamicGUI.SetParent("ttResolutionBudget");

					result+=p_objDynamicGUI.AddLabel("ttResolutionBudgetChildLabel1","Resolution Budget # - ");

					// set the parent
					p_objDynamicGUI.SetParent("gaSectionStatus");

					// Account Not Found
					result+=p_objDynamicGUI.AddTextTemplate("ttAccount","{0}",400,true,"BulletImage.gif");

					//set the parent
					p_objDynamicGUI.SetParent("ttAccount");

					//account number display; when the original account number is not found
					result+=p_objDynamicGUI.AddLabel("ttAccount","Account # "+p_objPayment.AccountNumber+" not found");		
				}
			}

			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderResolveStatusSection().");
			}

			return result;
		}

		/// <summary>
		/// Method to to show Resolve Status Section In PAYMENT STATUS section When Pyament Has Alert
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderResolveStatusForPaymentAlert(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			// add text template for status
			result+=p_objDynamicGUI.AddTextTemplate("ttStatus","{0}",300,true,"BulletImage.gif");

			// set the parent
			p_objDynamicGUI.SetParent("ttStatus");

			result+=p_objDynamicGUI.AddLabel("ttStatusChildLabel1","Payment not applied");

			//set the parent
			p_objDynamicGUI.SetParent("gaSectionStatus");

			int iCtlCounter=1;

			//set the parent
			p_objDynamicGUI.SetParent("gaSectionStatus");

			// The batch-posted test and the alert-type test are combined here, but the filter is
			// the same one the alert and apply sections use.
			foreach(IAccountAlert objAccountAlert in p_objPayment.Account.Alerts)
			{
				//check for payment alerts of a posted batch
				if(p_objPayment.PaymentBatch.PostedDateTime != NullDefault.DateTimeDefault && objAccountAlert.AlertDefinition.Type.Equals(AlertDefinitionType.Payment))
				{
					//check for the posted datetime and effective datetime STARTS
					if(p_objPayment.PaymentBatch.PostedDateTime >= objAccountAlert.EffectiveDate)
					{
						//check for the posted datetime and expire datetime STARTS
						if(objAccountAlert.ExpireDate == NullDefault.DateTimeDefault || p_objPayment.PaymentBatch.PostedDateTime < objAccountAlert.ExpireDate)
						{

							if(objAccountAlert.AlertDefinition.Description != NullDefault.StringDefault)
							{
								//add heading "Alert(s):"
								if(iCtlCounter==1)
								{
									// add text template for status
									result+=p_objDynamicGUI.AddTextTemplate("ttAlert","{0}",80,true,"BulletImage.gif");

									// set the parent
									p_objDynamicGUI.SetParent("ttAlert");

									result+=p_objDynamicGUI.AddLabel("lblAlert", "Alert(s): ");
								}

								// set the parent
								p_objDynamicGUI.SetParent("gaSectionStatus");

								//add all the alerts 
								//just use the label string without retriving actual message text
								result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttAlert"+iCtlCounter,"lblAlert"+iCtlCounter,objAccountAlert.AlertDefinition.Description,300,DynamicGUI.ControlIndentation.x1);
								iCtlCounter ++;
							}//check for alertDesc i.e "" or null			
						}//check for the posted datetime and expire datetime ENDS
					}//check for the posted datetime and effective datetime ENDS
				}//check for the alert type ENDS
			}//loop

			//set the parent
			p_objDynamicGUI.SetParent("gaSectionStatus");

			if(p_objPayment.ResolvedBy.Contact.Identity.FirstName!=NullDefault.StringDefault)
			{
				// add text template for status
				result+=p_objDynamicGUI.AddTextTemplate("ttPaymentOperation","{0} {1} {2}",400,true,"BulletImage.gif");

				// set the parent
				p_objDynamicGUI.SetParent("ttPaymentOperation");

				// Say "Resolved by ... on ..."
				result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel1","Resolved by&nbsp;","",true);

				result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel2","<b>"+p_objPayment.ResolvedBy.Contact.Identity.FirstName+" " +p_objPayment.ResolvedBy.Contact.Identity.LastName+"</b>","OnClickResolvedByLink",true);
				
				result+=p_objDynamicGUI.AddLabel("ttPaymentOperationChildLabel3","&nbsp;on " + Converter.CastToString(p_objPayment.ResolvedDateTime),"",true);

				// set the parent
				p_objDynamicGUI.SetParent("gaSectionStatus");
			}

			//show resolution code if it is not null
			{
				// The resolution line is shown only when the resolution has a code. When the code
				// is empty, the description is not shown either.
				string strResolutionCode=NullDefault.StringDefault;

				//set the string to empty first
				strResolutionCode=NullDefault.StringDefault;
				if(p_objPayment.Resolution.Code != NullDefault.StringDefault)
				{
					//make the string
					//"Resolution Code PR - Pending retrieval of payment from custo"
					strResolutionCode="Resolution Code "+ p_objPayment.Resolution.Code+" - "+p_objPayment.Resolution.Description;
				}
				//show the resolution code if it is not null
				if(strResolutionCode != NullDefault.StringDefault)
				{
					// add text template for status
					result+=p_objDynamicGUI.AddTextTemplate("ttResolutionCode","{0}",300,true,"BulletImage.gif");

					// set the parent
					p_objDynamicGUI.SetParent("ttResolutionCode");
				
					//label
					//Resolution Code PR - Pending retrieval of payment from custo
					result+=p_objDynamicGUI.AddLabel("ttResolutionCodeChildLabel1",strResolutionCode);

					// set the parent
					p_objDynamicGUI.SetParent("gaSectionStatus");
				}
			}

			//show resolution budget
			//Resolution Budget # - 
			result+=p_objDynamicGUI.AddTextTemplate("ttResolutionBudget","{0}",300,true,"BulletImage.gif");

			// set the parent
			p_objDynamicGUI.SetParent("ttResolutionBudget");
			result+=p_objDynamicGUI.AddLabel("ttResolutionBudgetChildLabel1","Resolution Budget # - ");
		
			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderResolveStatusSectionForPaymentAlert().");
			}

			return result;
		}

		/// <summary>
		/// Method to load Disputed object getting info about the payment which has been disputed
		/// </summary>
		/// <param name="p_iPaymentKey">Payment key.</param>
		/// <param name="p_objDispute">Dispute</param>
		/// <returns>Result</returns>
		private Result LoadDisputedPayment(int p_iPaymentKey,IDispute p_objDispute)
		{
			Result result=Result.Success;

			IDisputeCollection objDisputes=NewComponent(m_DISPUTESMoniker,CurrentUser) as IDisputeCollection;
			if(objDisputes!=null)
			{
				// Only the first dispute returned is copied into the shared component list object.
				// Any later disputes for the same payment are not shown.
				result+=objDisputes.LoadDisputedPayment(p_iPaymentKey);
				if(result.IsSuccess)
				{
					if(!result.IsNoDataFound)
					{
						// The shared dispute object is cleared before the copy so that fields left
						// over from a previously viewed payment cannot mix with this one.
						// OnClickDisputeCode and OnClickAssignedToName read this object later.
						result+=p_objDispute.Clear();

						if(result.IsSuccess)
						{
							result+=p_objDispute.CopyFrom(objDisputes[0]);
						}
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"Unable to load Disputed item in LoadDisputedPayment().");
				}
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL Dispute object in COMPLIST in LoadDisputedPayment().");
			}

			return result;
		}

		/// <summary>
		/// Method to render information section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderInformationSection(DynamicGUI p_objDynamicGUI,IPayment p_objPayment)
		{
			Result result=Result.Success;

			//add group area for practical information section
			result+=p_objDynamicGUI.AddGroupArea("gaSectionInformation","INFORMATION",m_ICON_Information);

			//set the parent
			p_objDynamicGUI.SetParent("gaSectionInformation");

			//"Account:"
			result+=p_objDynamicGUI.AddTextTemplate("ttAccountNo","{0} {1} {2}",500,true,"BulletImage.gif");

			//set the parent
			p_objDynamicGUI.SetParent("ttAccountNo");
			result+=p_objDynamicGUI.AddLabel("ttAccountNoChildLabel1","Account #");

			result+=p_objDynamicGUI.AddLabel("ttAccountNoChildLabel3","&nbsp;","",true);

			//link to view account
			//Account: xxx-xxxxxx-xx
			if(p_objPayment.Account.AccountKey>1)
			{
			// An account key above 1 is taken to mean a real account. Otherwise the raw account
			// number stored on the payment is displayed, for example when a payment's account was
			// never matched. The same key test guards the account link in OnClickAccountNoLink.
			result+=p_objDynamicGUI.AddLabel("ttAccountNoChildLabel2","<b>"+p_objPayment.Account.Number+"</b>","OnClickAccountNoLink",true);				
			}
			else
			{
				//if the account status is transfered, p_objPayment.Account.Number=NullDefault.StringDefault
				result+=p_objDynamicGUI.AddLabel("ttAccountNoChildLabel2","<b>"+p_objPayment.AccountNumber+"</b>","OnClickAccountNoLink",true);				
			}

			//set the parent
			p_objDynamicGUI.SetParent("gaSectionInformation");

			// A bill type key of 1 or less means no bill type, and in that case the line is left
			// out.
			if(p_objPayment.BillType.BillTypeKey>1)
			{
				//"Bill Type:"
				result+=p_objDynamicGUI.AddTextTemplate("ttBillType","{0} {1} {2}",500,true,"BulletImage.gif");

				//set the parent
				p_objDynamicGUI.SetParent("ttBillType");
				result+=p_objDynamicGUI.AddLabel("ttBillTypeChildLabel1","Bill Type - ");

				result+=p_objDynamicGUI.AddLabel("ttBillTypeChildLabel2","&nbsp;","",true);

				//label
				result+=p_objDynamicGUI.AddLabel("ttBillTypeChildLabel3",p_objPayment.BillType.BillType);

				//set the parent
				p_objDynamicGUI.SetParent("gaSectionInformation");
			}

			//Pending State
			if(p_objPayment.PendType !=PaymentPendingState.Null)
			{
				string sPendingState=NullDefault.StringDefault;
				// A pending type that is not matched here leaves the text empty, but the "Pending
				// State - " line is still added.
				switch(p_objPayment.PendType)
				{
					case PaymentPendingState.Bankruptcy:
						sPendingState = "Bankruptcy";
						break;
					case PaymentPendingState.Collection:
						sPendingState = "Collections";
						break;
					case PaymentPendingState.Lien:
						sPendingState="Lien";
						break;
				}
				
				//add template and label
				//"Pending State:"
				result+=p_objDynamicGUI.AddTextTemplate("ttPaymentPendingState","{0} {1} {2}",500,true,"BulletImage.gif");

				//set the parent
				p_objDynamicGUI.SetParent("ttPaymentPendingState");

				result+=p_objDynamicGUI.AddLabel("ttPendingStateChildLabel1","Pending State - ");

				result+=p_objDynamicGUI.AddLabel("ttPendingStateChildLabel2","&nbsp;","",true);

				//label
				result+=p_objDynamicGUI.AddLabel("ttPendingStateChildLabel3",sPendingState );

				//set the parent
				p_objDynamicGUI.SetParent("gaSectionInformation");
			}

			//add template for gaSectionInformation
			result+=p_objDynamicGUI.AddTextTemplate("ttInformation","{0} {1} {2} ",650,true,"BulletImage.gif");	
		    if(result.IsSuccess)
			{	

				//set the parent
				p_objDynamicGUI.SetParent("ttInformation");

				//show the paying amount
				//Paying Amount $432.99 recei-
				result+=p_objDynamicGUI.AddLabel("ttInformationChildLabel1",p_objPayment.Amount.ToString("C")+" received by&nbsp;","",true);
		    
				//show first name and last name in bold
			    result+=p_objDynamicGUI.AddLabel("ttInformationChildLabel2","<b>"+p_objPayment.ReceivedBy.Contact.Identity.FirstName+" "+p_objPayment.ReceivedBy.Contact.Identity.LastName+"</b>","OnClickReceivedByLink",true);

				string sPaymentSource = string.Empty;
				if(p_objPayment.Source.Code.Trim().Length>0)
				{
					sPaymentSource = " from <B>"+p_objPayment.Source.Code + "</B>  - "+ p_objPayment.Source.Description;
				}
			    
				// ReceivedDateTime
				// get date time pattern
				string strDateTimePattern = Core.ServerApplication.SysConfig.Config.CultureInfo.ShortDatePattern + " hh:mm tt";

				// constructing date time using ReceivedDateTime method call
				result+=p_objDynamicGUI.AddLabel("ttInformationChildLabel3","&nbsp;on "
					+p_objPayment.ReceivedDateTime.ToString(strDateTimePattern)
					+sPaymentSource,"",true);

				//set the parent
				p_objDynamicGUI.SetParent("gaSectionInformation");

				// A register transaction number above 1 means the payment came from a multi-tender
				// cash register transaction. Its tenders are then read from drawer transactions
				// instead of from the payment's own fields.
				if(p_objPayment.CashRegisterTransNumber.RegisterTransactionNumber>1)
				{
					result+=LoadMultipleTenderCashRegister(p_objDynamicGUI , p_objPayment);
				}
				else
				{
					result+=RenderSinglePaymentInformation( p_objDynamicGUI, p_objPayment);
				}
			}

            // check for donation only if there are no error above
			if(result.IsSuccess && p_objPayment.IsDonationIncluded)
			{
                 // set the parent
				 p_objDynamicGUI.SetParent("gaSectionInformation");

				 //add text template for the donation
				 result += p_objDynamicGUI.AddTextTemplate("ttDonation","{0} {1}",300,true,"BulletImage.gif");

				 if (result.IsSuccess)
				 {
					 //set the parent
					 p_objDynamicGUI.SetParent("ttDonation");

					 result += p_objDynamicGUI.AddLabel("lblDonationAmount",p_objPayment.DonationAmount.ToString("C"),NullDefault.StringDefault,true);
					 
					 if (result.IsSuccess)
					 {

						string sDonationIncluded=NullDefault.StringDefault;
						// The result of this string load is not added to result, so a missing
						// "DonationIncluded" resource only leaves the label empty and does not
						// fail the render.
						Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sDonationIncluded, this, "DonationIncluded");
						result += p_objDynamicGUI.AddLabel("lblDonationIncluded",sDonationIncluded,NullDefault.StringDefault,true);
					 }
				 }
            }
			
			// comments text box
			if(result.IsSuccess)
			{
				//set the parent
				p_objDynamicGUI.SetParent("gaSectionInformation");

				// Comments are shown in a disabled box so that they display in full but cannot be
				// edited from this viewer.
				EditBox ebComment = new EditBox();
				ebComment.ID="idComment";
				ebComment.Enabled = false;
				ebComment.Text = p_objPayment.Comments;
				ebComment.MultiLine=true;
				ebComment.LabelAboveEditArea = true;
				ebComment.LabelText = "Comments";
				ebComment.Height = Unit.Pixel(50);	
				ebComment.Width = Unit.Pixel(650);	
				result += p_objDynamicGUI.AddEditBox(ebComment);
			}
			
			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderInformationSection().");
			}

			return result;
		}

		/// <summary>
		/// Method to render the information section for single tendered cash register payment 
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI .</param>
		/// <param name="p_objPayment">IPayment.</param>
		/// <returns>Result</returns>
		private Result RenderSinglePaymentInformation(DynamicGUI p_objDynamicGUI , IPayment p_objPayment)
		{
			Result result=Result.Success;

			//show the payment amount
			string sAmount=p_objPayment.Amount.ToString("C");
			// A method other than the five listed here adds no tender details.
			switch(p_objPayment.Method)
			{
				case m_CHECKPaymentMode :

					//RenderCheckPaymentInformation
					result+=RenderCheckPaymentInformation(p_objDynamicGUI , p_objPayment , sAmount);
					break;

				case m_CREDITPaymentMode :

					//RenderCreditCardPaymentInformation
					result+=RenderCreditCardPaymentInformation(p_objDynamicGUI , p_objPayment , sAmount);
					break;

				case m_DEBITPaymentMode :
					
					//RenderDebitCardPaymentInformation
					result+=RenderDebitCardPaymentInformation(p_objDynamicGUI , p_objPayment , sAmount);
					break;

				case m_MISCELLANEOUSPaymentMode :
						
					// add label for misctype description
					if(Converter.CastToString(p_objPayment.MiscellaneousType.Description) != NullDefault.StringDefault)
					{
						result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttMiscDesc","ttMiscDesclbl1", p_objPayment.MiscellaneousType.Description,300,DynamicGUI.ControlIndentation.x1);						
					}

					// add label for reference number
					if(Converter.CastToString(p_objPayment.MiscellaneousReferenceNumber) != NullDefault.StringDefault)
					{
						result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttMiscRefNo","ttMiscRefNolbl1", "Reference # - " + p_objPayment.MiscellaneousReferenceNumber,300, DynamicGUI.ControlIndentation.x2);						
					}

			        // add label for MiscellaneousIssuedBy
					if(Converter.CastToString(p_objPayment.MiscellaneousIssuedBy) != NullDefault.StringDefault)
					{
						result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttMiscIssuedBy","ttMiscIssuedBylbl1", "Issued by - " + p_objPayment.MiscellaneousIssuedBy,300, DynamicGUI.ControlIndentation.x2);						
					}
					break;

				case m_DIRECTDEBITPaymentMode :
					if(Converter.CastToString(p_objPayment.Amount) != NullDefault.StringDefault)
					{
					result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttDIRECTDEBITPaymentAmt","ttDIRECTDEBITPaymentAmtlbl1", "Direct Debit " + sAmount,300,DynamicGUI.ControlIndentation.x1);
					}
					break;

				case m_CASHPaymentMode :
					if(Converter.CastToString(p_objPayment.Amount) != NullDefault.StringDefault)
					{
					result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCashAmount","ttCashAmountlbl1","Cash " + sAmount,300,DynamicGUI.ControlIndentation.x1);
					}
					break;

			}
            return result;
		}

		/// <summary>
		/// Method to render creditcard payment information section of INFORMATION SECTION
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI .</param>
		/// <param name="p_objPayment">IPayment.</param>
		/// <param name="p_sAmount">Amount</param>
		/// <returns>Result</returns>
		private Result RenderCreditCardPaymentInformation(DynamicGUI p_objDynamicGUI , IPayment p_objPayment , string p_sAmount)
		{
			Result result = Result.Success;

			// add label with a indetation of x1 Amt and Credit Card
			if(Converter.CastToString(p_objPayment.Amount) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCreditCardAmt","ttPaymentAmtlbl1", "Credit Card " + p_sAmount,300, DynamicGUI.ControlIndentation.x1);
			}

			// add label with a indetation of x2 type
			if(p_objPayment.CardType != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCreditCardType","ttCreditCardTypelbl1", "Card Type " + p_objPayment.CardType,300, DynamicGUI.ControlIndentation.x2);
			}
			
			//card number
			string sCreditCardNumber = NullDefault.StringDefault;
			if(p_objPayment.CardNumber != NullDefault.StringDefault)
			{	
				//Obscure the credit card number.
				sCreditCardNumber = p_objPayment.ObscureCreditCardNumber(p_objPayment.CardNumber);
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCreditCardNo","ttCreditCardNolbl1", "Card # - " + sCreditCardNumber,300, DynamicGUI.ControlIndentation.x2);
			}

			//Expiration
			string sExpirationDate = NullDefault.StringDefault;
			// An unset expiry date is shown as an empty value after the "Expiration Date - "
			// label. The line itself is always added.
			if(p_objPayment.CardExpirationDate == NullDefault.DateTimeDefault)
			{
				sExpirationDate =NullDefault.StringDefault;
			}
			else
			{
				//Convert to MM/YY format
				sExpirationDate = ConvertDateToMMYY(p_objPayment.CardExpirationDate);
			}
			result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCreditExpirationdate","ttCreditExpirationdatelbl1", "Expiration Date - " + sExpirationDate,300, DynamicGUI.ControlIndentation.x2);

			// Cardholder name
			if(p_objPayment.CardholderName!= NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCardHolderName","ttCardHolderNamelbl1", "Cardholder Name - " + p_objPayment.CardholderName,300, DynamicGUI.ControlIndentation.x2);
			}
			
			//Authorization number
			if(p_objPayment.CardAuthorization != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttAuthNo","ttAuthNolbl1","Authorization # - " + p_objPayment.CardAuthorization,300, DynamicGUI.ControlIndentation.x2);
			}

			if(!result.IsSuccess)
			{
				result+=new Result(this,0,ResultSeverity.Error,"Unable to create controls in RenderCreitcardPaymentInformation().");
			}

			return result;
		}

		/// <summary>
		/// Method to render debitcard payment information section of INFORMATION SECTION
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI .</param>
		/// <param name="p_objPayment">IPayment.</param>
		/// <param name="p_sAmount">Amount</param>
		/// <returns>Result</returns>
		private Result RenderDebitCardPaymentInformation(DynamicGUI p_objDynamicGUI , IPayment p_objPayment , string p_sAmount)
		{
			Result result=Result.Success;

			// add label with a indetation of x1 Amt and Debit Card
			if(Converter.CastToString(p_objPayment.Amount) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttDebitAmt","ttDebitAmtlbl1","Debit Card " + p_sAmount,300, DynamicGUI.ControlIndentation.x1);
			}

			//card number
			string sCreditCardNumber = NullDefault.StringDefault;
			if(p_objPayment.CardNumber != NullDefault.StringDefault)
			{	
				//Obscure the credit card number.
				sCreditCardNumber = p_objPayment.ObscureCreditCardNumber(p_objPayment.CardNumber);
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttDebitCardNo","ttDebitCardNolbl1", "Card # - " + sCreditCardNumber,300, DynamicGUI.ControlIndentation.x2);
			}
	
			// Cardholder name
			if(p_objPayment.CardholderName!= NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCardHolderName","ttCardHolderNamelbl1", "Cardholder Name - " + p_objPayment.CardholderName,300, DynamicGUI.ControlIndentation.x2);
			}
			
			//Authorization number
			if(p_objPayment.CardAuthorization != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttAuthorization", "ttAuthorizationlbl1","Authorization # - " + p_objPayment.CardAuthorization,300, DynamicGUI.ControlIndentation.x2);
			}
			return result;
		}

		/// <summary>
		/// Method to render Check payment information section of INFORMATION SECTION
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI .</param>
		/// <param name="p_objPayment">IPayment.</param>
		/// <param name="p_sAmount">Payment amount.</param> 
		/// <returns>Result</returns>
		private Result RenderCheckPaymentInformation(DynamicGUI p_objDynamicGUI , IPayment p_objPayment , string p_sAmount)
		{
			Result result=Result.Success;

			// add label with a indetation of x1 Amt and Check
			if(Converter.CastToString(p_objPayment.Amount) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckAmt","ttCheckAmtlbl1","Check " + p_sAmount,300, DynamicGUI.ControlIndentation.x1);
			}

			//Check # -  1236745
			if(p_objPayment.CheckNumber != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckNumber","ttCheckNumberlbl1", "Check # - " + p_objPayment.CheckNumber,300, DynamicGUI.ControlIndentation.x2);
			}

			//Name 
			if(p_objPayment.CheckAccountholderName != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckName","ttCheckNamelbl1","Name - " + p_objPayment.CheckAccountholderName,300, DynamicGUI.ControlIndentation.x2);
			}

			//Issued by
			if(p_objPayment.CheckIssuingBank != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckIssuedBy","ttCheckIssuedBylbl1","Issued by - " + p_objPayment.CheckIssuingBank,300, DynamicGUI.ControlIndentation.x2);
			}

			//ID
			if(p_objPayment.CheckwriterID != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckId","ttCheckIdlbl1", "ID - " + p_objPayment.CheckwriterID,300, DynamicGUI.ControlIndentation.x2);
			}

			return result;
		}

		/// <summary>
		/// Method to load multiple tender cash register info for a specific payment.
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI .</param>
		/// <param name="p_objPayment">IPayment.</param>
		/// <returns>Result.</returns>
		private Result LoadMultipleTenderCashRegister(DynamicGUI p_objDynamicGUI , IPayment p_objPayment)
		{
			Result result=Result.Success;

			int iRegisterTransaction=p_objPayment.CashRegisterTransNumber.DrawerTransactions.RegisterTransaction;
			// If the number equals the integer null default, no drawer transactions are loaded and
			// the tender lines are left out without any error.
			if(iRegisterTransaction!=NullDefault.IntDefault)
			{
				IDrawerTransactionCollection objDrawerTransactions=this.CompList.GetByID(m_DrawerTransactions) as IDrawerTransactionCollection;
				objDrawerTransactions.RegisterTransaction=iRegisterTransaction;
				result+=objDrawerTransactions.Load();
				if(result.IsSuccess)
				{
					result+=RenderMultiplePaymentInformation(p_objDynamicGUI , objDrawerTransactions , p_objPayment);
				}
			}
			return result;
		}

		/// <summary>
		/// Method to render the information section for a mutiltender cash register payment 
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI .</param>
		/// <param name="p_objDrawerTransactions">IDrawerTransaction.</param>
		/// <param name="p_objPayment">IPayment.</param>
		/// <returns>Result</returns>
		private Result RenderMultiplePaymentInformation(DynamicGUI p_objDynamicGUI , IDrawerTransactionCollection p_objDrawerTransactions , IPayment p_objPayment)
		{
			Result result=Result.Success;
			string sAmount=NullDefault.StringDefault;
			int iCheckCount = NullDefault.IntDefault;
			int iCashCount = NullDefault.IntDefault;
			int iCreditCount = NullDefault.IntDefault;
			int iDebitCount = NullDefault.IntDefault;
			int iMiscCount = NullDefault.IntDefault;
			foreach(IDrawerTransaction objDrawerTransaction in p_objDrawerTransactions)
			{
				IPayment objPaymentL = CompList.GetByID(m_Payment) as IPayment;
				
				
				// Only the share of each drawer transaction that belongs to this payment's account
				// is used. A register transaction can cover several accounts, and tenders with
				// nothing for this account are skipped.
				decimal decTransAmount = objDrawerTransaction.GetTransactionAmountForAccount(objPaymentL.Account);

				sAmount=decTransAmount.ToString("C");
				if (decTransAmount != NullDefault.DecimalDefault)
				{
					switch(objDrawerTransaction.Tender)
					{
						case CashDrawerTender.Cash:
						{
							if(Converter.CastToString(objDrawerTransaction.TransactionAmount) != NullDefault.StringDefault)
							{
								// The counter is post-incremented, so the first cash line's ids
								// carry the counter's starting value and each later one a value
								// one higher. This keeps ids unique when one register transaction
								// holds several tenders of the same kind.
								string sCashCount = Converter.CastToString(iCashCount++);
								result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCashAmount"+sCashCount,"ttCashAmountlbl"+sCashCount,"Cash " + sAmount,300,DynamicGUI.ControlIndentation.x1);
							}
							break;
						}
						case CashDrawerTender.Check :
						{

							// Each tender kind has its own counter, so ids such as ttCheckAmt plus
							// a number only need to be unique within that kind.
							result+=RenderCheckMultipleTenderInformation( p_objDynamicGUI,  objDrawerTransaction,  iCheckCount++);							
							break;
						}
						case CashDrawerTender.Credit :
						{
							// The card number is masked through the payment's own routine even
							// though the number comes from the drawer transaction.
							result+=RenderCreditMultipleTenderInformation( p_objDynamicGUI, objDrawerTransaction, p_objPayment, iCreditCount++);
							break;
						}
						case CashDrawerTender.Debit :
						{
							result+=RenderDebitMultipleTenderInformation( p_objDynamicGUI,  objDrawerTransaction,  p_objPayment,  iDebitCount++);
							break;
						}

						case CashDrawerTender.Misc :
						{
							result+=RenderMiscMultipleTenderInformation( p_objDynamicGUI,  objDrawerTransaction, iMiscCount++);
							break;
						}
					}
				}//NULLCHECK_ END FOR TENDEREDAMOUNT

			}
			return result;
		}


		/// <summary>
		/// Method to render miscellanous info for each tendered payment component of a multitender cash register transaction 
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI .</param>
		/// <param name="p_objDrawerTransaction">IdrawerTransaction .</param>
		/// <param name="p_MiscCount"> counter value for unique dynamic object id's to be created.</param>
		/// <returns>Result</returns>
		private Result RenderMiscMultipleTenderInformation(DynamicGUI p_objDynamicGUI , IDrawerTransaction p_objDrawerTransaction , int p_MiscCount)
		{
			Result result=Result.Success;
			string sMiscCount = Converter.CastToString(p_MiscCount);

			if(Converter.CastToString(p_objDrawerTransaction.MiscellaneousType.Description) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttMiscDesc"+sMiscCount,"ttMiscDesclbl"+sMiscCount, p_objDrawerTransaction.MiscellaneousType.Description,300,DynamicGUI.ControlIndentation.x1);
			}

			if(Converter.CastToString(p_objDrawerTransaction.MiscellaneousReferenceNumber) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttMiscRefNo"+sMiscCount,"ttMiscRefNolbl"+sMiscCount, "Reference # - " + p_objDrawerTransaction.MiscellaneousReferenceNumber,300, DynamicGUI.ControlIndentation.x2);
			}

			if(Converter.CastToString(p_objDrawerTransaction.MiscellaneousIssuedBy) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttMiscIssuedBy"+sMiscCount,"ttMiscIssuedBylbl"+sMiscCount, "Issued by - " + p_objDrawerTransaction.MiscellaneousIssuedBy,300, DynamicGUI.ControlIndentation.x2);
			}
			
			return result;
		}
				
		/// <summary>
		/// Method to render debit tender info for each tendered payment component of a multitender cash register transaction 
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objDrawerTransaction">IdrawerTransaction .</param>
		/// <param name="p_objPayment">Payment</param>
		/// <param name="p_DebitCount"> counter value for unique dynamic object id's to be created.</param>
		/// <returns>Result</returns>
		private Result RenderDebitMultipleTenderInformation(DynamicGUI p_objDynamicGUI , IDrawerTransaction p_objDrawerTransaction , IPayment p_objPayment , int p_DebitCount)
		{
			Result result=Result.Success;

			string sDebitCount = Converter.CastToString(p_DebitCount);

			// add label with a indetation of x1 Amt and Debit Card
			if(Converter.CastToString(p_objDrawerTransaction.TransactionAmount) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttDebitAmt"+sDebitCount,"ttDebitAmtlbl"+sDebitCount,"Debit Card " + p_objDrawerTransaction.TransactionAmount.ToString("C"),300, DynamicGUI.ControlIndentation.x1);
			}

			//Card Number
			string sCreditCardNumber = NullDefault.StringDefault;
			if(Converter.CastToString(p_objDrawerTransaction.CardNumber) != NullDefault.StringDefault)
			{	
				//Obscure the credit card number.
				sCreditCardNumber = p_objPayment.ObscureCreditCardNumber(p_objDrawerTransaction.CardNumber);
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttDebitCardNo"+sDebitCount,"ttDebitCardNolbl"+sDebitCount, "Card # - " + sCreditCardNumber,300, DynamicGUI.ControlIndentation.x2);
			}
	
			//Cardholder name
			if(Converter.CastToString(p_objDrawerTransaction.CardholderName) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttDebitCardHolderName"+sDebitCount,"ttDebitCardHolderNamelbl"+sDebitCount, "Cardholder Name - " + p_objDrawerTransaction.CardholderName,300, DynamicGUI.ControlIndentation.x2);
			}
		
			//Authorization
			if(Converter.CastToString(p_objDrawerTransaction.CardAuthorization) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttDebitAuthorization"+sDebitCount,"ttAuthorizationlbl"+sDebitCount, "Authorization # - " + p_objDrawerTransaction.CardAuthorization,300, DynamicGUI.ControlIndentation.x2);
			}

			return result;
		}

		/// <summary>
		/// Method to render credit tender info for each tendered payment component of a multitender cash register transaction 
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objDrawerTransaction">IdrawerTransaction .</param>
		/// <param name="p_objPayment">Payment</param>
		/// <param name="p_CreditCount"> counter value for unique dynamic object id's to be created.</param>
		/// <returns>Result</returns>
		private Result RenderCreditMultipleTenderInformation(DynamicGUI p_objDynamicGUI , IDrawerTransaction p_objDrawerTransaction , IPayment p_objPayment  , int p_CreditCount)
		{
			Result result=Result.Success;

			string sCreditCount = Converter.CastToString(p_CreditCount);

			// add label with a indetation of x1 Amt and Credit Card
			if(Converter.CastToString(p_objDrawerTransaction.TransactionAmount) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCreditCardAmt"+sCreditCount,"ttCreditCardAmtlbl"+sCreditCount, "Credit Card " + p_objDrawerTransaction.TransactionAmount.ToString("C"),300, DynamicGUI.ControlIndentation.x1);
			}

			// add label with a indetation of x2 type
			if(Converter.CastToString(p_objDrawerTransaction.CardType) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCreditCardType"+sCreditCount,"ttCardTypelbl"+sCreditCount, "Card Type " + p_objDrawerTransaction.CardType,300, DynamicGUI.ControlIndentation.x2);
			}
			
			//card number
			string sCreditCardNumber = NullDefault.StringDefault;
			if(Converter.CastToString(p_objDrawerTransaction.CardNumber) != NullDefault.StringDefault)
			{	
				//Obscure the credit card number.
				sCreditCardNumber = p_objPayment.ObscureCreditCardNumber(p_objDrawerTransaction.CardNumber);
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCreditCardNo"+sCreditCount,"ttcreditCardNolbl"+sCreditCount, "Card # - " + sCreditCardNumber,300, DynamicGUI.ControlIndentation.x2);
			}

			//Expiration
			string sExpirationDate = NullDefault.StringDefault;
			if(p_objDrawerTransaction.CardExpirationDate == NullDefault.DateTimeDefault)
			{
				sExpirationDate = NullDefault.StringDefault;
			}
			else
			{
				//Convert to MM/YY format
				sExpirationDate = ConvertDateToMMYY(p_objDrawerTransaction.CardExpirationDate);
			}
			result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCreditExpirationdate"+sCreditCount,"ttCreditExpirationdatelbl"+sCreditCount, "Expiration Date - " + sExpirationDate,300, DynamicGUI.ControlIndentation.x2);

			// Cardholder name
			if(Converter.CastToString(p_objDrawerTransaction.CardholderName) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCardHolderName"+sCreditCount,"ttCardHolderNamelbl"+sCreditCount, "Cardholder Name - " + p_objDrawerTransaction.CardholderName,300, DynamicGUI.ControlIndentation.x2);
			}
			
			//Authorization number
			if(Converter.CastToString(p_objDrawerTransaction.CardAuthorization) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttAuthNo"+sCreditCount,"ttAuthNolbl1"+sCreditCount, "Authorization # - " + p_objDrawerTransaction.CardAuthorization,300, DynamicGUI.ControlIndentation.x2);
			}

			return result;
		
		}

		/// <summary>
		/// Method to render check tender info for each tendered payment component of a multitender cash register transaction 
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objDrawerTransaction">IdrawerTransaction .</param>
		/// <param name="p_CheckCount"> counter value for unique dynamic object id's to be created.</param>
		/// <returns>Result</returns>
		private Result RenderCheckMultipleTenderInformation(DynamicGUI p_objDynamicGUI , IDrawerTransaction p_objDrawerTransaction , int p_CheckCount)
		{
			Result result=Result.Success;

			string sCheckCount = Converter.CastToString(p_CheckCount);
					
			// add label with a indetation of x1 Amt and Check
			if(Converter.CastToString(p_objDrawerTransaction.TransactionAmount) != NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckAmt"+sCheckCount,"ttCheckAmtlbl"+sCheckCount,"Check " + p_objDrawerTransaction.TransactionAmount.ToString("C"),300, DynamicGUI.ControlIndentation.x1);
			}

			//Check # -  			
			if(Converter.CastToString(p_objDrawerTransaction.CheckNumber)!= NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckNumber"+sCheckCount,"ttCheckNumberlbl"+sCheckCount, "Check # - " + p_objDrawerTransaction.CheckNumber,300, DynamicGUI.ControlIndentation.x2);
			}

			//Name 
			if(Converter.CastToString(p_objDrawerTransaction.CheckAccountholderName)!= NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckName"+sCheckCount,"ttCheckNamelbl"+sCheckCount,"Name - " + p_objDrawerTransaction.CheckAccountholderName,300, DynamicGUI.ControlIndentation.x2);
			}

			//Issued by
			if(Converter.CastToString(p_objDrawerTransaction.CheckIssuingBank)!= NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckIssuedBy"+sCheckCount,"ttCheckIssuedBylbl"+sCheckCount,"Issued by - " + p_objDrawerTransaction.CheckIssuingBank,300, DynamicGUI.ControlIndentation.x2);
			}

			//ID
			if(Converter.CastToString(p_objDrawerTransaction.CheckwriterID)!= NullDefault.StringDefault)
			{
				result+=p_objDynamicGUI.AddTextTemplateAndLabel("ttCheckId"+sCheckCount,"ttCheckIdlbl"+sCheckCount, "ID - " + p_objDrawerTransaction.CheckwriterID,300, DynamicGUI.ControlIndentation.x2);
			}

			return result;
		}

		/// <summary>
		/// Method to render transaction section
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">Payment objects</param>
		/// <returns>Result</returns>
		private Result RenderTransactionSection(DynamicGUI p_objDynamicGUI , IPayment p_objPayment)
		{
			Result result=Result.Success;

			//for AccountTransaction
			if(p_objPayment.AccountTransactions.Count>0)
			{
				IAccountTransactionCollection objAccountTransactions=CompList.GetByID(m_AccountTransactions) as IAccountTransactionCollection;
				if(objAccountTransactions!=null)
				{
					objAccountTransactions.Payment=p_objPayment.PaymentKey;
					result+=objAccountTransactions.Load();
					if(result.IsSuccess)
					{
						if(!result.IsNoDataFound)
						{
							// When deposit transactions follow, the account grid must not stretch
							// to the bottom edge. Otherwise it would take the space the deposit
							// grid needs.
							bool bDepositExists = p_objPayment.DepositTransactions.Count>0;
							//render AccountTransactionGrid
							result+=RenderAccountTransactionGrid(p_objDynamicGUI , objAccountTransactions , bDepositExists);
							//set to default parent
							p_objDynamicGUI.SetToDefaultParent();
						}
					}
					else
					{
						result+=new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"FAILED Load Operation in RenderTransactionSection().");
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL object in COMPLIST in RenderTransactionSection().");
				}
			}

			//for DepositTransaction
			if(result.IsSuccess && p_objPayment.DepositTransactions != null && p_objPayment.DepositTransactions.Count>0)
			{
				IDepositTransactionCollection objDepositTransactions=CompList.GetByID(m_DepositTransactions) as IDepositTransactionCollection;
				if(objDepositTransactions!=null)
				{
					objDepositTransactions.Payment=p_objPayment.PaymentKey;
					result+=objDepositTransactions.Load();
					if(result.IsSuccess)
					{
						// Without account transactions there is no TRANSACTIONS area from the
						// account grid. The deposit area is then given that title itself and is
						// added through the dynamic GUI.
						if (p_objPayment.AccountTransactions != null && p_objPayment.AccountTransactions.Count == 0)
						{
							GroupArea objGA = new GroupArea();
							objGA.ID = "gaSectionDepositTransaction" ; 
							objGA.Title = "TRANSACTIONS";
							objGA.FollowsRightEdge = true;
							objGA.FollowsBottomEdge = true;						
							//add a title in case there are no account transactions.
							result+=p_objDynamicGUI.AddGroupArea(objGA);
						}
						else 
						{
							GroupArea objMainArea=(GroupArea)this.FindControl("gaMain");
							if (objMainArea!=null)
							{
								GroupArea objGA = new GroupArea();
								objGA.ID = "gaSectionDepositTransaction" ; 						
								objGA.FollowsRightEdge = true;
								objGA.FollowsBottomEdge = true;
								// When the account grid already exists, the untitled deposit area
								// is placed directly in gaMain on the row after the last one, so
								// that it appears below the account transactions.
								objMainArea.PositionedControls.AddAtPosition(objGA,0,(objMainArea.PositionedControls.RowCount+1)) ; //order on page

							}
							else
							{
								result+=new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"Unable to find grouparea in RenderTransactionSection().");
							}
						}
						if (result.IsSuccess)
						{
							//render DepositTransactionGrid
							result+=RenderDepositTransactionGrid(p_objDynamicGUI , objDepositTransactions);
							//set to default parent
							p_objDynamicGUI.SetToDefaultParent();
						}
						else
						{
							result+=new Result(this,0,ResultSeverity.Error,"Unable to load controls on runtime in RenderTransactionSection().");
						}
					}
					else
					{
						result+=new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"FAILED Load Operation in RenderTransactionSection().");
					}
				}
				else
				{
					result+=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL object in COMPLIST in RenderTransactionSection().");
				}
			}
			return result;
		}

		/// <summary>
		/// Method to populate deposit transaction grid
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI </param>
		/// <param name="p_objDepositTransactions">IDepositTransactionCollection</param>
		/// <returns>Result</returns>
		private Result RenderDepositTransactionGrid(DynamicGUI p_objDynamicGUI , IDepositTransactionCollection p_objDepositTransactions)
		{
			Result result=Result.Success;

			// set the parent to grouparea
			p_objDynamicGUI.SetParent("gaSectionDepositTransaction");

			//add grid for transaction
			Grid objGrid=new Grid();
			objGrid.ID="grdDepositTransaction";
			objGrid.Title="DEPOSIT";
			// Bind names the component list entry that holds the deposit collection. KeyColumn has
			// to match the data table column name used below.
			objGrid.Bind=m_DepositTransactions;
			objGrid.KeyColumn="gcDTranscationno";

			objGrid.CanAdd=false;
			objGrid.CanEdit=false;
			objGrid.CanDelete=false;
			result+=p_objDynamicGUI.AddGrid(objGrid);

			p_objDynamicGUI.SetParent(objGrid.ID);
			//|<------------------------------ Grid -------------------------------------->|

			//|<----------Desc------------>||<------Type------->||<---------Assigned-------->
	
			//|<--Transaction#-->||<--BillKey-->||<--Bill--->||<--BillType-->||<--BillItem-->
			result+=p_objDynamicGUI.AddGridColumn("grdDepositTransaction","gcDTranscationno","Transaction #",false,false,"DepositTransaction.DepositTransactionNumber",m_PAYMENTMoniker,"Transaction Number",85);
			// Zooming on the transaction number passes that cell's value to
			// OnClickDepositTransactionNumberZoom, which prefixes it with "D_" to mark it as a
			// deposit transaction.
			result+=p_objDynamicGUI.SetGridColumnZoom("grdDepositTransaction","gcDTranscationno","PaymentApplet","gcDTranscationno","","OnClickDepositTransactionNumberZoom");
			
			result+=p_objDynamicGUI.AddGridColumn("grdDepositTransaction","gcDTransactionType","Type",false,false,"DepositTransaction.TransactionType",m_PAYMENTMoniker,"TransactionType",65);

			// Bill Key is a hidden column. It exists only so that the Bill # zoom can pass the key
			// to OnClickCustomerBillZoom.
			result+=p_objDynamicGUI.AddGridColumn("grdDepositTransaction","gcDBillKey","Bill Key",true,false,"DepositTransaction.LineItem.Bill.BillKey",m_PAYMENTMoniker,"Bill Key",70);
			result+=p_objDynamicGUI.AddGridColumn("grdDepositTransaction","gcDBillno","Bill #",false,false,"DepositTransaction.LineItem.Bill.BillNumber",m_PAYMENTMoniker,"Bill Number",70);
			result+=p_objDynamicGUI.SetGridColumnZoom("grdDepositTransaction","gcDBillno","PaymentApplet","gcDBillKey","","OnClickCustomerBillZoom");

			result+=p_objDynamicGUI.AddGridColumn("grdDepositTransaction","gcDBillType","Bill Type",false,false,"DepositTransaction.LineItem.Bill.BillType.BillType",m_PAYMENTMoniker,"Bill Type",70);

			result+=p_objDynamicGUI.AddGridColumn("grdDepositTransaction","gcDBillItem","Line Item",false,false,"DepositTransaction.LineItem.LineItemSetup.Code",m_PAYMENTMoniker,"Bill Item",70);

            result+=p_objDynamicGUI.AddGridColumn("grdDepositTransaction","gcDAmount","Amount",false,false,"DepositTransaction.TransactionAmount",m_PAYMENTMoniker,"Amount",125);
			result+=p_objDynamicGUI.SetGridColumnFormat("grdDepositTransaction","gcDAmount",EditBox.TextFormats.Money,2);

			result+=p_objDynamicGUI.AddGridColumn("grdDepositTransaction","gcDTranscationdate","Transaction Date",false,false,"DepositTransaction.TransactionDateTime",m_PAYMENTMoniker,"Transaction Date",80);


			// The data table columns must use the same names as the grid column ids, and the row
			// values below must follow the order in which the columns are added.
			DataTable dtTransactions=new DataTable();
			//for GUI#3
			//adding columns to data table
			try
			{
				dtTransactions.Columns.Add(new DataColumn("gcDTranscationno" , typeof(Int64)));
				dtTransactions.Columns.Add(new DataColumn("gcDTransactionType" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcDBillKey" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcDBillno" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcDBillType" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcDBillItem" , typeof(string)));
                dtTransactions.Columns.Add(new DataColumn("gcDAmount" , typeof(double)));
				dtTransactions.Columns.Add(new DataColumn("gcDTranscationdate" , typeof(DateTime)));

				string strBillNumber ;
				string strBillKey ;
				foreach(IDepositTransaction objDepositTransaction in p_objDepositTransactions)
				{
					// A bill key of 1 or less means there is no bill. Key and number are left
					// empty so that the zoom has nothing to open.
					if (objDepositTransaction.LineItem.Bill.BillKey > 1)
					{
						strBillKey = Converter.CastToString(objDepositTransaction.LineItem.Bill.BillKey);
						strBillNumber = objDepositTransaction.LineItem.Bill.BillNumber ;
					}
					else
					{
						strBillKey = NullDefault.StringDefault ;
						strBillNumber = NullDefault.StringDefault;
					}
					dtTransactions.Rows.Add(new object[]{objDepositTransaction.DepositTransactionNumber,
														   objDepositTransaction.TransactionType,
														   strBillKey,
														   strBillNumber,
														   objDepositTransaction.LineItem.Bill.BillType.BillType,
														   objDepositTransaction.LineItem.LineItemSetup.Code,
														   objDepositTransaction.TransactionAmount,
														   objDepositTransaction.TransactionDateTime}); 
				}
			}
			catch(Exception e )
			{
				result+=new Result(this,0,ResultSeverity.Error,e.Message);

			}
				
			Grid objMainGrid=(Grid)this.FindControl("grdDepositTransaction");
			if(objMainGrid!=null)
			{
				result+=objMainGrid.AddData(dtTransactions,false);
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"Grid not found in RenderTransactionSection().");
			}

			return result;
		}

		/// <summary>
		/// Method to populate account transaction grid
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI </param>
		/// <param name="p_objAccountTransactions">IAccountTransactionCollection</param>
		/// <param name="haveDepositTransactions">whether deposit transactions are shown below</param>
		/// <returns>Result</returns>
		private Result RenderAccountTransactionGrid(DynamicGUI p_objDynamicGUI , IAccountTransactionCollection p_objAccountTransactions, bool haveDepositTransactions)
		{
			Result result=Result.Success;

			GroupArea objGA = new GroupArea();
			objGA.ID = "gaSectionTransaction" ; 
			objGA.Title = "TRANSACTIONS";
			objGA.FollowsRightEdge = true;
			objGA.FollowsBottomEdge = !haveDepositTransactions;						
			result+=p_objDynamicGUI.AddGroupArea(objGA);

			// set the parent to grouparea
			p_objDynamicGUI.SetParent("gaSectionTransaction");

			//add grid for transaction
			Grid objGrid=new Grid();
			objGrid.ID="grdAccountTransaction";
			objGrid.Title="PRIMARY";
			objGrid.Bind=m_AccountTransactions;
			objGrid.FollowsRightEdge = true;
			objGrid.FollowsBottomEdge = !haveDepositTransactions;
			objGrid.CanAdd=false;
			objGrid.CanEdit=false;
			objGrid.CanDelete=false;
			result+=p_objDynamicGUI.AddGrid(objGrid);

			p_objDynamicGUI.SetParent(objGrid.ID);
			//|<------------------------------ Grid -------------------------------------->|

			//|<--Tranasactionno-->||<--Designation-->||<-Type->||<---------Assigned-------->
	
		    //|<--BillKey-->||<--Bill--->||<--BillType-->||<--BillItem-->||<-Amount-> ||<--TransactionDate-->

			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcTranscationno","Transaction #",false,false,"AccountTransaction.TransactionNumber",m_PAYMENTMoniker,"Transaction  Number",85);
			result+=p_objDynamicGUI.SetGridColumnZoom("grdAccountTransaction","gcTranscationno","PaymentInfoviewerApplet","gcTranscationno","","OnClickAccountTransactionNumberZoom");

			// This column's display binding points at the transaction number, but its cells are
			// filled from TransactionDesignator through the data table.
			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcDesignation","Designation",false,false,"AccountTransaction.TransactionNumber",m_PAYMENTMoniker,"Transaction Designation",75);

			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcTransactionType","Type",false,false,"AccountTransaction.TransactionType",m_PAYMENTMoniker,"Type",65);

			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcBillKey","Bill Key",true,false,"AccountTransaction.LineItem.Bill.BillKey",m_PAYMENTMoniker,"Bill Key",70);
			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcBillno","Bill #",false,false,"AccountTransaction.LineItem.Bill.BillNumber",m_PAYMENTMoniker,"Bill Number",80);
			result+=p_objDynamicGUI.SetGridColumnZoom("grdAccountTransaction","gcBillno","PaymentApplet","gcBillKey","","OnClickCustomerBillZoom");

			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcBillType","Bill Type",false,false,"AccountTransaction.LineItem.Bill.BillType.BillType",m_PAYMENTMoniker,"Bill Type",65);

			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcBillItem","Line Item",false,false,"AccountTransaction.LineItem.LineItemSetup.Code",m_PAYMENTMoniker,"Bill Item",70);

			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcAmount","Amount",false,false,"AccountTransaction.Amount",m_PAYMENTMoniker,"Amount",125);
			result+=p_objDynamicGUI.SetGridColumnFormat("grdAccountTransaction","gcAmount",EditBox.TextFormats.Money,2);

			result+=p_objDynamicGUI.AddGridColumn("grdAccountTransaction","gcTranscationdate","Transaction Date",false,false,"AccountTransaction.TransactionDateTime",m_PAYMENTMoniker,"Transaction Date",80);

			DataTable dtTransactions=new DataTable();
			//for GUI#3
			//adding columns to data table
			try
			{
				dtTransactions.Columns.Add(new DataColumn("gcTranscationno" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcTransactionType" , typeof(string)));
				// In this table Designation is the third column while the grid lists it second.
				// Rows are matched to grid columns by name, so the positional row array below must
				// follow this table's order.
				dtTransactions.Columns.Add(new DataColumn("gcDesignation" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcBillKey" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcBillno" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcBillType" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcBillItem" , typeof(string)));
				dtTransactions.Columns.Add(new DataColumn("gcAmount" , typeof(double)));
				dtTransactions.Columns.Add(new DataColumn("gcTranscationdate" , typeof(DateTime)));

				string strBillNumber ;
				string strBillKey ;
				foreach(IAccountTransaction objAccountTransaction in p_objAccountTransactions)
				{
					if (objAccountTransaction.LineItem.Bill.BillKey > 1)
					{
						strBillKey = Converter.CastToString(objAccountTransaction.LineItem.Bill.BillKey);
						strBillNumber = objAccountTransaction.LineItem.Bill.BillNumber ;
					}
					else
					{
						strBillKey = NullDefault.StringDefault ;
						strBillNumber = NullDefault.StringDefault;
					}
					dtTransactions.Rows.Add(new object[]{objAccountTransaction.TransactionNumber,
                       objAccountTransaction.TransactionType,
						objAccountTransaction.TransactionDesignator,
						strBillKey,
						strBillNumber,
						objAccountTransaction.LineItem.Bill.BillType.BillType,
						objAccountTransaction.LineItem.LineItemSetup.Code,
						objAccountTransaction.Amount,
						objAccountTransaction.TransactionDateTime}); 
				}
			}
			catch(Exception e )
			{
				result+=new Result(this,0,ResultSeverity.Error,e.Message);

			}
				
			Grid objMainGrid=(Grid)this.FindControl("grdAccountTransaction");
			if(objMainGrid!=null)
			{
				result+=objMainGrid.AddData(dtTransactions,false);
			}
			else
			{
				result+=new Result(this,ResultCodesApplet.NOTFOUNDControl,ResultSeverity.Error,"Control not found in RenderTransactionSection().");
			}

			return result;
		}

		/// <summary>
		/// Method to render pay specific and payment reversal sections
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="payment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderPaySpecificBillsAndPaymentReversalSection(DynamicGUI p_objDynamicGUI , IPayment payment)
		{
			Result result=Result.Success;
			
			// The PaymentToSpecificBills & PaymentReversal(NSF) sections of the page do not appear if payment Status is REVERSED.
			if(!payment.Status.Equals(m_REVERSPaymentStatus))
			{
				// Add the Blank GA.
				result+=p_objDynamicGUI.AddGroupArea("gaPaySpecificBills",NullDefault.StringDefault,NullDefault.StringDefault);

				// Set the parent to "gaPaySpecificBills".
				p_objDynamicGUI.SetParent("gaPaySpecificBills");

				result+=p_objDynamicGUI.AddTextTemplate("ttBlank","{0}",300,false);

				// Setting the parent to "ttBlank".
				p_objDynamicGUI.SetParent("ttBlank");

				// Adding the Blank label
				result+=p_objDynamicGUI.AddLabel("ttBlankChildLabel1",NullDefault.StringDefault);

				// Set the parent to "gaPaySpecificBills".
				p_objDynamicGUI.SetParent("gaPaySpecificBills");

				// If the access right is available and the account is neither omitted nor replaced then show this link.
				if(result.IsSuccess)
				{
					// NSF needs both the modify right, checked here, and the reverse right,
					// checked inside RenderPaymentReversalNSFSections.
					if(CurrentUser.HasAccess(m_MODIFYPAYMENTAccessRight))
					{
						// Account is not omitted or replaced
						if(payment.Account.Status != AccountStatus.Omitted && payment.Account.Status != AccountStatus.Replaced)
						{
							//add the PayTo Specific bills
							result+=p_objDynamicGUI.AddLabel("ttPaymentSpecificBill1","Payment To Specific Bills" ,"OnClickPaymentToSpecificBills",true,DynamicGUI.ControlAlignment.Right,false,150,"Manages Payment To Specific Bills" );
							
							//add the NSF and Reversal links.
							result+=RenderPaymentReversalNSFSections(p_objDynamicGUI , payment);
						}
					}
				}
			}

			return result;
		}
		
		/// <summary>
		/// Method to Payment Reversal and NSF sections
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="payment">Payment</param>
		/// <returns>Result</returns>
		private Result RenderPaymentReversalNSFSections(DynamicGUI p_objDynamicGUI , IPayment payment)
		{
			Result result=Result.Success;

			if(CurrentUser.HasAccess(m_REVERSEPAYMENTAccessRight))
			{
				if(payment.Status.Equals(m_APPLYPaymentStatus) || payment.Status.Equals(m_OVERPaymentStatus) || payment.Status.Equals(m_OVERPaymentAppliedStatus))
				{
					//display the NSF link only for Payments whose Account is not in Omitted or Replaced state.
					if(payment.Account.Status != AccountStatus.Omitted && payment.Account.Status != AccountStatus.Replaced)
					{
						//add it
						result+=p_objDynamicGUI.AddLabel("ttNSF","NSF","OnClickNSFPaymentReversal",true,DynamicGUI.ControlAlignment.Right,true,150,"Reverse the NSF Payment.");
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Method to get Date Time in the format MM/YY
		/// </summary>
		/// <param name="p_dtExpirationDate">DateTime</param>
		/// <returns>string</returns>
		private string ConvertDateToMMYY(DateTime p_dtExpirationDate)
		{
			// The output is MM/YY. For 8 October 2003 the month becomes "10" and the year "2003"
			// gives "03", so the result is "10/03". A one-digit month such as 8 gets a leading
			// zero and becomes "08". The year must have four digits for the Substring(2,2) call.
			string sMonth=Converter.CastToString(p_dtExpirationDate.Month);
			string sYear=Converter.CastToString(p_dtExpirationDate.Year);

			// if month's length is less then 2
			if(sMonth.Length<2)
			{
				sMonth="0"+sMonth;
			}

			// Say 10/03 for 08-Oct-03
			return sMonth+"/"+sYear.Substring(2,2);
		}

		/// <summary>
		/// Method to render disputed info
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_objPayment">IPayment</param>
		/// <param name="p_objDispute">IDispute</param>
		/// <returns>Result</returns>
		private Result RenderDisputedInfo(DynamicGUI p_objDynamicGUI , IPayment p_objPayment , IDispute p_objDispute)
		{
			Result result=Result.Success;
			
			// set the parent
			p_objDynamicGUI.SetParent("gaSectionStatus");
            
			string sDisputed=NullDefault.StringDefault;
			// Each localized word has to load before the next one is tried. If any of them fails,
			// the dispute line is left out entirely.
			result+=Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sDisputed,this,"DisputedFor");
			if(result.IsSuccess)
			{
				string sOn=NullDefault.StringDefault;
				result+=Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sOn,this,"On");
				if(result.IsSuccess)
				{
					string sAssignedToLabel=NullDefault.StringDefault;
					result+=Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sAssignedToLabel,this,"AssignedTo");
					if(result.IsSuccess)
					{

						// There are eight placeholders for the eight labels below, in this order:
						// "disputed for", the code link, "on", the dispute date, "assigned to",
						// the assignee link, "on" and the assignment date.
						result+=p_objDynamicGUI.AddTextTemplate("ttDisputed","{0}{1}{2}{3}{4}{5}{6}{7}",1300,true);

						if(result.IsSuccess)
						{
							//set the parent
							p_objDynamicGUI.SetParent("ttDisputed");

							result+=p_objDynamicGUI.AddLabel("lblDisputedFor",sDisputed+"&nbsp;",NullDefault.StringDefault,true);

							if(result.IsSuccess)
							{
								result+=p_objDynamicGUI.AddLabel("lblDisputedCode","<B>"+ p_objDispute.DisputeCode+"</B>","OnClickDisputeCode",true);
							}

							if(result.IsSuccess)
							{
								result+=p_objDynamicGUI.AddLabel("lblDisputedOn","&nbsp;"+sOn+"&nbsp;",NullDefault.StringDefault,true);
							}

							if(result.IsSuccess)
							{
								result+=p_objDynamicGUI.AddLabel("lblDisputedDateTime",p_objDispute.DisputeDateTime.ToShortDateString()+"&nbsp;",NullDefault.StringDefault,true);
							}

							if(result.IsSuccess)
							{												
								//Assigned to 
								result+=p_objDynamicGUI.AddLabel("lblDisputedAssignedToLabel",sAssignedToLabel+"&nbsp;",NullDefault.StringDefault,true);
							}

							if(result.IsSuccess)
							{												
								result+=p_objDynamicGUI.AddLabel("lblDisputedAssignedToName","<B>"+p_objDispute.AssignedTo.Name+"</B>","OnClickAssignedToName",true);
							}

							if(result.IsSuccess)
							{												
								result+=p_objDynamicGUI.AddLabel("lblDisputedAssignedOn","&nbsp;"+sOn+"&nbsp;",NullDefault.StringDefault,true);
							}

							if(result.IsSuccess)
							{												
								result+=p_objDynamicGUI.AddLabel("lblAssignedDateTime",p_objDispute.AssignedDateTime.ToShortDateString(),NullDefault.StringDefault,true);
							}
						}				
					}
				}
			}

			return result;
		}

		#endregion


		#region Result Codes

		/// <summary>
		/// These are the codes passed to Result for this applet's own errors.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long FAILEDOperation =0;   //operation FAILED in DB operation
			public const long NULLPaymentKey=1;            //payment key NULL
			public const long NULLComponent=2;                 //"Component" null in Complist.
			public const long FAILEDLoad=3;              //"Component" load FAILED in DB opeartion
			public const long NOTFOUNDControl=4;        //Control is not found.
			public const long NOTFOUNDData=4;        //Record is not found.
		}
		#endregion

	}
}
