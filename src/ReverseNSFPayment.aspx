<%@ Page Language="C#" Inherits="Welririx.Billing.ReverseNSFPayment" %>
<!DOCTYPE html>
<html>
<head><title>Reverse NSF Payment</title></head>
<body>
<form id="form1" runat="server">
  <wx:EditBox id="ebReversalCode" runat="server" LabelText="NSF Reason:" CommonID="Payment.PaymentReversalCode.Code" ReadOnly="true" OnPopup="OnPaymentReversalReasonPopup" />
  <wx:Label id="lblReversalDescription" runat="server" CommonID="Payment.PaymentReversalCode.Description" /><br />
  <wx:CheckBox id="chkWaiveNSF" runat="server" Text="Waive NSF fee" />
  <wx:NavigationBar id="nvNSF" runat="server">
    <wx:Button id="BtnSave" runat="server" Text="Save" OnClick="OnClickReverseNSFPayment" />
    <wx:Button id="btnSpacer" runat="server" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
