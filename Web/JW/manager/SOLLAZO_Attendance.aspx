<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Attendance" %>
<!DOCTYPE html>
<html>
<head>
    <title>考勤</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="考勤 <%: sb_name %>" data-options="url:'/JW/teacher/SOLLAZO_Attendance/SOLLAZO_Attendance_dataview.aspx?id=<%= c_id %>&amp;a_sbid=<%= sb_id %>',pagination:true,idField:'id',toolbar:'#tb',fit:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'at_name'">考勤类型</th>
                <th data-options="field:'sb_name'">学生姓名</th>
                <th data-options="field:'sb_number'">学号</th>
                <th data-options="field:'a_date'">日期</th>
                <th data-options="field:'a_note'">备注</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Attendance/SOLLAZO_Attendance_Insert.aspx?id=<%= c_id %>')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/teacher/SOLLAZO_Attendance/SOLLAZO_Attendance_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/teacher/SOLLAZO_Attendance/SOLLAZO_Attendance_Delete.aspx')">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-search',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Attendance/SOLLAZO_Attendance_Query.aspx')">查询</a>
    </div>
</body>
</html>
