<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_AttendanceType_SOLLAZO_AttendanceType_Insert" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>考勤类型添加</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>考勤类型：<asp:TextBox ID="txtat_name" runat="server" /></p>
        <p>排序：<asp:TextBox ID="txtat_sort" runat="server" /></p>
        <p>
            <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" />
        </p>
    </form>
</body>
</html>
