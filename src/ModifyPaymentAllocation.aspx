<%@ Page Language="C#" Inherits="Welririx.Billing.ModifyPaymentAllocation" %>
<!DOCTYPE html>
<html>
<head><title>Manage Payment To Specific Bills</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaDisplay" runat="server" Title="Show">
    <wx:CheckBox id="chkPaidDebits" runat="server" Text="Paid debits" Checked="false" OnChange="OnChangePaidDebit" /><br />
    <wx:RadioButton id="radAllBills" runat="server" GroupName="grpBills" Text="All bills" Checked="true" OnChange="OnClickDisplayBills" />
    <wx:RadioButton id="radLastOneBill" runat="server" GroupName="grpBills" Text="Last bill" Checked="false" OnChange="OnClickDisplayBills" />
    <wx:RadioButton id="radLastTwoBills" runat="server" GroupName="grpBills" Text="Last two bills" Checked="false" OnChange="OnClickDisplayBills" />
    <wx:RadioButton id="radLastThreeBills" runat="server" GroupName="grpBills" Text="Last three bills" Checked="false" OnChange="OnClickDisplayBills" />
  </wx:GroupArea>
  <wx:GroupArea id="gaDebits" runat="server" Title="Debits">
    <wx:Tree id="trPayToSpecificBill" runat="server" OnExpand="OnClickStaticNodes" />
  </wx:GroupArea>
  <wx:NavigationBar id="nbManage" runat="server">
    <wx:Button id="btnSave" runat="server" Text="Save" OnClick="OnSavePaymentToSpecificBill" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
