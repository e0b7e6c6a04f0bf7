<%@ Control Language="C#" AutoEventWireup="false" Inherits="WelvaNex.LoginControl" %>
<div class="login">
  <asp:Label ID="lblError" runat="server" Visible="false" ForeColor="Red" Text="The user name or password is not correct." />
  <p>User name: <asp:TextBox ID="txtUserName" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtUserName" ErrorMessage="Enter your user name." /></p>
  <p>Password: <asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPass" ErrorMessage="Enter your password." /></p>
  <p><asp:CheckBox ID="chkPersistCookie" runat="server" Text="Keep me signed in" /></p>
  <asp:Button ID="Button1" runat="server" Text="Sign in" />
</div>
