<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Class_Subject" %>
<!DOCTYPE html>
<html>
<head>
    <title>班级课程</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="班级课程" data-options="url:'/JW/teacher/SOLLAZO_Class_Subject/SOLLAZO_Class_Subject_dataview.aspx?id=<%= c_id %>',pagination:true,rownumbers:true,idField:'id',toolbar:'#tb',fit:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'c_name'">班级</th>
                <th data-options="field:'s_name'">课程</th>
                <th data-options="field:'tb_name'">任课教师</th>
                <th data-options="field:'ct_udate'">更新日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Class_Subject/SOLLAZO_Class_Subject_Insert.aspx?id=<%= c_id %>')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/teacher/SOLLAZO_Class_Subject/SOLLAZO_Class_Subject_Delete.aspx')">删除</a>
    </div>
</body>
</html>
