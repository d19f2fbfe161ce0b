<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Libraries" Namespace="Telerik.Libraries.WebControls" TagPrefix="lib" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Engine.WebControls.Design" TagPrefix="sfd" %>
<fieldset><legend>Galleries</legend><lib:GallerySelector ID="GuidSelector" runat="server" /></fieldset>
<fieldset><legend>Presentation</legend>
    <sfd:PresentationModeSettings ID="ListDetails" runat="server" Title="Thumbnails, each opens its page"><Settings>
        <p>Thumbnail size <asp:TextBox ID="ThumbnailMaxSize" runat="server" AutoPostBack="true" /> <asp:CheckBox ID="AllowLinksToPrevNextItem" runat="server" AutoPostBack="true" Text="Links to the previous and next image" /></p>
    </Settings></sfd:PresentationModeSettings>
    <sfd:PresentationModeSettings ID="Lightbox" runat="server" Title="Thumbnails opening the image"><Settings>
        <p>Thumbnail size <asp:TextBox ID="ThumbnailMaxSize" runat="server" AutoPostBack="true" /></p>
    </Settings></sfd:PresentationModeSettings>
    <sfd:PresentationModeSettings ID="BigImageAndList" runat="server" Title="A big image and the list" />
    <sfd:PresentationModeSettings ID="Simple" runat="server" Title="The images" />
    <sfd:PresentationModeSettings ID="SimpleOnePerPage" runat="server" Title="One image a page" />
</fieldset>
