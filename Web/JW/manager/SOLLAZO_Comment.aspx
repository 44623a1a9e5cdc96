<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Comment" %>
<!DOCTYPE html>
<html>
<head>
    <title>评语</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="评语 <%: sb_name %>" data-options="url:'/JW/teacher/SOLLAZO_Comment/SOLLAZO_Comment_dataview.aspx?id=<%= c_id %>&amp;c_sbid=<%= sb_id %>',pagination:true,idField:'id',toolbar:'#tb',fit:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'sb_name'">学生姓名</th>
                <th data-options="field:'sb_number'">学号</th>
                <th data-options="field:'c_content'">评语</th>
                <th data-options="field:'c_cdate'">日期</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Comment/SOLLAZO_Comment_Insert.aspx?id=<%= c_id %>')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/teacher/SOLLAZO_Comment/SOLLAZO_Comment_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/teacher/SOLLAZO_Comment/SOLLAZO_Comment_Delete.aspx')">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-search',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Comment/SOLLAZO_Comment_Query.aspx')">查询</a>
    </div>
</body>
</html>
