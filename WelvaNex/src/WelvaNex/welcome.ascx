<%@ Control Language="C#" AutoEventWireup="false" Inherits="WelvaNex.welcome" %>
<p>Welcome to WelvaNex. Sign in to take your courses.</p>
