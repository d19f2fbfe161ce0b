<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Engine.WebControls" TagPrefix="sfc" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Engine.WebControls.Categories" TagPrefix="sfcat" %>
<p><asp:HyperLink ID="backButton" runat="server" Text="&laquo; Back to the items" /></p>
<p class="actions"><asp:LinkButton ID="saveButton1" runat="server" Text="Save all" /> or <asp:LinkButton ID="cancelButton1" runat="server" Text="Cancel" /></p>
<fieldset>
    <legend>For all the items</legend>
    <p><label>Category</label> <sfcat:CategoriesField ID="commonCategories" runat="server" /></p>
    <p><label>Tags</label> <sfc:ContentTagEditor ID="commonTags" runat="server" /></p>
</fieldset>
<sf:Pager ID="pager1" runat="server" />
<asp:Repeater ID="itemList" runat="server">
    <ItemTemplate>
        <div class="batchItem">
            <asp:Image ID="thumbnail" runat="server" />
            <asp:PlaceHolder ID="imagePlaceholder" runat="server" Visible="false"><span class="noThumbnail"></span></asp:PlaceHolder>
            <asp:Panel ID="infoHolder" runat="server"><asp:Label ID="itemInfo" runat="server" /> <asp:Label ID="itemName" runat="server" /></asp:Panel>
            <sfc:ContentMetaFields ID="Image" runat="server" Visible="false" Fields="Name, AlternateText, Description, Author" />
            <sfc:ContentMetaFields ID="Default" runat="server" Visible="false" Fields="Name, Description, Author" />
        </div>
    </ItemTemplate>
</asp:Repeater>
<sf:Pager ID="pager2" runat="server" />
<p class="actions"><asp:LinkButton ID="saveButton2" runat="server" Text="Save all" /> or <asp:LinkButton ID="cancelButton2" runat="server" Text="Cancel" /></p>
