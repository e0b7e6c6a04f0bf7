<%@ Page Language="C#" AutoEventWireup="false" Inherits="WelvaNex.ManageCourses" %>
<%@ Register TagPrefix="cm" TagName="CourseListing" Src="CourseManager/CourseListing.ascx" %>
<html>
<head><title>WelvaNex - Manage courses</title></head>
<body>
  <form id="Form1" runat="server">
    <h1>Manage courses</h1>
    <cm:CourseListing ID="CourseListing1" runat="server" />
    <p><a href="Default.aspx">My courses</a></p>
  </form>
</body>
</html>
