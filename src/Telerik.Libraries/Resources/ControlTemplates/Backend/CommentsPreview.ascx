<%@ Control Language="C#" LinePragmas="false" %>
<h2>A comment by <asp:Label ID="author" runat="server" /></h2>
<p><asp:Label ID="date" runat="server" /></p>
<p><asp:Label ID="text" runat="server" /></p>
