<%@ Control Language="C#" LinePragmas="false" %>
<asp:Repeater ID="ListRepeater" runat="server">
    <HeaderTemplate><ul class="sf_videoList"></HeaderTemplate>
    <ItemTemplate>
        <li>
            <asp:HyperLink ID="SingleItemLink" runat="server"><asp:Image ID="img" runat="server" />
            <h3><asp:Literal ID="title" runat="server" /></h3></asp:HyperLink>
            <asp:Label ID="videoLength" runat="server" /> min
            <asp:Label ID="UploadDate" runat="server" />
            <asp:Label ID="Author" runat="server" />
            <asp:Label ID="Description" runat="server" />
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:Panel ID="noItem" runat="server" Visible="false">There are no videos.</asp:Panel>
