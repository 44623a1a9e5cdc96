<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Class_Subject_SOLLAZO_Class_Subject_Insert" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>添加班级课程</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>班级：<asp:Label ID="labClass" runat="server" /></p>
        <p>课程：<asp:DropDownList ID="ddlct_sid" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlct_sid" ErrorMessage="请选择课程" /></p>
        <p>任课教师：<asp:DropDownList ID="ddlTeacher" runat="server" />
            <asp:RequiredFieldValidator ID="rfvct_sort" runat="server" ControlToValidate="ddlTeacher" ErrorMessage="请选择任课教师" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
