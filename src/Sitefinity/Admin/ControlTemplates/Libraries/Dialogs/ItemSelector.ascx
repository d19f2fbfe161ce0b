<%@ Control Language="C#" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Engine.WebControls" TagPrefix="sfc" %>
<%@ Register Assembly="Telerik.Libraries" Namespace="Telerik.Libraries.WebControls" TagPrefix="lib" %>
<script type="text/javascript">
    // Keeps the item clicked: its value ("[Provider]ID" or its address) and its address.
    function setSelected(value, url, li, alt, name, width, height) {
        document.getElementById('<%= selectedValue.ClientID %>').value = value;
        document.getElementById('<%= unresolvedValue.ClientID %>').value = url;
        var items = li.parentNode.getElementsByTagName('li');
        for (var i = 0; i < items.length; i++) items[i].style.outline = '';
        li.style.outline = '2px solid #36c';
    }
    function returnSelected() {
        var value = document.getElementById('<%= selectedValue.ClientID %>').value;
        var target = window.opener || window.parent;
        if (target && target.setDialogResult) target.setDialogResult(value);
        window.close();
    }
</script>
<telerik:RadTabStrip ID="tabStripItems" runat="server" MultiPageID="multiPage">
    <Tabs>
        <telerik:RadTab Text="A page" PageViewID="pagesTab" />
        <telerik:RadTab Text="A library item" PageViewID="pageViewLibraries" />
        <telerik:RadTab Text="A file" PageViewID="pageViewFiles" />
    </Tabs>
</telerik:RadTabStrip>
<telerik:RadMultiPage ID="multiPage" runat="server">
    <telerik:RadPageView ID="pagesTab" runat="server"><sf:UrlWebEditor ID="cmsUrlWebEditor" runat="server" /></telerik:RadPageView>
    <telerik:RadPageView ID="pageViewLibraries" runat="server">
        <asp:PlaceHolder ID="noLibrariesHolder" runat="server" Visible="false"><p>There are no libraries to choose from.</p></asp:PlaceHolder>
        <asp:PlaceHolder ID="librariesScreen" runat="server">
            <asp:Repeater ID="librariesList" runat="server">
                <HeaderTemplate><ul class="libraries"></HeaderTemplate>
                <ItemTemplate><li><asp:LinkButton ID="librarySelector" runat="server" Text='<%# Eval("Name") %>' /> <asp:Label ID="imagesCount" runat="server" /></li></ItemTemplate>
                <FooterTemplate></ul></FooterTemplate>
            </asp:Repeater>
        </asp:PlaceHolder>
        <asp:PlaceHolder ID="itemsScreen" runat="server">
            <p><asp:LinkButton ID="backToLibraries" runat="server" Text="&laquo; Libraries" /> <asp:Label ID="libraryName" runat="server" /></p>
            <sfc:ContentAlphabetLinks ID="alphabet" runat="server" />
            <sf:Pager ID="pager1" runat="server" />
            <asp:Literal ID="openDivTag" runat="server" />
            <asp:Repeater ID="itemsList" runat="server">
                <HeaderTemplate><ul class="items"></HeaderTemplate>
                <ItemTemplate><li id="itemLi" runat="server"><lib:ItemView ID="contentView" runat="server" /></li></ItemTemplate>
                <FooterTemplate></ul></FooterTemplate>
            </asp:Repeater>
            <asp:Literal ID="closingDivTag" runat="server" />
            <sf:Pager ID="pager2" runat="server" />
        </asp:PlaceHolder>
    </telerik:RadPageView>
    <telerik:RadPageView ID="pageViewFiles" runat="server"><sf:UrlWebEditor ID="urlWebEditor" runat="server" Folder="~/Files" /></telerik:RadPageView>
</telerik:RadMultiPage>
<asp:HiddenField ID="selectedValue" runat="server" />
<asp:HiddenField ID="unresolvedValue" runat="server" />
<asp:PlaceHolder ID="buttonsHolder" runat="server">
    <p><input type="button" value="OK" onclick="returnSelected()" /> <input type="button" value="Cancel" onclick="window.close()" /></p>
</asp:PlaceHolder>
