<%@ Control Language="C#" %>
<wx:EditBox id="ebDebitCardNumber" runat="server" LabelText="Card Number:" CommonID="Payment.CardNumber" />
<wx:EditBox id="ebCardholderName" runat="server" LabelText="Cardholder:" CommonID="Payment.CardholderName" /><br />
<wx:EditBox id="ebCardBank" runat="server" LabelText="Bank:" CommonID="Payment.CardBank" />
<wx:EditBox id="ebCardAuthorization" runat="server" LabelText="Authorization:" CommonID="Payment.CardAuthorization" />
