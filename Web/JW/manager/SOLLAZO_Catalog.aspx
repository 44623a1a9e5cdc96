<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Catalog" %>
<!DOCTYPE html>
<html>
<head>
    <title>班级管理</title>
    <script src="/JW/js/frame.js"></script>
    <script>
        // a class node opens that class's pages
        var pages = [['SOLLAZO_Class_Student.aspx', '学生'], ['SOLLAZO_Class_Subject.aspx', '课程'], ['SOLLAZO_Attendance.aspx', '考勤'],
            ['SOLLAZO_Comment.aspx', '评语'], ['SOLLAZO_Result.aspx', '成绩'], ['SOLLAZO_Award.aspx', '奖励'], ['SOLLAZO_Punishment.aspx', '处分']];
        function selectClass(node) {
            if (node.attributes.type != 'c') return;
            $('#links').html($.map(pages, function (p) {
                return '<a href="/JW/manager/' + p[0] + '?id=' + encodeURIComponent(node.id) + '" target="classFrame">' + p[1] + '</a>';
            }).join(' | ') + ' （' + $('<span>').text(node.text).html() + '）');
            $('#classFrame').attr('src', '/JW/manager/' + pages[0][0] + '?id=' + encodeURIComponent(node.id));
        }
    </script>
</head>
<body class="easyui-layout">
    <div data-options="region:'west',title:'学年 学期 班级',split:true" style="width:220px">
        <ul id="tree" class="easyui-tree" data-options="url:'/JW/manager/SOLLAZO_Catalog/SOLLAZO_Catalog_AjaxTree.aspx',onSelect:selectClass"></ul>
    </div>
    <div data-options="region:'north'" style="height:34px;padding:6px" id="links">请选择班级</div>
    <div data-options="region:'center'"><iframe id="classFrame" name="classFrame" style="width:100%;height:99%;border:0"></iframe></div>
</body>
</html>
