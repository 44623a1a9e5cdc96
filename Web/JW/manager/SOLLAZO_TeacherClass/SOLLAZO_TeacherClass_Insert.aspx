<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_Insert" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>添加班主任</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>班级：<asp:Label ID="labText" runat="server" /></p>
        <p>教师：<asp:DropDownList ID="ddltc_tbid" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
