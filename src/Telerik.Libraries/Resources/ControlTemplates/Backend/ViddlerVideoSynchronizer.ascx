<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<h2>Synchronize the Viddler account's videos</h2>
<sf:MessageControl ID="messageCtrl" runat="server" />
<p><asp:TextBox ID="searchWords" runat="server" /> <asp:Button ID="btnSearch" runat="server" Text="Search" /></p>
<asp:CheckBox ID="itemCheckBox" runat="server" Visible="false" />
<telerik:RadGrid ID="grdVideoList" runat="server" CssClass="videos">
    <Columns>
        <asp:TemplateField><HeaderTemplate><asp:CheckBox ID="headerCheckBox" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="itemCheckBox" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Image ID="thumbVideo" runat="server" Width="80" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="Video"><ItemTemplate><asp:Label ID="title" runat="server" /><br /><asp:Label ID="description" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lblSynced" runat="server" Text="In the library" /><asp:Label ID="lblNotSynced" runat="server" Text="Not in the library" /></ItemTemplate></asp:TemplateField>
    </Columns>
</telerik:RadGrid>
<p><asp:Button ID="btnSync" runat="server" Text="Synchronize the checked videos" /></p>
