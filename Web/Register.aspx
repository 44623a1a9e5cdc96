<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="Galsalor.Register" %>
<!DOCTYPE html>
<html>
<head>
    <title>系统授权申请</title>
    <style>.Danger { color: #c00; }</style>
    <script>
        function ChangeMsgClass(name) { document.getElementById('LabMsg').className = name; }
    </script>
</head>
<body>
    <form id="Form1" runat="server">
        <h3><asp:Label ID="LabMsg" runat="server" /></h3>
        <asp:Panel ID="Panel1" runat="server">
            <p>管理员账号：<asp:TextBox ID="TxtUser" runat="server" /></p>
            <p>管理员密码：<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></p>
            <p>单位名称：<asp:TextBox ID="TxtCustName" runat="server" /></p>
            <p>系统域名：<asp:TextBox ID="TxtDomainName" runat="server" Text="http://" /></p>
            <p>联系人：<asp:TextBox ID="TxtContacts" runat="server" /></p>
            <p>QQ：<asp:TextBox ID="TxtQQ" runat="server" /></p>
            <p>电话：<asp:TextBox ID="TxtTelePhone" runat="server" /></p>
            <p>邮箱：<asp:TextBox ID="TxtEmail" runat="server" /></p>
            <p>IP：<asp:TextBox ID="TxtIPName" runat="server" ReadOnly="true" /></p>
            <p>MAC：<asp:TextBox ID="TxtMAC" runat="server" ReadOnly="true" /></p>
            <p><asp:Button ID="btnAdd" runat="server" Text="申请授权" OnClick="btnAdd_Click" /></p>
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server"><asp:Label ID="LabInfo" runat="server" /></asp:Panel>
        <asp:Panel ID="Panel3" runat="server"><asp:Label ID="LabError" runat="server" /></asp:Panel>
    </form>
</body>
</html>
