<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_Insert" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>添加教师</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>职工号：<asp:TextBox ID="txttb_number" runat="server" />
            <asp:RequiredFieldValidator ID="rfvNumber" runat="server" ControlToValidate="txttb_number" ErrorMessage="请输入职工号" /></p>
        <p>用户名：<asp:TextBox ID="txttb_user" runat="server" /></p>
        <p>密码：<asp:TextBox ID="txttb_pass" runat="server" TextMode="Password" /></p>
        <p>姓名：<asp:TextBox ID="txttb_name" runat="server" />
            <asp:RequiredFieldValidator ID="rfvtb_name" runat="server" ControlToValidate="txttb_name" ErrorMessage="请输入姓名" /></p>
        <p>性别：<asp:DropDownList ID="txttb_sex" runat="server">
            <asp:ListItem>男</asp:ListItem>
            <asp:ListItem>女</asp:ListItem>
        </asp:DropDownList></p>
        <p>出生年月：<asp:TextBox ID="txttb_bdate" runat="server" />
            <asp:RequiredFieldValidator ID="rfvtb_bdate" runat="server" ControlToValidate="txttb_bdate" ErrorMessage="请输入出生年月" /></p>
        <p>籍贯：<asp:TextBox ID="txttb_native" runat="server" />
            <asp:RequiredFieldValidator ID="rfvtb_native" runat="server" ControlToValidate="txttb_native" ErrorMessage="请输入籍贯" /></p>
        <p>民族：<asp:TextBox ID="txttb_nation" runat="server" />
            <asp:RequiredFieldValidator ID="rfvtb_nation" runat="server" ControlToValidate="txttb_nation" ErrorMessage="请输入民族" /></p>
        <p>政治面貌：<asp:DropDownList ID="txttb_zzmm" runat="server">
            <asp:ListItem></asp:ListItem>
            <asp:ListItem>中共党员</asp:ListItem>
            <asp:ListItem>共青团员</asp:ListItem>
            <asp:ListItem>民主党派</asp:ListItem>
            <asp:ListItem>群众</asp:ListItem>
        </asp:DropDownList></p>
        <p>最后学历：<asp:TextBox ID="txttb_degree" runat="server" />
            <asp:RequiredFieldValidator ID="rfvtb_degree" runat="server" ControlToValidate="txttb_degree" ErrorMessage="请输入最后学历" /></p>
        <p>职称：<asp:TextBox ID="txttb_title" runat="server" />
            <asp:RequiredFieldValidator ID="rfvtb_title" runat="server" ControlToValidate="txttb_title" ErrorMessage="请输入职称" /></p>
        <p>职务：<asp:TextBox ID="txttb_post" runat="server" />
            <asp:RequiredFieldValidator ID="rfvtb_post" runat="server" ControlToValidate="txttb_post" ErrorMessage="请输入职务" /></p>
        <p>教龄：<asp:TextBox ID="txttb_eage" runat="server" />
            <asp:RegularExpressionValidator ID="revtb_eage" runat="server" ControlToValidate="txttb_eage" ValidationExpression="\d+" ErrorMessage="教龄必须是整数" /></p>
        <p>班主任年限：<asp:TextBox ID="txttb_bzrnx" runat="server" />
            <asp:RegularExpressionValidator ID="revtb_bzrnx" runat="server" ControlToValidate="txttb_bzrnx" ValidationExpression="\d+" ErrorMessage="班主任年限必须是整数" /></p>
        <p>任教年级：<asp:TextBox ID="txttb_grade" runat="server" /></p>
        <p>备注：<asp:TextBox ID="txttb_note" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
