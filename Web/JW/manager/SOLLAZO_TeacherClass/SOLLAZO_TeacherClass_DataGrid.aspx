<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TeacherClass_SOLLAZO_TeacherClass_DataGrid" %>
<!DOCTYPE html>
<html>
<head>
    <title>班级班主任</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" data-options="url:'/JW/manager/SOLLAZO_TeacherClass/SOLLAZO_TeacherClass_DGDataview.aspx?tc_cid=<%= id %>',pagination:true,idField:'id',toolbar:'#tb',fit:true,fitColumns:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'c_name'">班级</th>
                <th data-options="field:'tb_name'">班主任</th>
                <th data-options="field:'tc_cdate'">操作日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/manager/SOLLAZO_TeacherClass/SOLLAZO_TeacherClass_Insert.aspx?id=<%= id %>')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/manager/SOLLAZO_TeacherClass/SOLLAZO_TeacherClass_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/manager/SOLLAZO_TeacherClass/SOLLAZO_TeacherClass_Delete.aspx')">删除</a>
    </div>
</body>
</html>
