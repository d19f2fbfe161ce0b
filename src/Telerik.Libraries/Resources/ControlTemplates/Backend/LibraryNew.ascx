<%@ Control Language="C#" LinePragmas="false" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="Sitefinity" Namespace="Telerik.Cms.Web.UI" TagPrefix="sf" %>
<div id="divWorkArea" runat="server" class="workArea">
    <sf:MessageControl ID="message" runat="server" />
    <asp:PlaceHolder ID="backToLibraries" runat="server" Visible="false">
        <asp:HyperLink ID="backToAllLibraries" runat="server" Text="&laquo; All libraries" />
    </asp:PlaceHolder>
    <fieldset>
        <legend>Library</legend>
        <p><label for="libraryName">Name</label> <asp:TextBox ID="libraryName" runat="server" /></p>
        <div>Type<asp:RadioButtonList ID="libraryType" runat="server" /></div>
        <asp:Panel ID="viddlerPlaceHolder" runat="server" CssClass="viddler">
            <p><label>Viddler user name</label> <asp:TextBox ID="txtUsername" runat="server" /></p>
            <p><label>Viddler password</label> <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        </asp:Panel>
    </fieldset>
    <fieldset>
        <legend>Limits</legend>
        <p><label>Most files</label> <asp:TextBox ID="maxFiles" runat="server" /></p>
        <p><label>Largest file (KB)</label> <asp:TextBox ID="maxFileSize" runat="server" /></p>
        <p><label>Library size (MB)</label> <asp:TextBox ID="librarySize" runat="server" /></p>
    </fieldset>
    <fieldset>
        <legend>Caching and expiration</legend>
        <sf:CacheSettingsControl ID="cacheSettings" runat="server" />
        <p><asp:CheckBox ID="enableLastModification" runat="server" Text="Send the last-modified date" /></p>
        <p><asp:CheckBox ID="enableExpirationDate" runat="server" Text="Items expire" /></p>
        <p><asp:RadioButton ID="expiresImmediately" runat="server" GroupName="expiration" Text="Immediately" /></p>
        <p><asp:RadioButton ID="expiresAfter" runat="server" GroupName="expiration" Text="After" />
            <asp:TextBox ID="expirationInSeconds" runat="server" Columns="4" />
            <asp:DropDownList ID="daysList" runat="server">
                <asp:ListItem Value="minutes">minutes</asp:ListItem>
                <asp:ListItem Value="hours">hours</asp:ListItem>
                <asp:ListItem Value="days">days</asp:ListItem>
            </asp:DropDownList></p>
        <p><asp:RadioButton ID="expiresOn" runat="server" GroupName="expiration" Text="On" />
            <telerik:RadDateTimePicker ID="expiresOnTimer" runat="server" /></p>
        <p><asp:LinkButton ID="resetToDefault" runat="server" Text="Reset to the defaults" Visible="false" /></p>
    </fieldset>
    <p class="actions">
        <asp:LinkButton ID="createBtn" runat="server" Text="Create this library" CssClass="save" />
        <asp:LinkButton ID="uploadBtn" runat="server" Text="Save changes" CssClass="save" />
        <asp:PlaceHolder ID="cancelHolder" runat="server" Visible="false">or <asp:HyperLink ID="cancelBtn" runat="server" Text="Cancel" /></asp:PlaceHolder>
    </p>
</div>
<div id="divFaq" runat="server" class="faq">
    <p>The limits apply to uploads: 0 or empty means no limit.</p>
</div>
