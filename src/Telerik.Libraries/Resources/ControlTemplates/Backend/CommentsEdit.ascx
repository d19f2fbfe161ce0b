<%@ Control Language="C#" LinePragmas="false" %>
<h2>Edit a comment on <asp:HyperLink ID="parentLink" runat="server" Text="the item" /></h2>
<p><label>Author</label> <asp:TextBox ID="author" runat="server" /></p>
<p><label>Email</label> <asp:TextBox ID="email" runat="server" /></p>
<p><label>Comment</label> <asp:TextBox ID="text" runat="server" TextMode="MultiLine" /></p>
<p><asp:Button ID="saveButton" runat="server" Text="Save" /> or <asp:HyperLink ID="cancelButton" runat="server" Text="Cancel" /></p>
