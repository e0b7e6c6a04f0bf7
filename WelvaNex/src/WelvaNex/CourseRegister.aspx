<%@ Page Language="C#" AutoEventWireup="false" Inherits="WelvaNex.CourseRegister" %>
<html>
<head><title>WelvaNex - Register for a course</title></head>
<body>
  <form id="Form1" runat="server">
    <h1>Register for a course</h1>
    <asp:Label ID="lblError" runat="server" Visible="false" ForeColor="Red" Text="You could not be registered for this course: you already hold it." />
    <asp:DataGrid ID="dgCourses" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:ButtonColumn Text="Register" CommandName="Register" />
        <asp:BoundColumn DataField="CourseTitle" HeaderText="Course" />
        <asp:BoundColumn DataField="CourseID" HeaderText="ID" />
      </Columns>
    </asp:DataGrid>
    <p><a href="Default.aspx">My courses</a></p>
  </form>
</body>
</html>
