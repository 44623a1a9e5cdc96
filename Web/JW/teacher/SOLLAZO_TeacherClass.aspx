<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_TeacherClass" %>
<!DOCTYPE html>
<html>
<head>
    <title>我的班级</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="我的班级" data-options="url:'/JW/teacher/SOLLAZO_Class/SOLLAZO_Class_dataview.aspx',pagination:true,rownumbers:true,singleSelect:true,idField:'id',fit:true">
        <thead>
            <tr>
                <th data-options="field:'c_tid'">学期</th>
                <th data-options="field:'c_grade'">年级</th>
                <th data-options="field:'c_name'">班级</th>
                <th data-options="field:'c_cdate'">创建日期</th>
                <th data-options="field:'id',formatter:classLinks">管理</th>
            </tr>
        </thead>
    </table>
    <script>
        // each class opens its teacher frames with ?id=<c_id>
        function classLinks(value) {
            var pages = [['SOLLAZO_Class_Student', '学生'], ['SOLLAZO_Class_Subject', '课程'], ['SOLLAZO_Attendance', '考勤'], ['SOLLAZO_Comment', '评语'],
                ['SOLLAZO_Result', '成绩'], ['SOLLAZO_Award', '奖励'], ['SOLLAZO_Punishment', '处分']];
            return $.map(pages, function (p) { return '<a href="/JW/teacher/' + p[0] + '.aspx?id=' + encodeURIComponent(value) + '">' + p[1] + '</a>'; }).join(' ');
        }
    </script>
</body>
</html>
