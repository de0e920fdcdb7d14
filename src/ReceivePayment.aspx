<%@ Page Language="C#" Inherits="Welririx.Billing.ReceivePayment" %>
<!DOCTYPE html>
<html>
<head><title>Receive Payment</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaPaymentInformation" runat="server" Title="Payment Information">
    <wx:EditBox id="ebAccountNumber" runat="server" LabelText="Account #:" CommonID="Payment.Account.Number" Required="true" OnPopup="OnAccountNumberPopup" OnChange="OnAccountNumberTextChanged" />
    <wx:EditBox id="ebAmount" runat="server" LabelText="Amount:" CommonID="Payment.Amount" TextFormat="Money" Required="true" /><br />
    <wx:CheckBox id="includeDonation" runat="server" Text="Include Donation" CommonID="Payment.IsDonationIncluded" OnChange="OnIncludeDonationCheckChange" />
    <wx:EditBox id="donationAmount" runat="server" LabelText="Donation Amount:" CommonID="Payment.DonationAmount" TextFormat="Money" Enabled="false" /><br />
    <wx:DropDownBox id="ddPaymentMethod" runat="server" LabelText="Payment Method:" CommonID="Payment.Method" Required="true" OnChange="OnPaymentMethodSelectionChange" />
    <wx:EditBox id="ebBillType" runat="server" LabelText="Bill Type:" CommonID="Payment.BillType.BillType" OnPopup="OnBillTypePopupSelect" OnChange="OnBillTypeChange" />
    <wx:UserControlContainer id="uccPendingState" runat="server" />
  </wx:GroupArea>
  <wx:GroupArea id="GroupArea1" runat="server" Title="Batch">
    <wx:EditBox id="ebBatchNumber" runat="server" LabelText="Batch #:" CommonID="Payment.PaymentBatch.Number" Required="true" OnPopup="OnPaymentBatchNumberPopup" OnChange="OnPaymentBatchTextChange" />
    <wx:EditBox id="ebReceived" runat="server" LabelText="Received:" CommonID="Payment.ReceivedDateTime" TextFormat="DateTime" Required="true" /><br />
    <wx:EditBox id="ebSource" runat="server" LabelText="Source:" CommonID="Payment.Source.Code" Required="true" />
    <wx:EditBox id="ebReceiveBy" runat="server" LabelText="Received By:" CommonID="Payment.ReceivedBy.EmployeeID" Required="true" />
  </wx:GroupArea>
  <wx:GroupArea id="gaPayment" runat="server" Title="Payment Method Details">
    <wx:UserControlContainer id="uccPayment" runat="server" />
  </wx:GroupArea>
  <wx:GroupArea id="gaPaymentSpecificBill" runat="server" Title="Payment To Specific Bills">
    <wx:UserControlContainer id="uccPaymentSpecificBill" runat="server" />
    <wx:UserControlContainer id="uccPaySpecificBill" runat="server" />
  </wx:GroupArea>
  <wx:NavigationBar id="nbReceivePayment" runat="server">
    <wx:Button id="btnSave" runat="server" Text="Save" OnClick="DefaultSaveRule" />
    <wx:Button id="btnClear" runat="server" Text="Clear" OnClick="Clear" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
