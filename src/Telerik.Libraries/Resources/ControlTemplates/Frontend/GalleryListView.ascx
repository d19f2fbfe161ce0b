<%@ Control Language="C#" LinePragmas="false" %>
<asp:Repeater ID="ListRepeater" runat="server">
    <HeaderTemplate><ul class="sf_imageGallery"></HeaderTemplate>
    <ItemTemplate>
        <li>
            <asp:HyperLink ID="DownloadLink" runat="server" />
            <asp:Image ID="Img" runat="server" />
            <asp:HyperLink ID="Title" runat="server" CssClass="sf_imageTitle" />
            <asp:Label ID="Author" runat="server" />
            <asp:Label ID="UploadDate" runat="server" />
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
