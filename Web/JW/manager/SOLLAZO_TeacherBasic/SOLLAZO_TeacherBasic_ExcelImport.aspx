<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_ExcelImport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>导入教师</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <p>Excel 文件（.xls，首行：职工号、姓名、性别、出生年月、籍贯、民族、政治面貌、最后学历、职称、职务、教龄、班主任年限、任教年级、备注）：</p>
        <p><asp:FileUpload ID="excelFile" runat="server" /></p>
        <p><asp:Button ID="btnSubmit" runat="server" Text="导入" OnClick="btnSubmit_Click" /></p>
    </form>
</body>
</html>
