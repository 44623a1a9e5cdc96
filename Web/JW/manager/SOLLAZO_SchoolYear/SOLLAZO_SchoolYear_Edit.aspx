<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_SchoolYear_SOLLAZO_SchoolYear_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>修改学年</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>学年名称：<asp:TextBox ID="txtsy_name" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txtsy_sort" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
