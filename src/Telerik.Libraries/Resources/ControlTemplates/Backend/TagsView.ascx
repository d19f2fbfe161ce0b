<%@ Control Language="C#" LinePragmas="false" %>
<h2>Tags</h2>
<asp:Repeater ID="tagsList" runat="server">
    <HeaderTemplate><ul class="tags"></HeaderTemplate>
    <ItemTemplate><li><asp:LinkButton ID="open" runat="server" CommandArgument='<%# Eval("ID") %>' Text='<%# Eval("TagName") %>' /> (<%# Eval("Count") %>)</li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
