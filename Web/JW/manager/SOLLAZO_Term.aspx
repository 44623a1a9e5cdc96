<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Term" %>
<!DOCTYPE html>
<html>
<head>
    <title>学期</title>
    <script src="/JW/js/frame.js"></script>
    <script>
        // tree node ids carry their kind, '<id>#y' (year) or '<id>#t' (term), as the popups' reload('<id>#y') and the Add/Delete pages expect;
        // the tree endpoint always answers the whole tree, so reloading one year node keeps only that year's terms;
        // a year without terms stays a closed folder, so that reload('<id>#y') can load its first term
        function treeFilter(data, parent) {
            $.each(data, function (i, y) {
                y.id += '#y';
                if (!(y.children && y.children.length)) { y.state = 'closed'; delete y.children; }
                $.each(y.children || [], function (j, t) { t.id += '#t'; });
            });
            if (!parent) return data;
            var id = $(this).tree('getNode', parent).id;
            var year = $.grep(data, function (y) { return y.id == id; })[0];
            return year && year.children || [];
        }
        // a year shows its terms, a term its year's terms
        function treeSelect(node) {
            var year = node.attributes.type == 'y' ? node : $('#tree').tree('getParent', node.target);
            search({ t_syid: year.id.split('#')[0] });
        }
        function selectedYear() {
            var node = $('#tree').tree('getSelected');
            if (node && node.attributes.type == 't') node = $('#tree').tree('getParent', node.target);
            return node ? node.id : '';
        }
        function addTerm() {
            var year = selectedYear();
            openWin('SOLLAZO_Term/SOLLAZO_Term_Add.aspx' + (year ? '?id=' + encodeURIComponent(year) : ''));
        }
        // deletes the term selected in the tree through deleteKey=<id>#t
        function deleteTerm() {
            var node = $('#tree').tree('getSelected');
            if (!node || node.attributes.type != 't') { $.messager.alert('提示', '请在左侧选择一个学期！'); return; }
            $.messager.confirm('提示', '确定删除学期' + node.text + '？', function (ok) {
                if (ok) ask('SOLLAZO_Term/SOLLAZO_Term_Delete.aspx', { deleteKey: node.id }, selectedYear());
            });
        }
    </script>
</head>
<body class="easyui-layout">
    <div data-options="region:'west',title:'学年/学期',split:true" style="width:220px">
        <ul id="tree" class="easyui-tree" data-options="url:'SOLLAZO_Term/SOLLAZO_Term_ComboTree.aspx',loadFilter:treeFilter,onSelect:treeSelect"></ul>
    </div>
    <div data-options="region:'center'">
        <div id="tb">
            <a href="javascript:addTerm()" class="easyui-linkbutton" data-options="iconCls:'icon-add',plain:true">添加</a>
            <a href="javascript:editChecked('SOLLAZO_Term/SOLLAZO_Term_Edit.aspx?id=')" class="easyui-linkbutton" data-options="iconCls:'icon-edit',plain:true">修改</a>
            <a href="javascript:deleteChecked('SOLLAZO_Term/SOLLAZO_Term_Delete.aspx')" class="easyui-linkbutton" data-options="iconCls:'icon-remove',plain:true">删除</a>
            <a href="javascript:deleteTerm()" class="easyui-linkbutton" data-options="iconCls:'icon-cancel',plain:true">删除左侧所选学期</a>
        </div>
        <table id="dg" class="easyui-datagrid" data-options="url:'SOLLAZO_Term/SOLLAZO_Term_dataview.aspx',pagination:true,idField:'id',toolbar:'#tb',fit:true,rownumbers:true">
            <thead>
                <tr>
                    <th data-options="field:'ck',checkbox:true"></th>
                    <th data-options="field:'t_syid'">学年</th>
                    <th data-options="field:'t_index'">序号</th>
                    <th data-options="field:'t_name'">学期名称</th>
                    <th data-options="field:'t_sort'">排序</th>
                    <th data-options="field:'t_cdate'">创建时间</th>
                </tr>
            </thead>
        </table>
    </div>
</body>
</html>
