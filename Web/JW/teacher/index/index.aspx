<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.JW_teacher_index_index" %>
<!DOCTYPE html>
<html>
<head>
    <title>教务系统 - 教师</title>
    <link rel="stylesheet" href="/node_modules/jquery-easyui/css/easyui.css" />
    <script src="/node_modules/jquery-easyui/js/jquery.min.js"></script>
    <script src="/node_modules/jquery-easyui/js/jquery.easyui.min.js"></script>
</head>
<body class="easyui-layout">
    <div data-options="region:'north'" style="height:40px;padding:8px">教务系统 <asp:Label ID="labFont" runat="server" /></div>
    <div data-options="region:'west',title:'菜单'" style="width:180px;padding:8px">
        <p><a href="../SOLLAZO_TeacherClass.aspx" target="main">我的班级</a></p>
        <p><a href="UpdatePass.aspx" target="main">修改密码</a></p>
        <p><a href="Exit.aspx" target="_top">退出</a></p>
    </div>
    <div data-options="region:'center'"><iframe name="main" src="../SOLLAZO_TeacherClass.aspx" style="width:100%;height:99%;border:0"></iframe></div>
</body>
</html>
