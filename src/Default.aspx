<%@ Page Language="C#" %>
<%@ Register TagPrefix="ft" TagName="PageMenu" Src="~/PageMenuMUC.ascx" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        PageMenu.CreatePageMenu(Request.QueryString["Page"]);
    }
</script>
<html>
<body>
    <ft:PageMenu ID="PageMenu" runat="server" />
</body>
</html>
