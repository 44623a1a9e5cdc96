<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Class_Student_SOLLAZO_Class_Student_Select" %>
<!DOCTYPE html>
<html>
<head>
    <title>选择学生</title>
    <script src="/JW/js/frame.js"></script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" title="选择学生" data-options="url:'/JW/teacher/SOLLAZO_StudentBasic/SOLLAZO_StudentBasic_dataview.aspx',pagination:true,rownumbers:true,idField:'id',toolbar:'#tb',fit:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'sb_year'">入学年份</th>
                <th data-options="field:'sb_number'">学号</th>
                <th data-options="field:'sb_name'">姓名</th>
                <th data-options="field:'sb_sex'">性别</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-ok',plain:true" onclick="addChecked()">添加选中学生</a>
    </div>
    <script>
        // sends ?setList=<id,id>&classID=<class id>, shows the answer and refreshes the opener
        function addChecked() {
            var ids = checkedIds();
            if (ids.length == 0) { $.messager.alert('提示', '请选择学生！'); return; }
            $.get(location.pathname, { setList: ids.join(','), classID: '<%: id %>' }, function (text) {
                showAnswer(text);
                window.opener.reload();
            }, 'text');
        }
    </script>
</body>
</html>
