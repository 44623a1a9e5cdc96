<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Attendance_SOLLAZO_Attendance_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>修改考勤</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>考勤类型：<asp:DropDownList ID="ddla_atid" runat="server" /></p>
        <p>学生：<asp:DropDownList ID="ddla_csid" runat="server" /></p>
        <p>日期：<asp:TextBox ID="txta_date" runat="server" /></p>
        <p>备注：<asp:TextBox ID="txta_note" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
