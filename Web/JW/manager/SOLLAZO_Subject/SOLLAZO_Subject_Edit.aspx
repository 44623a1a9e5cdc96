<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Subject_SOLLAZO_Subject_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>课程修改</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>科目名称：<asp:TextBox ID="txts_name" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txts_sort" runat="server" /></p>
        <p>备注：<asp:TextBox ID="txts_note" runat="server" /></p>
        <p>
            <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
        </p>
    </form>
</body>
</html>
