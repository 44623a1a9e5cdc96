<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_SchoolYear_SOLLAZO_SchoolYear_Add" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>添加学年</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>学年名称：<asp:TextBox ID="txtsy_name" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txtsy_sort" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
