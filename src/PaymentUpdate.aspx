<%@ Page Language="C#" Inherits="Welririx.Billing.PaymentUpdate" %>
<!DOCTYPE html>
<html>
<head><title>Modify Payment Information</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaPayment" runat="server" Title="Payment">
    <wx:EditBox id="ebAccountNo" runat="server" LabelText="Account #:" CommonID="Payment.Account.Number" OnPopup="OnAccountNumberCustomPopupClick" OnChange="OnAccountNumberTextChanged" />
    <wx:EditBox id="ebAmount" runat="server" LabelText="Amount:" CommonID="Payment.Amount" TextFormat="Money" Required="true" OnChange="OnChangePaymentAmount" /><br />
    <wx:CheckBox id="includeDonation" runat="server" Text="Includes a donation" CommonID="Payment.IsDonationIncluded" OnChange="OnIncludeDonationCheckChange" />
    <wx:EditBox id="donationAmount" runat="server" LabelText="Donation:" CommonID="Payment.DonationAmount" TextFormat="Money" /><br />
    <wx:DropDownBox id="ddPaymentMt" runat="server" LabelText="Payment Method:" CommonID="Payment.Method" OnChange="OnClickPaymentMethod" />
    <wx:EditBox id="ebBillType" runat="server" LabelText="Bill Type:" CommonID="Payment.BillType.BillType" OnPopup="OnBillTypePopupSelect" OnChange="OnBillTypeChange" />
    <wx:UserControlContainer id="uccPendingState" runat="server" />
  </wx:GroupArea>
  <wx:GroupArea id="gaPaymentMode" runat="server" Title="Payment Method Details">
    <wx:UserControlContainer id="uccPaymentMode" runat="server" />
  </wx:GroupArea>
  <wx:GroupArea id="gaReceived" runat="server" Title="Received">
    <wx:EditBox id="ebSource" runat="server" LabelText="Source:" CommonID="Payment.Source.Code" OnPopup="OnSourcePopUpClick" GenericSearch="PaymentSourceSearch.ascx" />
    <wx:EditBox id="ebSourceDes" runat="server" CommonID="Payment.Source.Description" ReadOnly="true" /><br />
    <wx:EditBox id="ebReceivedBy" runat="server" LabelText="Received By:" CommonID="Payment.ReceivedBy.EmployeeID" OnPopup="OnReceivedByPopUpClick" GenericSearch="EmployeeSearch.ascx" />
    <wx:EditBox id="ebReceivedName" runat="server" ReadOnly="true" /><br />
    <wx:EditBox id="ebReceivedDate" runat="server" LabelText="Received On:" CommonID="Payment.ReceivedDateTime" Required="true" />
  </wx:GroupArea>
  <wx:NavigationBar id="navBarModfyPayment" runat="server">
    <wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnClickSave" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
