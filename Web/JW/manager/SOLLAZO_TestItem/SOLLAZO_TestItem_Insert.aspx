<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TestItem_SOLLAZO_TestItem_Insert" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>考试项目添加</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>名称：<asp:TextBox ID="txtti_name" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txtti_sort" runat="server" /></p>
        <p>备注：<asp:TextBox ID="txtti_note" runat="server" /></p>
        <p>
            <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" />
        </p>
    </form>
</body>
</html>
