<%@ Control Language="C#" %>
<wx:Label id="lblManagePaymentToSpecificBills" runat="server" Text="Manage Payment To Specific Bills" InfoViewer="OnClickManageToSpecificBills" />
<wx:Grid id="grdPaySpecificBill" runat="server" Title="Payment To Specific Bills">
  <wx:GridColumn id="gcPayOrder" runat="server" Header="Order" />
  <wx:GridColumn id="gcBillKey" runat="server" Header="Bill #" />
  <wx:GridColumn id="gcLineItemKey" runat="server" Header="Line Item #" />
  <wx:GridColumn id="gcOneoffChargeKey" runat="server" Header="One-Off Charge #" />
  <wx:GridColumn id="gcAdjustmentKey" runat="server" Header="Adjustment #" />
  <wx:GridColumn id="gcAllocatedAmount" runat="server" Header="Allocated Amount" TextFormat="Money" />
</wx:Grid>
