<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Libraries" Namespace="Telerik.Libraries.WebControls.Design.Selectors" TagPrefix="lib" %>
<fieldset><legend>Viddler libraries</legend><lib:ViddlerVideoSelector ID="GuidSelector" runat="server" /></fieldset>
