<%@ Control Language="C#" %>
<wx:GroupArea id="gaAccountCriteria" runat="server" Title="Find Account">
  <wx:EditBox id="ebAccountNumber" runat="server" LabelText="Account #:" SearchID="Account.Number" />
</wx:GroupArea>
<wx:Grid id="grdSearch" runat="server" Title="Accounts" KeyColumn="gcAccountKey" OnSelect="OnSearchSelect">
  <wx:GridColumn id="gcAccountNumber" runat="server" Header="Account #" CommonID="Account.Number" />
  <wx:GridColumn id="gcAccountKey" runat="server" Header="Key" CommonID="Account.AccountKey" HideAlways="true" />
  <wx:GridColumn id="gcAccountStatus" runat="server" Header="Status" CommonID="Account.Status" />
</wx:Grid>
