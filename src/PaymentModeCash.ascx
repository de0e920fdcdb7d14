<%@ Control Language="C#" %>
<wx:Label id="lblCash" runat="server" Text="Cash and direct debit payments have no further details." />
