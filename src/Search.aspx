<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<!DOCTYPE html>
<html>
<head><title>Search</title></head>
<body>
<form id="form1" runat="server">
  <wx:UserControlContainer id="uccSearch" runat="server" />
  <wx:NavigationBar id="SearchDefaultNavBar" runat="server">
    <wx:Button id="SearchSearchButton" runat="server" Text="Search" OnClick="PerformSearch" />
    <wx:Button id="SearchSelectButton" runat="server" Text="Select" OnClick="OnSearchSelect" />
    <wx:Button id="SearchClearButton" runat="server" Text="Clear" OnClick="ClearForm" />
    <wx:Button id="SearchCloseButton" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
