<%@ Page Language="C#" AutoEventWireup="false" Inherits="WelvaNex.ManageUsers" %>
<html>
<head><title>WelvaNex - Manage users</title></head>
<body>
  <form id="Form1" runat="server">
    <h1>Manage users</h1>
    <asp:Panel ID="pnlUserDisplay" runat="server">
      <asp:DataGrid ID="dgCurrentUSers" runat="server" AutoGenerateColumns="false">
        <Columns>
          <asp:ButtonColumn Text="Edit" CommandName="Edit" />
          <asp:BoundColumn DataField="UserName" HeaderText="User name" />
          <asp:BoundColumn DataField="FirstName" HeaderText="First name" />
          <asp:BoundColumn DataField="LastName" HeaderText="Last name" />
          <asp:BoundColumn DataField="Email" HeaderText="E-mail" />
          <asp:BoundColumn DataField="Admin" HeaderText="Admin" />
          <asp:BoundColumn DataField="Active" HeaderText="Active" />
          <asp:ButtonColumn Text="Delete" CommandName="Delete" />
        </Columns>
      </asp:DataGrid>
      <asp:LinkButton ID="lnkAddUser" runat="server" Text="Add a user" CausesValidation="false" />
    </asp:Panel>
    <asp:Panel ID="pnlUserAdd" runat="server" Visible="false">
      <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
      <asp:TextBox ID="txtUserID" runat="server" Visible="false" />
      <p>User name: <asp:TextBox ID="txtUserName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="Enter a user name." Text="*" /></p>
      <p>First name: <asp:TextBox ID="txtFirstName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtFirstName" ErrorMessage="Enter a first name." Text="*" /></p>
      <p>Middle name: <asp:TextBox ID="txtMiddleName" runat="server" /></p>
      <p>Last name: <asp:TextBox ID="txtLastName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtLastName" ErrorMessage="Enter a last name." Text="*" /></p>
      <p>E-mail: <asp:TextBox ID="txtEmail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter an e-mail address." Text="*" /></p>
      <p>Password: <asp:TextBox ID="txtPass" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtPass" ErrorMessage="Enter a password." Text="*" /></p>
      <p>Password again: <asp:TextBox ID="txtPass2" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="txtPass2" ErrorMessage="Enter the password again." Text="*" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtPass2" ControlToCompare="txtPass" ErrorMessage="The passwords differ." Text="*" /></p>
      <p><asp:CheckBox ID="chkAdmin" runat="server" Text="Administrator" />
        <asp:CheckBox ID="chkActive" runat="server" Text="Active" Checked="true" /></p>
      <asp:Button ID="btnNewUserSubmit" runat="server" Text="Add" />
      <asp:Button ID="btnUpdate" runat="server" Text="Update" />
      <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" />
    </asp:Panel>
    <p><a href="Default.aspx">My courses</a></p>
  </form>
</body>
</html>
