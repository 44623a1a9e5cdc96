<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_AttendanceType" %>
<!DOCTYPE html>
<html>
<head>
    <title>考勤类型</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="考勤类型" data-options="url:'/JW/manager/SOLLAZO_AttendanceType/SOLLAZO_AttendanceType_dataview.aspx',pagination:true,idField:'id',toolbar:'#tb',fit:true,fitColumns:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'at_name'">考勤类型</th>
                <th data-options="field:'at_sort'">排序</th>
                <th data-options="field:'at_cdate'">创建日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/manager/SOLLAZO_AttendanceType/SOLLAZO_AttendanceType_Insert.aspx')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/manager/SOLLAZO_AttendanceType/SOLLAZO_AttendanceType_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/manager/SOLLAZO_AttendanceType/SOLLAZO_AttendanceType_Delete.aspx')">删除</a>
    </div>
</body>
</html>
