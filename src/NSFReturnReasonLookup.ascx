<%@ Control Language="C#" %>
<wx:GroupArea id="gaReasonCriteria" runat="server" Title="Find Reversal Reason">
  <wx:EditBox id="ebReasonCode" runat="server" LabelText="Code:" SearchID="PaymentReversalCode.Code" />
  <wx:EditBox id="ebReasonDescription" runat="server" LabelText="Description:" SearchID="PaymentReversalCode.Description" />
</wx:GroupArea>
<wx:Grid id="grdSearch" runat="server" Title="Reversal Reasons" KeyColumn="gcCode" OnSelect="OnSearchSelect">
  <wx:GridColumn id="gcCode" runat="server" Header="Code" CommonID="PaymentReversalCode.Code" />
  <wx:GridColumn id="gcDescription" runat="server" Header="Description" CommonID="PaymentReversalCode.Description" />
</wx:Grid>
