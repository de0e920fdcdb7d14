<%@ Page Language="C#" Inherits="Welririx.Billing.ProcessPaymentsFinal" %>
<!DOCTYPE html>
<html>
<head><title>Process Payments: Finish</title></head>
<body>
<form id="form1" runat="server">
  <wx:GroupArea id="gaFinal" runat="server" Title="Finish the Batch">
    <wx:Label id="lblFinal" runat="server" Text="The batch is complete. Post its payments now, or keep the batch to post later." /><br />
    <wx:RadioButtonArray id="rbPostBatch" runat="server">
      <wx:RadioButton id="rbPostLater" runat="server" ItemValue="POSTLATER" Text="Post later" Checked="true" />
      <wx:RadioButton id="rbPostNow" runat="server" ItemValue="POSTNOW" Text="Post now" />
    </wx:RadioButtonArray>
  </wx:GroupArea>
  <wx:Label id="lblError" runat="server" CssClass="wx-error" Visible="false" />
  <wx:NavigationBar id="nbFinal" runat="server">
    <wx:Button id="btnPrevious" runat="server" Text="Previous" OnClick="OnClickFinalPrevious" />
    <wx:Button id="btnFinish" runat="server" Text="Finish" OnClick="OnClickFinalSave" />
    <wx:Button id="btnClose" runat="server" Text="Close" OnClick="OnClickClose" />
  </wx:NavigationBar>
</form>
</body>
</html>
