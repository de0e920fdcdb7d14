<%@ Page Language="C#" Inherits="Welririx.Billing.PaymentToSpecificBill" %>
<!DOCTYPE html>
<html>
<head><title>Payment Specific Bills</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="GroupArea1" runat="server" Title="Allocation">
    <wx:Grid id="grdPaySpecificBill" runat="server">
      <wx:GridColumn id="gcPayOrder" runat="server" Header="Order" />
      <wx:GridColumn id="gcBillKey" runat="server" Header="Bill #" />
      <wx:GridColumn id="gcLineItemKey" runat="server" Header="Line Item #" />
      <wx:GridColumn id="gcLineItemSetup" runat="server" Header="Debit" />
      <wx:GridColumn id="gcOneoffChargeKey" runat="server" Header="One-Off Charge #" />
      <wx:GridColumn id="gcAdjustmentKey" runat="server" Header="Adjustment #" />
      <wx:GridColumn id="gcAllocatedAmount" runat="server" Header="Allocated Amount" TextFormat="Money" />
    </wx:Grid>
  </wx:GroupArea>
  <wx:NavigationBar id="NavigationBar1" runat="server">
    <wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnSavePaymentToSpecificBill" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
