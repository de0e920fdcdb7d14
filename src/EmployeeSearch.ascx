<%@ Control Language="C#" %>
<wx:GroupArea id="gaEmployeeCriteria" runat="server" Title="Find Employee">
  <wx:EditBox id="ebEmployeeID" runat="server" LabelText="Employee ID:" SearchID="Employee.EmployeeID" />
  <wx:EditBox id="ebLastName" runat="server" LabelText="Last Name:" SearchID="Employee.Contact.Identity.LastName" />
</wx:GroupArea>
<wx:Grid id="grdSearch" runat="server" Title="Employees" KeyColumn="gcEmployeeID" OnSelect="OnSearchSelect">
  <wx:GridColumn id="gcEmployeeID" runat="server" Header="Employee ID" CommonID="Employee.EmployeeID" />
  <wx:GridColumn id="gcFirstName" runat="server" Header="First Name" CommonID="Employee.Contact.Identity.FirstName" />
  <wx:GridColumn id="gcLastName" runat="server" Header="Last Name" CommonID="Employee.Contact.Identity.LastName" />
</wx:Grid>
