<%@ Page Language="C#" %>
<script runat="server">
    // The host's dialog page: the selector the query names (ItemSelector, ImageSelector or DocumentsSelector).
    protected void Page_Init(object sender, EventArgs e)
    {
        string name = Request.QueryString["selector"] ?? "ImageSelector";
        Control selector = (Control)Activator.CreateInstance(typeof(Telerik.Libraries.LibraryManager).Assembly.GetType("Telerik.Libraries.WebControls." + name, true));
        selector.ID = "selector";
        this.form1.Controls.Add(selector);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Choose an item</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
