<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Upload a document</title></head>
<body>
<form id="form1" runat="server">
    <lib:ImageEditorDialog ID="dialog" runat="server" DisplayMode="Documents" />
</form>
</body>
</html>
