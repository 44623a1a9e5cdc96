<%@ Page Language="C#" AutoEventWireup="true" Inherits="GongZi_Default" %>
<!DOCTYPE html>
<html>
<head>
    <title>工资</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
    </form>
</body>
</html>
