<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Upload an image</title></head>
<body>
<form id="form1" runat="server">
    <lib:ImageEditorDialog ID="dialog" runat="server" DisplayMode="Images" />
</form>
</body>
</html>
