<%@ Page Language="C#" %>
<%@ Import Namespace="Telerik.Web" %>
<script runat="server">
    // The host's admin page: it starts the module's control panel and shows it with its command panels.
    protected void Page_Init(object sender, EventArgs e)
    {
        Control panel = new Telerik.Libraries.LibrariesModule().CreateControlPanel(this);
        panel.ID = "controlPanel";
        this.workArea.Controls.Add(panel);
        this.title.Text = ((IControlPanel)panel).Title;
        foreach (ICommandPanel commands in ((IControlPanel)panel).CommandPanels)
            this.commandArea.Controls.Add((Control)commands);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Libraries: admin</title></head>
<body>
<form id="form1" runat="server">
    <h1><asp:Literal ID="title" runat="server" /></h1>
    <div id="commandArea" runat="server" class="commandArea"></div>
    <div id="workArea" runat="server" class="workArea"></div>
</form>
</body>
</html>
