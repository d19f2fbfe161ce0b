<%@ Control Language="C#" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<%@ Register Assembly="Telerik.Libraries" Namespace="Telerik.Libraries.WebControls" TagPrefix="lib" %>
<script type="text/javascript">
    // Gives the chosen document back to the window that opened the dialog.
    function insertSelected() {
        var value = document.getElementById('<%= selectedValueField.ClientID %>').value;
        var target = window.opener || window.parent;
        if (target && target.setDialogResult) target.setDialogResult(value, typeof sfUseResolvedUrl != 'undefined' && sfUseResolvedUrl);
        window.close();
    }
</script>
<sf:MessageControl ID="message" runat="server" />
<asp:PlaceHolder ID="noPermissionsHolder" runat="server" Visible="false"><p>You may not upload documents.</p></asp:PlaceHolder>
<asp:Panel ID="uploadHolder" runat="server">
    <p>Upload to: <asp:Label ID="selectedValue" runat="server" /></p>
    <lib:LibrarySelector ID="GuidSelector" runat="server" />
    <telerik:RadUpload ID="fileUpload" runat="server" />
    <telerik:RadProgressManager ID="RadProgressManager1" runat="server" />
    <telerik:RadProgressArea ID="ProgressArea1" runat="server" />
    <p><asp:Button ID="uploadBtn" runat="server" Text="Upload" /></p>
</asp:Panel>
<asp:Panel ID="editHolder" runat="server">
    <p><asp:HyperLink ID="uploadedDocument" runat="server" Target="_blank" /></p>
    <p><asp:Label ID="titleLabel" runat="server" /> <asp:HyperLink ID="viewOriginalLink" runat="server" Text="Original" Target="_blank" /></p>
    <p><label>Title</label> <asp:TextBox ID="titleTxt" runat="server" /> <label>Alternative text</label> <asp:TextBox ID="altTxt" runat="server" /></p>
    <p><asp:LinkButton ID="uploadAnother" runat="server" Text="Upload another" /></p>
</asp:Panel>
<asp:HiddenField ID="selectedValueField" runat="server" />
<p id="actionButtons" runat="server"><input type="button" value="Insert" onclick="insertSelected()" /> <input type="button" value="Cancel" onclick="window.close()" /></p>
<p id="actionButtonsDisabled" runat="server" visible="false"></p>
