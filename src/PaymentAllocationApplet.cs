/*
 * Shows a modal page that displays a line item with its unpaid and allocated amounts and accepts a
 * new allocated amount. InitView saves the three values in state and opens the modal window.
 * InitialLoad then calls RenderPage, which copies them from state into labels.
 * OnSaveAllocatedAmountClick checks the entered amount against the saved unpaid amount and either
 * shows a localized message or passes the amount to CloseModalView. InitView must run before the
 * page loads, because RenderPage reports an error when any of the state values is null.
 */
using System;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.ClassBuilder;
using Welririx.Core.Framework;
using Welririx.Core.ListBuilder;
using Welririx.Core.ProcessForm;
using Welririx.Core.Search;
using static Welririx.Core.ServerApplication;
using Welririx.Core.SqlQuery;
using Welririx.Core.StateManagement;
using Welririx.Core.Validation;
using Welririx.Presentation;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Framework;

namespace Welririx.Billing
{
	/// <summary>
	/// Modal child applet; CleanUpStateSettings removes the same three state keys that InitView
	/// writes.
	/// </summary>
	public class PaymentAllocationApplet : ChildVisualApplet
	{
		//UI IDs
		private const string m_SVLINEITEM = "LineItem";
		private const string m_SVUNPAIDAMOUNT = "UnPaidAmount";
		private const string m_SVALLOCATEDAMOUNT = "AllocatedAmount";
		private const string m_LINEITEMLable = "lblLineItemType";
		private const string m_UNPAIDAMOUNTLable = "lblUnPaidAmount";
		private const string m_ALLOCATEDAMOUNTLable = "lblAllocatedAmount";
		private const string m_NEWALLOCATEDAMOUNTEditbox = "edNewAllocatedAmount";

		private const string m_PAGEURL = "PaymentAllocation.aspx";
		/// <summary>
		/// Height and width are passed to OpenModalWindow in width, height order.
		/// </summary>
		private const int m_PAGEHEIGHT = 245;
		private const int m_PAGEWIDTH = 330;
		private const string m_PaymentAllocationTitle = "Payment Allocations";
		/// <summary>
		/// Message ID looked up through LoadLocalString when the entered amount exceeds the unpaid
		/// amount.
		/// </summary>
		private const string m_INVALIDALLOCATEDAMOUNT = "INVALIDALLOCATEDAmount";

		protected override string PageUrl
		{
			get
			{
				return base.PagePath + "/" + m_PAGEURL;
			}
		}
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			this.ClearStateValue(m_SVUNPAIDAMOUNT);
			this.ClearStateValue(m_SVALLOCATEDAMOUNT);
			this.ClearStateValue(m_SVLINEITEM);
		}
		//**********************************
		// Public Methods
		//**********************************

