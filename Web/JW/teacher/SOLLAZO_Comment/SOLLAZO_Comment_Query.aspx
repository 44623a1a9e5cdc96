<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Comment_SOLLAZO_Comment_Query" %>
<!DOCTYPE html>
<html>
<head>
    <title>查询</title>
</head>
<body>
    <form id="form1" onsubmit="window.opener.search({ sb_name: this.sb_name.value, sb_number: this.sb_number.value }); return false;">
        <p>学生姓名：<input type="text" name="sb_name" /></p>
        <p>学号：<input type="text" name="sb_number" /></p>
        <p><input type="submit" value="查询" /></p>
    </form>
</body>
</html>
