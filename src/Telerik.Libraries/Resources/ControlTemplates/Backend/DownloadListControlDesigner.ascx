<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Libraries" Namespace="Telerik.Libraries.WebControls" TagPrefix="lib" %>
<fieldset><legend>Libraries</legend><lib:DownloadListSelector ID="GuidSelector" runat="server" /></fieldset>
