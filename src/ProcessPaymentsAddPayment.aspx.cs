using System;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing {
  /// <summary>
  /// Class ProcessPaymentsAddPayment.
  /// </summary>
  public class ProcessPaymentsAddPayment : Page {
    #region Fields
    /// <summary>
    /// The eb source
    /// </summary>
    protected EditBox ebSource;
    /// <summary>
    /// The eb received by
    /// </summary>
    protected EditBox ebReceivedBy;
    /// <summary>
    /// The eb batch no
    /// </summary>
    protected EditBox ebBatchNo;
    /// <summary>
    /// The eb received
    /// </summary>
    protected EditBox ebReceived;
    /// <summary>
    /// The eb account no
    /// </summary>
    protected EditBox ebAccountNo;
    /// <summary>
    /// The eb amount
    /// </summary>
    protected EditBox ebAmount;
    /// <summary>
    /// The UCC payment method
    /// </summary>
    protected UserControlContainer uccPaymentMethod;
    /// <summary>
    /// The DDB payment method
    /// </summary>
    protected DropDownBox ddbPaymentMethod;
    /// <summary>
    /// The CHK donation
    /// </summary>
    protected CheckBox chkDonation;
    /// <summary>
    /// The ga payment
    /// </summary>
    protected GroupArea gaPayment;
    /// <summary>
    /// The ga payment details
    /// </summary>
    protected GroupArea gaPaymentDetails;
    /// <summary>
    /// The nb payment
    /// </summary>
    protected NavigationBar nbPayment;
    /// <summary>
    /// The BTN previous
    /// </summary>
    protected Button btnPrevious;
    /// <summary>
    /// The BTN add payment
    /// </summary>
    protected Button btnAddPayment;
    /// <summary>
    /// The BTN next
    /// </summary>
    protected Button btnNext;
    /// <summary>
    /// The BTN spacer
    /// </summary>
    protected Button btnSpacer;
    /// <summary>
    /// The BTN close
    /// </summary>
    protected Button btnClose;
    /// <summary>
    /// The BTN test
    /// </summary>
    protected Button btnTest;
    /// <summary>
    /// The ga pay specific bills
    /// </summary>
    protected GroupArea gaPaySpecificBills;
    /// <summary>
    /// The UCC payment specific bill
    /// </summary>
    protected UserControlContainer uccPaymentSpecificBill;
    /// <summary>
    /// The ga payment specific bill
    /// </summary>
    protected GroupArea gaPaymentSpecificBill;
    /// <summary>
    /// The GA1
    /// </summary>
    protected GroupArea GroupArea1;
    /// <summary>
    /// The lbl error
    /// </summary>
    protected Label lblError;
    #endregion

    #region Methods
    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void Page_Load(Object sender, EventArgs e) {
    }

    #region Web Form Designer generated code
    /// <summary>
    /// Raises the <see cref="E:System.Web.UI.Control.Init" /> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
    protected override void OnInit(EventArgs e) {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      // InitializeComponent runs before base.OnInit so that Page_Load is attached to Load before
      // any Init handling of the base page runs; the page's Load event is raised only after Init
      // completes, so the subscription is in place before Load fires. Moving the call after
      // base.OnInit still works for Load, but anything added to InitializeComponent that must hook
      // Init-time events would then miss them. The protected control fields above are not assigned
      // here; they stay null until the framework binds them to controls of the same ID in the
      // markup, so a field renamed without renaming its control leaves that field null at run
      // time. Page_Load is empty, so every postback from the action buttons currently does nothing
      // beyond the framework's default processing.
      base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
    #endregion
  }
}
