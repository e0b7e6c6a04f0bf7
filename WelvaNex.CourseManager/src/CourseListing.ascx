<%@ Control Language="C#" AutoEventWireup="false" Inherits="WelvaNex.CourseManager.CourseListing" %>
<%@ Register TagPrefix="cm" TagName="EditCourse" Src="EditCourse.ascx" %>
<asp:Panel ID="pnlCourseListing" runat="server">
  <asp:DataGrid ID="dgCourseListing" runat="server" AutoGenerateColumns="false" DataKeyField="CourseID">
    <Columns>
      <asp:EditCommandColumn EditText="Edit" />
      <asp:BoundColumn DataField="CourseID" HeaderText="ID" />
      <asp:BoundColumn DataField="CourseTitle" HeaderText="Course" />
      <asp:BoundColumn DataField="Active" HeaderText="Active" />
    </Columns>
  </asp:DataGrid>
</asp:Panel>
<asp:Panel ID="EditCoursePanel" runat="server">
  <cm:EditCourse ID="EditCourse1" runat="server" />
</asp:Panel>
