<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<div id="divWorkArea" runat="server" class="workArea">
    <sf:MessageControl ID="message" runat="server" />
    <asp:PlaceHolder ID="emptyWindow" runat="server">
        <p>No libraries have been created yet.</p>
        <asp:HyperLink ID="createNew" runat="server" Text="Create a library" CssClass="createLibrary" />
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="fullWindow" runat="server">
        <p class="actions">
            <asp:HyperLink ID="createLibraryButton" runat="server" Text="Create a library" CssClass="createLibrary" />
            <span id="delimiter" runat="server">|</span>
            <asp:HyperLink ID="uploadButton" runat="server" Text="Upload files" CssClass="upload" />
        </p>
        <telerik:RadTabStrip ID="viewMode" runat="server">
            <Tabs>
                <telerik:RadTab Text="List" />
                <telerik:RadTab Text="Boxes" />
            </Tabs>
        </telerik:RadTabStrip>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="browseWindow" runat="server">
        <sf:Pager ID="pager1" runat="server" />
        <telerik:RadMultiPage ID="multiPage" runat="server">
            <telerik:RadPageView ID="listPage" runat="server">
                <telerik:RadGrid ID="librariesGrid" runat="server" CssClass="libraries">
                    <Columns>
                        <asp:TemplateField HeaderText="Library"><ItemTemplate><asp:HyperLink ID="openLibrary" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Type"><ItemTemplate><%# Eval("TypeName") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Items"><ItemTemplate><asp:HyperLink ID="itemCountLink" runat="server" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Created"><ItemTemplate><%# Eval("DateCreated") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Owner"><ItemTemplate><%# Eval("Owner") %></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField HeaderText="Settings"><ItemTemplate><asp:HyperLink ID="changeSettings" runat="server" Text="Settings" /></ItemTemplate></asp:TemplateField>
                        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="delete" runat="server" CommandName="Delete" Text="Delete" /></ItemTemplate></asp:TemplateField>
                    </Columns>
                </telerik:RadGrid>
            </telerik:RadPageView>
            <telerik:RadPageView ID="boxesPage" runat="server">
                <asp:Repeater ID="librariesRepeater" runat="server">
                    <HeaderTemplate><ul class="libraryBoxes"></HeaderTemplate>
                    <ItemTemplate>
                        <li>
                            <asp:HyperLink ID="libName" runat="server" Text='<%# Eval("Name") %>' />
                            <asp:Label ID="libCount" runat="server" />
                            <asp:LinkButton ID="libDelete" runat="server" Text="Delete" />
                        </li>
                    </ItemTemplate>
                    <FooterTemplate></ul></FooterTemplate>
                </asp:Repeater>
            </telerik:RadPageView>
        </telerik:RadMultiPage>
        <sf:Pager ID="pager2" runat="server" />
    </asp:PlaceHolder>
</div>
<div id="divFaq" runat="server" class="faq">
    <h3>Libraries</h3>
    <p>A library keeps images, documents or videos. Open one to upload and edit its items.</p>
</div>
