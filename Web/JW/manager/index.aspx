<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <title>教务系统 - 管理</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body class="easyui-layout">
    <div data-options="region:'north'" style="height:40px;padding:8px">教务系统 管理</div>
    <div data-options="region:'west',title:'菜单'" style="width:180px;padding:8px">
        <p><a href="SOLLAZO_SchoolYear.aspx" target="main">学年</a></p>
        <p><a href="SOLLAZO_Term.aspx" target="main">学期</a></p>
        <p><a href="SOLLAZO_Grade.aspx" target="main">年级</a></p>
        <p><a href="SOLLAZO_Class.aspx" target="main">班级</a></p>
        <p><a href="SOLLAZO_Class_Catalog.aspx" target="main">班级目录</a></p>
        <p><a href="SOLLAZO_Catalog.aspx" target="main">班级管理</a></p>
        <p><a href="SOLLAZO_Subject.aspx" target="main">课程</a></p>
        <p><a href="SOLLAZO_TestItem.aspx" target="main">考试项目</a></p>
        <p><a href="SOLLAZO_AttendanceType.aspx" target="main">考勤类型</a></p>
        <p><a href="SOLLAZO_TeacherBasic.aspx" target="main">教师</a></p>
        <p><a href="SOLLAZO_TeacherClass.aspx" target="main">班主任</a></p>
        <p><a href="SOLLAZO_StudentBasic.aspx" target="main">学生</a></p>
    </div>
    <div data-options="region:'center'"><iframe name="main" style="width:100%;height:99%;border:0"></iframe></div>
</body>
</html>
