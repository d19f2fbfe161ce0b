<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Libraries: public page</title></head>
<body>
<form id="form1" runat="server">
    <h1>Image gallery</h1>
    <lib:ImageGallery ID="gallery" runat="server" />
    <h1>Downloads</h1>
    <lib:DownloadList ID="downloads" runat="server" />
    <h1>Viddler videos</h1>
    <lib:ViddlerVideo ID="viddlerVideos" runat="server" />
    <h1>Videos</h1>
    <lib:Video ID="videos" runat="server" ContentItemKey="VideoFileItem" />
</form>
</body>
</html>
