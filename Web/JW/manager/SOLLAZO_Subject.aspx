<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Subject" %>
<!DOCTYPE html>
<html>
<head>
    <title>课程</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="课程" data-options="url:'/JW/manager/SOLLAZO_Subject/SOLLAZO_Subject_dataview.aspx',pagination:true,idField:'id',toolbar:'#tb',fit:true,fitColumns:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'s_name'">科目名称</th>
                <th data-options="field:'s_sort'">排序</th>
                <th data-options="field:'s_note'">备注</th>
                <th data-options="field:'s_cdate'">创建日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/manager/SOLLAZO_Subject/SOLLAZO_Subject_Insert.aspx')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/manager/SOLLAZO_Subject/SOLLAZO_Subject_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/manager/SOLLAZO_Subject/SOLLAZO_Subject_Delete.aspx')">删除</a>
    </div>
</body>
</html>
