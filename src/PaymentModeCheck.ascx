<%@ Control Language="C#" %>
<wx:EditBox id="ebCheckNumber" runat="server" LabelText="Check Number:" CommonID="Payment.CheckNumber" />
<wx:EditBox id="ebCheckName" runat="server" LabelText="Name on Check:" CommonID="Payment.CheckAccountholderName" /><br />
<wx:EditBox id="ebRoutingNumber" runat="server" LabelText="Bank Routing Number:" CommonID="Payment.CheckIssuingBank" />
<wx:EditBox id="ebCheckAccountNumber" runat="server" LabelText="Check Account Number:" CommonID="Payment.CheckwriterID" />
