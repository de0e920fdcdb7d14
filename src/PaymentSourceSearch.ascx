<%@ Control Language="C#" %>
<wx:GroupArea id="gaSourceCriteria" runat="server" Title="Find Payment Source">
  <wx:EditBox id="ebCode" runat="server" LabelText="Code:" SearchID="PaymentSource.Code" />
  <wx:EditBox id="ebDescription" runat="server" LabelText="Description:" SearchID="PaymentSource.Description" />
</wx:GroupArea>
<wx:Grid id="grdSearch" runat="server" Title="Payment Sources" KeyColumn="gcCode" OnSelect="OnSearchSelect">
  <wx:GridColumn id="gcCode" runat="server" Header="Code" CommonID="PaymentSource.Code" />
  <wx:GridColumn id="gcDescription" runat="server" Header="Description" CommonID="PaymentSource.Description" />
</wx:Grid>
