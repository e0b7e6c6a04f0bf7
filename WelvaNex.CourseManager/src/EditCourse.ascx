<%@ Control Language="C#" AutoEventWireup="false" Inherits="WelvaNex.CourseManager.EditCourse" %>
<asp:Panel ID="Panel1" runat="server">
  <p>ID: <asp:TextBox ID="txtCourseID" runat="server" ReadOnly="true" /></p>
  <p>Title: <asp:TextBox ID="txtCourseTitle" runat="server" /></p>
  <p>Path: <asp:TextBox ID="txtCoursePath" runat="server" /></p>
  <p><asp:RadioButton ID="chkActive" runat="server" Text="Active" /></p>
  <p>Width: <asp:TextBox ID="txtWidth" runat="server" />
    <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtWidth" Type="Integer" MinimumValue="100" MaximumValue="4000" ErrorMessage="Width is 100 to 4000." /></p>
  <p>Height: <asp:TextBox ID="txtHeight" runat="server" />
    <asp:RangeValidator ID="RangeValidator2" runat="server" ControlToValidate="txtHeight" Type="Integer" MinimumValue="100" MaximumValue="4000" ErrorMessage="Height is 100 to 4000." /></p>
  <p>Contents width: <asp:TextBox ID="txtTOCWidth" runat="server" />
    <asp:CheckBox ID="chkTOCAlways" runat="server" Text="Always show the contents" /></p>
  <p>Organization: <asp:DropDownList ID="ddlOrgStructure" runat="server">
      <asp:ListItem Value="Tree">Tree</asp:ListItem>
      <asp:ListItem Value="Flat">Flat</asp:ListItem>
    </asp:DropDownList>
    <asp:CheckBox ID="chkAutoSequencing" runat="server" Text="Automatic sequencing" /></p>
</asp:Panel>
