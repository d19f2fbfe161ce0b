<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Engine.WebControls" TagPrefix="sfc" %>
<telerik:RadTabStrip ID="tabStrip" runat="server">
    <Tabs><telerik:RadTab Text="Preview" /><telerik:RadTab Text="Edit" /><telerik:RadTab Text="History" /></Tabs>
</telerik:RadTabStrip>
<sf:MessageControl ID="message3" runat="server" />
<asp:Label ID="lockedWarning" runat="server" CssClass="warning" Text="{0} is editing this item." Visible="false" />
<p><asp:HyperLink ID="backButton" runat="server" Text="&laquo; Back to the items" /></p>
<p class="actions"><asp:LinkButton ID="saveButton1" runat="server" Text="Save changes" /> or <asp:HyperLink ID="cancelButton1" runat="server" Text="Cancel" /></p>
<p><label>Name</label> <asp:TextBox ID="Name" runat="server" /></p>
<asp:PlaceHolder ID="imageHolder" runat="server">
    <p><asp:HyperLink ID="fullSize" runat="server" Target="_blank"><asp:Image ID="Image1" runat="server" /></asp:HyperLink></p>
    <p><asp:Label ID="dimensionsLabel" runat="server" />, <asp:Label ID="sizeLabel" runat="server" />, <asp:Label ID="fileInfo" runat="server" /></p>
    <p>Replace the image: <telerik:RadUpload ID="image_reUploader" runat="server" /> <asp:LinkButton ID="image_reUploadBtn" runat="server" Text="Upload" /></p>
    <sfc:ContentMetaFields ID="imageMetaFields" runat="server" Fields="AlternateText, Description, Author, Category, Width, Height" />
    <p><label>Tags</label> <sfc:ContentTagEditor ID="imageTagEditor" runat="server" /></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="viddlerHolder" runat="server">
    <p><asp:Image ID="thumbImage" runat="server" /></p>
    <p>Replace the video: <telerik:RadUpload ID="video_reUploader" runat="server" /></p>
</asp:PlaceHolder>
<asp:PlaceHolder ID="itemHolder" runat="server">
    <ul><li id="fileInfoLi" runat="server"><asp:HyperLink ID="downloadLink" runat="server" Text="Download" /></li></ul>
    <p>Replace the file: <telerik:RadUpload ID="reUploader" runat="server" /> <asp:LinkButton ID="reUploadBtn" runat="server" Text="Upload" /></p>
    <sfc:ContentMetaFields ID="itemMetaFields" runat="server" Fields="Description, Author, Category" />
    <p><label>Tags</label> <sfc:ContentTagEditor ID="itemTagEditor" runat="server" /></p>
</asp:PlaceHolder>
<p class="actions"><asp:LinkButton ID="saveButton2" runat="server" Text="Save changes" /> or <asp:HyperLink ID="cancelButton2" runat="server" Text="Cancel" /></p>
<div id="divFaq" runat="server" class="faq"><p>Changing the width or height resizes the image.</p></div>
