<%@ Page Language="C#" AutoEventWireup="false" Inherits="WelvaNex.MyCourses" %>
<html>
<head>
  <title>WelvaNex - My courses</title>
  <script type="text/javascript">
    function openBrWindow(url, name, features) { window.open(url, name, features); }
  </script>
</head>
<body>
  <form id="Form1" runat="server">
    <asp:Label ID="Label5" runat="server" Text="My courses" Font-Bold="true" />
    <asp:Panel ID="CoursePanel" runat="server">
      <asp:DataGrid ID="CourseGrid" runat="server" AutoGenerateColumns="false" ShowHeader="false">
        <Columns>
          <asp:TemplateColumn><ItemTemplate><%# Container.DataItem %></ItemTemplate></asp:TemplateColumn>
        </Columns>
      </asp:DataGrid>
    </asp:Panel>
    <asp:Panel ID="UserOptions" runat="server">
      <asp:Label ID="Label2" runat="server" Text="Options: " />
      <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="CourseRegister.aspx" Text="Register for a course" />
      | <asp:LinkButton ID="lnkLogout" runat="server" Text="Sign out" CausesValidation="false" />
    </asp:Panel>
    <asp:Panel ID="pnlAdmin" runat="server">
      Administration:
      <a href="CourseUpload.aspx">Upload a course</a> |
      <a href="ManageUsers.aspx">Manage users</a> |
      <a href="ManageCourses.aspx">Manage courses</a>
    </asp:Panel>
  </form>
</body>
</html>
