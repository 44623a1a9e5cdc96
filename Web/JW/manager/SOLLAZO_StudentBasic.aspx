<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_StudentBasic" %>
<!DOCTYPE html>
<html>
<head>
    <title>学生</title>
    <script src="/JW/js/frame.js"></script>
    <script>
        // the sb_zp column: the photo itself, nothing for a student without one
        function photoFormatter(value, row) {
            return value ? '<img src="' + value + '" style="height:40px" />' : '';
        }
    </script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" data-options="url:'/JW/teacher/SOLLAZO_StudentBasic/SOLLAZO_StudentBasic_dataview.aspx',pagination:true,rownumbers:true,idField:'id',toolbar:'#tb',fit:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'sb_year'">入学年份</th>
                <th data-options="field:'sb_number'">学号</th>
                <th data-options="field:'sb_name'">姓名</th>
                <th data-options="field:'sb_sex'">性别</th>
                <th data-options="field:'sb_bdate'">出生年月</th>
                <th data-options="field:'sb_rxdate'">入学日期</th>
                <th data-options="field:'sb_native'">籍贯</th>
                <th data-options="field:'sb_lxdh'">联系电话</th>
                <th data-options="field:'sb_address'">家庭详细地址</th>
                <th data-options="field:'sb_ybyxx'">原毕业学校</th>
                <th data-options="field:'sb_zp',formatter:photoFormatter">照片</th>
                <th data-options="field:'sb_note'">备注</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_StudentBasic/SOLLAZO_StudentBasic_Insert.aspx')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/teacher/SOLLAZO_StudentBasic/SOLLAZO_StudentBasic_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/teacher/SOLLAZO_StudentBasic/SOLLAZO_StudentBasic_Delete.aspx')">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-redo',plain:true" onclick="openWin('/JW/teacher/SOLLAZO_StudentBasic/SOLLAZO_StudentBasic_ExcelImport.aspx')">导入</a>
        入学年份 <input id="s_year" class="easyui-textbox" style="width:80px" />
        学号 <input id="s_number" class="easyui-textbox" style="width:100px" />
        姓名 <input id="s_name" class="easyui-textbox" style="width:100px" />
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-search'" onclick="window.search({sb_year:$('#s_year').textbox('getValue'),sb_number:$('#s_number').textbox('getValue'),sb_name:$('#s_name').textbox('getValue')})">查询</a>
    </div>
</body>
</html>
