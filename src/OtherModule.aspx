<%@ Page Language="C#" Inherits="Welririx.UI.Web.OtherModulePage" %>
<!DOCTYPE html>
<html>
<head><title>Other module</title></head>
<body>
<form id="form1" runat="server">
  <p>This screen belongs to another module.</p>
  <wx:NavigationBar id="navOtherModule" runat="server">
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
<p>Opened with: <span id="arguments"><%= HttpUtility.HtmlEncode(Arguments) %></span></p>
</body>
</html>
