using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Billing
{
	/// <summary>
	/// Applet for reversing NSF Payment
	/// </summary>
	public class ReverseNSFPaymentApplet : ChildVisualApplet
	{
    #region Constants for ResultCodes

    /// <summary>
    /// Struct for applet's ResultCodes
    /// </summary>
    public struct ResultCodesApplet
    {
      /// <summary>
      /// Local result codes start at zero, so they are told apart from other sources by the sender
      /// passed to Result, not by value alone.
      /// </summary>
      public const long NULLComponent = 0;
      public const long INVALIDReversalPaymentStatus = 1;
      public const long FAILEDLoad = 2;
      public const long NOTFOUNDData = 3;
    }

    #endregion

    #region Constants
    /// <summary>
    /// Payment moniker
    /// </summary>
    private const string m_PAYMENTMoniker = @"Welririx.Billing.Payment";

    /// <summary>
    /// Payment applet component key
    /// </summary>
    private const string m_PAYMENT = "Payment";

    /// <summary>
    /// Payment reverse NSF File
    /// </summary>
    private const string m_REVERSEPAYMENTNSFPage = "ReverseNSFPayment.aspx";

		/// <summary>
		/// Width of the modal window
		/// </summary>
		private  const int m_WIDTH = 300;

		/// <summary>
		/// Height of the modal window
		/// </summary>
		private const int m_HEIGHT = 120;

    #endregion

    #region Properties
    /// <summary>
    /// Gets the URL of the page to be opened in modal window.
    /// </summary>
    protected override string PageUrl
    {
      get
      {
        // The page is resolved relative to PagePath, so the aspx file must sit in the same folder
        // the applet reports as its path.
        return PagePath + "/" + m_REVERSEPAYMENTNSFPage;
      }
    }
    #endregion

    #region Constructors

    #endregion

    #region Methods

    #region Initialization methods

    /// <summary>
    /// Sets default properties of the applet.
    /// </summary>
    /// <returns>Success / Failure result of the operation.</returns>
    protected override Result SetDefaultValues()
    {
      Result result = Result.Success;

      // The payment component is only created when the base defaults succeed, so a base failure
      // leaves CompList without a "Payment" entry and later handlers report NULLComponent.
      result += base.SetDefaultValues();

      if (result.IsSuccess)
      {
        // get a new Payment object
        IPayment payment = this.NewComponent(m_PAYMENTMoniker, CurrentUser) as IPayment;

        if (payment != null)
        {
          // Later handlers look the payment up by this key, so the string must match m_PAYMENT
          // everywhere.
          this.CompList.Add(payment, m_PAYMENT);
        }
      }
      return result;
    }

    /// <summary>
    /// Cleans up state settings.
    /// </summary>
    protected override void CleanUpStateSettings()
    {
      base.CleanUpStateSettings();
    }
    #endregion

    #region Initialization and OnXXX events

    /// <summary>
		/// Initializes the Page
		/// </summary>
		public Result InitView(int p_iPaymentkey)
		{
			Result result = Result.Success;

      // Without access right 8517 no window opens and no key is stored, yet Success is still
      // returned, so callers cannot tell a denied user from a normal open.
      if (CurrentUser.HasAccess(8517))
      {
        // The payment key is assigned whether or not the modal window opened, unlike
        // ReversePaymentApplet which checks the result first.
        result += this.OpenModalWindow(this.PageUrl, m_WIDTH, m_HEIGHT, "Reverse NSF Payment");

        IPayment payment = CompList.GetByID(m_PAYMENT) as IPayment;

        if (payment != null)
        {
          payment.PaymentKey = p_iPaymentkey;
          payment.IsNSFReversal = true;
        }
        else
        {
          result += new Result(this, ResultCodesApplet.NULLComponent,
                              ResultSeverity.Error,
                              "NULL Payment Object in InitView().");
        }

      }
			return result;
		}

		/// <summary>
		/// Performs the initial load for the applet
		/// </summary>
		/// <returns>Success/Failure</returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			
			// InitialLoad relies on InitView having set PaymentKey; LoadByKey uses whatever key
			// the component holds.
			result += base.InitialLoad();

			IPayment payment = CompList.GetByID(m_PAYMENT) as IPayment;
            
			if (payment != null)
				result += payment.LoadByKey();
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"NULL Payment object in InitialLoad().");
			}
               
			return result;
		}
    #endregion

    /// <summary>
    /// On click of Reverse NSF Payment button
    /// </summary>
    public Result OnClickReverseNSFPayment()
    {
      Result result = Result.Success;

      IPayment payment = CompList.GetByID(m_PAYMENT) as IPayment;

      if (payment != null)
      {
        // Only applied, over-applied and "OAPL" payments can be reversed; any other status yields
        // INVALIDReversalPaymentStatus and nothing is changed.
        if (payment.Status.Equals("APPL") || payment.Status.Equals("OVER") || payment.Status.Equals("OAPL"))
        {
          bool isWaiveNSF = false;
          
          // The waive flag comes from the checkbox value as displayed, so a box the user toggled
          // after picking a reason overrides the reason's default.
          isWaiveNSF = Converter.StringToBoolean(Converter.CastToString(GetControlValueContaining("chkWaiveNSF")));

          result += payment.ReverseNSFPayment(NullDefault.DateTimeDefault, isWaiveNSF);

          // A successful reversal's result is replaced by the message result, so a failure to show
          // the message suppresses closing the window. A failed reversal keeps its failure, so the
          // window stays open.
          if (result.IsSuccess)
          {
            // display success message
            result = DisplayMessage("SUCCESSFULLPaymentReversal", CmdShowMessageBox.MessageBoxType.information);
          }
          else if (result.Code == 7512997L)
          {
            // display failure message
            result += DisplayMessage("MORETHANONENSFReveralReason", CmdShowMessageBox.MessageBoxType.exclamation);
          }

          if (result.IsSuccess)
            result += this.CloseModalView();
        }
        else
        {
          result += new Result(this, ResultCodesApplet.INVALIDReversalPaymentStatus,
                              ResultSeverity.Error,
                              @"Payment with status " + payment.Status + " cannot be reversed.");
        }
      }
      else
      {
        result += new Result(this, ResultCodesApplet.NULLComponent,
                          ResultSeverity.Error,
                          "NULL Payment Object in OnClickReverseNSFPayment().");
      }


      return result;
    }

    /// <summary>
    /// On Payment Reversal Reason popup
    /// </summary>
    public Result OnPaymentReversalReasonPopup()
    {
      Result result = Result.Success;

      IPayment payment = CompList.GetByID(m_PAYMENT) as IPayment;

      if (payment != null)
      {
          // The second argument true always asks the lookup for NSF-type reasons; the current code
          // is passed so the lookup can preselect it.
          result += this.CallChildApplet(PaymentApplet.AppletMonikers.NSFReturnReasonLookupApplet, new EventDelegate(OnPaymentReversalReasonPopupClosed), new object[] { payment.PaymentReversalCode.Code, true });
      }
      else
      {
        result += new Result(this, ResultCodesApplet.NULLComponent,
                          ResultSeverity.Error,
                          @"NULL Payment component in OnClickReversePayment().");
      }

      return result;
    }

    /// <summary>
    /// Called when ReversalPaymentReason lookup modal window is closed.
    /// </summary>
		/// <param name="p_oPaymentReversalReason"></param>
		/// <returns>Success/Failure</returns>
		public Result OnPaymentReversalReasonPopupClosed(params object[] p_oPaymentReversalReason)
    {
			Result result = Result.Success;

			// A cancelled or empty lookup arrives without a GridState or with no selected rows and
			// is ignored, leaving the earlier reason in place.
			if (p_oPaymentReversalReason != null && p_oPaymentReversalReason.Length > 0 && p_oPaymentReversalReason[0] is GridState)
			{
				// Get the result from the closed modal window and referesh
				GridState modalResult = (GridState)p_oPaymentReversalReason[0];
				if (modalResult.SelectedRows.Count > 0)
				{
					IPayment payment = CompList.GetByID(m_PAYMENT) as IPayment;
					if (payment != null)
					{
						payment.PaymentReversalCode.Code = Converter.CastToString(modalResult.SelectedKey);
						result += payment.PaymentReversalCode.LoadByKey();
						if (result.IsSuccess)
						{
							// A load can succeed yet find no row; only a found reason sets the
							// waive checkbox from its IsOverrideNSFFee default.
							if (!result.IsNoDataFound)
                                    result += SetControlValueContaining("chkWaiveNSF", payment.PaymentReversalCode.IsOverrideNSFFee);
							else
							{
								result += new Result(this, ResultCodesApplet.NOTFOUNDData,
									ResultSeverity.Error,
									"NOT FOUND PaymentReversalCode record in OnPaymentReversalReasonPopupClosed().");
							}
						}
						else
						{
							result += new Result(this, ResultCodesApplet.FAILEDLoad,
								ResultSeverity.Error,
								"FAILED to load PaymentReversalCode component in OnPaymentReversalReasonPopupClosed().");
						}
					}
					else
					{
						result += new Result(this, ResultCodesApplet.NULLComponent,
							ResultSeverity.Error,
							"NULL Payment component in OnPaymentReversalReasonPopupClosed().");
					}
				}
			}
			return result;
		}

    /// <summary>
    /// Method to Display Message Success/Failure/Confirm message box
    /// </summary>
    /// <param name="p_sMsgID"></param>
    /// <param name="p_msgType"></param>
    /// <returns></returns>
    private Result DisplayMessage(string p_sMsgID, CmdShowMessageBox.MessageBoxType p_msgType)
    {
      Result result = Result.Success;
      string msg = NullDefault.StringDefault;

      if (ServerApplication.Strings != null)
      {
        // When no string table exists, msg stays at its default and no box is shown, but Success
        // is still returned.
        result += ServerApplication.Strings.LoadLocalString(ref msg,
          this, p_sMsgID);
      }

      // display message
      if ((result.IsSuccess) && (msg != null) && (msg.Length > 0))
      {
        result += this.OpenMessageBox(msg, p_msgType);
      }

      return result;
    }
    #endregion
  }
}
