<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pass" %>
<!DOCTYPE html>
<html>
<head>
    <title>密码工具</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:TextBox ID="txtPass" runat="server" />
            <asp:Button ID="btnSubmit" runat="server" Text="默认密钥加密" OnClick="btnSubmit_Click" />
            <asp:Button ID="Button1" runat="server" Text="密码密钥加密" OnClick="Button1_Click" />
            <asp:Button ID="Button2" runat="server" Text="刷新" /></p>
        <p><asp:Label ID="labText" runat="server" /></p>
    </form>
</body>
</html>
