<%@ Control Language="C#" Inherits="PageMenuMUC" %>
<div id="divM" runat="server"></div>
