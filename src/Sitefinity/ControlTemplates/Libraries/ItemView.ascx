<%@ Control Language="C#" %>
<%@ Register Assembly="System.Web.Silverlight" Namespace="System.Web.UI.SilverlightControls" TagPrefix="sl" %>
<asp:PlaceHolder ID="imagePlaceHolder" runat="server" Visible="false">
    <asp:Image ID="thumbnail" runat="server" />
    <asp:Label ID="dimensionsLabel" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="viddlerPlaceHolder" runat="server" Visible="false">
    <asp:Literal ID="vidPlayer" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="videoPlaceHolder" runat="server" Visible="false">
    <sl:Silverlight ID="playerHost" runat="server" Source="~/Sitefinity/ClientBin/VideoPlayer.xap" Width="437" Height="370" InitParameters="url={0},name={1},description={2}" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="documentPlaceHolder" runat="server">
    <asp:Label ID="fileInfo" runat="server" />
</asp:PlaceHolder>
