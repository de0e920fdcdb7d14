<%@ Page Language="C#" Inherits="Welririx.Billing.ProcessPaymentsPaymentReview" %>
<!DOCTYPE html>
<html>
<head><title>Process Payments: Review</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaPaymentBatch" runat="server" Title="Payment Batch">
    <wx:EditBox id="ebBatchNo" runat="server" LabelText="Batch #:" CommonID="PaymentBatch.Number" ReadOnly="true" />
    <wx:EditBox id="ebSource" runat="server" LabelText="Source:" CommonID="PaymentBatch.Source.Code" ReadOnly="true" />
    <wx:EditBox id="ebDescription" runat="server" LabelText="Description:" CommonID="PaymentBatch.Description" ReadOnly="true" /><br />
    <wx:EditBox id="ebReviewBatchCount" runat="server" LabelText="Payment Count:" CommonID="PaymentBatch.ControlCount" ReadOnly="true" />
    <wx:EditBox id="ebReviewBatchAmount" runat="server" LabelText="Payment Amount:" CommonID="PaymentBatch.ControlAmount" TextFormat="Money" ReadOnly="true" />
    <wx:CheckBox id="chkReviewWaivePenalty" runat="server" Text="Waive penalty" CommonID="PaymentBatch.IsWaivePenalty" ReadOnly="true" />
  </wx:GroupArea>
  <wx:GroupArea id="gaPayments" runat="server" Title="Payments">
    <wx:Grid id="grdPayments" runat="server" Bind="Payments" KeyColumn="gcPaymentKey" CanDelete="true" OnDelete="OnClickPaymentDelete">
      <wx:GridColumn id="gcPaymentKey" runat="server" Header="Payment #" CommonID="Payment.PaymentKey" ZoomHandler="OnClickPaymentEdit" />
      <wx:GridColumn id="gcAccountNumber" runat="server" Header="Account #" CommonID="Payment.AccountNumber" />
      <wx:GridColumn id="gcMethod" runat="server" Header="Method" CommonID="Payment.Method" />
      <wx:GridColumn id="gcAmount" runat="server" Header="Amount" CommonID="Payment.Amount" TextFormat="Money" />
      <wx:GridColumn id="gcDonation" runat="server" Header="Donation" CommonID="Payment.DonationAmount" TextFormat="Money" />
      <wx:GridColumn id="gcStatus" runat="server" Header="Status" CommonID="Payment.Status" />
    </wx:Grid>
    <wx:EditBox id="ebTotalPayCount" runat="server" LabelText="Total Count:" ReadOnly="true" />
    <wx:EditBox id="ebTotalPayAmount" runat="server" LabelText="Total Amount:" ReadOnly="true" />
  </wx:GroupArea>
  <wx:Label id="lblError" runat="server" CssClass="wx-error" Visible="false" />
  <wx:NavigationBar id="nbPaymentReview" runat="server">
    <wx:Button id="btnPrevious" runat="server" Text="Previous" OnClick="OnClickPaymentReviewPrevious" />
    <wx:Button id="btnNext" runat="server" Text="Next" OnClick="OnClickPaymentReviewNext" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="OnClickClose" />
  </wx:NavigationBar>
</form>
</body>
</html>
