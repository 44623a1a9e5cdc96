<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Grade" %>
<!DOCTYPE html>
<html>
<head>
    <title>年级</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <div id="tb">
        <a href="javascript:openWin('SOLLAZO_Grade/SOLLAZO_Grade_Insert.aspx')" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true">添加</a>
        <a href="javascript:editChecked('SOLLAZO_Grade/SOLLAZO_Grade_Edit.aspx?id=')" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true">修改</a>
        <a href="javascript:deleteChecked('SOLLAZO_Grade/SOLLAZO_Grade_Delete.aspx')" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true">删除</a>
    </div>
    <table id="dg" class="easyui-datagrid" data-options="url:'SOLLAZO_Grade/SOLLAZO_Grade_dataview.aspx',pagination:true,idField:'id',toolbar:'#tb',fit:true,rownumbers:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'g_index'">序号</th>
                <th data-options="field:'g_name'">年级段</th>
                <th data-options="field:'g_sort'">排序</th>
                <th data-options="field:'g_cdate'">创建时间</th>
            </tr>
        </thead>
    </table>
</body>
</html>
