<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<%@ Register Assembly="System.Web.Silverlight" Namespace="System.Web.UI.SilverlightControls" TagPrefix="sl" %>
<telerik:RadTabStrip ID="tabStrip" runat="server">
    <Tabs><telerik:RadTab Text="Preview" /><telerik:RadTab Text="Edit" /><telerik:RadTab Text="History" /></Tabs>
</telerik:RadTabStrip>
<sf:MessageControl ID="message3" runat="server" />
<p><asp:HyperLink ID="backButton1" runat="server" Text="&laquo; Back to the items" /></p>
<asp:PlaceHolder ID="contentPreview" runat="server">
    <asp:PlaceHolder ID="imageHolder" runat="server" Visible="false">
        <p><asp:Image ID="thumbnail" runat="server" /></p>
        <p><asp:HyperLink ID="originalLink" runat="server" Text="Original size" Target="_blank" /> <asp:Label ID="dimensionsLabel" runat="server" /></p>
        <p>Replace the image: <telerik:RadUpload ID="image_reUploader" runat="server" /> <asp:LinkButton ID="image_reUploadBtn" runat="server" Text="Upload" /></p>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="videoHolder" runat="server" Visible="false">
        <sl:Silverlight ID="playerHost" runat="server" Source="~/Sitefinity/ClientBin/VideoPlayer.xap" Width="437" Height="370" InitParameters="url={0},name={1},description={2}" />
        <p>Replace the video: <telerik:RadUpload ID="video_reUploader" runat="server" /> <asp:LinkButton ID="video_reUploaderBtn" runat="server" Text="Upload" />
            <asp:LinkButton ID="uploadThumbBtn" runat="server" Text="Upload a thumbnail" Visible="false" /> <asp:Label ID="videoSize" runat="server" /></p>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="documentHolder" runat="server">
        <p id="P1" runat="server"><asp:HyperLink ID="downloadLink" runat="server" Text="Download" /></p>
        <p>Replace the file: <telerik:RadUpload ID="reUploader" runat="server" /> <asp:LinkButton ID="reUploadBtn" runat="server" Text="Upload" /></p>
    </asp:PlaceHolder>
</asp:PlaceHolder>
<asp:PlaceHolder ID="viddlerHolder" runat="server" Visible="false"></asp:PlaceHolder>
<asp:PlaceHolder ID="infoHolder" runat="server"><asp:Label ID="sizeLabel" runat="server" /></asp:PlaceHolder>
<p><asp:Label ID="fileInfo" runat="server" /></p>
