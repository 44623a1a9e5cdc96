<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Result_SOLLAZO_Result_Query" %>
<!DOCTYPE html>
<html>
<head>
    <title>查询</title>
    <script>
        function fill(query, target) {
            var x = new XMLHttpRequest();
            x.open('GET', 'SOLLAZO_Result_Query.aspx?' + query);
            x.onload = function () { document.getElementById(target).innerHTML = JSON.parse(x.responseText).data; };
            x.send();
        }
    </script>
</head>
<body>
    <form id="form1" onsubmit="var f = this; window.opener.search({ sy_id: f.sy_id.value, t_id: f.t_id.value, c_id: f.c_id.value, c_grade: f.c_grade.value, ti_id: f.ti_id.value, s_id: f.s_id.value, sb_name: f.sb_name.value }); return false;">
        <p>学年：<select id="sy_id" name="sy_id" onchange="document.getElementById('c_id').innerHTML = ''; if (this.value) fill('year=' + this.value, 't_id'); else document.getElementById('t_id').innerHTML = '';"><%= buildYear() %></select></p>
        <p>学期：<select id="t_id" name="t_id" onchange="if (this.value) fill('term=' + this.value, 'c_id'); else document.getElementById('c_id').innerHTML = '';"></select></p>
        <p>班级：<select id="c_id" name="c_id"></select></p>
        <p>年级：<select name="c_grade"><%= buildGrade() %></select></p>
        <p>考试类型：<select name="ti_id"><%= buildTest() %></select></p>
        <p>科目：<select name="s_id"><%= buildSubject() %></select></p>
        <p>学生姓名：<input type="text" name="sb_name" /></p>
        <p><input type="submit" value="查询" /></p>
    </form>
</body>
</html>
