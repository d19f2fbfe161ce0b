<%@ Control Language="C#" LinePragmas="false" %>
<h2>Permissions of <asp:Label ID="userName" runat="server" /></h2>
<table class="permissions">
    <asp:Repeater ID="rightsList" runat="server">
        <ItemTemplate><tr><td><%# Eval("Right") %></td><td><%# (bool)Eval("Granted") ? "granted" : "denied" %></td></tr></ItemTemplate>
    </asp:Repeater>
</table>
