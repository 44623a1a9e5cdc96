<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Punishment" %>
<!DOCTYPE html>
<html>
<head>
    <title>处分</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="处分 <%: sb_name %>" data-options="url:'/JW/manager/SOLLAZO_Punishment/SOLLAZO_Punishment_dataview.aspx?id=<%= c_id %>&p_sbid=<%= sb_id %>',pagination:true,idField:'id',toolbar:'#tb',fit:true,fitColumns:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'sb_name'">学生姓名</th>
                <th data-options="field:'sb_number'">学号</th>
                <th data-options="field:'p_title'">标题</th>
                <th data-options="field:'p_content'">内容</th>
                <th data-options="field:'p_cdate'">日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/manager/SOLLAZO_Punishment/SOLLAZO_Punishment_Insert.aspx?id=<%= c_id %>')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/manager/SOLLAZO_Punishment/SOLLAZO_Punishment_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/manager/SOLLAZO_Punishment/SOLLAZO_Punishment_Delete.aspx')">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-search',plain:true" onclick="openWin('/JW/manager/SOLLAZO_Punishment/SOLLAZO_Punishment_Query.aspx')">查询</a>
    </div>
</body>
</html>
