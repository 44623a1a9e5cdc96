<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Class_SOLLAZO_Class_Insert" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>班级添加</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <p>学　期：<asp:TextBox ID="ddlc_tid" runat="server" CssClass="easyui-combotree" data-options="url:'/JW/manager/SOLLAZO_Term/SOLLAZO_Term_ComboTree.aspx'" /></p>
        <p>年　级：<asp:DropDownList ID="ddlc_gid" runat="server" /></p>
        <p>班级名称：<asp:TextBox ID="txtc_name" runat="server" /></p>
        <p>排　序：<asp:TextBox ID="txtc_sort" runat="server" /></p>
        <p>
            <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" />
        </p>
    </form>
</body>
</html>
