<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Punishment_SOLLAZO_Punishment_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>处分修改</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>学　生：<asp:DropDownList ID="ddlp_csid" runat="server" /></p>
        <p>标　题：<asp:TextBox ID="txtp_title" runat="server" /></p>
        <p>内　容：<asp:TextBox ID="txtp_content" runat="server" TextMode="MultiLine" Rows="6" Columns="50" /></p>
        <p>日　期：<asp:TextBox ID="txtp_cdate" runat="server" /></p>
        <p>
            <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
        </p>
    </form>
</body>
</html>
