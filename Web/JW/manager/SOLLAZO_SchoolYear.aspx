<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_SchoolYear" %>
<!DOCTYPE html>
<html>
<head>
    <title>学年</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <div id="tb">
        <a href="javascript:openWin('SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_Add.aspx')" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true">添加</a>
        <a href="javascript:editChecked('SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_Edit.aspx?id=')" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true">修改</a>
        <a href="javascript:deleteChecked('SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_Delete.aspx')" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true">删除</a>
        学年名称：<input id="sy_name" />
        <a href="javascript:search({sy_name:$('#sy_name').val()})" class="easyui-linkbutton" data-options="iconCls:'icon-search',plain:true">查询</a>
    </div>
    <table id="dg" class="easyui-datagrid" data-options="url:'SOLLAZO_SchoolYear/SOLLAZO_SchoolYear_dataview.aspx',pagination:true,idField:'id',toolbar:'#tb',fit:true,rownumbers:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'sy_index'">序号</th>
                <th data-options="field:'sy_name'">学年名称</th>
                <th data-options="field:'sy_sort'">排序</th>
                <th data-options="field:'sy_cdate'">创建时间</th>
            </tr>
        </thead>
    </table>
</body>
</html>
