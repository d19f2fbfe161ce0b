<%@ Control Language="C#" LinePragmas="false" %>
<div class="sf_videoDetails">
    <h2><asp:Literal ID="title" runat="server" /></h2>
    <p><asp:Label ID="Author" runat="server" /> <asp:Label ID="UploadDate" runat="server" /> <asp:Label ID="ViewCount" runat="server" /></p>
    <asp:PlaceHolder ID="viddlerPlaceHolder" runat="server">
        <asp:Panel ID="content" runat="server" Width="437" PlayerType="simple" />
        <p>Embed: <asp:TextBox ID="EmbedHtml" runat="server" TextMode="MultiLine" /></p>
        <p>Link: <asp:TextBox ID="PermaLink" runat="server" /></p>
    </asp:PlaceHolder>
    <asp:Label ID="Description" runat="server" />
</div>
