<%@ Page Language="C#" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="Telerik.Framework.Web.Design" %>
<script runat="server">
    // The host's page editor: the control (?control=ImageGallery, DownloadList, ViddlerVideo or Video) stands on the
    // page, and the designer its attribute names edits it.
    private Control designed;

    protected void Page_Init(object sender, EventArgs e)
    {
        string name = Request.QueryString["control"] ?? "ImageGallery";
        Type type = typeof(Telerik.Libraries.LibraryManager).Assembly.GetTypes().First(t => t.Name == name && typeof(Control).IsAssignableFrom(t));
        this.designed = (Control)Activator.CreateInstance(type);
        this.designed.ID = "designed";
        this.preview.Controls.Add(this.designed);
        ControlDesignerAttribute attribute = (ControlDesignerAttribute)Attribute.GetCustomAttribute(type, typeof(ControlDesignerAttribute));
        ControlDesigner designer = (ControlDesigner)Activator.CreateInstance(Type.GetType(attribute.DesignerType, true));
        designer.ID = "designer";
        designer.DesignedControl = this.designed;
        this.designerArea.Controls.Add(designer);
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        foreach (string property in new[] { "FilterExpression", "PresentationModeID", "ThumbnailMaxSize", "AllowLinksToPrevNextItem" })
        {
            System.ComponentModel.PropertyDescriptor found = System.ComponentModel.TypeDescriptor.GetProperties(this.designed)[property];
            if (found != null)
                this.settings.Text += "<li>" + property + ": <span class=\"" + property + "\">" + HttpUtility.HtmlEncode(Convert.ToString(found.GetValue(this.designed))) + "</span></li>";
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Libraries: designer</title></head>
<body>
<form id="form1" runat="server">
    <h1>Designer</h1>
    <div id="designerArea" runat="server"></div>
    <h2>The control's settings</h2>
    <ul><asp:Literal ID="settings" runat="server" EnableViewState="false" /></ul>
    <h2>The control</h2>
    <div id="preview" runat="server"></div>
</form>
</body>
</html>
