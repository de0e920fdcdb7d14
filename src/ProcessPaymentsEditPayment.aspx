<%@ Page Language="C#" Inherits="Welririx.Billing.ProcessPaymentsEditPayment" %>
<!DOCTYPE html>
<html>
<head><title>Process Payments: Edit Payment</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaEditPayment" runat="server" Title="Payment">
    <wx:EditBox id="ebSource" runat="server" LabelText="Source:" CommonID="Payment.Source.Code" ReadOnly="true" />
    <wx:EditBox id="ebAccountNo" runat="server" LabelText="Account #:" Required="true" OnChange="OnAccountNumberChange" OnPopup="OnAccountNumberPopup" />
    <wx:DropDownBox id="ddbPaymentMethod" runat="server" LabelText="Method:" CommonID="Payment.Method" OnChange="OnEditPaymentSwapPaymentMethod" /><br />
    <wx:Label id="amountLabel" runat="server" Text="Amount" />
    <wx:EditBox id="ebAmount" runat="server" CommonID="Payment.Amount" TextFormat="Money" Required="true" />
    <wx:CheckBox id="includeDonation" runat="server" Text="Include a donation" CommonID="Payment.IsDonationIncluded" OnChange="OnIncludeDonationCheckChange" />
    <wx:EditBox id="donationAmount" runat="server" LabelText="Donation:" CommonID="Payment.DonationAmount" TextFormat="Money" />
  </wx:GroupArea>
  <wx:GroupArea id="gaPaymentDetails" runat="server" Title="Method Details">
    <wx:UserControlContainer id="uccPaymentMethod" runat="server" />
  </wx:GroupArea>
  <wx:GroupArea id="gaPaymentSpecificBill" runat="server" Title="Payment To Specific Bills">
    <wx:UserControlContainer id="uccPaymentSpecificBill" runat="server" />
  </wx:GroupArea>
  <wx:NavigationBar id="nbEditPayment" runat="server">
    <wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnClickEditPaymentSave" />
    <wx:Button id="btnCancel" runat="server" Text="Cancel" OnClick="OnEditPaymentClose" />
  </wx:NavigationBar>
</form>
</body>
</html>
