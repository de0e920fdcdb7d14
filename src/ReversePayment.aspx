<%@ Page Language="C#" Inherits="Welririx.Billing.ReversePayment" %>
<!DOCTYPE html>
<html>
<head><title>Reverse Payment</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaReversePayment" runat="server" Title="Payment">
    <wx:EditBox id="ebTraceNumber" runat="server" LabelText="Trace Number:" CommonID="Payment.TraceNumber" ReadOnly="true" />
    <wx:EditBox id="ebAmount" runat="server" LabelText="Amount:" CommonID="Payment.Amount" TextFormat="Money" ReadOnly="true" />
    <wx:EditBox id="ebStatus" runat="server" LabelText="Status:" CommonID="Payment.Status" ReadOnly="true" /><br />
    <wx:EditBox id="ebReversalCode" runat="server" LabelText="Reversal Reason:" CommonID="Payment.PaymentReversalCode.Code" ReadOnly="true" OnPopup="OnPaymentReversalReasonPopup" />
    <wx:Label id="lblReversalDescription" runat="server" CommonID="Payment.PaymentReversalCode.Description" />
  </wx:GroupArea>
  <wx:NavigationBar id="nvReverse" runat="server">
    <wx:Button id="btnReverse" runat="server" Text="Reverse" OnClick="OnClickReversePayment" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
