<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Libraries: button selector</title></head>
<body>
<form id="form1" runat="server">
    <p><label>Image</label> <asp:TextBox ID="imageUrl" runat="server" Columns="60" />
        <lib:ButtonSelector ID="selector" runat="server" AssociatedControls="imageUrl" ButtonText="Choose an image..." /></p>
    <p><label>Document</label> <asp:TextBox ID="documentUrl" runat="server" Columns="60" />
        <lib:ButtonSelector ID="documentSelector" runat="server" AssociatedControls="documentUrl" WindowNavigateUrl="~/Sitefinity/UserControls/Dialogs/ImageDialog.aspx?selector=DocumentsSelector" /></p>
</form>
</body>
</html>
