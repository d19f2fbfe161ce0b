<%@ Page Language="C#" %>
<script runat="server">
    // The host's page editor sets the item an ItemView shows; here the query string names it.
    protected void Page_Init(object sender, EventArgs e)
    {
        Guid id;
        if (Guid.TryParse(Request.QueryString["item"], out id))
            this.itemView.ContentID = id;
        else
            this.itemView.Visible = false;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Libraries: one item</title></head>
<body>
<form id="form1" runat="server">
    <lib:ItemView ID="itemView" runat="server" />
</form>
</body>
</html>
