<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Award" %>
<!DOCTYPE html>
<html>
<head>
    <title>奖励</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="奖励 <%: sb_name %>" data-options="url:'/JW/manager/SOLLAZO_Award/SOLLAZO_Award_dataview.aspx?id=<%= c_id %>&a_sbid=<%= sb_id %>',pagination:true,idField:'id',toolbar:'#tb',fit:true,fitColumns:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'sb_name'">学生姓名</th>
                <th data-options="field:'sb_number'">学号</th>
                <th data-options="field:'a_title'">标题</th>
                <th data-options="field:'a_content'">内容</th>
                <th data-options="field:'a_cdate'">日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/manager/SOLLAZO_Award/SOLLAZO_Award_Insert.aspx?id=<%= c_id %>')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/manager/SOLLAZO_Award/SOLLAZO_Award_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/manager/SOLLAZO_Award/SOLLAZO_Award_Delete.aspx')">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-search',plain:true" onclick="openWin('/JW/manager/SOLLAZO_Award/SOLLAZO_Award_Query.aspx')">查询</a>
    </div>
</body>
</html>
