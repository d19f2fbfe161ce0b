<%@ Control Language="C#" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<script type="text/javascript">
    // Opens the dialog of the window; its result goes into the inputs with the given ids.
    function openDialog(windowId, inputIds) {
        window.sfDialogTargets = inputIds.split(',');
        window.open(document.getElementById(windowId).getAttribute('data-url'), 'sfDialog', 'width=760,height=560,resizable=yes');
    }
    function setDialogResult(value) {
        for (var i = 0; i < (window.sfDialogTargets || []).length; i++)
            document.getElementById(window.sfDialogTargets[i]).value = value;
    }
</script>
<asp:HyperLink ID="selectBtn" runat="server" NavigateUrl="javascript:void(0)" Text="Select..." />
<telerik:RadWindow ID="dialogWindow" runat="server" />
