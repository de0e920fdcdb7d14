<%@ Page Language="C#" Inherits="Welririx.Billing.ProcessPaymentsAddPayment" %>
<!DOCTYPE html>
<html>
<head><title>Process Payments: Add Payment</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaPayment" runat="server" Title="Payment Batch">
    <wx:EditBox id="ebBatchNo" runat="server" LabelText="Batch #:" CommonID="PaymentBatch.Number" ReadOnly="true" />
    <wx:EditBox id="ebSource" runat="server" LabelText="Source:" CommonID="Payment.Source.Code" ReadOnly="true" /><br />
    <wx:EditBox id="ebReceivedBy" runat="server" LabelText="Received By:" CommonID="Payment.ReceivedBy.EmployeeID" ReadOnly="true" />
    <wx:EditBox id="ebReceived" runat="server" LabelText="Received:" CommonID="Payment.ReceivedDateTime" ReadOnly="true" />
  </wx:GroupArea>
  <wx:GroupArea id="gaPaymentDetails" runat="server" Title="Payment">
    <wx:EditBox id="ebAccountNo" runat="server" LabelText="Account #:" Required="true" OnChange="OnAccountNumberChange" OnPopup="OnAccountNumberPopup" />
    <wx:DropDownBox id="ddbPaymentMethod" runat="server" LabelText="Method:" CommonID="Payment.Method" OnChange="OnAddPaymentSwapPaymentMethod" /><br />
    <wx:Label id="amountLabel" runat="server" Text="Amount" />
    <wx:EditBox id="ebAmount" runat="server" CommonID="Payment.Amount" TextFormat="Money" Required="true" />
    <wx:CheckBox id="includeDonation" runat="server" Text="Include a donation" CommonID="Payment.IsDonationIncluded" OnChange="OnIncludeDonationCheckChange" />
    <wx:EditBox id="donationAmount" runat="server" LabelText="Donation:" CommonID="Payment.DonationAmount" TextFormat="Money" Enabled="false" />
    <wx:GroupArea id="GroupArea1" runat="server" Title="Method Details">
      <wx:UserControlContainer id="uccPaymentMethod" runat="server" />
    </wx:GroupArea>
  </wx:GroupArea>
  <wx:GroupArea id="gaPaySpecificBills" runat="server">
    <wx:GroupArea id="gaPaymentSpecificBill" runat="server" Title="Payment To Specific Bills">
      <wx:UserControlContainer id="uccPaymentSpecificBill" runat="server" />
    </wx:GroupArea>
  </wx:GroupArea>
  <wx:Label id="lblError" runat="server" CssClass="wx-error" Visible="false" />
  <wx:NavigationBar id="nbPayment" runat="server">
    <wx:Button id="btnPrevious" runat="server" Text="Previous" OnClick="OnClickAddPaymentPrevious" />
    <wx:Button id="btnAddPayment" runat="server" Text="Add Payment" OnClick="OnClickAddPayment" />
    <wx:Button id="btnNext" runat="server" Text="Next" OnClick="OnClickAddPaymentNext" />
    <wx:Button id="btnSpacer" runat="server" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="OnClickClose" />
    <wx:Button id="btnTest" runat="server" />
  </wx:NavigationBar>
</form>
</body>
</html>
