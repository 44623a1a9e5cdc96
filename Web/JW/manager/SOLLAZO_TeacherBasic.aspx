<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TeacherBasic" %>
<!DOCTYPE html>
<html>
<head>
    <title>教师</title>
    <script src="/JW/js/frame.js"></script>
    <script>
        // the tb_isUse column: shows the state and toggles it through SetShow
        function useFormatter(value, row) {
            var on = value == '1' || String(value).toLowerCase() == 'true';
            return (on ? '启用 ' : '禁用 ') + '<a href="javascript:void(0)" onclick="setUse(\'' + row.id + '\',' + !on + ')">' + (on ? '禁用' : '启用') + '</a>';
        }
        function setUse(id, show) {
            ask('/JW/manager/SOLLAZO_TeacherBasic/SOLLAZO_TeacherBasic_SetShow.aspx', { id: id, column: 'tb_isUse', show: String(show) });
        }
    </script>
</head>
<body>
    <table id="dg" class="easyui-datagrid" data-options="url:'/JW/manager/SOLLAZO_TeacherBasic/SOLLAZO_TeacherBasic_dataview.aspx',pagination:true,rownumbers:true,idField:'id',toolbar:'#tb',fit:true">
        <thead>
            <tr>
                <th data-options="field:'ck',checkbox:true"></th>
                <th data-options="field:'tb_number'">职工号</th>
                <th data-options="field:'tb_name'">姓名</th>
                <th data-options="field:'tb_user'">用户名</th>
                <th data-options="field:'tb_sex'">性别</th>
                <th data-options="field:'tb_bdate'">出生年月</th>
                <th data-options="field:'tb_native'">籍贯</th>
                <th data-options="field:'tb_nation'">民族</th>
                <th data-options="field:'tb_zzmm'">政治面貌</th>
                <th data-options="field:'tb_degree'">最后学历</th>
                <th data-options="field:'tb_title'">职称</th>
                <th data-options="field:'tb_post'">职务</th>
                <th data-options="field:'tb_eage'">教龄</th>
                <th data-options="field:'tb_bzrnx'">班主任年限</th>
                <th data-options="field:'tb_grade'">任教年级</th>
                <th data-options="field:'tb_note'">备注</th>
                <th data-options="field:'tb_isUse',formatter:useFormatter">状态</th>
            </tr>
        </thead>
    </table>
    <div id="tb">
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/manager/SOLLAZO_TeacherBasic/SOLLAZO_TeacherBasic_Insert.aspx')">添加</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/manager/SOLLAZO_TeacherBasic/SOLLAZO_TeacherBasic_Edit.aspx?id=')">修改</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/manager/SOLLAZO_TeacherBasic/SOLLAZO_TeacherBasic_Delete.aspx')">删除</a>
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-redo',plain:true" onclick="openWin('/JW/manager/SOLLAZO_TeacherBasic/SOLLAZO_TeacherBasic_ExcelImport.aspx')">导入</a>
        职工号 <input id="s_number" class="easyui-textbox" style="width:100px" />
        姓名 <input id="s_name" class="easyui-textbox" style="width:100px" />
        <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-search'" onclick="window.search({number:$('#s_number').textbox('getValue'),tb_name:$('#s_name').textbox('getValue')})">查询</a>
    </div>
</body>
</html>