		public Result InitView(decimal p_dUnPaidAmount, decimal p_dAllocatedAmount, string p_sLineItemType)
		{
			Result res = Result.Success;
			if (res.IsSuccess)
			{
				// These keys are read back by RenderPage on load and by the save handler; the
				// unpaid amount is the allocation limit.
				this.SaveStateValue(m_SVUNPAIDAMOUNT, p_dUnPaidAmount);
				this.SaveStateValue(m_SVALLOCATEDAMOUNT, p_dAllocatedAmount);
				this.SaveStateValue(m_SVLINEITEM, p_sLineItemType);

				res += base.OpenModalWindow(this.PageUrl, m_PAGEWIDTH, m_PAGEHEIGHT, m_PaymentAllocationTitle);
			}
			return res;
		}
		//**********************************
		// Transaction methods
		//**********************************

		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			res += base.InitialLoad();
			if (res.IsSuccess)
			{
				res += this.RenderPage();
			}
			return res;
		}

		public Result OnSaveAllocatedAmountClick()
		{
			Result res = Result.Success;
			// If page validation fails, nothing happens and the result stays successful.
			if (this.ValidatePageControls())
			{
				decimal dAllocatedAmount = NullDefault.DecimalDefault;
				object objNewAllocatedAmount = this.GetControlValueContaining(m_NEWALLOCATEDAMOUNTEditbox);
				if (objNewAllocatedAmount != null)
				{
					dAllocatedAmount = Convert.ToDecimal(objNewAllocatedAmount);
				}
				else
				{
					// A missing edit box value is an error, and the success check below then skips
					// the comparison.
					res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "NULL Allocated Amount object in OnSaveAllocatedAmountClick().");
				}
				if (res.IsSuccess)
				{
					object objUnPaidAmount = this.GetStateValue(m_SVUNPAIDAMOUNT);
					if (objUnPaidAmount != null)
					{
						decimal dUnPaidAmount = Convert.ToDecimal(objUnPaidAmount);
						// When the unpaid amount is not above NullDefault.DecimalDefault, neither
						// the message nor the close runs and the result stays successful.
						if (dUnPaidAmount > NullDefault.DecimalDefault)
						{
							// With unpaid 100, an entry of 120 opens the message box, while
							// entries of 100 or 80 close the view with that amount.
							if (dAllocatedAmount > dUnPaidAmount)
							{
								res += this.DisplayMessage(m_INVALIDALLOCATEDAMOUNT);
							}
							else
							{
								res += CloseModalView(dAllocatedAmount);
							}
						}
					}
					else
					{
						res += new Result(this, ResultCodesApplet.NULLStateValue, ResultSeverity.Error, "NULL State Unpaid Amount object in OnSaveAllocatedAmountClick().");
					}
				}

			}
			return res;
		}

		private Result DisplayMessage(string p_sMessageID)
		{
			Result res = Result.Success;
			string sMessage = NullDefault.StringDefault;
			// An empty ID skips the lookup, so the message box opens with the StringDefault text.
			if (p_sMessageID.Length > NullDefault.IntDefault)
			{
				res += ServerApplication.Strings.LoadLocalString(out sMessage, this, p_sMessageID);
			}
			if (res.IsSuccess)
			{
				res += base.OpenMessageBox(sMessage);
			}
			return res;
		}
		private Result RenderPage()
		{
			Result res = Result.Success;
			if (res.IsSuccess)
			{
				Label lblLineItem = (Label) this.FindControl(m_LINEITEMLable);
				Label lblUnPaidAmount = (Label) this.FindControl(m_UNPAIDAMOUNTLable);
				Label lblAllocatedAmount = (Label) this.FindControl(m_ALLOCATEDAMOUNTLable);
				if (lblLineItem != null && lblUnPaidAmount != null && lblAllocatedAmount != null)
				{
					object objLineItem = this.GetStateValue(m_SVLINEITEM);
					object objUnPaidAmount = this.GetStateValue(m_SVUNPAIDAMOUNT);
					object objAllocatedAmount = this.GetStateValue(m_SVALLOCATEDAMOUNT);
					// All three state values must be present; otherwise no label is set and an
					// error result is added.
					if(objLineItem != null && objUnPaidAmount != null && objAllocatedAmount !=null)
					{
						lblLineItem.Text = Converter.CastToString(objLineItem);
						// The tooltip is the text before the first '#', so "Fee#12" gives "Fee";
						// without a '#' it is the whole string.
						lblLineItem.ToolTip= Converter.CastToString(objLineItem).Split('#')[0];
						lblUnPaidAmount.Text = Converter.CastToString(objUnPaidAmount);
						lblAllocatedAmount.Text = Converter.CastToString(objAllocatedAmount);
					}
					else
					{
						res += new Result(this, ResultCodesApplet.NULLStateValue, ResultSeverity.Error, "NULL Save State object in RenderPage().");
					}
				}
				else
				{
					res += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "NULL Control object in RenderPage().");
				}
			}
			return res;
		}

		//**********************************
		// ResultCodes
		//**********************************
		public struct ResultCodesApplet
		{
			/// <summary>
			/// Codes attached to the error Results built in this class.
			/// </summary>
			public const long NULLStateValue = 0;
			public const long NOTFOUNDControl = 1;
		}
	}
}
