// Shared script of the JW frame pages: loads jQuery EasyUI and does what all frames do alike.
// A frame holds its grid as #dg (datagrid or treegrid), optionally a tree as #tree, and a toolbar.
(function () {
    var base = '/node_modules/jquery-easyui/';
    document.write('<link rel="stylesheet" href="' + base + 'css/easyui.css" />'
        + '<script src="' + base + 'js/jquery.min.js"></scr' + 'ipt>'
        + '<script src="' + base + 'js/jquery.easyui.min.js"></scr' + 'ipt>'
        + '<script src="' + base + 'locale/easyui-lang-zh_CN.js"></scr' + 'ipt>');
})();

function gridType() {
    return $('#dg').data('treegrid') ? 'treegrid' : 'datagrid';
}

// opens a popup; the popups call window.opener.reload(...) or importLoad(key)
function openWin(url) {
    window.open(url, '_blank', 'width=760,height=560,resizable=yes,scrollbars=yes');
}

function checkedIds() {
    var dg = $('#dg'), field = dg[gridType()]('options').idField || 'id';
    return $.map(dg[gridType()]('getChecked'), function (row) { return row[field]; });
}

// opens the edit popup of the one checked row: url ends with "id="
function editChecked(url) {
    var ids = checkedIds();
    if (ids.length != 1) { $.messager.alert('提示', '请选择一条记录！'); return; }
    openWin(url + encodeURIComponent(ids[0]));
}

// the pages answer {"state":…,"data":…}; a page that ends its response inside a try may append a second object
function showAnswer(text) {
    var first = text.indexOf('}{') > 0 ? text.substring(0, text.indexOf('}{') + 1) : text, answer;
    try { answer = JSON.parse(first); } catch (e) { answer = { data: text }; }
    $.messager.alert('提示', String(answer.data));
}

// asks an endpoint, shows its answer, then reloads the grid with reload(arg)
function ask(url, data, arg) {
    $.get(url, data, function (text) {
        showAnswer(text);
        reload(arg);
    }, 'text');
}

// deletes the checked rows through url?deleteList=id,id and shows the answer's data
function deleteChecked(url) {
    var ids = checkedIds();
    if (ids.length == 0) { $.messager.alert('提示', '请选择要删除的记录！'); return; }
    $.messager.confirm('提示', '确定删除选中的' + ids.length + '条记录？', function (ok) {
        if (ok) ask(url, { deleteList: ids.join(',') });
    });
}

// reload() and reload('-1') (no tree node) keep the page, reload('last') goes to the last page,
// reload('<id>#y') / reload('<id>#t') refreshes that node of the tree and the grid
function reload(arg) {
    var dg = $('#dg'), type = gridType();
    if (arg && arg.indexOf('#') > 0 && $('#tree').length) {
        var node = $('#tree').tree('find', arg);
        if (node) { $('#tree').tree('reload', node.target); }
    }
    if (arg == 'last' && type == 'datagrid') {
        var o = dg.datagrid('options');
        o.pageNumber = Math.max(1, Math.ceil((dg.datagrid('getData').total + 1) / o.pageSize));
        dg.datagrid('getPager').pagination('refresh', { pageNumber: o.pageNumber });
    }
    dg[type]('reload');
}

// narrows the grid to one Excel import
function importLoad(key) {
    $('#dg')[gridType()]('load', { importKey: key });
}

// loads the grid with the given search values (the search forms and the Query popups call it)
function search(values) {
    $('#dg')[gridType()]('load', values);
}
