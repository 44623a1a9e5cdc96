<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.JW_teacher_index_UpdatePass" %>
<!DOCTYPE html>
<html>
<head>
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>用户名：<asp:TextBox ID="txtUserName" runat="server" />
            <asp:RequiredFieldValidator ID="rfvdf_name" runat="server" ControlToValidate="txtUserName" ErrorMessage="请输入用户名" /></p>
        <p>原密码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtPass" ErrorMessage="请输入原密码" /></p>
        <p>新密码：<asp:TextBox ID="txtNewPass" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtNewPass" ErrorMessage="请输入新密码" /></p>
        <p>确认新密码：<asp:TextBox ID="txtNewPass2" runat="server" TextMode="Password" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtNewPass2" ControlToCompare="txtNewPass" ErrorMessage="两次新密码输入不一致" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="修改" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
