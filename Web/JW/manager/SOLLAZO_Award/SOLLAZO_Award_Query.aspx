<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Award_SOLLAZO_Award_Query" %>
<!DOCTYPE html>
<html>
<head>
    <title>奖励查询</title>
</head>
<body>
    <form onsubmit="window.opener.search({ sb_name: this.sb_name.value, sb_number: this.sb_number.value }); window.close(); return false;">
        <p>学生姓名：<input type="text" name="sb_name" /></p>
        <p>学　　号：<input type="text" name="sb_number" /></p>
        <p><input type="submit" value="查询" /></p>
    </form>
</body>
</html>
