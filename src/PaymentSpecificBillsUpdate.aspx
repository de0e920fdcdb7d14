<%@ Page Language="C#" Inherits="Welririx.Billing.PaymentSpecificBillsUpdate" %>
<!DOCTYPE html>
<html>
<head><title>Modify Payment to Specific Bills</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="GroupArea1" runat="server" Title="Payment">
    <wx:EditBox id="ebPayment" runat="server" LabelText="Payment:" ReadOnly="true" />
    <wx:EditBox id="ebBatch" runat="server" LabelText="Batch:" ReadOnly="true" />
    <wx:EditBox id="ebAccount" runat="server" LabelText="Account:" ReadOnly="true" />
    <wx:EditBox id="ebPaymentAmount" runat="server" LabelText="Amount:" ReadOnly="true" /><br />
    <wx:CheckBox id="inCludeDonation" runat="server" Text="Includes a donation" ReadOnly="true" />
    <wx:EditBox id="donationAmount" runat="server" LabelText="Donation:" ReadOnly="true" />
  </wx:GroupArea>
  <wx:UserControlContainer id="uccPaymentSpecificBills" runat="server" />
  <wx:NavigationBar id="NavigationBar1" runat="server">
    <wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnSavePaySpecificBill" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
