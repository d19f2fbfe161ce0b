<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<script type="text/javascript">
    // Keeps the ids of the checked items in the hidden field listOfIDs.
    function SelectSingleItem(checkBoxId, itemId) {
        var field = document.getElementById('<%= listOfIDs.ClientID %>');
        var ids = field.value ? field.value.split(',') : [];
        var at = ids.indexOf(itemId);
        if (document.getElementById(checkBoxId).checked) { if (at < 0) ids.push(itemId); }
        else if (at >= 0) ids.splice(at, 1);
        field.value = ids.join(',');
    }
    function ToggleGroupOperations(id) {
        var box = document.getElementById(id);
        box.style.display = box.style.display == 'none' ? '' : 'none';
    }
</script>
<sf:MessageControl ID="message" runat="server" />
<h2><asp:Label ID="libraryName" runat="server" /> <small>(<asp:Label ID="typeLabel" runat="server" />)</small></h2>
<p class="actions">
    <asp:HyperLink ID="createNewButton" runat="server" Text="Upload files" CssClass="upload" />
    <span id="batchDiv" runat="server"><asp:HyperLink ID="batchEditButton" runat="server" Text="Edit all items" /></span>
    <asp:LinkButton ID="deleteLibrary" runat="server" Text="Delete this library" CssClass="delete" />
</p>
<p class="filter">
    Filter: <asp:Label ID="filterExpression" runat="server" /> <asp:HyperLink ID="clearFilter" runat="server" Text="Show all" />
    <asp:TextBox ID="searchText" runat="server" /> <asp:Button ID="searchButton" runat="server" Text="Search" />
</p>
<p><asp:Label ID="switchViewListLabel" runat="server" Text="Show as" Visible="false" />
    <asp:RadioButtonList ID="switchViewList" runat="server" AutoPostBack="true" RepeatDirection="Horizontal" RepeatLayout="Flow" Visible="false">
        <asp:ListItem Value="List">List</asp:ListItem>
        <asp:ListItem Value="Thumbnails">Thumbnails</asp:ListItem>
    </asp:RadioButtonList></p>
<asp:PlaceHolder ID="emptyWindow" runat="server">
    <asp:PlaceHolder ID="default" runat="server" Visible="false">
        <p>This library is empty.
            <asp:HyperLink ID="createNewEmpty" runat="server" Text="Upload files" />
            <asp:Literal ID="or" runat="server" Text="or" Visible="false" />
            <asp:LinkButton ID="changeSettings" runat="server" Text="change its settings" Visible="false" />.
            <asp:LinkButton ID="managerPermissions" runat="server" Text="Permissions" /></p>
    </asp:PlaceHolder>
</asp:PlaceHolder>
<asp:LinkButton ID="groupOperationsLink" runat="server" Text="Group operations" OnClientClick="ToggleGroupOperations('groupOperations'); return false;" />
<div id="groupOperations" style="display:none">
    <asp:PlaceHolder ID="groupOpsGrid" runat="server">
        <asp:PlaceHolder ID="deleteHolderGrid" runat="server"><asp:LinkButton ID="btnDeleteGroupGrid" runat="server" Text="Delete the checked items" /></asp:PlaceHolder>
        <asp:PlaceHolder ID="moveHolderGrid" runat="server"><asp:LinkButton ID="moveGroupGridExpander" runat="server" Text="Move the checked items" />
            <telerik:RadComboBox ID="cmbDestinationLibrariesGrid" runat="server" DataTextField="Name" DataValueField="ID" /></asp:PlaceHolder>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="groupOpsRepeater" runat="server" Visible="false">
        <asp:PlaceHolder ID="deleteHolderRepeater" runat="server"><asp:LinkButton ID="deleteGroupButton" runat="server" Text="Delete the checked items" /></asp:PlaceHolder>
        <asp:PlaceHolder ID="moveHolderRepeater" runat="server"><asp:LinkButton ID="moveGroupExpander" runat="server" Text="Move to" OnClientClick="return false;" />
            <telerik:RadComboBox ID="cmbDestinationLibrariesRepeater" runat="server" DataTextField="Name" DataValueField="ID" />
            <asp:LinkButton ID="moveGroupButton" runat="server" Text="Move" /></asp:PlaceHolder>
    </asp:PlaceHolder>
</div>
<asp:PlaceHolder ID="groupSelectionHolder" runat="server" Visible="false"><p class="hint">Check the items to delete or move them together.</p></asp:PlaceHolder>
<asp:HiddenField ID="listOfIDs" runat="server" />
<asp:HiddenField ID="cultureInfoField" runat="server" />
<telerik:RadGrid ID="ItemsGrid" runat="server" CssClass="items">
    <Columns>
        <asp:TemplateField><ItemTemplate><asp:CheckBox ID="selectItemCB" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="Name"><ItemTemplate><asp:HyperLink ID="viewLink" runat="server"><asp:Label ID="itemName" runat="server" /></asp:HyperLink></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("MimeType") %></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="Uploaded"><ItemTemplate><%# Eval("DateCreated") %></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:HyperLink ID="editLink" runat="server" Text="Edit" /> <asp:LinkButton ID="deleteItem" runat="server" Text="Delete" OnClientClick="return confirm('Are you sure you want to delete this item?');" /></ItemTemplate></asp:TemplateField>
    </Columns>
</telerik:RadGrid>
<sf:Pager ID="pager1" runat="server" />
<asp:Repeater ID="imagesList" runat="server" Visible="false">
    <HeaderTemplate><ul class="thumbnails"></HeaderTemplate>
    <ItemTemplate>
        <li>
            <asp:CheckBox ID="selectItemCB" runat="server" />
            <asp:HyperLink ID="itemImage" runat="server"><asp:Image ID="thumbImage" runat="server" /></asp:HyperLink>
            <asp:Label ID="itemName" runat="server" />
            <asp:HyperLink ID="editBtn" runat="server" Text="Edit" />
            <asp:LinkButton ID="deleteBtn" runat="server" Text="Delete" />
        </li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<sf:Pager ID="pager2" runat="server" />
