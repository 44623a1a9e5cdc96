<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Class" %>
<!DOCTYPE html>
<html>
<head>
    <title>班级</title>
    <script src="/JW/js/frame.js"></script>
    <script>
        var tid = '';
        // a term node of the tree shows its classes; add takes that term
        function selectTerm(node) {
            if (node.attributes.type != 't') return;
            tid = node.id.split('#')[0];
            $('#s_tid').val(tid);
            search({ c_tid: tid, c_grade: $('#s_grade').val(), c_name: $('#s_name').val() });
        }
    </script>
</head>
<body class="easyui-layout">
    <div data-options="region:'west',title:'学年学期',split:true" style="width:200px">
        <ul id="tree" class="easyui-tree" data-options="url:'/JW/manager/SOLLAZO_Catalog/SOLLAZO_Catalog_AjaxTree.aspx',onSelect:selectTerm"></ul>
    </div>
    <div data-options="region:'center'">
        <table id="dg" class="easyui-datagrid" title="班级" data-options="url:'/JW/manager/SOLLAZO_Class/SOLLAZO_Class_dataview.aspx',pagination:true,idField:'id',toolbar:'#tb',fit:true,fitColumns:true">
            <thead>
                <tr>
                    <th data-options="field:'ck',checkbox:true"></th>
                    <th data-options="field:'sy_name'">学年</th>
                    <th data-options="field:'t_name'">学期</th>
                    <th data-options="field:'g_name'">年级</th>
                    <th data-options="field:'c_name'">班级名称</th>
                    <th data-options="field:'c_sort'">排序</th>
                    <th data-options="field:'c_cdate'">创建日期</th>
                </tr>
            </thead>
        </table>
        <div id="tb">
            <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true" onclick="openWin('/JW/manager/SOLLAZO_Class/SOLLAZO_Class_Insert.aspx?id=' + tid)">添加</a>
            <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true" onclick="editChecked('/JW/manager/SOLLAZO_Class/SOLLAZO_Class_Edit.aspx?id=')">修改</a>
            <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true" onclick="deleteChecked('/JW/manager/SOLLAZO_Class/SOLLAZO_Class_Delete.aspx')">删除</a>
            学期：<select id="s_tid"><%= buildTerm() %></select>
            年级：<select id="s_grade"><%= buildGrade() %></select>
            班级名称：<input id="s_name" type="text" />
            <a href="javascript:void(0)" class="easyui-linkbutton" data-options="iconCls:'icon-search',plain:true" onclick="window.search({ c_tid: $('#s_tid').val(), c_grade: $('#s_grade').val(), c_name: $('#s_name').val() })">查询</a>
        </div>
    </div>
</body>
</html>
