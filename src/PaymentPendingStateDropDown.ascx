<%@ Control Language="C#" %>
<wx:DropDownBox id="ddPendingState" runat="server" LabelText="Pending State:" CommonID="Payment.PendType" />
