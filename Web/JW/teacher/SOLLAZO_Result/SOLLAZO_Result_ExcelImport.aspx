<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Result_SOLLAZO_Result_ExcelImport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>导入成绩</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <p>考试类型：<asp:DropDownList ID="ddlr_tiid" runat="server" /></p>
        <p>Excel 文件（.xls，首行：学籍号、学生姓名、各科目名称）：<a href="SOLLAZO_Result_ExcelTemplate.aspx?id=<%= HttpUtility.UrlEncode(ViewState["id"] as string) %>">下载模板</a></p>
        <p><asp:FileUpload ID="FileUpload" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="导入" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
