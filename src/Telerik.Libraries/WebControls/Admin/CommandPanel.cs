/*
 * Builds the command bar of the libraries admin screen from a user-control template and wires its
 * buttons so that each click switches the parent ControlPanel to another display mode.
 * CreateChildControls picks the content provider to work with: the panel's own provider, else the
 * default provider if the user may view it, else the first viewable provider. It then fills the
 * provider list and hides buttons the user has no rights for. OnPreRender marks the button for the
 * current display mode and relabels the items button after the selected library's type. Provider
 * name, selected library and display mode all live on the ControlPanel, and a nested container
 * finds the named controls inside the loaded template.
 */
namespace Telerik.Libraries.WebControls.Admin
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Telerik.Cms.Web.UI;
    using Telerik.Framework.Web;
    using Telerik.Libraries.Configuration;
    using Telerik.Libraries.Resources;
    using Telerik.Security.Permissions;
    using Telerik.Web;

    public class CommandPanel : CommandPanelBase
    {
        #region Private fields

        /// <summary>
        /// Holds the instantiated template, and every button and holder is looked up inside it; it
        /// is rebuilt on each CreateChildControls.
        /// </summary>
        private CommandPanelContainer container;

        /// <summary>
        /// Overwritten in CreateChildControls by the template loaded from ControlTemplatePath, so a
        /// value set through ControlTemplate beforehand does not survive child control creation.
        /// </summary>
        private ITemplate template;

        /// <summary>
        /// Provider in use for this request; it is copied from the ControlPanel, or chosen by
        /// permission, when child controls are built.
        /// </summary>
        private string providerName;

        /// <summary>
        /// Cached manager, paired with providerName by the Manager property.
        /// </summary>
        private Telerik.Libraries.LibraryManager manager;
        #endregion

        public CommandPanel(ControlPanel ctrlPnl)
            : base(ctrlPnl)
        {
        }

        public ITemplate ControlTemplate
        {
            get
            {
                return this.template;
            }

            set
            {
                this.template = value;
            }
        }

        public String ControlTemplatePath
        {
            get
            {
                object val = this.ViewState["ControlTemplatePath"];
                // With no path stored in ViewState, the stock libraries command panel template
                // under the admin control templates folder is used.
                return val != null ? (string)val : "~/Sitefinity/Admin/ControlTemplates/Libraries/CommandPanel.ascx";
            }

            set
            {
                this.ViewState["ControlTemplatePath"] = value;
            }
        }

        public Guid CurrentLibrary
        {
            get
            {
                // The selection is stored on the ControlPanel rather than here, so other parts of
                // the panel that read SelectedLibrary see the same value.
                return ((ControlPanel)this.ControlPanel).SelectedLibrary;
            }

            set
            {
                ((ControlPanel)this.ControlPanel).SelectedLibrary = value;
            }
        }

        #region Private properties

        /// <summary>
        /// Gets current Content Manager
        /// </summary>
        /// <value>The manager.</value>
        private LibraryManager Manager
        {
            get
            {
                // The cached manager is replaced whenever its provider name no longer matches
                // providerName; for example, after the list switches from one provider to another,
                // the next access builds a manager for the new one.
                if (this.manager == null || this.manager.Provider.Name != this.providerName)
                    this.manager = new LibraryManager(this.providerName);
                return this.manager;
            }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// No wrapper element is written, so only the template's own markup reaches the page.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // put nothing
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // put nothing
        }

        protected override void CreateChildControls()
        {
            // Clearing first lets RecreateChildControls rebuild the panel from scratch after a
            // provider change.
            this.Controls.Clear();

            this.providerName = ((ControlPanel)this.ControlPanel).ProviderName;
            // With no provider set on the ControlPanel, the default content provider is used only
            // if the user has View rights on its security root; otherwise providerName stays empty
            // for the loop below to fill.
            if (string.IsNullOrEmpty(providerName))
            {
                var rights = new GlobalPermission(LibraryManager.SecurityRoots[ConfigHelper.Handler.DefaultContentProvider], CrudRights.View);
                if (rights.CheckDemand())
                    providerName = ConfigHelper.Handler.DefaultContentProvider;
            }
            this.container = new CommandPanelContainer(this);

            // The template is loaded from ControlTemplatePath and its controls are created inside
            // the container before any lookup through the container's properties.
            this.template = ControlUtils.GetTemplate<DefaultTemplate>(this.ControlTemplatePath);
            this.template.InstantiateIn(this.container);

            string[] providers = null;
            // The provider list is only built when more than one generic content provider is
            // configured; with one or none, providers stays null.
            var storesCount = ConfigHelper.Handler.GenericContentProviders.Count;
            if (storesCount > 1)
            {
                var i = 0;
                // The array has one slot per configured provider, but only providers the user may
                // view are stored, so trailing slots can stay null; for example, 3 providers with
                // View rights on 2 leave the last slot null.
                providers = new string[storesCount];
                foreach (GenericContentElement provider in ConfigHelper.Handler.GenericContentProviders)
                {
                    var rights = new GlobalPermission(LibraryManager.SecurityRoots[provider.ProviderName], CrudRights.View);
                    if (rights.CheckDemand())
                    {
                        // If neither the ControlPanel nor the default provider gave a name, the
                        // first viewable provider in configuration order becomes the current one.
                        if (string.IsNullOrEmpty(providerName)) providerName = provider.ProviderName;
                        providers[i++] = provider.ProviderName;
                    }
                }
            }

            // With no viewable provider, the method returns before the container is added to
            // Controls, so the panel renders nothing.
            if(string.IsNullOrEmpty(providerName))
                return;

            if (container.ProvidersList != null)
            {
                if (providers != null)
                {
                    foreach (string provider in providers)
                    {
                        // Skips the null slots left for providers the user may not view.
                        if (!string.IsNullOrEmpty(provider))
                        {
                            // Underscores are shown as spaces in the list text, while the value
                            // keeps the real provider name.
                            var item = new ListItem(provider.Replace('_', ' '), provider);
                            if (provider == this.providerName)
                            {
                                item.Selected = true;
                            }

                            container.ProvidersList.Items.Add(item);
                        }
                    }

                    // The handler is attached on every build because the container and its list
                    // are created anew each time.
                    container.ProvidersList.SelectedIndexChanged += this.ProvidersList_SelectedIndexChanged;
                }

                // The list and its surrounding div are shown only when there is a real choice; one
                // permitted provider gives one item and hides both.
                container.ProvidersList.Visible = container.ProvidersList.Items.Count > 1;
                if (container.ProvidersDiv != null)
                {
                    container.ProvidersDiv.Visible = container.ProvidersList.Visible;
                }
            }

            container.BackToLibsButton.CommandName = "AllLibraries";
            container.BackToLibsButton.Command +=  this.Button_Command;

            container.ItemsButton.CommandName = "AllItems";
            // The argument is the selected library's Guid as text, which is Guid.Empty when no
            // library is selected.
            container.ItemsButton.CommandArgument = this.CurrentLibrary.ToString();
            container.ItemsButton.Command += this.Button_Command;
            (container.ItemsButton as WebControl).CssClass = "sel";

            container.TagsButton.CommandName = "Tags";
            container.TagsButton.Command += this.Button_Command;

            if (container.CategoriesButton != null)
            {
                container.CategoriesButton.CommandName = "Categories";
                container.CategoriesButton.Command += this.Button_Command;
            }

            // The whole modify area is hidden only when the user has neither Modify nor
            // ChangePermissions rights on the current provider.
            if (!this.Manager.GetPermission(CrudRights.Modify).CheckDemand() && !this.Manager.GetPermission(CrudRights.ChangePermissions).CheckDemand())
            {
                container.ModifyHolder.Visible = false;
            }

            container.DetailsButton.CommandName = "Details";
            container.DetailsButton.Command +=  this.Button_Command;
            // The details button needs Modify rights, matching the Modify demand made when its
            // command runs.
            if (!this.Manager.GetPermission(CrudRights.Modify).CheckDemand())
            {
                (container.DetailsButton as WebControl).Visible = false;
            }

            if (container.CommentsButton != null)
            {
                container.CommentsButton.CommandName = "Comments";
                container.CommentsButton.Command +=  this.Button_Command;
            }

            if (container.SyncButton != null)
            {
                container.SyncButton.CommandName = "SyncContents";
                container.SyncButton.Command +=  this.Button_Command;
            }

            // The video comments button uses the same "Comments" command name as the comments
            // button, so both lead to the same display mode.
            if (container.VideoCommentsButton != null)
            {
                container.VideoCommentsButton.CommandName = "Comments";
                container.VideoCommentsButton.Command +=  this.Button_Command;
            }

            if (container.PermissionsButton != null)
            {
                container.PermissionsButton.CommandName = "Permissions";
                container.PermissionsButton.Command +=  this.Button_Command;
                // The permissions button is hidden without ChangePermissions rights, matching the
                // demand made in Button_Command.
                if (!this.Manager.GetPermission(CrudRights.ChangePermissions).CheckDemand())
                {
                    (container.PermissionsButton as WebControl).Visible = false;
                }
            }

            // Added only at the end, after all buttons are wired and permission-based visibility
            // is set.
            this.Controls.Add(this.container);
        }

        protected override void OnPreRender(EventArgs e)
        {
            // All highlights are cleared first, including the "sel" class set on ItemsButton in
            // CreateChildControls, so at most one button ends up marked.
            base.OnPreRender(e);

            (container.DetailsButton as WebControl).CssClass = "";
            (container.ItemsButton as WebControl).CssClass = "";
            if (container.PermissionsButton != null)
            {
                (container.PermissionsButton as WebControl).CssClass = "";
            }

            if (container.CategoriesButton != null)
            {
                (container.CategoriesButton as WebControl).CssClass = "";
            }

            (container.TagsButton as WebControl).CssClass = "";

            // The modes are fully qualified because the nested CommandPanel.DisplayMode enum would
            // otherwise hide the namespace-level DisplayMode inside this class. Modes not listed
            // here, such as Comments or SyncContents, leave every button unmarked.
            switch (((ControlPanel)this.ControlPanel).DisplayMode)
            {
                case Telerik.Libraries.WebControls.Admin.DisplayMode.CreateLibrary:
                // Creating and editing a library both highlight the details button.
                case Telerik.Libraries.WebControls.Admin.DisplayMode.EditLibrary:
                    (container.DetailsButton as WebControl).CssClass = "sel";
                    break;
                case Telerik.Libraries.WebControls.Admin.DisplayMode.LibraryList:
                // Library list, item list, and all item-level modes highlight the items button.
                case Telerik.Libraries.WebControls.Admin.DisplayMode.ItemsList:
                case Telerik.Libraries.WebControls.Admin.DisplayMode.ItemUpload:
                case Telerik.Libraries.WebControls.Admin.DisplayMode.ItemEdit:
                case Telerik.Libraries.WebControls.Admin.DisplayMode.ItemView:
                case Telerik.Libraries.WebControls.Admin.DisplayMode.BatchEdit:
                    (container.ItemsButton as WebControl).CssClass = "sel";
                    break;
                case Telerik.Libraries.WebControls.Admin.DisplayMode.ModulePermissions:
                    if (container.PermissionsButton != null)
                    {
                        (container.PermissionsButton as WebControl).CssClass = "sel";
                    }

                    break;
                case Telerik.Libraries.WebControls.Admin.DisplayMode.Categories:
                    if (container.CategoriesButton != null)
                    {
                        (container.CategoriesButton as WebControl).CssClass = "sel";
                    }

                    break;
                case Telerik.Libraries.WebControls.Admin.DisplayMode.Tags:
                    (container.TagsButton as WebControl).CssClass = "sel";
                    break;
            }

            // Guid.Empty means no library is selected, so the items button keeps its template text
            // and the video holders keep their template visibility.
            if (CurrentLibrary != Guid.Empty)
            {
                var lib = Manager.GetLibrary(CurrentLibrary);

                if (lib != null)
                {
                    // The items button label follows the library's content type; Video and Viddler
                    // both read as movies, and any other type name keeps the template text.
                    switch (lib.TypeName)
                    {
                        case "Image":
                            container.ItemsButton.Text = Messages.Images;
                            break;
                        case "Document":
                            container.ItemsButton.Text = Messages.Documents;
                            break;
                        case "Audio":
                            container.ItemsButton.Text = Messages.Songs;
                            break;
                        case "Video":
                        case "Viddler":
                            container.ItemsButton.Text = Messages.Movies;
                            break;
                    }

                    // Exactly one of the two video holders can be shown: the Viddler holder only
                    // for "Viddler" libraries, the video holder only for "Video" libraries, and
                    // both are hidden for other types.
                    if (container.ViddlerVideoHolder != null)
                    {
                        if (lib.TypeName == "Viddler")
                        {
                            container.ViddlerVideoHolder.Visible = true;
                        }
                        else
                        {
                            container.ViddlerVideoHolder.Visible = false;
                        }
                    }

                    if (container.VideoHolder != null)
                    {
                        if (lib.TypeName == "Video")
                        {
                            container.VideoHolder.Visible = true;
                        }
                        else
                        {
                            container.VideoHolder.Visible = false;
                        }
                    }
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Stores the chosen provider both locally and on the ControlPanel, then rebuilds the child
        /// controls so that the list selection and the permission-based visibility reflect the new
        /// provider.
        /// </summary>
        private void ProvidersList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.providerName = ((ListControl)sender).SelectedValue;

            var cp = (ControlPanel)this.ControlPanel;
            cp.ProviderName = this.providerName;

            this.RecreateChildControls();
        }

        private void Button_Command(object sender, CommandEventArgs e)
        {
            // The commands for items, libraries, details and permissions demand the matching right
            // on the current provider before changing the mode; tags, categories, comments and
            // sync change the mode without a demand here.
            switch (e.CommandName)
            {
                case "AllItems":
                    this.Manager.GetPermission(CrudRights.View).Demand();
                    ((ControlPanel)this.ControlPanel).DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemsList;
                    break;
                case "AllLibraries":
                    this.Manager.GetPermission(CrudRights.View).Demand();
                    ((ControlPanel)this.ControlPanel).DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.LibraryList;
                    break;
                case "Tags":
                    ((ControlPanel)this.ControlPanel).DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.Tags;
                    break;
                case "Categories":
                    ((ControlPanel)this.ControlPanel).DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.Categories;
                    break;
                case "Details":
                    this.Manager.GetPermission(CrudRights.Modify).Demand();
                    ((ControlPanel)this.ControlPanel).DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.EditLibrary;
                    break;
                case "Permissions":
                    this.Manager.GetPermission(CrudRights.ChangePermissions).Demand();
                    ((ControlPanel)this.ControlPanel).DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ModulePermissions;
                    break;
                case "Comments":
                    ((ControlPanel)this.ControlPanel).DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.Comments;
                    break;
                case "SyncContents":
                    ((ControlPanel)this.ControlPanel).DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.SyncContents;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Enum that indicates the view state of the command panel
        /// </summary>
        public enum DisplayMode
        {
            /// <summary>
            /// The default mode.
            /// </summary>
            LibraryList,

            /// <summary>
            /// A single library is shown.
            /// </summary>
            SingleLibrary
        }

        /// <summary>
        /// Defines the default (parameterless) CommandPanel template.
        /// </summary>
        private class DefaultTemplate : ITemplate
        {
            /// <summary>
            /// When implemented by a class, defines the <see cref="T:System.Web.UI.Control"/> object that child controls and templates belong to. These child controls are in turn defined within an inline template.
            /// </summary>
            /// <param name="container">The <see cref="T:System.Web.UI.Control"/> object to populate with child controls and templates.</param>
            public void InstantiateIn(Control container)
            {
            }
        }

        /// <summary>
        /// Gives typed access to the named controls of the instantiated template; required controls
        /// are cached once found, optional ones are looked up again on each access.
        /// </summary>
        private class CommandPanelContainer : GenericContainer<CommandPanel>
        {
            private bool optionalLoaded;

            private IButtonControl backToLibsButton;
            private IButtonControl itemsButton;
            private IButtonControl categoriesButton;
            private IButtonControl tagsButton;
            private Control providersDiv;
            private IButtonControl detailsButton;
            private IButtonControl permissionsButton;
            private ListControl providersList;
            private PlaceHolder modifyHolder;
            private PlaceHolder viddlerVideoHolder;
            private IButtonControl commentsButton;
            private IButtonControl syncButton;
            private PlaceHolder videoHolder;
            private IButtonControl videoCommentsButton;
            public CommandPanelContainer(CommandPanel owner) : base(owner)
            { 
            }

            /// <summary>
            /// Required control, looked up once by its id and cached.
            /// </summary>
            public IButtonControl BackToLibsButton
            {
                get
                {
                    if (this.backToLibsButton == null)
                    {
                        backToLibsButton = (IButtonControl)FindRequiredControl<Control>("backToLibsButton");
                    }

                    return this.backToLibsButton;
                }
            }

            public IButtonControl ItemsButton
            {
                get
                {
                    if (this.itemsButton == null)
                    {
                        itemsButton = (IButtonControl)FindRequiredControl<Control>("itemsButton");
                    }

                    return this.itemsButton;
                }
            }

            public IButtonControl CategoriesButton
            {
                get
                {
                    // Each optional property reloads every optional control and returns the result
                    // of the latest lookup, which is null when the template does not contain that
                    // id.
                    LoadOptionalControls();
                    return this.categoriesButton;
                }
            }

            public IButtonControl TagsButton
            {
                get
                {
                    if (this.tagsButton == null)
                    {
                        tagsButton = (IButtonControl)FindRequiredControl<Control>("tagsButton");
                    }

                    return this.tagsButton;
                }
            }

            public IButtonControl DetailsButton
            {
                get
                {
                    if (this.detailsButton == null)
                    {
                        detailsButton = (IButtonControl)FindRequiredControl<Control>("detailsButton");
                    }

                    return this.detailsButton;
                }
            }

            public IButtonControl PermissionsButton
            {
                get
                {
                    LoadOptionalControls();
                    return this.permissionsButton;
                }
            }

            public IButtonControl CommentsButton
            {
                get
                {
                    LoadOptionalControls();
                    return this.commentsButton;
                }
            }

            public IButtonControl SyncButton
            {
                get
                {
                    LoadOptionalControls();
                    return this.syncButton;
                }
            }

            public IButtonControl VideoCommentsButton
            {
                get
                {
                    LoadOptionalControls();
                    return this.videoCommentsButton;
                }
            }

            public Control ProvidersDiv
            {
                get
                {
                    LoadOptionalControls();
                    return this.providersDiv;
                }
            }

            public ListControl ProvidersList
            {
                get
                {
                    LoadOptionalControls();
                    return this.providersList;
                }
            }

            public PlaceHolder ModifyHolder
            {
                get
                {
                    if (this.modifyHolder == null)
                    {
                        modifyHolder = FindRequiredControl<PlaceHolder>("modifyHolder");
                    }

                    return this.modifyHolder;
                }
            }

            public PlaceHolder ViddlerVideoHolder
            {
                get
                {
                    LoadOptionalControls();
                    return this.viddlerVideoHolder;
                }
            }

            public PlaceHolder VideoHolder
            {
                get
                {
                    LoadOptionalControls();
                    return this.videoHolder;
                }
            }

            /// <summary>
            /// Looks up every optional control by id and replaces all cached optional references on
            /// each call, so callers null-check the returned control before use.
            /// </summary>
            private void LoadOptionalControls()
            {
                providersDiv = FindOptionalControl<Control>("providersDiv");
                permissionsButton = (IButtonControl)FindControl(typeof(IButtonControl), "permissionsButton", false);
                categoriesButton = (IButtonControl)FindOptionalControl<Control>("categoriesButton");
                providersList = FindOptionalControl<ListControl>("providersList");
                commentsButton = (IButtonControl)FindOptionalControl<Control>("commentsButton");
                videoCommentsButton = (IButtonControl)FindOptionalControl<Control>("videoCommentsButton");
                syncButton = (IButtonControl)FindOptionalControl<Control>("syncButton");
                viddlerVideoHolder = FindOptionalControl<PlaceHolder>("viddlerVideoHolder");
                videoHolder = FindOptionalControl<PlaceHolder>("videoHolder");
                this.optionalLoaded = true;
            }
        }
    }
}
