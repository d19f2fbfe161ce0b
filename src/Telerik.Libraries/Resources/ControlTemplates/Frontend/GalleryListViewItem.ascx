<%@ Control Language="C#" LinePragmas="false" %>
<div class="sf_imageDetails">
    <h2><asp:Label ID="Title" runat="server" /></h2>
    <asp:Image ID="Img" runat="server" />
    <p><asp:Label ID="Author" runat="server" /> <asp:Label ID="UploadDate" runat="server" /></p>
    <asp:Repeater ID="Tags" runat="server">
        <HeaderTemplate><ul class="sf_tags"></HeaderTemplate>
        <ItemTemplate><li><a href="<%# Eval("Url") %>"><%# Eval("TagName") %></a></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
</div>
