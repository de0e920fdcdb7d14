<%@ Control Language="C#" %>
<wx:GroupArea id="gaBillTypeCriteria" runat="server" Title="Find Bill Type">
  <wx:EditBox id="ebBillType" runat="server" LabelText="Bill Type:" SearchID="BillType.BillType" />
  <wx:EditBox id="ebDescription" runat="server" LabelText="Description:" SearchID="BillType.Description" />
</wx:GroupArea>
<wx:Grid id="grdSearch" runat="server" Title="Bill Types" KeyColumn="gcBillTypeKey" OnSelect="OnSearchSelect">
  <wx:GridColumn id="gcBillType" runat="server" Header="Bill Type" CommonID="BillType.BillType" />
  <wx:GridColumn id="gcBillTypeKey" runat="server" Header="Key" CommonID="BillType.BillTypeKey" HideAlways="true" />
  <wx:GridColumn id="gcDescription" runat="server" Header="Description" CommonID="BillType.Description" />
  <wx:GridColumn id="gcStatus" runat="server" Header="Status" CommonID="BillType.Status" />
</wx:Grid>
