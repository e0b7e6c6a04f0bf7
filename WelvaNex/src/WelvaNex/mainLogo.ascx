<%@ Control Language="C#" AutoEventWireup="false" Inherits="WelvaNex.mainLogo" %>
<div class="logo" style="width:200px;height:60px"></div>
