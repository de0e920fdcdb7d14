<%@ Control Language="C#" Inherits="Welririx.Billing.LookUpPayment" %>
<wx:GroupArea id="gaLookupOptions" runat="server" Title="Look Up Payment">
  <wx:Label id="lbBatchInformation" runat="server" LabelText="Batch" /><br />
  <wx:EditBox id="ebBatchNo" runat="server" LabelText="Batch #:" SearchID="Payment.PaymentBatch.BatchNumber" OnPopup="OnPaymentBatchNumberPopup" />
  <wx:DropDownBox id="SearchCombo_ddBatchStatus" runat="server" LabelText="Batch Status:" />
  <wx:EditBox id="ebBatchSource" runat="server" LabelText="Batch Source:" SearchID="Payment.PaymentBatch.Source.Code" />
  <wx:SearchRange id="srPostDate" runat="server" LabelText="Posted:" SearchID="Payment.PaymentBatch.PostedDateTime" TextFormat="Date" /><br />
  <wx:Label id="lbPaymentInformation" runat="server" LabelText="Payment" /><br />
  <wx:EditBox id="ebAccountNo" runat="server" LabelText="Account #:" SearchID="Payment.AccountNumber" OnPopup="OnAccountNumberCustomPopupClick" />
  <wx:SearchRange id="srPaymentReceivedDate" runat="server" LabelText="Received:" SearchID="Payment.ReceivedDateTime" TextFormat="Date" /><br />
  <wx:EditBox id="ebPayAmountFrom" runat="server" LabelText="Amount From:" TextFormat="Money" />
  <wx:EditBox id="ebPayAmountTo" runat="server" LabelText="To:" TextFormat="Money" />
  <wx:EditBox id="donationAmountFrom" runat="server" LabelText="Donation From:" TextFormat="Money" />
  <wx:EditBox id="donationAmountTo" runat="server" LabelText="To:" TextFormat="Money" /><br />
  <wx:DropDownBox id="SearchCombo_ddPaymentMethod" runat="server" LabelText="Method:" OnChange="OnPaymentModeClick" />
  <wx:EditBox id="ebCheckNumber" runat="server" LabelText="Check #:" SearchID="Payment.CheckNumber" />
  <wx:DropDownBox id="SearchCombo_ddPayStatus" runat="server" LabelText="Status:" />
  <wx:DropDownBox id="SearchCombo_ddPendingState" runat="server" LabelText="Pending State:" /><br />
  <wx:EditBox id="ebPaySource" runat="server" LabelText="Source:" SearchID="Payment.Source.Code" />
  <wx:EditBox id="ebResMethod" runat="server" LabelText="Resolution:" SearchID="Payment.UnmatchedResolution" />
  <wx:EditBox id="ebBillType" runat="server" LabelText="Bill Type:" SearchID="Payment.BillType.BillType" OnChange="OnBillTypeChange" OnPopup="OnBillTypePopupSelect" />
</wx:GroupArea>
<wx:GroupArea id="gaLookupResults" runat="server" Title="Payments">
  <wx:Grid id="grdSearch" runat="server" KeyColumn="gcPaymentKey" OnSelect="OnPaymentInfoViewerClick">
    <wx:GridColumn id="gcPaymentKey" runat="server" Header="Key" CommonID="Payment.PaymentKey" HideAlways="true" />
    <wx:GridColumn id="gcTraceNumber" runat="server" Header="Trace #" CommonID="Payment.TraceNumber" ZoomHandler="OnPaymentInfoViewerClick" />
    <wx:GridColumn id="gcBatchNo" runat="server" Header="Batch #" CommonID="Payment.PaymentBatch.BatchNumber" ZoomHandler="OnPaymentBatchInfoViewerClick" />
    <wx:GridColumn id="gcBatchKey" runat="server" Header="Batch Key" CommonID="Payment.PaymentBatch.BatchKey" HideAlways="true" />
    <wx:GridColumn id="gcBatchStatus" runat="server" Header="Batch Status" CommonID="Payment.PaymentBatch.BatchStatus" />
    <wx:GridColumn id="gcAcctNo" runat="server" Header="Account #" CommonID="Payment.AccountNumber" ZoomHandler="OnAccountInfoviewerClick" />
    <wx:GridColumn id="gcAcctKey" runat="server" Header="Account Key" CommonID="Payment.Account.AccountKey" HideAlways="true" />
    <wx:GridColumn id="gcReceived" runat="server" Header="Received" CommonID="Payment.ReceivedDateTime" />
    <wx:GridColumn id="gcAmount" runat="server" Header="Amount" CommonID="Payment.Amount" TextFormat="Money" />
    <wx:GridColumn id="gcDonationAmount" runat="server" Header="Donation" CommonID="Payment.DonationAmount" TextFormat="Money" />
    <wx:GridColumn id="gcMethod" runat="server" Header="Method" CommonID="Payment.Method" />
    <wx:GridColumn id="gcCheckNumber" runat="server" Header="Check #" CommonID="Payment.CheckNumber" />
    <wx:GridColumn id="gcStatus" runat="server" Header="Status" CommonID="Payment.Status" />
    <wx:GridColumn id="gcPendType" runat="server" Header="Pending" CommonID="Payment.PendType" />
    <wx:GridColumn id="gcSource" runat="server" Header="Source" CommonID="Payment.Source.Code" />
    <wx:GridColumn id="gcBillType" runat="server" Header="Bill Type" CommonID="Payment.BillType.BillType" />
  </wx:Grid>
</wx:GroupArea>
