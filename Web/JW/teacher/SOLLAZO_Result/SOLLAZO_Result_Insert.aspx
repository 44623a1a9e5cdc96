<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Result_SOLLAZO_Result_Insert" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>添加成绩</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>学生：<asp:DropDownList ID="ddlr_csid" runat="server" /></p>
        <p>科目：<asp:DropDownList ID="ddlr_ctid" runat="server" /></p>
        <p>考试类型：<asp:DropDownList ID="ddlr_tiid" runat="server" /></p>
        <p>成绩：<asp:TextBox ID="txtr_score" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /> <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
