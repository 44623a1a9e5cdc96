<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Result" %>
<!DOCTYPE html>
<html>
<head>
    <title>成绩</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="成绩 <%: sb_name %>" data-options="url:'/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_dataview.aspx?id=<%= c_id %>&amp;r_sbid=<%= sb_id %>',pagination:true,idField:'id',toolbar:'#tb',fit:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'sy_name'">学年</th>
                <th data-options="field:'t_name'">学期</th>
                <th data-options="field:'c_name'">班级</th>
                <th data-options="field:'sb_name',sortable:true">学生姓名</th>
                <th data-options="field:'s_name',sortable:true">科目</th>
                <th data-options="field:'ti_name',sortable:true">考试类型</th>
                <th data-options="field:'r_score',sortable:true">成绩</th>
                <th data-options="field:'r_udate',sortable:true">更新时间</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_Insert.aspx?id=<%= c_id %>')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_Delete.aspx')">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-search',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_Query.aspx')">查询</a>
        <a href="/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_ExcelTemplate.aspx?id=<%= c_id %>" class="easyui-linkbutton" data-options="iconCls:'icon-save',plain:true">模板</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-redo',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_Result/SOLLAZO_Result_ExcelImport.aspx?id=<%= c_id %>')">导入</a>
    </div>
</body>
</html>
