<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Libraries" Namespace="Telerik.Libraries.WebControls.Design.Selectors" TagPrefix="lib" %>
<fieldset><legend>Video libraries</legend><lib:VideoSelector ID="GuidSelector" runat="server" /></fieldset>
