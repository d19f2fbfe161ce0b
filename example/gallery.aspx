<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Libraries: gallery presentation modes</title></head>
<body>
<form id="form1" runat="server">
    <h1>Simple</h1>
    <lib:ImageGallery ID="simple" runat="server" PresentationModeID="Simple" />
    <h1>One per page</h1>
    <lib:ImageGallery ID="onePerPage" runat="server" PresentationModeID="SimpleOnePerPage" />
    <h1>Lightbox</h1>
    <lib:ImageGallery ID="lightbox" runat="server" PresentationModeID="Lightbox" />
    <h1>Big image and list</h1>
    <lib:ImageGallery ID="bigImage" runat="server" PresentationModeID="BigImageAndList" ContentItemKeyPersistance="Cookie" ReturnUrlPersistance="Cookie" />
</form>
</body>
</html>
