<%@ Page Language="C#" AutoEventWireup="false" Inherits="Install" %>
<html>
<head><title>WelvaNex - Install</title></head>
<body>
  <asp:Label ID="Label1" runat="server" Text="WelvaNex is installed." />
</body>
</html>
