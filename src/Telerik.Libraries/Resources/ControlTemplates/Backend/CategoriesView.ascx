<%@ Control Language="C#" LinePragmas="false" %>
<h2>Categories</h2>
<p><asp:TextBox ID="categoryName" runat="server" /> <asp:Button ID="addCategory" runat="server" Text="Add a category" /></p>
<asp:Repeater ID="categoriesList" runat="server">
    <HeaderTemplate><ul class="categories"></HeaderTemplate>
    <ItemTemplate><li><asp:LinkButton ID="open" runat="server" CommandName="Open" CommandArgument='<%# Eval("ID") %>' Text='<%# Eval("CategoryName") %>' /> (<%# Eval("Count") %>)
        <asp:LinkButton ID="delete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("ID") %>' Text="Delete" /></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
