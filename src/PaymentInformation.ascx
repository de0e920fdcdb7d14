<%@ Control Language="C#" %>
<wx:GroupArea id="gaMain" runat="server" />
<wx:LinkLabel id="lblDispute" runat="server" Text="Dispute this payment" OnClick="OnClickDispute" AlignRight="true" />
