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
	/// Applet for reversing Payment
	/// </summary>
	public class ReversePaymentApplet : ChildVisualApplet
	{
    #region Constants for ResultCodes

    /// <summary>
    /// Struct for applet's ResultCodes
    /// </summary>
    public struct ResultCodesApplet
    {
      /// <summary>
      /// Same numbering as ReverseNSFPaymentApplet, plus NULLStateValue for a missing NSF flag in
      /// applet state.
      /// </summary>
      public const long NULLComponent = 0;
      public const long INVALIDReversalPaymentStatus = 1;
      public const long FAILEDLoad = 2;
      public const long NOTFOUNDData = 3;
      public const long NULLStateValue = 4;
    }

    #endregion

    #region Constants
    /// <summary>
    /// Payment moniker
    /// </summary>
    private const string m_PAYMENTMoniker = "Welririx.Billing.Payment";

    /// <summary>
    /// Payment applet component key
    /// </summary>
    private const string m_PAYMENT = "Payment";

    /// <summary>
    /// NSF Type String Variable
    /// </summary>
    private const string m_SVNSFType = "NSFType";

    /// <summary>
    /// Payment reverse file
    /// </summary>
    private const string m_REVERSEPAYMENTPage = "ReversePayment.aspx";

		/// <summary>
		/// Width of the modal window
		/// </summary>
		private  const int m_WIDTH = 300;

		/// <summary>
		/// Height of the modal window
		/// </summary>
		private const int m_HEIGHT = 70;

    #endregion

    #region Properties
    /// <summary>
    /// Gets the URL of the page to be opened in modal window.
    /// </summary>
    protected override string PageUrl
    {
      get
      {
        return PagePath + "/" + m_REVERSEPAYMENTPage;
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

      result += base.SetDefaultValues();

      if (result.IsSuccess)
      {
        // get a new Payment object
        IPayment payment = this.NewComponent(m_PAYMENTMoniker, CurrentUser) as IPayment;

        if (payment != null)
        {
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
      // The NSF flag is stored as applet state, so it must be cleared with the rest or it would
      // carry into the next use of the applet.
      this.ClearStateValue(m_SVNSFType);
    }
    #endregion

    #region Initialization and OnXXX events

    /// <summary>
		/// Initializes the Page
		/// </summary>
		public Result InitView(int p_iPaymentkey)
		{
			Result result = Result.Success;
			// The one-argument overload always opens a plain, non-NSF reversal.
			result +=InitView(p_iPaymentkey, false);
			return result;
		}
		
		/// <summary>
		/// Initializes the Page. p_bNSFType is a flag which tells us whether we are 
		/// reversing an NSF Type Payment
		/// </summary>
		public Result InitView(int p_iPaymentkey, bool p_bNSFType)
		{
			Result result = Result.Success;

      if (CurrentUser.HasAccess(8517))
      {
		  string title = p_bNSFType ? "Reverse NSF Payment" : "Reverse Payment";
        // The size is given inline, so m_WIDTH and m_HEIGHT do not control this window.
        result += this.OpenModalWindow(this.PageUrl, 550, 350, title);

		  if(result.IsSuccess)
		  {
			  IPayment payment = CompList.GetByID(m_PAYMENT) as IPayment;

			  if (payment != null)
			  {
				payment.PaymentKey = p_iPaymentkey;
				
				//Save the applet state about the NSFFlag
				this.SaveStateValue(m_SVNSFType,p_bNSFType);
				payment.IsNSFReversal = p_bNSFType;

			  }
			  else
			  {
				result += new Result(this, ResultCodesApplet.NULLComponent,
									ResultSeverity.Error,
									"NULL Payment Object in InitView().");
			  }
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
    /// On click of Reverse Payment button
    /// </summary>
    public Result OnClickReversePayment()
    {
      Result result = Result.Success;

      IPayment payment = CompList.GetByID(m_PAYMENT) as IPayment;

      if (payment != null)
      {
        if (payment.Status.Equals("APPL") || payment.Status.Equals("OVER") || payment.Status.Equals("OAPL"))
        {
          // The fee is waived by default; it is charged only when the chosen reason is NSF-type
          // and does not override the fee, e.g. a non-NSF reason always waives.
          bool isWaiveNSF = true;
          if (payment.PaymentReversalCode.IsNSFType && !payment.PaymentReversalCode.IsOverrideNSFFee)
          {
            isWaiveNSF = false;
          }
          result += payment.ReverseNSFPayment(NullDefault.DateTimeDefault, isWaiveNSF);

          if (result.IsSuccess)
          {
            // display success message
            result = DisplayMessage("SUCCESSFULLPaymentReversal", CmdShowMessageBox.MessageBoxType.information);

            // Here the window closes only after a successful reversal and message; the 6693099
            // failure leaves it open.
            if(result.IsSuccess)
              result += this.CloseModalView();
          }
          else if (result.Code == 6693099L)
          {
            // display failure message
            result = DisplayMessage("NoReverseBillLISu", CmdShowMessageBox.MessageBoxType.information);
          }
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
                          "NULL Payment component in OnClickReversePayment().");
      }


      return result;
    }

    /// <summary>
    /// On Payment Reversal Reason popup
    /// </summary>
    public Result OnPaymentReversalReasonPopup()
    {
      Result result = Result.Success;

	  object stateObj = GetStateValue(m_SVNSFType);

	  // A missing state value means InitView never ran for this applet or state was cleaned up, so
	  // the lookup is not opened.
	  if(stateObj != null)
	  {
		  bool bNSFReversal = (bool)stateObj;

		  IPayment payment = CompList.GetByID(m_PAYMENT) as IPayment;

		  if (payment != null)
		  {
			  result += this.CallChildApplet(PaymentApplet.AppletMonikers.NSFReturnReasonLookupApplet, new EventDelegate(OnPaymentReversalReasonPopupClosed), new object[] { payment.PaymentReversalCode.Code, bNSFReversal });
		  }
		  else
		  {
			  result += new Result(this, ResultCodesApplet.NULLComponent,
								ResultSeverity.Error,
								@"NULL Payment component in OnClickReversePayment().");
		  }
	  }
	  else
	  {
		  result += new Result(this, ResultCodesApplet.NULLStateValue,
							ResultSeverity.Error,
							@"Could not retrieve the session value in OnClickReversePayment().");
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
							// Unlike the NSF applet, no checkbox is set here; the waive decision
							// is derived from the loaded reason at reversal time.
							if (result.IsNoDataFound)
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
