<%@ Page Language="C#" Inherits="Welririx.Billing.ResolvePayment" %>
<!DOCTYPE html>
<html>
<head><title>Resolve Payment</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaResolve" runat="server" Title="Unmatched Payment">
    <wx:EditBox id="ebBatchNumber" runat="server" LabelText="Batch Number:" CommonID="Payment.PaymentBatch.BatchNumber" ReadOnly="true" />
    <wx:EditBox id="ebTraceNumber" runat="server" LabelText="Trace Number:" CommonID="Payment.TraceNumber" ReadOnly="true" /><br />
    <wx:EditBox id="ebAmount" runat="server" LabelText="Amount:" CommonID="Payment.Amount" TextFormat="Money" ReadOnly="true" />
    <wx:EditBox id="ebStatus" runat="server" LabelText="Status:" CommonID="Payment.Status" ReadOnly="true" /><br />
    <wx:EditBox id="ebResoultionCode" runat="server" LabelText="Resolution Code:" CommonID="Payment.Resolution.Code" Required="true" /><br />
    <wx:EditBox id="ebResolvedBy" runat="server" LabelText="Resolved By:" CommonID="Payment.ResolvedBy.EmployeeID" Required="true" /><br />
    <wx:EditBox id="ebResolvedOn" runat="server" LabelText="Resolved On:" CommonID="Payment.ResolvedDateTime" Required="true" />
  </wx:GroupArea>
  <wx:NavigationBar id="navBarReslovePayment" runat="server">
    <wx:Button id="btnResolvePayment" runat="server" Text="Resolve" OnClick="OnClickResolvePayment" />
    <wx:Button id="btnClear" runat="server" Text="Clear" OnClick="OnClickClear" />
    <wx:Button id="btnPrint" runat="server" Text="Print" OnClick="Print" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
