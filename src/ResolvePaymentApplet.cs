/*
 * Drives the Resolve Payment modal page around one payment component kept in the applet's CompList
 * under the ID "Payment". SetDefaultValues creates that component, and InitView checks access,
 * loads the payment by key and opens ResolvePayment.aspx. InitialLoad prefills the resolution
 * fields, and the click handlers resolve the payment or clear those fields. Every later step
 * fetches the component from CompList again, so each relies on SetDefaultValues having added it
 * and reports NULLComponent when the lookup returns null. Results are accumulated with +=, and
 * each failure branch adds an Error result carrying a code from ResultCodesApplet.
 */
namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.AccessControl;    
    using Welririx.Resources;
    using Welririx.UI.Web;




    public class ResolvePaymentApplet : ChildVisualApplet
    {
        /// <summary>
        /// Codes passed as the code argument of the Error results this applet adds: FAILOperation
        /// when resolving fails, NULLPaymentKey for a null key, NULLComponent for a missing
        /// CompList entry and FAILEDLoad when LoadByKey fails.
        /// </summary>
        public struct ResultCodesApplet
        {
            public const long FAILOperation = 0;
            public const long NULLPaymentKey = 1;
            public const long NULLComponent = 2;
            public const long FAILEDLoad = 3;
        }

        //Page URL of this applet
        protected override string PageUrl { get { return PagePath + "/ResolvePayment.aspx"; } }

        //Contant variables declared for relation between control name and control URL.
        private const string m_PAYMENT = "Payment";
        /// <summary>
        /// Moniker handed to NewComponent to create the IPayment instance; m_PAYMENT is the ID it
        /// is stored and looked up under.
        /// </summary>
        private const string m_PAYMENTMoniker = "Welririx.Billing.Payment";
        private const string m_PAGEURL = "ResolvePayment.aspx";
        /// <summary>
        /// Width and height in pixels of the modal window opened in InitView.
        /// </summary>
        private const int m_PAGEWIDTH = 375;
        private const int m_PAGEHEIGHT = 295;


        //Create all the components that are needed the applet
        protected override Result SetDefaultValues()
        {
            Result objResult = Result.Success;

            //==============================================================
            //Get the return value from the base class
            //==============================================================
            objResult += base.SetDefaultValues();

            // The payment component is only created when the base defaults succeed.
            if (objResult.IsSuccess)
            {
                //==============================================================
                //Create an instance of the Payment component.
                //==============================================================
                IPayment objPayment = NewComponent(m_PAYMENTMoniker, CurrentUser) as IPayment;
                // If NewComponent does not yield an IPayment, nothing is added and no error is
                // recorded here; the later lookups then return null and produce NULLComponent.
                if (objPayment != null)
                {
                    //Initially Add the reference of the Payment component in the complist of the applet...
                    CompList.Add(objPayment, m_PAYMENT);
                }
            }
            return objResult;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        /// <summary>
        /// This method is used to initialize the page for some record
        /// </summary>
        /// <param name="p_PaymentKey"></param>
        /// <returns></returns>
        public override Result InitView(object p_PaymentKey)
        {
            Result objResult = Result.Success;

            // Without this access check passing, nothing is loaded or opened and the method
            // returns Success with no error added.
            if (CurrentUser.HasAccess(8519))
            {
                if (p_PaymentKey != null)
                {
                    IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
                    if (objPayment != null)
                    {
                        // The key is converted with Converter.CastToInt and assigned before
                        // LoadByKey, which loads the record for that key.
                        objPayment.PaymentKey = Converter.CastToInt(p_PaymentKey);

                        objResult += objPayment.LoadByKey();
                        if (objResult.IsSuccess)
                        {
                            // The window opens only after a successful load, so the page is shown
                            // for a payment that is already loaded.
                            objResult += this.OpenModalWindow(this.PageUrl, m_PAGEWIDTH, m_PAGEHEIGHT, "Resolve Payment");
                        }
                        else //for LoadByKey()
                        {
                            objResult += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Payment Object load failed in InitView( Object p_paymentKey)");
                        }
                    }
                    else //for CompList.GetByID(m_PAYMENT)
                    {
                        objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Payment Object in complist in InitView( Object p_paymentKey)");
                    }
                }
                else //for p_PaymentKey
                {
                    objResult += new Result(this, ResultCodesApplet.NULLPaymentKey, ResultSeverity.Error, "Invalid  Payment key in InitView( Object p_paymentKey)");
                }
            } 
            return objResult;
        }

        protected override Result InitialLoad()
        { 
            Result objResult = Result.Success;
            objResult += base.InitialLoad();
            if (objResult.IsSuccess)
            {
                IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
                //Default the values
                if (objPayment != null)
                {
                    // Defaults for a fresh resolution: an empty resolution code, the current
                    // user's employee as resolver and the server's current date as the resolution
                    // time.
                    objPayment.Resolution.Code = NullDefault.StringDefault;
                    objPayment.ResolvedBy.EmployeeID = CurrentUser.Employee.EmployeeID;
                    objPayment.ResolvedDateTime = ServerApplication.GetDateNow();        
                }
                else
                {
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Payment Object in complist in InitialLoad()");
                }
            }
            return objResult;
        }

        //Popup page event handlers
        /// <summary>
        /// On click Ok button on the popup page. Resolve the payment.
        /// </summary>
        /// <returns></returns>
        public Result OnClickResolvePayment()
        {
            Result objResult = Result.Success;

            //Validate all validator controls first
            if (ValidatePageControls())
            {
                IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;
                if (objPayment != null)
                {
                    //Resolve the payment.
                    objResult += objPayment.ResolvePayment(); 
                    if (objResult.IsSuccess)
                    {
                        // Only a successful ResolvePayment closes the modal with "Save"; on
                        // failure a FAILOperation error is added on top of the component's own
                        // result.
                        objResult += this.CloseModalView(true, "Save");
                    }
                    else//ResolvePayment
                    {
                        objResult += new Result(this, ResultCodesApplet.FAILOperation, ResultSeverity.Error, "ResolvePayment method has failed in OnClickResolvePayment().");
                    }
                }
                else //for objPayment
                {
                    objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Payment object in COMPLIST in OnClickResolvePayment().");
                }
            } 
            return objResult;
        }

        //--------------------------------------------------------
        //OnClickClear
        //--------------------------------------------------------
        /// <summary>
        /// Clear all the control on page
        /// </summary>
        /// <returns></returns>
        public Result OnClickClear()
        {
            Result objResult = Result.Success;
            // Unlike InitialLoad, which fills in the current employee and the server date, this
            // resets the resolver and date to their NullDefault values along with the code.
            IPayment objPayment = CompList.GetByID(m_PAYMENT) as IPayment;

            if (objPayment != null)
            {
                //Default the values.
                objPayment.Resolution.Code = NullDefault.StringDefault;
                objPayment.ResolvedBy.EmployeeID = NullDefault.StringDefault;
                objPayment.ResolvedDateTime = NullDefault.DateTimeDefault;
            }
            else //for objPayment
            {
                objResult += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Payment object in COMPLIST in OnClickClear().");
            }
            return objResult;
        }
    }
}
