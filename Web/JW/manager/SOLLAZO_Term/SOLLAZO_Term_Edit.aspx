<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Term_SOLLAZO_Term_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>修改学期</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>学年：<asp:DropDownList ID="ddlt_syid" runat="server" /></p>
        <p>学期名称：<asp:TextBox ID="txtt_name" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txtt_sort" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
