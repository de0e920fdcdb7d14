<%@ Page Language="C#" Inherits="Welririx.Billing.ProcessPaymentsPaymentBatch" %>
<!DOCTYPE html>
<html>
<head><title>Process Payments: Payment Batch</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaPaymentBatch" runat="server" Title="Payment Batch">
    <wx:EditBox id="ebSource" runat="server" LabelText="Source:" CommonID="PaymentBatch.Source.Code" Required="true" />
    <wx:EditBox id="ebDescription" runat="server" LabelText="Description:" CommonID="PaymentBatch.Description" /><br />
    <wx:EditBox id="ebBatchCount" runat="server" LabelText="Payment Count:" CommonID="PaymentBatch.ControlCount" TextFormat="Number" />
    <wx:EditBox id="ebBatchAmount" runat="server" LabelText="Payment Amount:" CommonID="PaymentBatch.ControlAmount" TextFormat="Money" /><br />
    <wx:CheckBox id="chkWaivePenalty" runat="server" Text="Waive penalty" CommonID="PaymentBatch.IsWaivePenalty" />
  </wx:GroupArea>
  <wx:GroupArea id="gaComments" runat="server" Title="Comments" Visible="false">
    <wx:TextTemplate id="ttCommentsLink" runat="server" />
    <wx:UserControlContainer id="uccComments" runat="server" />
  </wx:GroupArea>
  <wx:Label id="lblError" runat="server" CssClass="wx-error" Visible="false" />
  <wx:NavigationBar id="nbProcessPayment" runat="server">
    <wx:Button id="btnNext" runat="server" Text="Next" OnClick="OnClickPaymentBatchNext" />
    <wx:Button id="btnSpacer" runat="server" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="OnClickClose" />
  </wx:NavigationBar>
</form>
</body>
</html>
