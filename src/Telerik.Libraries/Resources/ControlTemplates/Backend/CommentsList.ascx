<%@ Control Language="C#" LinePragmas="false" %>
<h2>Comments</h2>
<asp:Repeater ID="commentsList" runat="server">
    <HeaderTemplate><ul class="comments"></HeaderTemplate>
    <ItemTemplate>
        <li><strong><%# Eval("Author") %></strong> on <asp:HyperLink ID="parentLink" runat="server" />, <%# Eval("DateCreated") %>
            <p><%# Eval("Text") %></p>
            <asp:HyperLink ID="editLink" runat="server" Text="Edit" /> <asp:LinkButton ID="delete" runat="server" CommandArgument='<%# Eval("ID") %>' Text="Delete" /></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
