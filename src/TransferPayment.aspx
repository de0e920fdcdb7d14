<%@ Page Language="C#" Inherits="Welririx.Billing.TransferPayment" %>
<!DOCTYPE html>
<html>
<head><title>Transfer Payment</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaTransferPayment" runat="server" Title="Unmatched Payment">
    <wx:EditBox id="ebPaymentBatchNumber" runat="server" LabelText="Batch Number:" CommonID="Payment.PaymentBatch.BatchNumber" ReadOnly="true" />
    <wx:EditBox id="ebTraceNumber" runat="server" LabelText="Trace Number:" CommonID="Payment.TraceNumber" ReadOnly="true" /><br />
    <wx:EditBox id="ebPaymentStatus" runat="server" LabelText="Status:" CommonID="Payment.Status" ReadOnly="true" />
    <wx:EditBox id="ebAmount" runat="server" LabelText="Amount:" CommonID="Payment.Amount" TextFormat="Money" ReadOnly="true" /><br />
    <wx:EditBox id="ebFromAccountNumber" runat="server" LabelText="From Account #:" CommonID="Payment.AccountNumber" ReadOnly="true" /><br />
    <wx:EditBox id="ebToAccountNumber" runat="server" LabelText="To Account #:" CommonID="Payment.Account.Number" Required="true" OnChange="OnAccountNumberChange" OnPopup="OnClickAccountNumberPopup" /><br />
    <wx:EditBox id="ebTransferDateTime" runat="server" LabelText="Transferred On:" CommonID="Payment.ResolvedDateTime" ReadOnly="true" />
    <wx:EditBox id="ebTransferBy" runat="server" LabelText="Transferred By:" CommonID="Payment.ResolvedBy.EmployeeID" ReadOnly="true" />
  </wx:GroupArea>
  <wx:NavigationBar id="navBarTransferPayment" runat="server">
    <wx:Button id="btnTransfer" runat="server" Text="Transfer" OnClick="OnClickTransferPayment" />
    <wx:Button id="btnClear" runat="server" Text="Clear" OnClick="Clear" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
