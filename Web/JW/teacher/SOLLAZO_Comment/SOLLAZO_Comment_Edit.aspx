<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Comment_SOLLAZO_Comment_Edit" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>修改评语</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>学生：<asp:DropDownList ID="ddlc_csid" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlc_csid" ErrorMessage="请选择学生" /></p>
        <p>评语：<asp:TextBox ID="txtc_content" runat="server" TextMode="MultiLine" />
            <asp:RequiredFieldValidator ID="rfvc_content" runat="server" ControlToValidate="txtc_content" ErrorMessage="请填写评语" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
