<%@ Control Language="C#" LinePragmas="false" %>
<asp:Repeater ID="ListRepeater" runat="server">
    <HeaderTemplate><ul class="sf_downloadList"></HeaderTemplate>
    <ItemTemplate>
        <li>
            <asp:HyperLink ID="DownloadLink" runat="server"><asp:Label ID="Title" runat="server" /></asp:HyperLink>
            <asp:Label ID="Extension" runat="server" CssClass="sf_fileExtension" />
            <asp:Label ID="Size" runat="server" CssClass="sf_fileSize" />
            <asp:HyperLink ID="FileDownloadLink" runat="server" Text="Download" />
            <asp:Label ID="Description" runat="server" />
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
