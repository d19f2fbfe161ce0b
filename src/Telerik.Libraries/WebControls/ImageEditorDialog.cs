/*
 * Provides a dialog control that uploads one file either into a content library or into a plain
 * site folder, then shows a preview and hands the result to an image control being edited.
 * CreateChildControls builds the UI from a user-control template and wraps it in a private
 * container that looks up the template's named controls lazily. It then chooses the target library
 * from the user's last saved choice or the first library of the right type, and it wires the
 * upload handler. UploadButton_Command validates and saves the file, records the item ID or folder
 * path, and switches the mode to Edit. Switching the mode clears the child controls, so the next
 * build shows the stored result. The mode lives in control state. Every other setting lives in
 * view state or in fields that are set anew on each request.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;
using System.IO;
using Telerik.Cms.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Cms.Engine.Streaming;
using Telerik.Framework.Web;
using Telerik.Framework.Web.Design;
using Telerik.Web.UI;

namespace Telerik.Libraries.WebControls
{
    /// <summary>
    /// Designer-style dialog with two modes, Upload and Edit. Most public settings are kept in
    /// ViewState with defaults derived from DisplayMode. The result is a string value that is
    /// either a "[provider]id" reference or a URL.
    /// </summary>
    public class ImageEditorDialog : ControlDesigner
    {
        /// <summary>
        /// Created lazily by the Manager property and replaced whenever ProviderName no longer
        /// matches its provider's name.
        /// </summary>
        private LibraryManager manager;
        /// <summary>
        /// Rebuilt on every CreateChildControls call. Every helper that touches the UI goes through
        /// it, so those helpers only work once child controls exist.
        /// </summary>
        private LibraryImageDialogContainer container;
        private ITemplate itemTemplate;
        /// <summary>
        /// Library that uploads go into. A null value means files are saved into
        /// DefaultUploadFolder instead.
        /// </summary>
        private ILibrary selectedLibrary;
        private Telerik.Personalization.PersonalizationManager pManager;
        /// <summary>
        /// Current Upload/Edit mode. It round-trips in control state and defaults to Upload, the
        /// first enum member, so a new dialog opens on the upload form.
        /// </summary>
        private Mode mode;
        /// <summary>
        /// Set only when a designed control exists, and only by casting it to Image.
        /// </summary>
        private Image component;
        /// <summary>
        /// App-relative path of a file saved outside any library. It is set by the upload handler
        /// and read by the next CreateChildControls to show the result.
        /// </summary>
        private string uploadPath;
        /// <summary>
        /// Forced to true in CreateChildControls when the process lacks unrestricted ASP.NET
        /// hosting permission. When true, progress UI and personalization reads and writes are
        /// skipped.
        /// </summary>
        private bool isMediumTrust;
        private string[] allowedFileExtensions;
        private string[] allowedFileExtensionsForAnonymousUsers;

        public ImageEditorDialog()
        {
        }

        /// <summary>
        /// Decides whether a library upload is returned as its direct URL or as a "[provider]id"
        /// reference. It also seeds a client-side script flag.
        /// </summary>
        public bool UseResolvedUrl
        {
            get
            {
                object selectedValue = ViewState["UseResolvedUrl"];
                if (selectedValue == null)
                {
                    // Default is based on where the page's template lives. For example,
                    // "/Admin/Dialogs" or "/admin/dialogs" yields true, and "/Admin" yields false.
                    return Page.TemplateSourceDirectory.EndsWith("/Dialogs", StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    return (bool)selectedValue;
                }
            }
            set
            {
                ViewState["UseResolvedUrl"] = value;
            }
        }

        /// <summary>
        /// Selected value as posted back. A non-empty hidden field always wins over the ViewState
        /// copy, so a client-side selection overrides a value set on the server.
        /// </summary>
        public string Value
        {
            get
            {
                if (!String.IsNullOrEmpty(container.SelectedValueField.Value))
                {
                    return container.SelectedValueField.Value;
                }
                else
                {
                    object selectedValue = ViewState["SelectedValue"];
                    if (selectedValue == null)
                    {
                        return String.Empty;
                    }
                    else
                    {
                        return (string)selectedValue;
                    }
                }
            }
            set
            {
                ViewState["SelectedValue"] = value;
            }
        }
        /// <summary>
        /// Content item created by the last library upload in this request. Guid.Empty means none,
        /// and then CreateChildControls falls back to uploadPath.
        /// </summary>
        private Guid itemID = Guid.Empty;
        /// <summary>
        /// Provider used by Manager. An empty string is the default, and that value is passed
        /// straight to the LibraryManager constructor.
        /// </summary>
        public string ProviderName
        {
            get
            {
                object selectedValue = ViewState["ProviderName"];
                if (selectedValue == null)
                {
                    return string.Empty;
                }
                else
                {
                    return (string)selectedValue;
                }
            }
            set
            {
                ViewState["ProviderName"] = value;
            }
        }

        /// <summary>
        /// Template path for the dialog's markup. Without an override it picks the image or the
        /// document template according to DisplayMode.
        /// </summary>
        public string ControlTemplatePath
        {
            get
            {
                object selected = ViewState["ControlTemplatePath"];
                if (selected == null)
                {
                    if (DisplayMode == ViewMode.Images)
                    {
                        return "~/Sitefinity/Admin/ControlTemplates/Libraries/Dialogs/ImageEditorDialog.ascx";
                    }
                    else
                    {
                        return "~/Sitefinity/Admin/ControlTemplates/Libraries/Dialogs/DocumentEditorDialog.ascx";
                    }
                }
                return (string)selected;
            }
            set
            {
                ViewState["ControlTemplatePath"] = value;
            }
        }

        /// <summary>
        /// Loaded on first access from ControlTemplatePath and cached in a field, so changing the
        /// path after the first read has no effect for that instance.
        /// </summary>
        public ITemplate ItemTemplate
        {
            get
            {
                if (itemTemplate == null)
                {
                    itemTemplate = ControlUtils.GetTemplate<DefaultTemplate>(ControlTemplatePath);
                }
                return itemTemplate;
            }
            set
            {
                itemTemplate = value;
            }
        }

        /// <summary>
        /// Folder used when no library is selected, both as the save location and as the label of
        /// the "all items" entry in the selector.
        /// </summary>
        public string DefaultUploadFolder
        {
            get
            {
                object selectedValue = ViewState["defaultImageFolder"];
                if (selectedValue == null)
                {
                    // Only the two ViewMode values have defaults here. Any other value falls
                    // through to the cast of null and yields null.
                    switch (DisplayMode)
                    {
                        case ViewMode.Images:
                            return "~/Images";
                        case ViewMode.Documents:
                            return "~/Files";
                    }
                }
                return (string)selectedValue;
            }
            set
            {
                ViewState["defaultImageFolder"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the display mode for the control. If set to images, only libraries of images can be selected. If set to
        /// documents, only libraries of type Document can be selected.
        /// </summary>
        /// <value>The display mode.</value>
        public ViewMode DisplayMode
        {
            get
            {
                object selectedValue = ViewState["DisplayMode"];
                if (selectedValue == null)
                {
                    return ViewMode.Images;
                }
                return (ViewMode)selectedValue;
            }
            set
            {
                ViewState["DisplayMode"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the allowed file extensions for uploading.
        /// </summary>
        /// <value>The allowed file extensions.</value>
        [PersistenceMode(PersistenceMode.Attribute)]
        [Description("Gets or sets the allowed file extensions for uploading.")]
        [Bindable(true)]
        [TypeConverter(typeof(ListConverter))]
        public string[] AllowedFileExtensions
        {
            get
            {
                return this.allowedFileExtensions;
            }
            set
            {
                this.allowedFileExtensions = value;
            }
        }

        /// <summary>
        /// Gets or sets the allowed file extensions for anonymous users.
        /// </summary>
        /// <value>The allowed file extensions.</value>
        [PersistenceMode(PersistenceMode.Attribute)]
        [Description("Gets or sets the allowed file extensions for uploading.")]
        [TypeConverter(typeof(ListConverter))]
        [Bindable(true)]
        public string[] AllowedFileExtensionsForAnonymousUsers
        {
            get
            {
                return this.allowedFileExtensionsForAnonymousUsers;
            }
            set
            {
                this.allowedFileExtensionsForAnonymousUsers = value;
            }
        }

        /// <summary>
        /// Returns a cached manager for ProviderName. A new one is built when none exists or when
        /// the provider name has changed since the last call.
        /// </summary>
        private LibraryManager Manager
        {
            get
            {
                if (manager == null || manager.Provider.Name != this.ProviderName)
                {
                    manager = new LibraryManager(this.ProviderName);
                }
                return manager;
            }
        }

        /// <summary>
        /// Personalization store that remembers the last library a user picked. It is created on
        /// first use and is only touched outside medium trust.
        /// </summary>
        private Telerik.Personalization.PersonalizationManager PManager
        {
            get
            {
                if (pManager == null)
                {
                    pManager = new Telerik.Personalization.PersonalizationManager();
                }
                return pManager;
            }
        }

        private ILibrary SelectedLibrary
        {
            get
            {
                return selectedLibrary;
            }
            set
            {
                selectedLibrary = value;
            }
        }

        /// <summary>
        /// Setting the mode also marks child controls as not created, which makes ASP.NET clear the
        /// Controls collection. CreateChildControls then runs again on the next
        /// EnsureChildControls, so the new mode and any newly stored upload result are rendered.
        /// </summary>
        private Mode InternalMode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
                // Without this reset, the controls built earlier in the request would keep showing
                // the old holder and preview.
                this.ChildControlsCreated = false;
            }
        }

        public bool IsMediumTrust
        {
            get { return this.isMediumTrust; }
            set { this.isMediumTrust = value; }
        }

        // Summary:
        //     When overridden in a derived class, renders the opening HTML tag of the control
        //     to the specified writer object.
        //
        // Parameters:
        //   writer:
        //     An System.Web.UI.HtmlTextWriter that represents the output stream to
        //     render HTML content on the client.
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            //DO NOT REMOVE MADE FOR DESIGN TIME 
        }

        //
        // Summary:
        //     When overridden in a derived class, renders the closing HTML tag of the control
        //     to the specified writer object.
        //
        // Parameters:
        //   writer:
        //     An System.Web.UI.HtmlTextWriter that represents the output stream to
        //     render HTML content on the client.
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            //DO NOT REMOVE MADE FOR DESIGN TIME
        }

        //
        // Summary:
        //     Raises the System.Web.UI.Control.Init event.
        //
        // Parameters:
        //   e:
        //     An System.EventArgs object that contains the event data.
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (Page != null)
            {
                // Control state is only saved and loaded for controls registered here. Without
                // this call the mode would reset to Upload on every postback.
                Page.RegisterRequiresControlState(this);
            }
        }

        //
        // Summary:
        //     Restores view-state information from a previous request that was saved
        //     with the System.Web.UI.Control.SaveControlState() method.
        //
        // Parameters:
        //   savedState:
        //     An System.Object that represents the control state to be restored.
        protected override void LoadControlState(object savedState)
        {
            if (savedState != null)
            {
                // The array layout must match SaveControlState: the base state at index 0 and the
                // mode at index 1.
                Object[] state = (Object[])savedState;
                base.LoadControlState(state[0]);
                this.mode = (Mode)state[1];
            }
        }

        //
        // Summary:
        //     Saves any server-control state changes that have occurred since the time the
        //     page was posted back to the server.
        //
        // Returns:
        //     Returns the server control's current view state. If there is no view state associated
        //     with the control, this method returns
        //     // null.
        protected override object SaveControlState()
        {
            // Packs the base state and the mode in the order LoadControlState unpacks them.
            return new Object[] 
            { 
                base.SaveControlState(), this.mode 
            };
        }

        //
        // Summary:
        //     Called by the ASP.NET page framework to notify server controls that use composition-based
        //     implementation to create any child controls they contain in preparation for
        //     posting back or rendering.
        protected override void CreateChildControls()
        {
            // A fresh container per build, so lookups cached by an earlier container never leak
            // into a rebuild triggered by a mode change.
            container = new LibraryImageDialogContainer(this);
            ItemTemplate.InstantiateIn(container);
            this.Controls.Add(container);

            // Partial-trust detection. A failed demand for unrestricted hosting permission
            // switches the dialog into medium-trust behaviour for this and later calls.
            if (!System.Security.SecurityManager.IsGranted(new System.Web.AspNetHostingPermission(System.Security.Permissions.PermissionState.Unrestricted)))
            {
                isMediumTrust = true;
            }

            if (isMediumTrust == true)
            {
                if (container.ProgressManager != null)
                {
                    container.ProgressManager.Visible = false;
                }
                if (container.ProgressArea1 != null)
                {
                    container.ProgressArea1.Visible = false;
                }
            }
            
            // Shows one holder and hides the other with inline CSS. Both stay in the control tree,
            // so their posted values and events still work.
            switch (mode)
            {
                case Mode.Upload:
                    container.UploadHolder.Style.Add(HtmlTextWriterStyle.Display, "block");
                    container.EditHolder.Style.Add(HtmlTextWriterStyle.Display, "none");
                    break;
                case Mode.Edit:
                    container.UploadHolder.Style.Add(HtmlTextWriterStyle.Display, "none");
                    container.EditHolder.Style.Add(HtmlTextWriterStyle.Display, "block");
                    break;
            }
            string userName = Telerik.Security.SecurityManager.GetCurrentUserName();

            // Stays empty in medium trust, and the code then goes straight to picking the first
            // library of the right type.
            string selectedLibraryName = string.Empty;
            if (isMediumTrust == false)
            {
                if (DisplayMode == ViewMode.Images)
                {
                    selectedLibraryName = PManager.GetModuleValue<string>(userName, "lastImageSelectorLibrary", "Libraries");
                }
                else
                {
                    selectedLibraryName = PManager.GetModuleValue<string>(userName, "lastDocumentSelectorLibrary", "Libraries");
                }
            }

            if (!string.IsNullOrEmpty(selectedLibraryName))
            {
                this.selectedLibrary = Manager.GetLibrary(selectedLibraryName);

                // A remembered library of the wrong kind is discarded. For example, a saved
                // "Document" library in Images mode falls back to the first image library.
                if (this.selectedLibrary != null)
                {
                    if (this.selectedLibrary.TypeName == "Document" && this.DisplayMode == ViewMode.Images)
                    {
                        this.selectedLibrary = null;
                    }
                    else if (this.selectedLibrary.TypeName == "Image" && this.DisplayMode == ViewMode.Documents)
                    {
                        this.selectedLibrary = null;
                    }
                }
            }
            else
            {
                this.selectedLibrary = null;
            }

            // Fallback choice. The first library returned for the current type is selected and
            // saved as the user's new last choice, so the next visit reuses it.
            if (this.selectedLibrary == null)
            {
                if (this.DisplayMode == ViewMode.Documents)
                {
                    IList libraries = Manager.GetAllLibraries("Document", true);
                    if (libraries == null || libraries.Count == 0)
                    {
                        this.SelectedLibrary = null;
                    }
                    else
                    {
                        this.SelectedLibrary = (ILibrary)libraries[0];
                        selectedLibraryName = this.SelectedLibrary.Name;
                        if (isMediumTrust == false)
                        {
                            PManager.SaveModuleValue(userName, "lastDocumentSelectorLibrary", "Libraries", selectedLibraryName);
                        }

                    }
                }
                else
                {
                    IList libraries = Manager.GetAllLibraries("Image", true);
                    if (libraries == null || libraries.Count == 0)
                    {
                        this.SelectedLibrary = null;
                    }
                    else
                    {
                        this.SelectedLibrary = (ILibrary)libraries[0];
                        selectedLibraryName = this.SelectedLibrary.Name;
                        if (isMediumTrust == false)
                        {
                            PManager.SaveModuleValue(userName, "lastImageSelectorLibrary", "Libraries", selectedLibraryName);
                        }
                    }
                }
            }
            else
            {
                this.SelectedLibrary = selectedLibrary;
            }
            // A user who lacks either View or Create rights on the manager never gets a library.
            // Uploads from the initial form then go to DefaultUploadFolder, and the label says so.
            if (!this.Manager.GetPermission(Telerik.Security.Permissions.CrudRights.View).CheckDemand() ||
                !this.Manager.GetPermission(Telerik.Security.Permissions.CrudRights.Create).CheckDemand())
            {
                this.SelectedLibrary = null;
            }
            
            // The label shows the folder path when no library is chosen, otherwise the library
            // name.
            if (this.SelectedLibrary == null)
            {
                this.container.SelectedValue.Text = DefaultUploadFolder;
            }
            else
            {
                this.container.SelectedValue.Text = selectedLibraryName;
            }


            // The command handler is attached on every build, because the container and its button
            // are recreated each time.
            this.container.UploadButton.Command += new CommandEventHandler(this.UploadButton_Command);
            this.container.GuidSelector.ProviderName = this.Manager.Provider.Name;            
            // The selector is set to call GetAllLibraries on the manager, passing the other
            // library type with isEqual set to false as the parameters.
            this.container.GuidSelector.SelectedMethod = "GetAllLibraries";

            if (this.DisplayMode == ViewMode.Images)
            {
                this.container.GuidSelector.SelectedParameters.Add(new Parameter("typeName", TypeCode.String, "Document"));
            }
            else
            {
                this.container.GuidSelector.SelectedParameters.Add(new Parameter("typeName", TypeCode.String, "Image"));
            }
            
            this.container.GuidSelector.SelectedParameters.Add(new Parameter("isEqual", TypeCode.Boolean, "false"));
            this.container.GuidSelector.Manager = Manager;
            this.container.GuidSelector.TypeName = this.Manager.GetType().FullName;            
            if (this.SelectedLibrary != null)
            {
                // Preselects the chosen library so that UploadButton_Command reads it back from
                // Value[0] unless the user picks another.
                this.container.GuidSelector.Value = new Guid[] { selectedLibrary.ID };
            }
            string libraryType = this.DisplayMode == ViewMode.Images ? "Image" : "Document";
            // The empty message is filled with "Image" or "Document" according to DisplayMode.
            this.container.GuidSelector.EmptyMessage = String.Format(Telerik.Libraries.Resources.Messages.NoLibrariesCreated, libraryType);
            this.container.GuidSelector.SelectAllItemsText = this.DefaultUploadFolder;
            this.container.GuidSelector.ItemDataBound += new EventHandler<RepeaterItemEventArgs>(GuidSelector_ItemDataBound);

            // Edit view after a library upload: it fills the preview, document link, titles and
            // hidden value from the stored content item.
            if (itemID != Guid.Empty)
            {
                Telerik.Cms.Engine.IContent item = this.Manager.GetContent(itemID);

                string filename = (string)item.GetMetaData("Name");

                if (container.UploadedImage != null)
                {
                    // Requests a preview that fits 300x300 and, going by the parameter name, is
                    // only ever scaled down.
                    container.UploadedImage.ImageUrl = item.UrlWithExtension + "?width=300&height=300&decreaseOnly=true";
                    // The sfref attribute carries the same "[provider]id" form used for Value. For
                    // example, provider "Default" and item ID g give "[Default]g".
                    container.UploadedImage.Attributes.Add("sfref", "[" + item.ProviderName + "]" + item.ID);
                }
                if (container.UploadedDocument != null)
                {
                    container.UploadedDocument.Text = filename;
                    container.UploadedDocument.NavigateUrl = item.UrlWithExtension;
                    container.UploadedDocument.Attributes.Add("sfref", "[" + item.ProviderName + "]" + item.ID);
                }
                if (container.TitleText != null)
                {
                    container.TitleText.Text = filename;
                }
                if (container.TitleLabel != null)
                {
                    container.TitleLabel.Text = filename;
                }
                // Controls that need a plain URL get the resolved item URL. Others get the
                // provider reference. UseResolvedUrl records which form was used.
                if (this.DesignedControl != null && ItemSelector.ControlNeedsResolvedUrl(this.DesignedControl))
                {
                    container.SelectedValueField.Value = Page.ResolveUrl(item.UrlWithExtension);
                    UseResolvedUrl = true;
                }
                else
                {
                    container.SelectedValueField.Value = string.Concat("[", Manager.Provider.Name, "]", itemID);
                    UseResolvedUrl = false;
                }

                if (container.ViewOriginalLink != null)
                {
                    container.ViewOriginalLink.NavigateUrl = item.UrlWithExtension;
                }
            }
            else if (!string.IsNullOrEmpty(uploadPath))
            {
                uploadPath =  Page.ResolveUrl(uploadPath);
                string filename = System.IO.Path.GetFileName(Page.ResolveUrl(uploadPath));

                if (container.UploadedImage != null)
                {
                    container.UploadedImage.ImageUrl = uploadPath;
                    container.UploadedImage.Attributes.Add("sfref", container.UploadedImage.ImageUrl);
                }
                if (container.UploadedDocument != null)
                {
                    container.UploadedDocument.Text = filename;
                    container.UploadedDocument.NavigateUrl = uploadPath;
                    container.UploadedDocument.Attributes.Add("sfref", uploadPath);
                }
                if (container.TitleText != null)
                {
                    container.TitleText.Text = filename;
                }
                if (container.TitleLabel != null)
                {
                    container.TitleLabel.Text = filename;
                }
                // For folder uploads the hidden value is always the resolved path, whatever
                // UseResolvedUrl says.
                container.SelectedValueField.Value = uploadPath;
                if (container.ViewOriginalLink != null)
                {
                    container.ViewOriginalLink.NavigateUrl = uploadPath;
                }
            }

            if (container.UploadAnother != null)
            {
                container.UploadAnother.Command += new CommandEventHandler(UploadAnother_Command);
            }

            // With a designed control, the dialog edits it directly. Changes to the hidden field
            // or the alt text are copied into the control on postback by Txt_TextChanged.
            if (this.DesignedControl != null)
            {
                // The designed control must be an Image. Any other type makes this cast throw
                // InvalidCastException.
                this.component = (Image)this.DesignedControl;
                container.SelectedValueField.ValueChanged += new EventHandler(Txt_TextChanged);

                // A URL starting with "[" is treated as a provider reference and resolved for
                // preview. Anything else is used as is.
                if (!String.IsNullOrEmpty( component.ImageUrl) && component.ImageUrl.StartsWith("["))
                {
                    container.SelectedImage.ImageUrl = Telerik.Cms.Engine.WebControls.SitefinityImage.ResolveImageUrl(this.component, component.ImageUrl);
                }
                else
                {
                    container.SelectedImage.ImageUrl = component.ImageUrl;
                }

                if (container.AlternativeText != null)
                {
                    container.AlternativeText.TextChanged += new EventHandler(Txt_TextChanged);
                    container.AlternativeText.Text = component.AlternateText;
                }

                // The action buttons are hidden because edits flow straight into the designed
                // control through the change handlers.
                container.ActionButtons.Visible = false;

                if (container.ActionButtonsDisabled != null)
                {
                    container.ActionButtonsDisabled.Visible = false;
                }
            }

            // Anonymous users may upload only if anonymous extensions are configured. Those
            // extensions then replace the normal list for both this control and the upload
            // control.
            bool isAuthenticated = System.Web.HttpContext.Current.User.Identity.IsAuthenticated;

            if (!isAuthenticated)
            {
                if(this.allowedFileExtensionsForAnonymousUsers == null || this.allowedFileExtensionsForAnonymousUsers.Length == 0)
                {
                    container.UploadHolder.Visible = false;
                    container.NoPermissionsHolder.Visible = true;
                }
                else if (this.allowedFileExtensionsForAnonymousUsers.Length > 0)
                {                
                    this.allowedFileExtensions = this.allowedFileExtensionsForAnonymousUsers;
                    this.container.FileUpload.AllowedFileExtensions = this.allowedFileExtensions;
                }
            }
            else
            {

                // For signed-in users, a missing list is taken from the upload control's own
                // setting. A list that is present overrides that setting.
                if (this.allowedFileExtensions == null)
                {
                    this.allowedFileExtensions = this.container.FileUpload.AllowedFileExtensions;
                }
                else
                {
                    this.container.FileUpload.AllowedFileExtensions = this.allowedFileExtensions;
                }
            }
        }

        /// <summary>
        /// Hides data rows for libraries that are full or when the user lacks Create or View
        /// rights. Header, footer and separator rows are left alone.
        /// </summary>
        private void GuidSelector_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                ILibrary library = e.Item.DataItem as ILibrary;
                if (LibraryHelper.IsLibraryFull(library) || !this.Manager.GetPermission(Telerik.Security.Permissions.CrudRights.Create).CheckDemand() ||
                    !this.Manager.GetPermission(Telerik.Security.Permissions.CrudRights.View).CheckDemand())
                {
                    e.Item.Visible = false;
                }
            }
        }

        //
        // Summary:
        //     Raises the System.Web.UI.Control.PreRender event.
        //
        // Parameters:
        //   e:
        //     An System.EventArgs object that contains the event data.
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // The script is registered once per page for this type. When several dialogs share a
            // page, sfUseResolvedUrl holds the value of the first one to reach PreRender.
            if(!Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), "compliantLinks"))
            {
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "compliantLinks", @"
var sfUseResolvedUrl = " + this.UseResolvedUrl.ToString().ToLower() + @";
if (window.attachEvent)
{
   window.attachEvent('onload', compliantLinks);
}
else if (window.addEventListener)
{
   window.addEventListener('load', compliantLinks, false);
}

function compliantLinks()
{
 /* xhtml compliant external links workaround script */
 if (!document.getElementsByTagName) return;
 var externalLinks = document.getElementsByTagName('a');
 for (var i=0; i<externalLinks.length; i++)
 {
 var externalLink = externalLinks[i];
 if (externalLink.getAttribute('href') && externalLink.getAttribute('rel') == 'external')
 {
 externalLink.target = '_blank';
 }
 }
}
", true);
            }
        }

        /// <summary>
        /// Shared change handler for the hidden value and the alt text. The sender identifies which
        /// of the two properties of the designed Image to update.
        /// </summary>
        private void Txt_TextChanged(object sender, EventArgs e)
        {
            if (this.DesignedControl != null)
            {
                if (sender == container.SelectedValueField)
                {
                    this.component.ImageUrl = container.SelectedValueField.Value;
                }
                else if (container.AlternativeText != null && sender == container.AlternativeText)
                {
                    this.component.AlternateText = container.AlternativeText.Text;
                }
            }
        }

        /// <summary>
        /// Returns to the upload form. Clearing the child controls makes the next build show the
        /// Upload holder.
        /// </summary>
        void UploadAnother_Command(object sender, CommandEventArgs e)
        {
            this.InternalMode = Mode.Upload;
        }

        /// <summary>
        /// Handles the upload. Only the first valid file is stored: into the selected library after
        /// limit and extension checks, or into DefaultUploadFolder otherwise. The stored result is
        /// then handed to the designed control, and the dialog switches to Edit mode.
        /// </summary>
        void UploadButton_Command(object sender, CommandEventArgs e)
        {            
            string url = string.Empty;
            if (this.DesignedControl != null)
            {
                // Refreshed here so the URL form chosen below matches what the designed control
                // needs.
                this.UseResolvedUrl = ItemSelector.ControlNeedsResolvedUrl(this.DesignedControl);
            }
            // Neither valid nor rejected files were posted, so the error is shown and nothing
            // changes.
            if ((container.FileUpload.InvalidFiles.Count == 0) && (container.FileUpload.UploadedFiles.Count == 0))
            {
                container.ShowMessage(Telerik.Libraries.Resources.Messages.NoFileSelected, MessageMode.Error);
                return;
            }
            else if (container.FileUpload.UploadedFiles.Count > 0)
            {
                // Selected Library

                if (this.container.GuidSelector.Value != null && this.container.GuidSelector.Value.Length > 0)
                {
                    // The library comes from the selector's first selected GUID. No selection
                    // means the plain-folder path below.
                    this.SelectedLibrary = Manager.GetLibrary(this.container.GuidSelector.Value[0]);
                }
                else
                {
                    this.SelectedLibrary = null;
                }
                Telerik.Web.UI.UploadedFile uploadedFile = container.FileUpload.UploadedFiles[0];
                if (this.SelectedLibrary != null)
                {
                    // Unlike the folder branch, this demand is not inside the try block.
                    this.Manager.GetPermission(Telerik.Security.Permissions.CrudRights.Create).Demand();

                    LibraryInfo info = new LibraryInfo(this.SelectedLibrary);
                    // Zero disables each limit. For example, a library with MaxSize 1000 and Size
                    // 900 rejects a 200-byte file, because 1100 > 1000.
                    if ((SelectedLibrary.MaxSize > 0) && (uploadedFile.ContentLength + SelectedLibrary.Size > SelectedLibrary.MaxSize))
                    {
                        container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.LibraryMaxSizeReached, SelectedLibrary.Name), MessageMode.Error);
                        return;
                    }

                    // Counts the new file against the limit. For example, ItemsCount 10 with
                    // MaxFiles 10 gives 11 > 10, so the upload is refused.
                    if ((SelectedLibrary.MaxFiles > 0) && (SelectedLibrary.ItemsCount + 1 > SelectedLibrary.MaxFiles))
                    {
                        container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.LibraryMaxFilesReached, SelectedLibrary.Name), MessageMode.Error);
                        return;
                    }

                    if ((SelectedLibrary.MaxFileSize > 0) && (uploadedFile.ContentLength > SelectedLibrary.MaxFileSize))
                    {
                        container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.FileTooBig, SelectedLibrary.Name, LibraryHelper.FormatSizeString(SelectedLibrary.MaxFileSize)), MessageMode.Error);
                        return;
                    }

                    // A wildcard entry accepts every extension. Otherwise the file's extension
                    // must match one entry, ignoring case.
                    if (!info.Extensions.Contains(".*") && !info.Extensions.Contains("*"))
                    {
                        bool contains = false;

                        foreach (string ext in LibraryHelper.ConvertExtensionsToArray(info.Extensions))
                        {

                            if (ext.Equals(uploadedFile.GetExtension(), StringComparison.OrdinalIgnoreCase))
                            {
                                contains = true;
                            }
                        }

                        if (!contains)
                        {
                            container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.InvalidExtension, SelectedLibrary.Name, info.Extensions), MessageMode.Error);
                            return;
                        }
                    }
                    
                    // Remembers the library actually used, so the next CreateChildControls
                    // preselects it for this user.
                    if (isMediumTrust == false)
                    {
                        if (DisplayMode == ViewMode.Images)
                        {
                            PManager.SaveModuleValue(Telerik.Security.UserManager.GetCurrentUserName(), "lastImageSelectorLibrary", "Libraries", SelectedLibrary.Name);
                        }
                        else
                        {
                            PManager.SaveModuleValue(Telerik.Security.UserManager.GetCurrentUserName(), "lastDocumentSelectorLibrary", "Libraries", SelectedLibrary.Name);
                        }
                    }

                    byte[] fileData = null;

                    // Without a streaming provider the whole file is buffered into a byte array.
                    // With one, the input stream is passed through as is.
                    if (Manager.Provider.StreamingProvider == null)
                    {
                        fileData = StreamHelper.ReadToEnd(uploadedFile.InputStream, true);
                    }

                    Telerik.Cms.Engine.IContent imageContentItem = null;
                    try
                    {
                        if (fileData != null)
                        {
                            imageContentItem = Manager.UploadFile(fileData, uploadedFile.GetNameWithoutExtension(), uploadedFile.GetExtension(), uploadedFile.ContentType, uploadedFile.ContentLength, SelectedLibrary);
                        }
                        else
                        {
                            imageContentItem = Manager.UploadFile(uploadedFile.InputStream, uploadedFile.GetNameWithoutExtension(), uploadedFile.GetExtension(), uploadedFile.ContentType, SelectedLibrary);
                        }
                    }
                    catch (System.ArgumentException ex)
                    {
                        // One particular ArgumentException message is swapped for a
                        // library-specific explanation. Any other ArgumentException shows its own
                        // message.
                        if (ex.Message == Telerik.Libraries.Resources.Messages.NotBrowserImage)
                        {
                            container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.NotBrowserImageUpload, SelectedLibrary.Name), MessageMode.Error);                            
                            return;
                        }
                        container.ShowMessage(ex.Message, MessageMode.Error);
                        return;
                    }
                    
                    if (imageContentItem == null)
                    {
                        container.ShowMessage(Telerik.Libraries.Resources.Messages.ServerInternalError, MessageMode.Error);
                        return;
                    }
                    // The order matters: itemID and Value must be set before the mode switch at
                    // the end, because the rebuild it triggers reads itemID to fill the edit view.
                    this.itemID = imageContentItem.ID;
                    // For example, provider "Default" and ID g give "[Default]g". With
                    // UseResolvedUrl off, this string is also the URL handed to the designed
                    // control.
                    this.Value = "[" + imageContentItem.ProviderName + "]" + imageContentItem.ID;
                    if (this.UseResolvedUrl)
                    {
                        url = imageContentItem.UrlWithExtension;
                    }
                    else
                    {
                        url = this.Value;
                    }
                }
                else
                {
                    try
                    {
                        // The permission demand, the path building and the save share one try
                        // block, so a failure in any of them ends as an on-screen message.
                        this.Manager.GetPermission(Telerik.Security.Permissions.CrudRights.Create).Demand();
                        // Path.GetFileName drops any directory part sent by the client. For
                        // example, "~/Images" and "photo.png" give "~/Images/photo.png". SaveAs
                        // overwrites an existing file of that name.
                        uploadPath = System.Web.VirtualPathUtility.AppendTrailingSlash(this.DefaultUploadFolder) + System.IO.Path.GetFileName(uploadedFile.GetName());
                        url = uploadPath;
                        uploadedFile.SaveAs(this.Page.MapPath(uploadPath), true);
                    }
                    catch (Exception ex)
                    {
                        container.ShowMessage(ex.Message, MessageMode.Error);
                        return;
                    }
                }
            }
            // Rejected files only ever produce a message. The branch always returns, so this also
            // happens after a successful upload above if rejected files were posted too, and the
            // mode then stays unchanged.
            if (container.FileUpload.InvalidFiles.Count > 0)
            {
                // Selected Library

                if (this.container.GuidSelector.Value != null && this.container.GuidSelector.Value.Length > 0)
                {
                    this.SelectedLibrary = Manager.GetLibrary(this.container.GuidSelector.Value[0]);
                }
                else
                {
                    this.SelectedLibrary = null;
                }
                Telerik.Web.UI.UploadedFile uploadedFile = container.FileUpload.InvalidFiles[0];

                if (SelectedLibrary != null)
                {
                    LibraryInfo info = new LibraryInfo(this.SelectedLibrary);

                    // Checks the upload control's own size limit, while the message reports the
                    // library's size limit.
                    if (container.FileUpload.MaxFileSize > 0 && uploadedFile.ContentLength > container.FileUpload.MaxFileSize)
                    {
                        container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.FileTooBig, SelectedLibrary.Name, LibraryHelper.FormatSizeString(SelectedLibrary.MaxFileSize)), MessageMode.Error);
                        return;
                    }

                    // With a restricted library list, extensions are matched ignoring case. With a
                    // wildcard list, the upload control's list is checked instead using
                    // case-sensitive equality.
                    if (!info.Extensions.Contains(".*") && !info.Extensions.Contains("*"))
                    {
                        bool contains = false;

                        foreach (string ext in LibraryHelper.ConvertExtensionsToArray(info.Extensions))
                        {
                            if (ext.Equals(uploadedFile.GetExtension(), StringComparison.OrdinalIgnoreCase))
                            {
                                contains = true;
                            }
                        }

                        if (!contains)
                        {
                            container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.InvalidExtension, SelectedLibrary.Name, info.Extensions), MessageMode.Error);
                            return;
                        }
                    }
                    else if (container.FileUpload.AllowedFileExtensions != null && container.FileUpload.AllowedFileExtensions.Length > 0)
                    {
                        bool contains = false;

                        foreach (string ext in container.FileUpload.AllowedFileExtensions)
                        {
                            if (ext == uploadedFile.GetExtension())
                            {
                                contains = true;
                            }
                        }

                        if (!contains)
                        {
                            container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.InvalidFileExtension, LibraryHelper.ConvertExtensionsToString(container.FileUpload.AllowedFileExtensions)), MessageMode.Error);
                            return;
                        }
                    }
                }
                else
                {
                    // Without a library, only the upload control's own size and extension settings
                    // are checked.
                    if (container.FileUpload.MaxFileSize > 0 && uploadedFile.ContentLength > container.FileUpload.MaxFileSize)
                    {
                        container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.MaxFileReached, container.FileUpload.MaxFileSize), MessageMode.Error);
                        return;
                    }

                    if (container.FileUpload.AllowedFileExtensions != null && container.FileUpload.AllowedFileExtensions.Length > 0)
                    {
                        bool contains = false;

                        foreach (string ext in container.FileUpload.AllowedFileExtensions)
                        {
                            if (ext == uploadedFile.GetExtension())
                            {
                                contains = true;
                            }
                        }

                        if (!contains)
                        {
                            container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.InvalidFileExtension, LibraryHelper.ConvertExtensionsToString(container.FileUpload.AllowedFileExtensions)), MessageMode.Error);
                            return;
                        }
                    }
                    else
                    {
                        // When the upload control has no extension list, the size message is shown
                        // anyway and nothing else is reported.
                        container.ShowMessage(String.Format(Telerik.Libraries.Resources.Messages.MaxFileReached, container.FileUpload.MaxFileSize), MessageMode.Error);
                    }
                }
                return;
            }

            // Pushes the new URL into the designed control and notifies listeners before switching
            // modes.
            if (this.DesignedControl != null)
            {
                this.component.ImageUrl = url;
                OnPropertyChanged(EventArgs.Empty);
            }

            // Switching to Edit clears the child controls, so the next build shows the upload
            // result stored above.
            this.InternalMode = Mode.Edit;
        }

        /// <summary>
        /// Template whose InstantiateIn adds nothing. It is the type argument given to
        /// ControlUtils.GetTemplate.
        /// </summary>
        private class DefaultTemplate : ITemplate
        {
            public void InstantiateIn(System.Web.UI.Control container)
            {
                //DO NOT REMOVE - THIS TEMPLATE IS INITIALIZED IN PARENT!!!
            }
        }

        /// <summary>
        /// Wraps the instantiated template and exposes its named controls as typed properties. Each
        /// lookup is cached on first access.
        /// </summary>
        private class LibraryImageDialogContainer : GenericContainer<ImageEditorDialog>
        {

            /// <summary>
            /// Set once LoadOptional has run, so optional controls are searched for at most once
            /// per container.
            /// </summary>
            bool loadOptional = false;
            IButtonControl uploadBtn;
            ITextControl selectedValue;
            Telerik.Web.UI.RadUpload fileUpload;
            Panel uploadHolder, editHolder;
            IEditableTextControl altTxt, titleTxt;
            Image uploadedImage;
            Image selectedImage;
            IButtonControl uploadAnother;
            HiddenField selectedValueField;
            HtmlGenericControl actionButtons, actionButtonsDisabled;
            HyperLink uploadedDocument;
            LibrarySelector guidSelector;
            HyperLink viewOriginalLink;
            ITextControl titleLabel;
            RadProgressManager progressManager;
            RadProgressArea progressArea1;
            PlaceHolder noPermissionsHolder;

            public LibraryImageDialogContainer(ImageEditorDialog owner)
                : base(owner)
            {
            }

            public Telerik.Web.UI.RadUpload FileUpload
            {
                get
                {
                    if (fileUpload == null)
                    {
                        fileUpload = FindRequiredControl<Telerik.Web.UI.RadUpload>("fileUpload");
                    }
                    return fileUpload;
                }
            }

            public ITextControl SelectedValue
            {
                get
                {
                    if (selectedValue == null)
                    {
                        // Looked up by interface and ID, so any control that implements
                        // ITextControl with this ID will do.
                        selectedValue = (ITextControl)FindControl(typeof(ITextControl), "selectedValue", true);
                    }
                    return selectedValue;
                }
            }

            public IButtonControl UploadButton
            {
                get
                {
                    if (uploadBtn == null)
                    {
                        uploadBtn = (IButtonControl)FindControl(typeof(IButtonControl), "uploadBtn", true);
                    }
                    return uploadBtn;
                }
            }

            public Panel UploadHolder
            {
                get
                {
                    if (uploadHolder == null)
                    {
                        uploadHolder = FindRequiredControl<Panel>("uploadHolder");
                    }
                    return uploadHolder;
                }
            }

            public Panel EditHolder
            {
                get
                {
                    if (editHolder == null)
                    {
                        editHolder = FindRequiredControl<Panel>("editHolder");
                    }
                    return editHolder;
                }
            }

            public PlaceHolder NoPermissionsHolder
            {
                get
                {
                    if (noPermissionsHolder == null)
                    {
                        noPermissionsHolder = FindRequiredControl<PlaceHolder>("noPermissionsHolder");
                    }
                    return noPermissionsHolder;
                }
            }

            public IEditableTextControl TitleText
            {
                get
                {
                    LoadOptional();
                    return titleTxt;
                }
            }

            public IEditableTextControl AlternativeText
            {
                get
                {
                    LoadOptional();
                    return altTxt;
                }
            }

            public Image UploadedImage
            {
                get
                {
                    LoadOptional();
                    return uploadedImage;
                }
            }

            public IButtonControl UploadAnother
            {
                get
                {
                    LoadOptional();
                    return uploadAnother;
                }
            }

            public HyperLink UploadedDocument
            {
                get
                {
                    LoadOptional();
                    return uploadedDocument;
                }
            }

            public HiddenField SelectedValueField
            {
                get
                {
                    if (selectedValueField == null)
                    {
                        selectedValueField = FindRequiredControl<HiddenField>("selectedValueField");
                    }
                    return selectedValueField;
                }
            }

            public Image SelectedImage
            {
                get
                {
                    LoadOptional();
                    return selectedImage;
                }
            }


            public HtmlGenericControl ActionButtons
            {
                get
                {
                    if (actionButtons == null)
                    {
                        actionButtons = FindRequiredControl<HtmlGenericControl>("actionButtons");
                    }
                    return actionButtons;
                }
            }

            public HtmlGenericControl ActionButtonsDisabled
            {
                get
                {
                    LoadOptional();
                    return actionButtonsDisabled;
                }
            }


            public LibrarySelector GuidSelector
            {
                get
                {
                    if (guidSelector == null)
                    {
                        guidSelector = FindRequiredControl<LibrarySelector>("GuidSelector");
                    }
                    return guidSelector;
                }
            }

            public HyperLink ViewOriginalLink
            {
                get
                {
                    LoadOptional();
                    return viewOriginalLink;
                }
            }

            public ITextControl TitleLabel
            {
                get
                {
                    LoadOptional();
                    return titleLabel;
                }
            }

            public RadProgressManager ProgressManager
            {
                get
                {
                    LoadOptional();
                    return progressManager;
                }
            }

            public RadProgressArea ProgressArea1
            {
                get
                {
                    LoadOptional();
                    return progressArea1;
                }
            }

            /// <summary>
            /// Finds every optional control in one pass. Controls missing from the template stay
            /// null, which is why callers check these properties for null before use.
            /// </summary>
            void LoadOptional()
            {
                if (!loadOptional)
                {
                    uploadAnother = (IButtonControl)FindControl(typeof(IButtonControl), "uploadAnother", false);
                    titleTxt = (IEditableTextControl)FindControl(typeof(IEditableTextControl), "titleTxt", false);
                    altTxt = (IEditableTextControl)FindControl(typeof(IEditableTextControl), "altTxt", false);
                    uploadedImage = FindOptionalControl<Image>("uploadedImage");
                    selectedImage = FindOptionalControl<Image>("selectedImage");
                    uploadedDocument = FindOptionalControl<HyperLink>("uploadedDocument");
                    viewOriginalLink = FindOptionalControl<HyperLink>("viewOriginalLink");
                    titleLabel = (ITextControl)FindControl(typeof(ITextControl), "titleLabel", false);
                    progressManager = FindOptionalControl<RadProgressManager>("RadProgressManager1");
                    progressArea1 = FindOptionalControl<RadProgressArea>("ProgressArea1");
                    actionButtonsDisabled = FindOptionalControl<HtmlGenericControl>("actionButtonsDisabled");
                    loadOptional = true;
                }
            }
        }

        //
        // Summary:
        //     Provides a type converter to convert text values to and from arrays (String[]).
        internal class ListConverter : CollectionConverter
        {

            // Summary:
            //     Returns whether this converter can convert an object of the specified type
            //     to the type of this converter, using the specified context.
            //
            // Parameters:
            //   context:
            //     An System.ComponentModel.ITypeDescriptorContext that provides a format
            //     context.
            //
            //   sourceType:
            //     A System.Type that represents the type you want to convert from.
            //
            // Returns:
            //     true if this converter can perform the conversion; otherwise, false.
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Strings are accepted so markup attributes such as a comma list can be set on the
                // string[] properties.
                return (sourceType == typeof(string)) || base.CanConvertFrom(context, sourceType);
            }

            //
            // Summary:
            //     Returns whether this converter can convert the object to the specified type,
            //     using the specified context.
            //
            // Parameters:
            //   context:
            //     An System.ComponentModel.ITypeDescriptorContext that provides a format
            //     context.
            //
            //   destinationType:
            //     A System.Type that represents the type you want to convert to.
            //
            // Returns:
            //     true if this converter can perform the conversion; otherwise, false.
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return (destinationType == typeof(string[])) || base.CanConvertTo(context, destinationType);
            }

            //
            // Summary:
            //     Converts the specified string to an object.
            //
            // Parameters:
            //   context:
            //     An System.ComponentModel.ITypeDescriptorContext that provides a format
            //     context.
            //
            //   culture:
            //     The System.Globalization.CultureInfo to use as the current culture.
            //
            //   sourceObj:
            //     The object to convert.
            //
            // Returns:
            //     An System.Object that represents the converted text.
            //
            // Exceptions:
            //   System.ArgumentException:
            //     The conversion could not be performed.
            public override object  ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object sourceObj)
            {
                if (sourceObj is string)
                {

                    // For example, " .jpg, .png ,.gif" becomes ".jpg", ".png" and ".gif". An empty
                    // string gives an array holding one empty string.
                    string[] splitString = ((string)sourceObj).Split(',');

                    for (int i = 0; i < splitString.Length; i++) 
                        splitString[i] = splitString[i].Trim();

                    return splitString;
                }
                
                return base.ConvertFrom(context, culture, sourceObj);
            }
            
            //
            // Summary:
            //     Converts the specified value object to the specified type.
            //
            // Parameters:
            //   context:
            //     An System.ComponentModel.ITypeDescriptorContext that provides a format
            //     context.
            //
            //   culture:
            //     The System.Globalization.CultureInfo to use as the current culture.
            //
            //   destinationObj:
            //     The System.Object to convert.
            //
            //   destinationType:
            //     The System.Type to convert the value parameter to.
            //
            // Returns:
            //     An System.Object that represents the converted value.
            //
            // Exceptions:
            //   System.ArgumentException:
            //     The conversion could not be performed.
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object destinationObj, Type destinationType)
            {
                if (destinationObj is string[])
                {
                    // Joins with bare commas, so ConvertFrom reading the result back gives the
                    // same items, with any outer spaces removed.
                    string tmpStr = String.Join(",", (string[])destinationObj);
                    if ((destinationType == typeof(InstanceDescriptor)))
                    {
                        ConstructorInfo info = typeof(string).GetConstructor(new Type[] { typeof(string) });
                        // A descriptor is returned only when reflection finds that constructor.
                        // Otherwise the base converter handles the request.
                        if (info != null)
                        {
                            return new InstanceDescriptor(info, new object[] { tmpStr });
                        }
                    }
                    else if (destinationType == typeof(string))
                    {
                        return tmpStr;
                    }
                }
                return base.ConvertTo(context, culture, destinationObj, destinationType);
            }
      
        }
        /// <summary>
        /// Numeric values are fixed. Images (0) is the default whenever ViewState holds no
        /// DisplayMode.
        /// </summary>
        public enum ViewMode
        {
            Images = 0,
            Documents = 1
        }

        /// <summary>
        /// Upload is the first member, so it is also the value of an unset mode field.
        /// </summary>
        enum Mode
        {
            Upload,
            Edit
        }
    }
}
