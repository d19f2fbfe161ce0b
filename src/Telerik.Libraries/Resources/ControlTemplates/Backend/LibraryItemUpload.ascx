<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<script type="text/javascript">
    // The upload mode: several files (uploadMultiple) or one zip archive (uploadSingle).
    function SetUploadMode(mode) {
        document.getElementById('<%= serverInfo.ClientID %>').value = mode;
        document.getElementById('filesMode').style.display = mode == 'uploadMultiple' ? '' : 'none';
        document.getElementById('zipMode').style.display = mode == 'uploadSingle' ? '' : 'none';
    }
</script>
<div id="divWorkArea" runat="server" class="workArea">
    <sf:MessageControl ID="message" runat="server" />
    <asp:Panel ID="repeatersDiv" runat="server" Visible="false" CssClass="uploadErrors">
        <asp:Repeater ID="maxFileSize" runat="server"><HeaderTemplate><p>Too big:</p><ul></HeaderTemplate><ItemTemplate><li><%# Eval("Key") %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate></asp:Repeater>
        <asp:Repeater ID="maxLibrarySize" runat="server"><HeaderTemplate><p>The library is full:</p><ul></HeaderTemplate><ItemTemplate><li><%# Eval("Key") %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate></asp:Repeater>
        <asp:Repeater ID="maxFilesPerLibrary" runat="server"><HeaderTemplate><p>The library has as many files as it may:</p><ul></HeaderTemplate><ItemTemplate><li><%# Eval("Key") %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate></asp:Repeater>
        <asp:Repeater ID="invalidExtension" runat="server"><HeaderTemplate><p>Not allowed in this library:</p><ul></HeaderTemplate><ItemTemplate><li><%# Eval("Key") %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate></asp:Repeater>
        <asp:Repeater ID="notBrowseableImages" runat="server"><HeaderTemplate><p>Not an image that browsers show:</p><ul></HeaderTemplate><ItemTemplate><li><%# Eval("Key") %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate></asp:Repeater>
        <asp:Repeater ID="unknownReason" runat="server"><HeaderTemplate><p>Not uploaded:</p><ul></HeaderTemplate><ItemTemplate><li><%# Eval("Key") %>: <%# Eval("Value") %></li></ItemTemplate><FooterTemplate></ul></FooterTemplate></asp:Repeater>
        <p><asp:LinkButton ID="undoUpload" runat="server" Text="Undo the upload" /> or <asp:LinkButton ID="proceedBtn" runat="server" Text="keep the files that were uploaded" /></p>
    </asp:Panel>
    <p><label>Library</label> <sf:OptgroupDropDownList ID="libraryList" runat="server" />
        or <asp:HyperLink ID="createLibraryButton" runat="server" Text="create a library" /></p>
    <asp:HiddenField ID="serverInfo" runat="server" Value="uploadMultiple" />
    <p><a href="#" onclick="SetUploadMode('uploadMultiple'); return false;">Files</a> |
        <asp:HyperLink ID="uploadZipCommand" runat="server" NavigateUrl="#" onclick="SetUploadMode('uploadSingle'); return false;" Text="A zip archive" /></p>
    <div id="filesMode">
        <telerik:RadUpload ID="filesUpload" runat="server" />
        <asp:PlaceHolder ID="uploadInfo" runat="server">
            <p>Largest file: <asp:Label ID="maxFileSize2" runat="server" />. Allowed: <asp:Label ID="allowedExt" runat="server" /></p>
        </asp:PlaceHolder>
    </div>
    <div id="zipMode" style="display:none">
        <telerik:RadUpload ID="archiveUpload" runat="server" />
        <asp:PlaceHolder ID="uploadInfoZip" runat="server">
            <p>Largest file: <asp:Label ID="maxFileSize2Zip" runat="server" />. Allowed: <asp:Label ID="allowedExtZip" runat="server" /></p>
        </asp:PlaceHolder>
    </div>
    <telerik:RadProgressManager ID="RadProgressManager1" runat="server" />
    <telerik:RadProgressArea ID="progressArea" runat="server" />
    <p class="actions">
        <asp:Button ID="uploadButton" runat="server" Text="Upload" />
        <asp:HyperLink ID="cancelButton1" runat="server" Text="Cancel" />
    </p>
    <p><asp:HyperLink ID="cancelButton2" runat="server" Text="Back to the library" /> <asp:HyperLink ID="cancelButton3" runat="server" Text="" /></p>
</div>
<div id="faqDiv" runat="server" class="faq">
    <p>Choose a library, then up to five files, or one zip archive whose files all go into the library.</p>
</div>
