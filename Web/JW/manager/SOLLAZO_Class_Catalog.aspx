<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Class_Catalog" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>班级目录</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>学年：<asp:DropDownList ID="ddlSchoolYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSchoolYear_SelectedIndexChanged" /></p>
        <asp:Repeater ID="rptTerm" runat="server" OnItemDataBound="rptTerm_ItemDataBound">
            <ItemTemplate>
                <h3><%# Eval("t_name") %></h3>
                <ul>
                    <asp:Repeater ID="rptClass" runat="server">
                        <ItemTemplate>
                            <li><%# Eval("c_name") %></li>
                        </ItemTemplate>
                    </asp:Repeater>
                </ul>
            </ItemTemplate>
        </asp:Repeater>
    </form>
</body>
</html>
