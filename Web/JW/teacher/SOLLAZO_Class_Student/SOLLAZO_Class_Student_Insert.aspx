<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Class_Student_SOLLAZO_Class_Student_Insert" %>
<!DOCTYPE html>
<html>
<head>
    <title>按学号添加学生</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>学籍号：<input type="text" id="txtNumber" /> <input type="button" value="查找" onclick="findStudent()" /></p>
        <ul id="list"></ul>
        <asp:HiddenField ID="hflist" runat="server" />
        <p><asp:Button ID="btnSubmit" runat="server" Text="添加到班级" OnClick="btnSubmit_Click" /></p>
    </form>
    <script>
        var ids = [];
        // asks ?key=<number>; a found student joins the list and hflist
        function findStudent() {
            var number = document.getElementById('txtNumber').value, xhr = new XMLHttpRequest();
            xhr.open('GET', location.pathname + '?key=' + encodeURIComponent(number));
            xhr.onload = function () {
                var res = JSON.parse(xhr.responseText);
                if (res.state != 1) { alert(res.data); return; }
                if (ids.indexOf(res.id) >= 0) return;
                ids.push(res.id);
                var li = document.createElement('li');
                li.appendChild(document.createTextNode(res.number + ' ' + res.name));
                document.getElementById('list').appendChild(li);
                document.getElementById('<%= hflist.ClientID %>').value = ids.join(',');
            };
            xhr.send();
        }
    </script>
</body>
</html>
