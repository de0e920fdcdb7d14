<%@ Control Language="C#" %>
<wx:GroupArea id="gaBatchCriteria" runat="server" Title="Find Payment Batch">
  <wx:EditBox id="ebBatchNumber" runat="server" LabelText="Batch #:" SearchID="PaymentBatch.BatchNumber" />
</wx:GroupArea>
<wx:Grid id="grdSearch" runat="server" Title="Payment Batches" KeyColumn="gcBatchKey" OnSelect="OnSearchSelect">
  <wx:GridColumn id="gcBatchNumber" runat="server" Header="Batch #" CommonID="PaymentBatch.BatchNumber" />
  <wx:GridColumn id="gcBatchKey" runat="server" Header="Key" CommonID="PaymentBatch.BatchKey" HideAlways="true" />
  <wx:GridColumn id="gcBatchStatus" runat="server" Header="Status" CommonID="PaymentBatch.BatchStatus" />
  <wx:GridColumn id="gcPostStatus" runat="server" Header="Posted" CommonID="PaymentBatch.PostStatus" />
  <wx:GridColumn id="gcSource" runat="server" Header="Source" CommonID="PaymentBatch.Source.Code" />
</wx:Grid>
