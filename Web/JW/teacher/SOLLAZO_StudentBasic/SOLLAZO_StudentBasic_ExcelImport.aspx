<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_StudentBasic_SOLLAZO_StudentBasic_ExcelImport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>导入学生</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <p>Excel 文件（.xls，首行：入学年份、学籍号、姓名、性别、出生年月、入学日期、籍贯、联系电话、家庭详细地址、原毕业学校）：</p>
        <p><asp:FileUpload ID="excelFile" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="导入" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
