<%@ Page Language="C#" %>
<%@ Register TagPrefix="wn" TagName="mainLogo" Src="mainLogo.ascx" %>
<%@ Register TagPrefix="wn" TagName="welcome" Src="welcome.ascx" %>
<%@ Register TagPrefix="wn" TagName="LoginControl" Src="LoginControl.ascx" %>
<html>
<head><title>WelvaNex</title></head>
<body>
  <form id="Form1" runat="server">
    <wn:mainLogo ID="mainLogo1" runat="server" />
    <wn:welcome ID="welcome1" runat="server" />
    <wn:LoginControl ID="LoginControl1" runat="server" />
  </form>
</body>
</html>
