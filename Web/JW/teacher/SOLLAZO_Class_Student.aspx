<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Class_Student" %>
<!DOCTYPE html>
<html>
<head>
    <title>班级学生</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="班级学生" data-options="url:'/JW/teacher/SOLLAZO_Class_Student/SOLLAZO_Class_Student_dataview.aspx?id=<%= c_id %>',pagination:true,rownumbers:true,idField:'id',toolbar:'#tb',fit:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'c_name'">班级</th>
                <th data-options="field:'sb_number'">学号</th>
                <th data-options="field:'sb_name'">姓名</th>
                <th data-options="field:'sb_sex'">性别</th>
                <th data-options="field:'sb_year'">入学年份</th>
                <th data-options="field:'sb_bdate'">出生年月</th>
                <th data-options="field:'sb_rxdate'">入学日期</th>
                <th data-options="field:'sb_lxdh'">联系电话</th>
                <th data-options="field:'sb_id',formatter:studentLinks">管理</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Class_Student/SOLLAZO_Class_Student_Insert.aspx?id=<%= c_id %>')">按学号添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Class_Student/SOLLAZO_Class_Student_Select.aspx?id=<%= c_id %>')">选择添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/teacher/SOLLAZO_Class_Student/SOLLAZO_Class_Student_Delete.aspx')">移出班级</a>
    </div>
    <script>
        // each student opens the class's per-student frames with ?id=<c_id>&sb_id=<sb_id>
        function studentLinks(value) {
            var pages = [['SOLLAZO_Attendance', '考勤'], ['SOLLAZO_Comment', '评语'], ['SOLLAZO_Result', '成绩'], ['SOLLAZO_Award', '奖励'], ['SOLLAZO_Punishment', '处分']];
            return $.map(pages, function (p) { return '<a href="/JW/teacher/' + p[0] + '.aspx?id=<%= c_id %>&amp;sb_id=' + encodeURIComponent(value) + '">' + p[1] + '</a>'; }).join(' ');
        }
    </script>
</body>
</html>
