<%@ Control Language="C#" %>
<wx:EditBox id="ebCreditCardNumber" runat="server" LabelText="Card Number:" CommonID="Payment.CardNumber" OnChange="OnCreditCardNumberTextChanged" />
<wx:EditBox id="ebExpirationDate" runat="server" LabelText="Expires (MM/YY):" MaxLength="5" OnChange="OnCreditCardExpirationDateTextChange" />
<wx:Label id="lblCardType" runat="server" LabelText="Card Type:" CommonID="Payment.CardType" /><br />
<wx:EditBox id="ebCardholderName" runat="server" LabelText="Cardholder:" CommonID="Payment.CardholderName" />
<wx:EditBox id="ebCardAuthorization" runat="server" LabelText="Authorization:" CommonID="Payment.CardAuthorization" />
