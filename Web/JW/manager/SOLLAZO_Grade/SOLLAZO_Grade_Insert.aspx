<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Grade_SOLLAZO_Grade_Insert" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>添加年级</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>年级段：<asp:TextBox ID="txtg_name" runat="server" />
            <asp:RequiredFieldValidator ID="rfvg_name" runat="server" ControlToValidate="txtg_name" ErrorMessage="请输入年级段" /></p>
        <p>排序：<asp:TextBox ID="txtg_sort" runat="server" />
            <asp:RequiredFieldValidator ID="rfvg_sort" runat="server" ControlToValidate="txtg_sort" ErrorMessage="请输入排序" />
            <asp:RegularExpressionValidator ID="revg_sort" runat="server" ControlToValidate="txtg_sort" ValidationExpression="\d+" ErrorMessage="排序必须是整数" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
