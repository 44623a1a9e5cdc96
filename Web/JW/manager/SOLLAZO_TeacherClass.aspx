<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TeacherClass" %>
<!DOCTYPE html>
<html>
<head>
    <title>班主任</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-treegrid" data-options="url:'/JW/manager/SOLLAZO_TeacherClass/SOLLAZO_TeacherClass_dataview.aspx',idField:'id',treeField:'text',fit:true,
        onClickRow:function(row){ if (row.type == 'c') openWin('/JW/manager/SOLLAZO_TeacherClass/SOLLAZO_TeacherClass_DataGrid.aspx?id=' + row.id); }">
        <thead>
            <tr>
                <th data-options="field:'text'">学年 / 学期 / 班级</th>
                <th data-options="field:'teacher'">班主任</th>
                <th data-options="field:'c_date'">创建日期</th>
            </tr>
        </thead>
    </table>
</body>
</html>
