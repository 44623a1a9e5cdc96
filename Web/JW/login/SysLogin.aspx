<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_login_SysLogin" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>教务系统登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>教务系统登录</h3>
        <p>用户名：<asp:TextBox ID="txtUser" runat="server" /></p>
        <p>密　码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
    </form>
</body>
</html>
