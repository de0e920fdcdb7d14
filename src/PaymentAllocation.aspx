<%@ Page Language="C#" Inherits="Welririx.Billing.PaymentAllocation" %>
<!DOCTYPE html>
<html>
<head><title>Payment Allocations</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="GroupArea1" runat="server" Title="Allocated Amount">
    <wx:Label id="lblLineItemType" runat="server" /><br />
    <wx:Label id="lblUnPaidAmountText" runat="server" Text="Unpaid Amount:" /> <wx:Label id="lblUnPaidAmount" runat="server" /><br />
    <wx:Label id="lblAllocatedAmountText" runat="server" Text="Allocated Amount:" /> <wx:Label id="lblAllocatedAmount" runat="server" /><br />
    <wx:EditBox id="edNewAllocatedAmount" runat="server" LabelText="New Allocated Amount:" TextFormat="Money" Required="true" />
  </wx:GroupArea>
  <wx:NavigationBar id="NavigationBar1" runat="server">
    <wx:Button id="button1" runat="server" Text="Save" OnClick="OnSaveAllocatedAmountClick" />
    <wx:Button id="button2" runat="server" />
    <wx:Button id="button3" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
