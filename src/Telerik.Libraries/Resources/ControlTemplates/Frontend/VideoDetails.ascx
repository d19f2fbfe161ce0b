<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="System.Web.Silverlight" Namespace="System.Web.UI.SilverlightControls" TagPrefix="sl" %>
<div class="sf_videoDetails">
    <h2><asp:Literal ID="title" runat="server" /></h2>
    <p><asp:Label ID="Author" runat="server" /> <asp:Label ID="UploadDate" runat="server" /></p>
    <sl:Silverlight ID="playerHost" runat="server" Source="~/Sitefinity/ClientBin/VideoPlayer.xap" Width="437" Height="370" InitParameters="url={0},name={1},description={2}" />
    <asp:Label ID="Description" runat="server" />
</div>
