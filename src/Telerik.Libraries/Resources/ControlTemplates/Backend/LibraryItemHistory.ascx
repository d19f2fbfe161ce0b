<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<telerik:RadTabStrip ID="tabStrip" runat="server" SelectedIndex="2">
    <Tabs><telerik:RadTab Text="Preview" /><telerik:RadTab Text="Edit" /><telerik:RadTab Text="History" /></Tabs>
</telerik:RadTabStrip>
<p><asp:HyperLink ID="backButton" runat="server" Text="&laquo; Back to the items" /></p>
<table class="history">
    <tr><th>Version</th><th>Name</th><th>Saved</th><th>By</th><th></th></tr>
    <asp:Repeater ID="versionsList" runat="server">
        <ItemTemplate>
            <tr><td><%# Eval("Number") %></td><td><%# Eval("Name") %></td><td><%# Eval("DateModified") %></td><td><%# Eval("Modifier") %></td>
                <td><asp:LinkButton ID="revert" runat="server" Text="Restore" CommandArgument='<%# Eval("Number") %>' /></td></tr>
        </ItemTemplate>
    </asp:Repeater>
</table>
