<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<!DOCTYPE html>
<html>
<head><title>Payment Information</title></head>
<body>
<form id="form1" runat="server">
  <wx:UserControlContainer id="uccPaymentInfo" runat="server" />
  <wx:NavigationBar id="navPaymentInfo" runat="server">
    <wx:Button id="btnPrevious" runat="server" Text="Previous" OnClick="OnInfoPrevious" />
    <wx:Button id="btnNext" runat="server" Text="Next" OnClick="OnInfoNext" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
