<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_JW_StudentQuery" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>学生信息查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Literal ID="litNav" runat="server" /></h3>
        <p>学籍号：<asp:TextBox ID="txtQuery" runat="server" /></p>
        <p>密　码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" /></p>
        <p>查询类型：<asp:DropDownList ID="ddlQueryType" runat="server">
            <asp:ListItem>成绩</asp:ListItem>
            <asp:ListItem>获奖</asp:ListItem>
            <asp:ListItem>处分</asp:ListItem>
            <asp:ListItem>评语</asp:ListItem>
            <asp:ListItem>考勤</asp:ListItem>
        </asp:DropDownList></p>
        <p>验证码：<asp:TextBox ID="txtValidCode" runat="server" Width="60" />
            <img src="JW_CheckCode.aspx" alt="验证码" onclick="this.src='JW_CheckCode.aspx?'+Math.random()" /></p>
        <p><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="查询" OnClick="ImageButton1_Click" /></p>
        <asp:GridView ID="ResultDataView" runat="server" />
    </form>
</body>
</html>
