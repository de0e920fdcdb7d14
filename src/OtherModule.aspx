<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<%-- Stand-in page for the screens of other modules (OtherModuleApplet): the moniker is its title; it shows the arguments. --%>
<script runat="server">
  protected override void OnPreRender(EventArgs e)
  {
    base.OnPreRender(e);
    var applet = Applet as Welririx.UI.Web.OtherModuleApplet;
    if (applet != null) lblArguments.Text = "Arguments: " + string.Join(", ", applet.Arguments);
  }
</script>
<!DOCTYPE html>
<html>
<head><title>Other module</title></head>
<body>
<form id="form1" runat="server">
  <asp:Label id="lblArguments" runat="server" />
  <wx:NavigationBar id="nbOtherModule" runat="server">
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="Close" />
  </wx:NavigationBar>
</form>
</body>
</html>
