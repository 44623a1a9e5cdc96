<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_Insert" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>添加学生</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <p>入学年份：<asp:TextBox ID="txtsb_year" runat="server" /></p>
        <p>学号：<asp:TextBox ID="txtsb_number" runat="server" /></p>
        <p>姓名：<asp:TextBox ID="txtsb_name" runat="server" /></p>
        <p>性别：<asp:TextBox ID="txtsb_sex" runat="server" /></p>
        <p>出生年月：<asp:TextBox ID="txtsb_bdate" runat="server" /></p>
        <p>入学日期：<asp:TextBox ID="txtsb_rxdate" runat="server" /></p>
        <p>籍贯：<asp:TextBox ID="txtsb_native" runat="server" /></p>
        <p>联系电话：<asp:TextBox ID="txtsb_lxdh" runat="server" /></p>
        <p>家庭详细地址：<asp:TextBox ID="txtsb_address" runat="server" /></p>
        <p>原毕业学校：<asp:TextBox ID="txtsb_ybyxx" runat="server" /></p>
        <p>照片：<asp:FileUpload ID="txtsb_zp" runat="server" /></p>
        <p>备注：<asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="保存并继续添加" OnClick="btnSubmit_Click" /> <asp:Button ID="btnClose" runat="server" Text="保存并关闭" OnClick="btnClose_Click" /></p>
    </form>
</body>
</html>
