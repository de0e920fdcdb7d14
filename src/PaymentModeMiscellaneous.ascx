<%@ Control Language="C#" %>
<wx:EditBox id="ebMiscType" runat="server" LabelText="Type:" CommonID="Payment.MiscellaneousType.Code" />
<wx:EditBox id="ebMiscReference" runat="server" LabelText="Reference #:" CommonID="Payment.MiscellaneousReferenceNumber" />
<wx:EditBox id="ebMiscIssuedBy" runat="server" LabelText="Issued By:" CommonID="Payment.MiscellaneousIssuedBy" />
