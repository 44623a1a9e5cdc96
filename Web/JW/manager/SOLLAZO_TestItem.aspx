<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TestItem" %>
<!DOCTYPE html>
<html>
<head>
    <title>考试项目</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="考试项目" data-options="url:'/JW/manager/SOLLAZO_TestItem/SOLLAZO_TestItem_dataview.aspx',pagination:true,idField:'id',toolbar:'#tb',fit:true,fitColumns:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'ti_name'">名称</th>
                <th data-options="field:'ti_sort'">排序</th>
                <th data-options="field:'ti_note'">备注</th>
                <th data-options="field:'ti_udate'">更新日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/manager/SOLLAZO_TestItem/SOLLAZO_TestItem_Insert.aspx')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/manager/SOLLAZO_TestItem/SOLLAZO_TestItem_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/manager/SOLLAZO_TestItem/SOLLAZO_TestItem_Delete.aspx')">删除</a>
    </div>
</body>
</html>
