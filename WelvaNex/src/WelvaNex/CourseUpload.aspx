<%@ Page Language="C#" AutoEventWireup="false" Inherits="WelvaNex.CourseUpload" %>
<html>
<head><title>WelvaNex - Upload a course</title></head>
<body>
  <form id="Form1" runat="server" enctype="multipart/form-data">
    <h1><asp:Label ID="Label1" runat="server" Text="Upload a course" /></h1>
    <asp:Label ID="Label2" runat="server" Text="SCORM 1.2 package (zip): " />
    <input id="fileUpload" type="file" runat="server" />
    <asp:Button ID="btnUpload" runat="server" Text="Upload" />
    <p><asp:Label ID="lblError" runat="server" Visible="false" ForeColor="Red" /></p>
    <p><a href="Default.aspx">My courses</a></p>
  </form>
</body>
</html>
