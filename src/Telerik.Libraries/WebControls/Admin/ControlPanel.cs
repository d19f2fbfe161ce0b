/*
 * Implements an admin control panel for media libraries that extends the base content control
 * panel and shows one view at a time, chosen by the DisplayMode value. Each time
 * CreateChildControls runs, it clears the child controls and builds the current view: the library
 * list, the library editor, the item list (a grid or a thumbnail repeater with pagers), an
 * uploader, the batch editor, the item edit or view form, permissions, or the tag, category and
 * comment screens handled by the base class. Child controls raise events, and their handlers set
 * DisplayMode; its setter maps the value to a base Mode and rebuilds the children. The display
 * mode, selected library, current page and a delete-message flag are kept in control state. The
 * provider name, edit template path, image view mode and page size are kept in ViewState. The
 * nested EditContainer looks up the edit template's controls lazily and caches them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Linq;
using Telerik.Cms.Engine.WebControls.Admin;
using ControlPanelBase = Telerik.Cms.Engine.WebControls.Admin.ControlPanel;
using System.Web.UI.WebControls;
using EditorBase = Telerik.Cms.Engine.WebControls.Admin.ControlPanel.EditorContainer;
using System.IO;
using Telerik.Security;
using Telerik.Web.UI;
using System.Drawing;
using Telerik.Cms.Engine;
using LibraryManager = Telerik.Libraries.LibraryManager;
using Telerik.Libraries.MediaProvider;
using Telerik.Security.Permissions;
using System.Configuration.Provider;
using Telerik.Cms.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Personalization;
using System.Security;
using System.Web;
using System.Security.Permissions;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Replaces the base panel's single list and editor flow with library-level navigation: library
    /// list, then items in one library, then a single item. Every navigation step goes through the
    /// DisplayMode setter or sets the displayMode field directly and then sets ChildControlsCreated
    /// to false.
    /// </summary>
    public class ControlPanel : ControlPanelBase
    {
        /// <summary>
        /// Typed reference to the container created in InitializeEditContainer. The same object is
        /// also stored in the base EditCnt property, so the base class and this class work on one
        /// instance.
        /// </summary>
        private EditContainer editContainer;
        /// <summary>
        /// Backing field for DisplayMode. Some paths write it directly (LoadControlState, the
        /// upload query string, Search and the filter handlers) so that the setter's Mode change
        /// and immediate rebuild do not run.
        /// </summary>
        private DisplayMode displayMode;

        /// <summary>
        /// Cached grid column indexes used by Grid_RowDataBound. A value of -2 means the columns
        /// have not been scanned yet, and -1 means the scan found no matching cell. The constructor
        /// is the only place that sets them back to -2, so the scan happens at most once per
        /// control instance.
        /// </summary>
        private int typeRowIndex;
        private LibraryManager librariesManager;
        private Guid selectedLibrary;
        private int titleRowIndex;
        /// <summary>
        /// One-based page number for the item list. It is kept in control state, set to 1 again
        /// when the list view, tags, categories or a search is entered, and turned into a row
        /// offset in dataSource_Selecting.
        /// </summary>
        private int currentPage;
        private int linkToItemIndex;

        /// <summary>
        /// IDs returned by the last multi-file upload. Only uploader_UploadFinished sets this field
        /// and only CreateBatchEditView reads it. It is not stored in any state bag, so it lasts
        /// only for the request in which the upload finished.
        /// </summary>
        private List<Guid> uploadedItems = null;

        /// <summary>
        /// When true, the next library list shows its delete message. The flag survives postbacks
        /// through control state, and CreateLibraryListView clears it as soon as it has been shown
        /// once.
        /// </summary>
        private bool displayLibDeleteMessage;
        /// <summary>
        /// The thumbnail repeater when the item list uses it, otherwise null. The Search command
        /// checks it before rebinding.
        /// </summary>
        private Repeater imagesList;
        private bool displayUploadMessage;

        /// <summary>
        /// The -2 sentinels make the first data row of the grid scan its cells for the type, title
        /// and URL columns. Paging starts at page 1, and one command panel is attached to this
        /// control.
        /// </summary>
        public ControlPanel()
        {
            this.typeRowIndex = -2;
            this.titleRowIndex = -2;
            this.currentPage = 1;
            this.linkToItemIndex = -2;
            this.commandPnls = new Telerik.Cms.Web.UI.CommandPanel[] { new Telerik.Cms.Web.UI.CommandPanel(this) };
        }

        #region Properties
        /// <summary>
        /// ProviderName is stored in ViewState and returns an empty string when no value has been
        /// set. The setter also passes the value to the base class. The Manager property compares
        /// its provider's name to this value.
        /// </summary>
        public override string ProviderName
        {
            get
            {
                object o = this.ViewState["ProviderName"];
                if (o == null)
                {
                    return String.Empty;
                }
                else
                {
                    return (string)o;
                }
            }
            set
            {
                this.ViewState["ProviderName"] = value;
                base.ProviderName = value;
            }
        }
        /// <summary>
        /// Guid.Empty means that no library is selected. CreateChildControls uses this to decide
        /// whether to add or remove the wide-layout stylesheet.
        /// </summary>
        public Guid SelectedLibrary
        {
            get
            {
                return this.selectedLibrary;
            }
            set
            {
                this.selectedLibrary = value;
            }
        }
        public DisplayMode DisplayMode
        {
            get
            {
                return this.displayMode;
            }
            set
            {
                // Each mode that has a matching base Mode is mapped to it. The modes with no case
                // here (CreateLibrary, EditLibrary, ItemUpload, BatchEdit, Comments, SyncContents)
                // leave the base Mode unchanged.
                this.displayMode = value;
                switch (this.displayMode)
                {
                    // Returning to the library list starts paging at 1 again and clears the
                    // selection. Because of this, the wide-layout stylesheet is added on the
                    // rebuild.
                    case Telerik.Libraries.WebControls.Admin.DisplayMode.LibraryList:
                        this.currentPage = 1;
                        this.selectedLibrary = Guid.Empty;
                        break;
                    case DisplayMode.Tags:
                        this.Mode = ControlPanelBase.Modes.TagManager;
                        break;
                    case DisplayMode.Categories:
                        this.Mode = ControlPanelBase.Modes.CategoryManager;
                        break;
                    case DisplayMode.ItemsList:
                        this.Mode = ControlPanelBase.Modes.List;
                        break;
                    case DisplayMode.ItemEdit:
                        this.Mode = ControlPanelBase.Modes.Create;
                        break;
                    case DisplayMode.ItemView:
                        this.Mode = ControlPanelBase.Modes.View;
                        break;
                    case DisplayMode.ModulePermissions:
                        this.Mode = ControlPanelBase.Modes.ModifyPermissions;
                        break;
                }
                // Rebuilds at once, inside the event handler, so the new view's controls exist
                // before the page renders. Handlers that change a field after this call (for
                // example deleteBtn_Command setting a message) act on the rebuilt controls.
                this.RecreateChildControls();
            }
        }
        /// <summary>
        /// Gets the selected content when the Librarycontrol panel is in edit mode.
        /// </summary>
        public IContent Content
        {
            // Returns null when no item is selected. Otherwise it loads the content through the
            // manager each time it is read; nothing is cached.
            get
            {
                if (this.itemId == Guid.Empty)
                {
                    return null;
                }
                return this.Manager.GetContent(this.itemId);
            }
        }
        public override string EditTemplatePath
        {
            get
            {
                // A value set explicitly in ViewState takes priority. Without one, the path is
                // derived from the provider's template and the selected library's type.
                string result = (string)this.ViewState["EditTemplatePath"];
                if (string.IsNullOrEmpty(result) && this.Manager != null)
                {
                    // The type name is inserted before the extension. For example, a provider
                    // template "~/T/Edit.ascx" and a library type "Image" give
                    // "~/T/Edit_Image.ascx". That path is used only if the file exists on disk;
                    // otherwise the provider's own template is used.
                    StringBuilder tempPath = new StringBuilder(this.Manager.Provider.EditTemplate);
                    int extensionIndex = this.Manager.Provider.EditTemplate.LastIndexOf('.');
                    tempPath.Remove(extensionIndex, tempPath.Length - extensionIndex);
                    tempPath.Append("_");
                    tempPath.Append(this.Manager.GetLibrary(this.selectedLibrary).TypeName);
                    tempPath.Append(this.Manager.Provider.EditTemplate.Substring(extensionIndex, this.Manager.Provider.EditTemplate.Length - extensionIndex));
                    if (System.IO.File.Exists(this.Page.MapPath(tempPath.ToString())))
                    {
                        result = tempPath.ToString();
                    }
                    else
                    {
                        result = this.Manager.Provider.EditTemplate;
                    }
                }
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                this.ViewState["EditTemplatePath"] = value;
            }
        }
        public override string Title
        {
            get
            {
                // Falls back to the module title resource. CreateChildControls can change
                // titleImpl to add the library name, or clear it for the library list.
                if (string.IsNullOrEmpty(this.titleImpl))
                {
                    this.titleImpl = Resources.Messages.ModuleTitle;
                }
                return this.titleImpl;
            }
        }
        private LibraryManager Manager
        {
            get
            {
                // The manager is created again whenever the provider name changes. After
                // libList_ProviderChanged, the next access therefore works against the newly
                // chosen provider.
                if (this.librariesManager == null ||
                    this.librariesManager.Provider.Name != this.ProviderName)
                {
                    this.librariesManager = new LibraryManager(this.ProviderName);
                }
                return this.librariesManager;
            }
        }
        private string ImgsViewMode
        {
            get
            {
                // "Thumbnails" is the default. Any other value set from the switch list makes
                // image libraries show the grid instead of the repeater.
                object o = this.ViewState["imgsViewMode"];
                if (o == null)
                {
                    return "Thumbnails";
                }
                else
                {
                    return (string)o;
                }
            }
            set
            {
                this.ViewState["imgsViewMode"] = value;
            }
        }
        public int ItemsPerPage
        {
            get
            {
                // Defaults to 50 rows per page. The same value is used to compute the pager's page
                // count and the data source's row window, so the two stay consistent.
                object o = this.ViewState["ItemsPerPage"];
                if (o != null)
                {
                    return (int)o;
                }
                return 50;
            }
            set
            {
                this.ViewState["ItemsPerPage"] = value;
            }
        }
        #endregion

        #region Methods
        #region Overrides

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.Page != null)
            {
                // Without this registration, ASP.NET would not call LoadControlState and
                // SaveControlState, and the current view, library and page would be lost on every
                // postback.
                Page.RegisterRequiresControlState(this);
            }
        }

        protected override void LoadControlState(object savedState)
        {
            // The array positions must match SaveControlState: 0 is base state, 1 is the display
            // mode, 2 the library, 3 the page and 4 the delete flag. Fields are assigned directly,
            // so no Mode change or rebuild happens while state is loading.
            if (savedState != null)
            {
                object[] controlState = (object[])savedState;
                base.LoadControlState(controlState[0]);
                this.displayMode = (DisplayMode)controlState[1];
                this.selectedLibrary = (Guid)controlState[2];
                this.currentPage = (int)controlState[3];
                this.displayLibDeleteMessage = (bool)controlState[4];
            }
        }
        protected override object SaveControlState()
        {
            // The element order here defines the layout that LoadControlState reads back. Adding a
            // value means appending it in both methods at the same index.
            return new object[] { base.SaveControlState(), 
                                  this.displayMode,
                                  this.selectedLibrary,
                                  this.currentPage,
                                  this.displayLibDeleteMessage
            };
        }
        protected override void CreateChildControls()
        {
            // Clears the children first, because this method runs again after every mode change;
            // otherwise the views would pile up in the control tree.
            this.Controls.Clear();

            // With no provider name set, the provider named "Libraries" is used. Assigning it also
            // updates the base class and ViewState.
            if (string.IsNullOrEmpty(ProviderName))
            {
                ProviderName = "Libraries";
            }
            string queryMode;
            // The "mode=upload" query string is applied only on the first request. On later
            // postbacks the mode comes from control state, so the user can move away from the
            // uploader.
            if (this.Page != null && !this.Page.IsPostBack)
            {
                queryMode = this.Page.Request.QueryString["mode"];
                if (!string.IsNullOrEmpty(queryMode) && queryMode.ToLower() == "upload")
                {
                    this.displayMode = DisplayMode.ItemUpload;
                }
            }

            switch (this.displayMode)
            {
                case DisplayMode.CreateLibrary:
                    this.CreateLibraryEditorView();
                    break;
                case DisplayMode.LibraryList:
                    // The library list shows the plain module title, so any "title > library" text
                    // left from an item view is cleared.
                    if (!string.IsNullOrEmpty(this.titleImpl))
                    {
                        this.titleImpl = string.Empty;
                    }
                    this.CreateLibraryListView();
                    break;
                case DisplayMode.ItemsList:
                    this.ParentID = this.selectedLibrary;
                    // The heading is built once while titleImpl is empty. For example, the module
                    // title "Libraries" and a library named "Photos" give "Libraries > Photos".
                    if (string.IsNullOrEmpty(this.titleImpl) && this.selectedLibrary != Guid.Empty)
                    {
                        this.titleImpl = this.Title + " > " + this.Manager.GetLibrary(this.selectedLibrary).Name;
                    }
                    this.CreateItemListView();
                    break;
                case DisplayMode.Tags:
                    // Tag and category screens change which items the list will show, so paging
                    // starts at 1 again before the base class builds them.
                    this.currentPage = 1;
                    base.CreateChildControls();
                    break;
                case DisplayMode.Categories:
                    this.currentPage = 1;
                    base.CreateChildControls();
                    break;
                case DisplayMode.EditLibrary:
                    this.CreateEditLibraryView();
                    break;
                case DisplayMode.ItemUpload:
                    this.CreateItemUploadView();
                    break;
                case DisplayMode.ItemEdit:
                case DisplayMode.ItemView:
                    if (string.IsNullOrEmpty(this.titleImpl) && this.selectedLibrary != Guid.Empty)
                    {
                        this.titleImpl = this.Title + " > " + this.Manager.GetLibrary(this.selectedLibrary).Name;
                    }
                    this.CreateItemEditView();
                    break;
                case DisplayMode.BatchEdit:
                    this.CreateBatchEditView();
                    break;
                case DisplayMode.ModulePermissions:
                    this.CreatePermissionsControls();
                    break;
                case DisplayMode.Comments:
                    // Keeps the base panel's comment detail mode when it is already active. Any
                    // other Mode is replaced with the comment manager.
                    if (this.Mode != Modes.CommentManager && this.Mode != Modes.CommentInformation)
                    {
                        this.Mode = Modes.CommentManager;
                    }
                    base.CreateChildControls();
                    break;
                case DisplayMode.SyncContents:
                    this.CreateViddlerVideoSynchronizer();
                    break;
            }

            // The header link with ID "hideCmd" marks the wide layout. Looking it up first
            // prevents it from being added twice.
            Control control = this.Page.Header.FindControl("hideCmd");

            // With no library selected, the wide stylesheet is added to the page header. The
            // return only ends the method, because the remaining step needs a selected library.
            if (this.selectedLibrary == Guid.Empty && control == null)
            {
                HtmlLink cssLink = new HtmlLink();
                cssLink.Href = ResolveUrl(Telerik.Cms.Web.UrlHelper.LowerAdminPath + "Themes/Default/wideMain.css");
                cssLink.Attributes.Add("rel", "stylesheet");
                cssLink.Attributes.Add("type", "text/css");
                cssLink.ID = "hideCmd";
                this.Page.Header.Controls.Add(cssLink);
                return;
            }

            // Once a library is selected, the wide stylesheet is removed so the normal layout
            // comes back.
            if (this.selectedLibrary != Guid.Empty && control != null)
            {
                this.Page.Header.Controls.Remove(control);
            }
        }

        private void CreateViddlerVideoSynchronizer()
        {
        }

        /// <summary>
        /// The base class builds the permissions editor first. This method then only adjusts the
        /// back link inside it.
        /// </summary>
        private void CreatePermissionsControls()
        {
            base.CreateChildControls();
            // With no library selected (the permissions screen was opened from the library list),
            // the "backToLibraries" placeholder is shown and its link returns to the list.
            if (this.selectedLibrary == Guid.Empty)
            {
                Dictionary<string, Control> controls = this.PermissionsCnt.FindControls<PlaceHolder>();
                if (controls != null && controls.Count > 0)
                {
                    PlaceHolder holder = (PlaceHolder)controls["backToLibraries"];
                    if (holder != null)
                    {
                        holder.Visible = true;
                        Control goToLibBtn = holder.FindControl("backToAllLibraries");
                        if (goToLibBtn != null && goToLibBtn is LinkButton)
                        {
                            (goToLibBtn as LinkButton).Command += new CommandEventHandler(goToAllLibraries);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A standalone batch editor for the selected library.
        /// </summary>
        private void CreateBatchEditView()
        {
            BatchEditor batchEditor = new BatchEditor();
            batchEditor.ProviderName = this.ProviderName;
            // After a multi-file upload, the editor gets only the new items as its data source.
            // Otherwise it keeps its own data source.
            if (this.uploadedItems != null && this.uploadedItems.Count > 0)
            {
                batchEditor.CustomDataSource = this.uploadedItems;
            }
            batchEditor.SelectedLibraryID = this.SelectedLibrary;

            this.Controls.Add(batchEditor);

            // Both cancel and save return to the item list of the same library.
            batchEditor.Cancel += new EventHandler<EventArgs>(batchEditor_Cancel);
            batchEditor.Saved += new EventHandler<EventArgs>(batchEditor_Saved);
        }
        private void CreateItemEditView()
        {
            // The base class builds the edit container first, so the lazy lookups in EditContainer
            // can find the template's controls.
            base.CreateChildControls();

            // When the application does not have unrestricted ASP.NET hosting permission, the
            // upload progress manager is hidden.
            if (!System.Security.SecurityManager.IsGranted(new AspNetHostingPermission(PermissionState.Unrestricted)) && editContainer.ProgressManager != null)
            {
                editContainer.ProgressManager.Visible = false;
            }

            // The library is looked up from the item's ParentID, not from selectedLibrary, so the
            // layout follows the library the item actually belongs to.
            IContent content = this.Manager.GetContent(this.itemId);
            ILibrary library = this.Manager.GetLibrary(content.ParentID);

            if (editContainer.ViddlerHolder != null)
            {
                editContainer.ViddlerHolder.Visible = false;
            }

            // Items in a library whose TypeName is "Viddler" store a serialized VideoElement as
            // their string content. Its ThumbUrl is shown in place of the file or image preview.
            if (library.TypeName == "Viddler")
            {
                editContainer.ImageHolder.Visible = false;
                editContainer.ItemHolder.Visible = false;

                System.Web.UI.WebControls.Image image = (System.Web.UI.WebControls.Image)editContainer.ViddlerHolder.FindControl("thumbImage");
                if (image != null)
                {
                    string streamer = (string)content.Content;
                    VideoElement element = XmlToObject<VideoElement>.Deserialize((string)streamer);
                    if (element != null)
                    {
                        image.ImageUrl = element.ThumbUrl;
                    }
                }

                editContainer.ViddlerHolder.Visible = true;
            }
            else
            {
                if (editContainer.ImageHolder != null && editContainer.ItemHolder != null)
                {
                    // Any other library shows the image preview for content that ImagesHelper
                    // treats as a browser image, and the generic item panel for everything else.
                    if (ImagesHelper.IsBrowserImage(content))
                    {
                        editContainer.ImageHolder.Visible = true;
                        editContainer.ItemHolder.Visible = false;
                    }
                    else
                    {
                        editContainer.ImageHolder.Visible = false;
                        editContainer.ItemHolder.Visible = true;
                    }
                }
            }

            if (editContainer.FileInfo != null)
            {
                // Builds a summary such as "PDF <FileType>, <size>" from the stored extension
                // ".pdf". Remove(0, 1) drops the leading dot. The comma is added only when both an
                // extension and a size above zero exist.
                string fileExtension = (string)content.GetMetaData("Extension");
                long fileSize = 0;
                string fileInfo = string.Empty;
                if (!string.IsNullOrEmpty(fileExtension))
                {
                    fileInfo = fileExtension.Remove(0, 1).ToUpper() + " " + Resources.Messages.FileType;
                }

                object de = content.GetMetaData("Size");
                if (de != null)
                {
                    fileSize = (long)de;
                }
                if (fileSize > 0)
                {
                    if (!string.IsNullOrEmpty(fileExtension))
                    {
                        fileInfo += ", ";
                    }
                    fileInfo += LibraryHelper.FormatSizeString(fileSize);
                }
                editContainer.FileInfo.Text = fileInfo;
            }
            if (editContainer.SizeLabel != null)
            {
                // Both size labels read the Size metadata again through the Content property.
                // Convert.ToInt64 gives 0 when the value is null.
                editContainer.SizeLabel.Text = LibraryHelper.FormatSizeString(Convert.ToInt64(this.Content.GetMetaData("Size")));
            }
            if (editContainer.VideoSizeLabel != null)
            {
                editContainer.VideoSizeLabel.Text = LibraryHelper.FormatSizeString(Convert.ToInt64(this.Content.GetMetaData("Size")));
            }

            // The general, image and video re-upload buttons all share one handler.
            // ReUploadButton_Command then checks each upload control in turn to find the file.
            editContainer.ReUploadButton.Command += new CommandEventHandler(ReUploadButton_Command);
            if (editContainer.ThumbnailUploadButton != null)
            {
                editContainer.ThumbnailUploadButton.Command += new CommandEventHandler(ThumbnailUploadButton_Command);
            }
            if (editContainer.ImageReUploadBtn != null)
            {
                editContainer.ImageReUploadBtn.Command += new CommandEventHandler(ReUploadButton_Command);
            }

            if (editContainer.VideoReUploadBtn != null)
            {
                editContainer.VideoReUploadBtn.Command += new CommandEventHandler(ReUploadButton_Command);
            }

            if (editContainer.FaqSection != null)
            {
                // The FAQ column follows the global "showFaq" setting, which defaults to true.
                // When it is hidden and localization is off, the work area gets the "noInfoColumn"
                // class so it can use the freed space.
                bool showFaqEnabled = PersonalizationManager.DefaultInstance.GetGlobalValue<bool>("showFaq", true);
                editContainer.FaqSection.Visible = showFaqEnabled;

                if (!showFaqEnabled && !Manager.Provider.AllowLocalization && editContainer.WorkAreaSection != null)
                {
                    string workAreaCssClass = editContainer.WorkAreaSection.Attributes["class"];
                    if (string.IsNullOrEmpty(workAreaCssClass))
                    {
                        workAreaCssClass = string.Empty;
                    }

                    // The Contains check stops the class from being added again on repeated
                    // rebuilds.
                    if (!workAreaCssClass.Contains("noInfoColumn"))
                    {
                        workAreaCssClass += " noInfoColumn";
                    }
                    editContainer.WorkAreaSection.Attributes["class"] = workAreaCssClass;
                }
            }

            // Binds the whole control tree, so data-binding expressions in the edit template,
            // including those that use EditContainer.DataItem, are evaluated.
            this.DataBind();
        }
        private void CreateLibraryEditorView()
        {
            // The editor is created without a LibraryId, so it creates a new library. Saving opens
            // the new library's item list; cancelling returns to the library list.
            LibraryEditor libEditor = new LibraryEditor();
            libEditor.ProviderName = this.ProviderName;
            this.Controls.Add(libEditor);
            libEditor.Saved += new CommandEventHandler(libEditor_Saved);
            libEditor.Cancel += new CommandEventHandler(goToAllLibraries);
        }
        private void CreateLibraryListView()
        {
            LibraryList libList = new LibraryList();
            libList.ProviderName = this.ProviderName;

            // The delete message is shown once and the flag is cleared at once. The next
            // SaveControlState stores false, so the message does not come back on the next
            // postback.
            if (this.displayLibDeleteMessage)
            {
                libList.DisplayDeleteMessage = true;
                this.displayLibDeleteMessage = false;
            }

            this.Controls.Add(libList);

            // Each list action is mapped to a handler that changes DisplayMode or the provider.
            libList.Create += new EventHandler<EventArgs>(libList_Create);
            libList.Deleted += new EventHandler<EventArgs>(libList_Deleted);
            libList.Selected += new EventHandler<LibrarySelectedEventArgs>(libList_Selected);
            libList.Upload += new EventHandler<EventArgs>(libList_Upload);
            libList.ProviderChanged += new EventHandler<Telerik.Cms.Engine.WebControls.ProviderEventArgs>(libList_ProviderChanged);
            libList.ChangeSettings += new EventHandler<LibrarySelectedEventArgs>(libList_ChangeSettings);
            libList.PermissionsCommand += new EventHandler<EventArgs>(libList_PermissionsCommand);
        }

        private void libList_ProviderChanged(object sender, Telerik.Cms.Engine.WebControls.ProviderEventArgs e)
        {
            // Changing the provider makes the Manager property create a new LibraryManager the
            // next time it is read.
            this.ProviderName = e.SelectedProviderName;
        }
        private void CreateItemListView()
        {
            // The base class builds the list container with its grid and data source. This method
            // then adapts it to the selected library's type.
            base.CreateChildControls();

            ILibrary selectedLibrary = Manager.GetLibrary(this.selectedLibrary);

            Control control = null;

            // Only image libraries show the view switch. The repeater replaces the grid when the
            // stored view mode is "Thumbnails".
            if (selectedLibrary.TypeName == "Image")
            {
                control = this.FindControl("switchViewList", this.Controls);
                if (control != null && control is ListControl)
                {
                    ListControl switchCtrl = control as ListControl;
                    switchCtrl.Visible = true;
                    switchCtrl.SelectedValue = this.ImgsViewMode;
                    switchCtrl.SelectedIndexChanged += new EventHandler(listCtrl_SelectedIndexChanged);
                }

                control = this.FindControl("switchViewListLabel", this.Controls);
                if (control != null && control is ITextControl)
                {
                    control.Visible = true;
                }


                control = this.FindControl("imagesList", this.Controls);
                if (control != null && control is Repeater && this.ImgsViewMode == "Thumbnails")
                {
                    control.Visible = true;
                    this.ListCnt.Grid.Visible = false;
                    this.imagesList = control as Repeater;
                    // The repeater uses the grid's data source ID, so it gets the same filtering
                    // and the same paging window from dataSource_Selecting.
                    this.imagesList.DataSourceID = this.ListCnt.Grid.DataSourceID;
                    this.imagesList.ItemDataBound += new RepeaterItemEventHandler(thumList_ItemDataBound);
                    this.imagesList.ItemCreated += new RepeaterItemEventHandler(imagesList_ItemCreated);
                    this.imagesList.ItemCommand += new RepeaterCommandEventHandler(imagesList_ItemCommand);
                }
            }
            else if (selectedLibrary.TypeName == "Viddler")
            {
                // Libraries whose TypeName is "Viddler" always use the thumbnail repeater.
                control = this.FindControl("imagesList", this.Controls);
                control.Visible = true;
                this.ListCnt.Grid.Visible = false;
                this.imagesList = control as Repeater;
                this.imagesList.DataSourceID = this.ListCnt.Grid.DataSourceID;
                this.imagesList.ItemDataBound += new RepeaterItemEventHandler(thumList_ItemDataBound);
                this.imagesList.ItemCreated += new RepeaterItemEventHandler(imagesList_ItemCreated);
                this.imagesList.ItemCommand += new RepeaterCommandEventHandler(imagesList_ItemCommand);
            }

            int pageCount;
            if (string.IsNullOrEmpty(this.TagFilter))
            {
                // Rounds up so that a last page that is only partly full is still counted. For
                // example, 120 items at 50 per page gives Ceiling(2.4) = 3 pages.
                pageCount = (int)Math.Ceiling((double)Manager.ContentCount(this.selectedLibrary, this.FilterExpression) / (double)this.ItemsPerPage);
            }
            else
            {
                // With a tag filter, only the tagged items in this library are counted.
                pageCount = (int)Math.Ceiling((double)Manager.TaggedContentCount(
                    new Guid[] { this.selectedLibrary },
                    this.tagFilter) / (double)this.ItemsPerPage);
            }



            // Both pagers get the same count and page and share one handler, so they always show
            // the same state.
            control = this.FindControl("pager1", this.Controls);
            if (control != null && control is Pager)
            {
                control.Visible = true;
                Pager pager = control as Pager;
                pager.PageCount = pageCount;
                pager.SelectedPage = this.currentPage;
                pager.SelectedPageChanged += new EventHandler<EventArgs>(currentPager_SelectedPageChanged);
            }

            control = this.FindControl("pager2", this.Controls);
            if (control != null && control is Pager)
            {
                control.Visible = true;
                Pager pager = control as Pager;
                pager.PageCount = pageCount;
                pager.SelectedPage = this.currentPage;
                pager.SelectedPageChanged += new EventHandler<EventArgs>(currentPager_SelectedPageChanged);
            }

            control = this.FindControl("typeLable", this.Controls);
            if (control != null && control is ITextControl)
            {
                (control as ITextControl).Text = selectedLibrary.TypeName;
            }
            control = this.FindControl("libraryName", this.Controls);
            if (control != null && control is ITextControl)
            {
                (control as ITextControl).Text = new LibraryInfo(selectedLibrary).Title;
            }

            control = this.FindControl("deleteLibrary", this.Controls);
            if (control != null && control is IButtonControl)
            {
                // Without delete rights the button is hidden. Otherwise the browser asks for
                // confirmation, and ControlPanelButton_Command deletes the whole selected library.
                if (!Manager.GetPermission(Telerik.Security.Permissions.CrudRights.Delete).CheckDemand())
                {
                    (control as WebControl).Visible = false;
                }
                else
                {
                    (control as LinkButton).OnClientClick = "return confirm('" + Resources.Messages.AreYouSureLibraries + "')";
                    (control as IButtonControl).Command += new CommandEventHandler(ControlPanelButton_Command);
                }
            }

            if (this.EditCnt != null)
            {
                // The edit container is allowed to search all naming containers.
                this.EditCnt.SearchAllNamingContainers = true;
            }

            // The empty-library panel can have one section per library name. For a library whose
            // info Name is "Photos", the section "Photos" holds controls such as "Photos_or" and
            // "Photos_changeSettings".
            Control emptyLibraryDiv = this.FindControl("emptyWindow", this.Controls);
            if (emptyLibraryDiv != null)
            {
                LibraryInfo info = new LibraryInfo(selectedLibrary);

                string orLabel = info.Name + "_or";
                string changeSettingsButton = info.Name + "_changeSettings";
                string createNewButton = info.Name + "_createNewEmpty";
                string managePermissionsButton = info.Name + "_managerPermissions";

                string definitionAreaId = info.Name;

                Control currentdefinition = this.FindControl(definitionAreaId, emptyLibraryDiv.Controls);
                // When no section matches the name, the "default" section is used with unprefixed
                // control IDs.
                if (currentdefinition == null)
                {
                    currentdefinition = this.FindControl("default", emptyLibraryDiv.Controls);
                    orLabel = "or";
                    changeSettingsButton = "changeSettings";
                    createNewButton = "createNewEmpty";
                    managePermissionsButton = "managerPermissions";
                }

                if (currentdefinition != null)
                {
                    currentdefinition.Visible = true;
                    Control changeSettingsControl = this.FindControl(changeSettingsButton, currentdefinition.Controls);
                    Control orControl = this.FindControl(orLabel, currentdefinition.Controls);
                    Control managePermissionsControl = this.FindControl(managePermissionsButton, currentdefinition.Controls);
                    Control createNewControl = this.FindControl(createNewButton, currentdefinition.Controls);

                    if (changeSettingsControl != null && orControl != null)
                    {
                        //it's very important to call GetPermission() method without specifying CrudRights, because GetPermission(CrudRights rights) overload returns only a ReadOnlyPermission instead of GlobalPermission instance. 
                        //ReadOnlyPermission cannot be used to retrieve Grants
                        if (this.GetPermission().CheckDemand(CrudRights.View))
                        {
                            // Change settings and its "or" separator are shown only when the user
                            // has View rights and also Create or Modify rights.
                            if (this.GetPermission().CheckDemand(CrudRights.Create) || this.GetPermission().CheckDemand(CrudRights.Modify))
                            {
                                changeSettingsControl.Visible = true;
                                orControl.Visible = true;

                                if (changeSettingsControl is IButtonControl)
                                {
                                    (changeSettingsControl as IButtonControl).Command += new CommandEventHandler(ControlPanel_Command);
                                    (changeSettingsControl as IButtonControl).CommandName = "ChangeSettings";
                                }
                            }
                            else
                            {
                                changeSettingsControl.Visible = false;
                                orControl.Visible = false;
                            }
                        }
                        else
                        {
                            changeSettingsControl.Visible = false;
                            orControl.Visible = false;
                        }
                    }

                    if (managePermissionsControl != null)
                    {
                        // The permissions and create-new buttons each depend on their own right.
                        // Their command names are handled in ControlPanel_Command.
                        if (!this.GetPermission(CrudRights.ChangePermissions).CheckDemand())
                        {
                            managePermissionsControl.Visible = false;
                        }
                        else
                        {
                            (managePermissionsControl as IButtonControl).CommandName = "SetPermissions";
                            (managePermissionsControl as IButtonControl).Command += new CommandEventHandler(ControlPanel_Command);
                        }
                    }

                    if (createNewControl != null)
                    {
                        if (!this.GetPermission(CrudRights.Create).CheckDemand())
                        {
                            createNewControl.Visible = false;
                        }
                        else
                        {
                            (createNewControl as IButtonControl).CommandName = "CreateNew";
                            (createNewControl as IButtonControl).Command += new CommandEventHandler(ControlPanel_Command);
                        }
                    }
                }
            }

            // The command argument carries the library ID as a string. Button_Command parses it
            // back and sets SelectedLibrary before it switches view.
            IButtonControl createButton = (IButtonControl)this.FindControl("createNewButton", this.Controls);
            if (createButton != null)
            {
                createButton.CommandName = "Upload";
                createButton.CommandArgument = this.SelectedLibrary.ToString();
                createButton.Command += new CommandEventHandler(Button_Command);
            }

            IButtonControl batchEditBtn = (IButtonControl)this.FindControl("batchEditButton", this.Controls);
            if (batchEditBtn != null)
            {
                batchEditBtn.CommandName = "BatchEdit";
                batchEditBtn.CommandArgument = this.SelectedLibrary.ToString();
                batchEditBtn.Command += new CommandEventHandler(Button_Command);
            }

            Control batchDiv = this.FindControl("batchDiv", this.Controls);
            // Users without Modify rights do not see the batch edit section.
            if (batchDiv != null && !this.Manager.GetPermission(CrudRights.Modify).CheckDemand())
            {
                batchDiv.Visible = false;
            }
        }
        private void CreateEditLibraryView()
        {
            // Unlike CreateLibraryEditorView, the editor gets the selected library's ID, so it
            // edits that library. No Cancel handler is attached here.
            LibraryEditor libEditor = new LibraryEditor();
            libEditor.ProviderName = this.ProviderName;
            libEditor.LibraryId = this.selectedLibrary;
            this.Controls.Add(libEditor);
            libEditor.Saved += new CommandEventHandler(libEditor_Saved);
        }
        private void CreateItemUploadView()
        {
            // The uploader type depends on the library type. A library that is not found gets the
            // generic uploader.
            ILibrary library = this.Manager.GetLibrary(this.SelectedLibrary);

            if (library != null && library.TypeName == "Viddler")
            {
                ViddlerItemUploader viddlerUploadView = new ViddlerItemUploader();
                viddlerUploadView.SelectedLibraryID = this.SelectedLibrary;
                viddlerUploadView.ProviderName = this.ProviderName;
                this.Controls.Add(viddlerUploadView);

                // Both uploaders report to the same three handlers, so the steps after an upload
                // are the same for both.
                viddlerUploadView.Create += new EventHandler<EventArgs>(uploader_Create);
                viddlerUploadView.Cancel += new EventHandler<EventArgs>(uploader_Cancel);
                viddlerUploadView.UploadFinished += new EventHandler<LibrarySelectedEventArgs>(uploader_UploadFinished);
            }
            else
            {
                ItemUploader itemUploader = new ItemUploader();
                itemUploader.SelectedLibraryID = this.SelectedLibrary;
                itemUploader.ProviderName = this.ProviderName;
                this.Controls.Add(itemUploader);

                itemUploader.Create += new EventHandler<EventArgs>(uploader_Create);
                itemUploader.Cancel += new EventHandler<EventArgs>(uploader_Cancel);
                itemUploader.UploadFinished += new EventHandler<LibrarySelectedEventArgs>(uploader_UploadFinished);
            }
        }

        protected override void InitializeEditContainer()
        {
            // The base class calls this to get its editor container. Keeping the typed field lets
            // this class reach the extra library-specific controls.
            this.editContainer = new EditContainer(this);
            this.EditCnt = this.editContainer;
        }

        #endregion
        /// <summary>
        /// Searches depth-first and returns the first control whose ID matches, looking at a
        /// control before its children and its children before later siblings. Unlike
        /// Control.FindControl, it goes through naming containers. It returns null when nothing
        /// matches.
        /// </summary>
        private Control FindControl(string controlID, ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control.ID == controlID)
                {
                    return control;
                }
                else
                {
                    if (control.HasControls())
                    {
                        Control foundControl = this.FindControl(controlID, control.Controls);
                        if (foundControl != null)
                        {
                            return foundControl;
                        }
                    }
                }
            }
            return null;
        }

        protected override void ItemMetaData_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            base.ItemMetaData_ItemDataBound(sender, e);

            // Changes only the value text for data rows. For example, a Width of 800 becomes "800"
            // followed by the Pixel resource text, and Size is formatted with FormatSizeString.
            // Other keys keep the text set by the base handler.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                ITextControl lblValue = (ITextControl)e.Item.FindControl("lblValue");
                if (lblValue != null)
                {
                    string key;
                    string value;
                    KeyValuePair<object, object> pair = (KeyValuePair<object, object>)e.Item.DataItem;
                    key = pair.Key.ToString();
                    pair = (KeyValuePair<object, object>)e.Item.DataItem;
                    value = pair.Value.ToString();
                    switch (key)
                    {
                        case "Size":
                            lblValue.Text = LibraryHelper.FormatSizeString(Int64.Parse(value));
                            break;
                        case "Width":
                        case "Height":
                            lblValue.Text = value + " " + Resources.Messages.Pixel;
                            break;
                    }
                }
            }
        }
        #region Events

        private void goToAllLibraries(object sender, CommandEventArgs e)
        {
            // Goes through the setter, which clears the selected library and the page and then
            // rebuilds.
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.LibraryList;
        }
        private void currentPager_SelectedPageChanged(object sender, EventArgs e)
        {
            // Stores the page, then marks the children as not created so they are rebuilt later in
            // the lifecycle with the new page shown in both pagers.
            this.currentPage = ((Telerik.Cms.Web.UI.Pager)sender).SelectedPage;
            this.ChildControlsCreated = false;
        }
        protected override void dataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Converts the one-based page into a row offset. For example, page 3 at 50 per page
            // gives StartRowIndex 100 and MaximumRows 50, and page 1 gives 0.
            e.Arguments.StartRowIndex = (this.currentPage * this.ItemsPerPage) - this.ItemsPerPage;
            e.Arguments.MaximumRows = this.ItemsPerPage;
            base.dataSource_Selecting(sender, e);
        }
        private void ControlPanelButton_Command(object sender, CommandEventArgs e)
        {
            // Deletes the selected library and then goes back to the list, which also clears
            // selectedLibrary.
            this.Manager.DeleteLibrary(this.selectedLibrary);
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.LibraryList;
        }

        private void ThumbnailUploadButton_Command(object sender, CommandEventArgs e)
        {
            // Only the first uploaded file is used, and nothing happens when no file was posted.
            if (editContainer.ThumbnailUpload.UploadedFiles.Count > 0)
            {
                UploadedFile uf = editContainer.ThumbnailUpload.UploadedFiles[0];
                byte[] buffer = new byte[uf.InputStream.Length];
                uf.InputStream.Read(buffer, 0, (int)uf.InputStream.Length);

                IContent content = this.Manager.GetContent(this.itemId);
                // A thumbnail is generated only for browser images and only when the manager
                // generates thumbnails on upload. The uploaded picture is scaled to the manager's
                // default thumbnail size.
                if (ImagesHelper.IsBrowserImage(content) && this.Manager.GenerateThumbsOnUpload)
                {
                    byte[] thumbnailBytes;
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(buffer)))
                    using (System.Drawing.Image thumbNail = ImagesHelper.GenerateThumbnail(this.Manager.DefaultThumbnailWidth, this.Manager.DefaultThumbnailHeight, image, true, true))
                    using (MemoryStream thumbStream = new MemoryStream())
                    {
                        ImagesHelper.SaveImageToStream(thumbNail, thumbStream, uf.ContentType);
                        thumbnailBytes = thumbStream.ToArray();
                    }
                    // The thumbnail record takes its MIME type, extension and name from the item,
                    // not from the uploaded file. Only the image bytes come from the upload.
                    string outputContentType = content.MimeType;
                    string outputExtension = content.GetMetaData("Extension").ToString();
                    string outputName = (string)content.GetMetaData("Name");

                    IThumbnail thumbnail = this.Manager.AddThumbnail(content, thumbnailBytes, outputContentType, outputExtension, outputName, true);
                    this.Manager.SaveThumbnail(thumbnail);
                }
            }
        }

        private void ReUploadButton_Command(object sender, CommandEventArgs e)
        {
            UploadedFile uf = null;

            // The general re-upload control takes priority, then the video one, then the image
            // one. Only the first file of the first control that has a file is used.
            if (editContainer.ReUpload.UploadedFiles.Count > 0)
            {
                uf = editContainer.ReUpload.UploadedFiles[0];
            }
            else if (editContainer.VideoReUpload != null && editContainer.VideoReUpload.UploadedFiles.Count > 0)
            {
                uf = editContainer.VideoReUpload.UploadedFiles[0];
            }
            else if (editContainer.ImageReUpload != null && editContainer.ImageReUpload.UploadedFiles.Count > 0)
            {
                uf = editContainer.ImageReUpload.UploadedFiles[0];
            }

            if (uf != null)
            {
                ILibrary parent = this.Manager.GetLibrary(this.SelectedLibrary);
                LibraryInfo info = new LibraryInfo(parent);
                // The extension is checked against the selected library's allowed list. If it
                // fails, a warning is shown and the method returns before the staged item is
                // changed or the Mode is switched.
                if (!this.IsValidExtension(uf.GetExtension(), parent, info))
                {
                    editContainer.MessageCtrl3.Message = string.Format(Resources.Messages.InvalidExtension, parent.Name, info.Extensions);
                    editContainer.MessageCtrl3.Mode = MessageMode.Warning;
                    return;
                }

                // Works on the staged copy of the item, replacing its extension, size, MIME type
                // and content with those of the uploaded file.
                IContent content = this.Manager.GetStagedContent(this.itemId);
                content.SetMetaData("Extension", uf.GetExtension());
                content.SetMetaData("Size", uf.ContentLength);
                content.MimeType = uf.ContentType;
                byte[] buffer = new byte[uf.InputStream.Length];
                uf.InputStream.Read(buffer, 0, (int)uf.InputStream.Length);

                // Width and Height are refreshed only when the uploaded content type starts with
                // "image". If decoding fails, the exception is ignored and the old dimensions
                // stay.
                if (uf.ContentType.ToLower().StartsWith("image"))
                {
                    try
                    {
                        System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream((byte[])buffer));
                        content.SetMetaData("Width", image.Width);
                        content.SetMetaData("Height", image.Height);
                    }
                    catch (Exception)
                    {
                    }
                }
                content.Content = buffer;
                this.Manager.SaveContent(content);
                // Reload the thumbnails
                content = this.Manager.GetContent(content.ID);

                // After the reload, a thumbnail is built from the new bytes in the same way as
                // ThumbnailUploadButton_Command.
                if (ImagesHelper.IsBrowserImage(content) && this.Manager.GenerateThumbsOnUpload)
                {
                    byte[] thumbnailBytes;
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(buffer)))
                    using (System.Drawing.Image thumbNail = ImagesHelper.GenerateThumbnail(this.Manager.DefaultThumbnailWidth, this.Manager.DefaultThumbnailHeight, image, true, true))
                    using (MemoryStream thumbStream = new MemoryStream())
                    {
                        ImagesHelper.SaveImageToStream(thumbNail, thumbStream, uf.ContentType);
                        thumbnailBytes = thumbStream.ToArray();
                    }
                    string outputContentType = content.MimeType;
                    string outputExtension = content.GetMetaData("Extension").ToString();
                    string outputName = (string)content.GetMetaData("Name");
                    IThumbnail thumbnail = this.Manager.AddThumbnail(content, thumbnailBytes, outputContentType, outputExtension, outputName, true);
                    this.Manager.SaveThumbnail(thumbnail);
                }
            }
            // Also runs when no file was posted, so the edit form is shown again in every case
            // except a rejected extension.
            this.Mode = ControlPanelBase.Modes.Create;
        }

        private bool IsValidExtension(string extension, ILibrary lib, LibraryInfo lInfo)
        {
            bool result = false;
            // A "*" or ".*" entry in the library's extension list allows every extension.
            if (!lInfo.Extensions.Contains(".*") && !lInfo.Extensions.Contains("*"))
            {
                // Compares without regard to case. For example, if the list yields ".jpg" and
                // ".png", an upload with ".PNG" is accepted. Once a match is found the result
                // stays true.
                foreach (string extensionVariation in LibraryHelper.ConvertExtensionsToArray(lInfo.Extensions))
                {
                    if (extensionVariation.Equals(extension, StringComparison.OrdinalIgnoreCase))
                    {
                        result = true;
                    }
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        private void libList_PermissionsCommand(object sender, EventArgs e)
        {
            // Opened from the library list, where no library is selected, so
            // CreatePermissionsControls shows the back-to-libraries link.
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ModulePermissions;
        }
        private void libList_ChangeSettings(object sender, LibrarySelectedEventArgs e)
        {
            // The library is stored before the setter runs, so the rebuilt editor gets this
            // library's ID.
            this.selectedLibrary = e.LibraryID;
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.EditLibrary;
        }
        private void listCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the first selected item's value and asks for a rebuild, so the list switches
            // between the grid and the repeater.
            foreach (ListItem item in ((ListControl)sender).Items)
            {
                if (item.Selected)
                {
                    this.ImgsViewMode = item.Value;
                    break;
                }
            }
            this.ChildControlsCreated = false;
        }

        private void imagesList_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            // The handler is attached when items are created, not when they are bound, so it is
            // also attached when items are rebuilt on postback and the delete command reaches
            // deleteBtn_Command.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Control deleteBtn = e.Item.FindControl("deleteBtn");
                if (deleteBtn != null && deleteBtn is IButtonControl)
                {
                    (deleteBtn as IButtonControl).Command += new CommandEventHandler(deleteBtn_Command);
                }
            }
        }
        private void thumList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                IContent currentItem = (IContent)e.Item.DataItem;
                this.RenderThumbList(currentItem, e);

                // String content is treated as a serialized VideoElement, and its ThumbUrl
                // replaces the item's image.
                if (currentItem.Content is String)
                {
                    System.Web.UI.WebControls.Image image = (System.Web.UI.WebControls.Image)e.Item.FindControl("thumbImage");

                    VideoElement element = XmlToObject<VideoElement>.Deserialize((string)currentItem.Content);

                    if (element != null)
                    {
                        image.ImageUrl = element.ThumbUrl;
                    }
                }
            }
        }
        private void RenderThumbList(IContent currentItem, RepeaterItemEventArgs e)
        {
            // When the item has a staged version, that version is used for the permission check
            // and the displayed name, so the buttons match the latest working state.
            StagedContent stagedVersion = this.manager.GetCurrentState(currentItem.ID);
            if (stagedVersion != null)
            {
                currentItem = stagedVersion;
            }
            GlobalPermission permissions = this.GetPermission(currentItem);

            Control editBtn = e.Item.FindControl("editBtn");
            if (editBtn != null && editBtn is IButtonControl)
            {
                // The edit and delete buttons are disabled when the item is disabled or the user
                // lacks the right. Only enabled buttons get the item ID as their command argument.
                if (this.IsDisabled(currentItem) || !permissions.CheckDemand(CrudRights.Modify))
                {
                    (editBtn as WebControl).Enabled = false;
                }
                else
                {
                    (editBtn as IButtonControl).CommandArgument = currentItem.ID.ToString();
                }
            }

            Control deleteBtn = e.Item.FindControl("deleteBtn");
            if (deleteBtn != null && deleteBtn is IButtonControl)
            {
                if (this.IsDisabled(currentItem) || !permissions.CheckDemand(CrudRights.Delete))
                {
                    (deleteBtn as WebControl).Enabled = false;
                    (deleteBtn as WebControl).CssClass = "deleteDis";
                }
                else
                {
                    (deleteBtn as LinkButton).Attributes.Add("onclick", "return confirm('" + Resources.Messages.ItemDeleteMsg + "');");
                    (deleteBtn as IButtonControl).CommandArgument = currentItem.ID.ToString();
                }
            }

            Control nameLabel = e.Item.FindControl("itemName");
            if (nameLabel != null && nameLabel is ITextControl)
            {
                string name = (string)currentItem.GetMetaData("Name");
                // Long names are cut to 30 characters plus "...". For example, a 35-character name
                // is shown as its first 30 characters followed by the ellipsis.
                if (name.Length > 30)
                {
                    name = name.Substring(0, 30) + "...";
                }
                ((ITextControl)nameLabel).Text = name;
            }

            Control imageBtn = e.Item.FindControl("itemImage");
            if (imageBtn != null && imageBtn is IButtonControl)
            {
                (imageBtn as IButtonControl).CommandArgument = currentItem.ID.ToString();
            }
        }
        private void deleteBtn_Command(object sender, CommandEventArgs e)
        {
            // The command argument is the item's Guid as a string, set in RenderThumbList.
            this.Manager.DeleteContent(new Guid((string)e.CommandArgument));

            // The list is rebuilt first and the info message is set afterwards.
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemsList;
            this.ListCnt.MessageControl.Message = Resources.Messages.ItemDeleted;
            this.ListCnt.MessageControl.Mode = MessageMode.Info;
        }

        private void imagesList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // The item ID is set before dispatching, so both the view path and the base command
            // handling act on this item.
            this.itemId = new Guid((string)e.CommandArgument);
            // "View" opens the read-only item. Any other command name, such as "Edit", goes
            // through button_Command.
            if (e.CommandName == "View")
            {
                this.DisplayMode = DisplayMode.ItemView;
            }
            else
            {
                this.button_Command(e.CommandSource, e);
            }
        }
        private void Button_Command(object sender, CommandEventArgs e)
        {
            // Handles the list toolbar buttons. Both carry the library ID in their argument, which
            // is stored before the view switch so the uploader or batch editor targets that
            // library.
            switch (e.CommandName)
            {
                case "Upload":
                    this.SelectedLibrary = new Guid(e.CommandArgument.ToString());
                    this.DisplayMode = DisplayMode.ItemUpload;
                    break;
                case "BatchEdit":
                    this.SelectedLibrary = new Guid(e.CommandArgument.ToString());
                    this.DisplayMode = DisplayMode.BatchEdit;
                    break;
            }
        }
        protected override void button_Command(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "CreateNew":
                    this.DisplayMode = DisplayMode.ItemUpload;
                    // Switches to the uploader first and then lets the base class handle the
                    // command.
                    base.button_Command(sender, e);
                    break;
                case "Search":
                    // After the base search runs, the repeater and pagers are rebound, the tag and
                    // category filters are cleared and paging starts at 1. The mode is set through
                    // the field and a rebuild is flagged instead of being done at once.
                    base.button_Command(sender, e);
                    if (null != this.imagesList)
                    {
                        this.imagesList.DataBind();
                    }
                    this.tagFilter = string.Empty;
                    this.categoryFilter = string.Empty;
                    this.currentPage = 1;
                    Control control = this.FindControl("pager1", this.Controls);
                    if (control != null && control is Pager)
                    {
                        (control as Pager).DataBind();
                    }
                    control = this.FindControl("pager2", this.Controls);
                    if (control != null && control is Pager)
                    {
                        (control as Pager).DataBind();
                    }
                    this.displayMode = DisplayMode.ItemsList;
                    this.ChildControlsCreated = false;
                    break;
                case "Cancel":
                case "CancelLeave":
                case "Leave":
                    // Every way out of the editor returns to the item list before the base class
                    // handles the command.
                    this.DisplayMode = DisplayMode.ItemsList;
                    base.button_Command(sender, e);
                    break;
                case "SaveContent":
                    // Saving needs a selected item. Without one, the command does nothing.
                    if (itemId != Guid.Empty)
                    {
                        ILibrary library = this.Manager.GetLibrary(this.SelectedLibrary);
                        LibraryManager manager = Manager;
                        IContent currentItem = manager.GetStagedContent(itemId);
                        int width = 0;
                        int height = 0;

                        // Reads the dimensions before the edited fields are applied, so a change
                        // made in the form can be detected later.
                        object widthDbValue = currentItem.GetMetaData("Width");
                        if (widthDbValue != null)
                        {
                            width = Convert.ToInt32(widthDbValue);
                        }
                        object heightDbValue = currentItem.GetMetaData("Height");
                        if (heightDbValue != null)
                        {
                            height = Convert.ToInt32(heightDbValue);
                        }

                        // Demand fails when the user lacks Modify rights on this item, so nothing
                        // is saved.
                        this.GetPermission(currentItem, CrudRights.Modify).Demand();

                        //handle categories
                        if (this.manager.MetaKeys.ContainsKey("Category") && currentItem.GetMetaData("Category") != null)
                        {
                            // The cached count is cleared for the category the item has before the
                            // save.
                            this.manager.InvalidateCategoryCountCache((currentItem.GetMetaData("Category")).ToString());
                        }

                        // Copies the text of the first Name or Title field found into the item's
                        // metadata and then stops, so at most one of the two is copied here.
                        foreach (IMetaInfo info in manager.GetMetaKeys(currentItem).Values)
                        {
                            bool breakLoop = false;

                            if (info.Key == "Name" || info.Key == "Title")
                            {
                                Control field = editContainer.GetField(info.Key, info.Mandatory);
                                ITextControl textControl = field as ITextControl;
                                if (textControl != null)
                                {
                                    currentItem.SetMetaData(info.Key, textControl.Text);
                                }
                                breakLoop = true;
                            }

                            if (breakLoop)
                            {
                                break;
                            }
                        }

                        // The metadata editor writes the remaining form fields into the same
                        // staged item. Tags are saved separately under the item's ID.
                        editContainer.MetaFields.Content = currentItem;
                        editContainer.MetaFields.SaveContent();

                        // Create tags if needed
                        if (this.editContainer.TagsControl != null)
                        {
                            this.editContainer.TagsControl.SaveTags(currentItem.ID);
                        }

                        int widthAfterSave = 0;
                        int heightAfterSave = 0;

                        widthDbValue = currentItem.GetMetaData("Width");
                        if (widthDbValue != null)
                        {
                            widthAfterSave = Convert.ToInt32(widthDbValue);
                        }
                        heightDbValue = currentItem.GetMetaData("Height");
                        if (heightDbValue != null)
                        {
                            heightAfterSave = Convert.ToInt32(heightDbValue);
                        }

                        // The image is resized only when it had positive dimensions and either
                        // value changed. For example, changing 800x600 to 400x300 replaces the
                        // content with a 400x300 image and updates Size to the new byte count.
                        if ((width > 0 && height > 0) && (width != widthAfterSave || height != heightAfterSave))
                        {
                            try
                            {
                                // Resizing errors are ignored, and the original bytes are saved
                                // with the edited metadata.
                                using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream((byte[])currentItem.Content)))
                                using (MemoryStream imageStream = new MemoryStream())
                                using (System.Drawing.Image newImage = ImagesHelper.GenerateThumbnail(widthAfterSave, heightAfterSave, image, false, false))
                                {
                                    ImagesHelper.SaveImageToStream(newImage, imageStream, currentItem.MimeType);
                                    currentItem.Content = imageStream.ToArray();
                                    currentItem.SetMetaData("Size", imageStream.Length);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // An ArgumentException from SaveContent is shown as a duplicate-item
                        // warning, and the editor stays open.
                        try
                        {
                            manager.SaveContent(currentItem);
                        }
                        catch (ArgumentException)
                        {
                            editContainer.MessageCtrl3.Message = Resources.Messages.DuplicateItem;
                            editContainer.MessageCtrl3.Mode = MessageMode.Warning;
                            return;
                        }

                        // A successful save shows the read-only item and refreshes the command
                        // panel.
                        this.DisplayMode = DisplayMode.ItemView;
                        this.CommandPanels[0].Refresh();
                    }
                    break;
                case "Edit":
                    this.DisplayMode = DisplayMode.ItemEdit;
                    base.button_Command(sender, e);
                    break;
            }
        }
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.Grid_RowDataBound(sender, e);

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                IContent currentItem = (IContent)e.Row.DataItem;
                ITextControl typeCtrl = null;
                ITextControl itemUrl = null;

                // The first data row scans every cell for the title link (command "View"), the
                // "itemType" control and the "itemUrl" control. The column indexes are kept so
                // later rows look only in those cells.
                if (this.typeRowIndex == -2 || this.titleRowIndex == -2 || this.linkToItemIndex == -2)
                {
                    this.typeRowIndex = -1;
                    this.titleRowIndex = -1;
                    this.linkToItemIndex = -1;
                    // Indexes start at -1, so a column that is not found is never searched for
                    // again.
                    for (int i = 0; i < e.Row.Cells.Count; i++)
                    {
                        TableCell tableCell = e.Row.Cells[i];

                        //handle the title
                        foreach (Control control in tableCell.Controls)
                        {
                            if (control is LinkButton && (control as LinkButton).CommandName == "View")
                            {
                                this.titleRowIndex = i;
                            }
                        }

                        //find and cache type control IContext.MimeType
                        Control htmlType = tableCell.FindControl("itemType");
                        if (htmlType != null)
                        {
                            this.typeRowIndex = i;
                            typeCtrl = (ITextControl)htmlType;
                        }

                        //find and cache url control IContext.UrlWithExtension
                        {
                            Control htmlUrl = tableCell.FindControl("itemUrl");
                            if (htmlUrl != null && htmlUrl is ITextControl)
                            {
                                this.linkToItemIndex = i;
                                itemUrl = htmlUrl as ITextControl;
                            }
                        }
                    }
                }

                if (this.typeRowIndex > -1)
                {
                    if (typeCtrl == null)
                    {
                        typeCtrl = (ITextControl)e.Row.Cells[this.typeRowIndex].FindControl("itemType");
                    }
                }

                if (typeCtrl != null)
                {
                    // Uses the MIME type's first segment. For example, "image/png" gives "image"
                    // and the Image label, while "text" and "application" both map to Document.
                    switch (currentItem.MimeType.Substring(0, currentItem.MimeType.IndexOf('/')).ToLower())
                    {
                        case "image":
                            typeCtrl.Text = Resources.Messages.Image;
                            break;
                        case "text":
                        case "application":
                            typeCtrl.Text = Resources.Messages.Document;
                            break;
                        case "video":
                            typeCtrl.Text = Resources.Messages.Video;
                            break;
                        case "audio":
                            typeCtrl.Text = Resources.Messages.Music;
                            break;
                        default:
                            typeCtrl.Text = string.Empty;
                            break;
                    }
                }

                {
                    // WORKAROUND FOR RlistView thumbnails
                    if (this.titleRowIndex > -1 && ImagesHelper.IsBrowserImage(currentItem))
                    {
                        // Browser images get a 70x70 preview inserted at position 1 of the title
                        // cell. The thumbnail URL is used when one exists, otherwise the file's
                        // own URL; both carry the same size query.
                        System.Web.UI.WebControls.Image thumbImage = new System.Web.UI.WebControls.Image();
                        if (currentItem.Thumbnails.Count > 0)
                        {
                            thumbImage.ImageUrl = currentItem.ThumbnailUrl + "?width=70&height=70&decreaseOnly=true";
                        }
                        else
                        {
                            thumbImage.ImageUrl = currentItem.UrlWithExtension + "?width=70&height=70&decreaseOnly=true";
                        }
                        e.Row.Cells[this.titleRowIndex].Controls.AddAt(1, thumbImage);
                    }

                    if (this.linkToItemIndex > -1 && itemUrl == null)
                    {
                        itemUrl = (ITextControl)e.Row.Cells[this.linkToItemIndex].FindControl("itemUrl");
                    }
                    // Set the URL of the Control
                    if (itemUrl != null)
                    {
                        // The item URL is shown as an absolute URL. If resolving it throws an
                        // ApplicationException, a fixed message is shown instead.
                        try
                        {
                            itemUrl.Text = Telerik.Web.UrlPath.ResolveAbsoluteUrl(currentItem.UrlWithExtension);
                        }
                        catch (ApplicationException)
                        {
                            itemUrl.Text = "Invalid characters in URL";
                        }
                    }

                    // Set the row css class by file extension
                    {
                        object fileExtension = currentItem.GetMetaData("Extension");
                        if (fileExtension != null)
                        {
                            // The row's CSS class is the extension without its dot, for example
                            // ".pdf" gives "pdf".
                            e.Row.CssClass = ((string)fileExtension).TrimStart(new char[] { '.' });
                        }
                    }
                }
            }
        }
        protected override void Grid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            base.Grid_RowCommand(sender, e);
            if (e.CommandName == "View" || e.CommandName == "Select")
            {
                // The command argument is the row index. The item Guid is read from the grid's
                // DataKeys at that index.
                int index = int.Parse((string)e.CommandArgument);
                this.itemId = (Guid)((GridView)sender).DataKeys[index].Value;
                this.DisplayMode = DisplayMode.ItemView;
            }
        }
        private void ControlPanel_Command(object sender, CommandEventArgs e)
        {
            // Handles the command names set on the empty-library panel's buttons in
            // CreateItemListView.
            if (e.CommandName == "ChangeSettings")
            {
                this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.EditLibrary;
            }
            if (e.CommandName == "CreateNew")
            {
                this.DisplayMode = DisplayMode.ItemUpload;
            }
            if (e.CommandName == "SetPermissions")
            {
                this.DisplayMode = DisplayMode.ModulePermissions;
            }
        }
        private void libList_Create(object sender, EventArgs e)
        {
            // Opens the library editor with no LibraryId, which creates a new library.
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.CreateLibrary;
        }
        private void libList_Deleted(object sender, EventArgs e)
        {
            // The flag is set before DisplayMode so the rebuild that the setter starts can see it
            // and show the delete message.
            this.displayLibDeleteMessage = true;
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.LibraryList;
        }
        private void libList_Selected(object sender, LibrarySelectedEventArgs e)
        {
            // The library is stored before the rebuild, and the command panel is refreshed for the
            // new selection.
            this.selectedLibrary = e.LibraryID;
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemsList;
            this.CommandPanels[0].Refresh();
        }
        private void libList_Upload(object sender, EventArgs e)
        {
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemUpload;
        }
        private void libEditor_Saved(object sender, CommandEventArgs e)
        {
            // The editor's command argument is the saved library's Guid, and its item list is
            // shown next.
            this.selectedLibrary = (Guid)e.CommandArgument;
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemsList;
        }
        private void uploader_Create(object sender, EventArgs e)
        {
            // An uploader can start library creation too.
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.CreateLibrary;
        }
        private void uploader_Cancel(object sender, EventArgs e)
        {
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.LibraryList;
        }
        private void uploader_UploadFinished(object sender, LibrarySelectedEventArgs e)
        {
            this.selectedLibrary = e.LibraryID;

            // A single uploaded file opens the item editor for it. Several files open the batch
            // editor limited to those items. A null or empty result returns to the list with an
            // upload-failed warning.
            if (e.UploadedItems != null && e.UploadedItems.Count == 1)
            {
                this.uploadedItems = e.UploadedItems;
                this.itemId = e.UploadedItems[0];
                this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemEdit;
            }
            else if (e.UploadedItems != null && e.UploadedItems.Count > 1)
            {
                this.uploadedItems = e.UploadedItems;
                this.DisplayMode = DisplayMode.BatchEdit;
                this.displayUploadMessage = true;
            }
            else
            {
                this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemsList;
                this.ListCnt.MessageControl.Message = Resources.Messages.UploadFailed;
                this.ListCnt.MessageControl.Mode = MessageMode.Warning;
            }
        }

        private void batchEditor_Cancel(object sender, EventArgs e)
        {
            // Both batch editor outcomes return to the item list.
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemsList;
        }
        private void batchEditor_Saved(object sender, EventArgs e)
        {
            this.DisplayMode = Telerik.Libraries.WebControls.Admin.DisplayMode.ItemsList;
        }
        protected override void categoriesManagment_CategoryFilter(object sender, StringFilterEventArgs e)
        {
            // The mode is set before the base filter runs, and a rebuild is flagged, so the
            // filtered item list is built later in the lifecycle.
            this.displayMode = DisplayMode.ItemsList;
            base.categoriesManagment_CategoryFilter(sender, e);
            this.ChildControlsCreated = false;
        }
        protected override void tagsManagement_TagFilter(object sender, StringFilterEventArgs e)
        {
            this.displayMode = DisplayMode.ItemsList;
            base.tagsManagement_TagFilter(sender, e);
            this.ChildControlsCreated = false;
        }
        #endregion
        #endregion
        #region Inner classes
        /// <summary>
        /// Gives typed, lazy access to the controls inside the library edit template. Some lookups
        /// are cached one at a time; the optional upload and preview controls are all found in one
        /// pass by LoadOptionalControls.
        /// </summary>
        protected class EditContainer : EditorBase
        {
            //Images
            PlaceHolder imageHolder;
            PlaceHolder itemHolder;
            ITextControl fileInfo;
            ITextControl sizeLabel;
            IButtonControl reUploadBtn;
            IButtonControl tmbUploadBtn;
            IButtonControl image_reUploadBtn;
            Telerik.Web.UI.RadUpload reUpload;
            Telerik.Web.UI.RadUpload imageReUpload;
            Telerik.Web.UI.RadUpload thumbnailUpload;
            RadMultiPage multiPage;
            /// <summary>
            /// Set once LoadOptionalControls has run. After that, the optional fields are returned
            /// as found, even when they are null.
            /// </summary>
            bool loadOptionalControls;
            private IButtonControl batchEditButton;
            private RadProgressManager progressManager;
            private HtmlGenericControl faqSection;
            private HtmlGenericControl workAreaSection;
            private PlaceHolder viddlerHolder;
            private ITextControl videoSizeLabel;
            private Telerik.Web.UI.RadUpload videoReUpload;
            private IButtonControl video_reUploadBtn;

            public EditContainer(ControlPanel owner) : base(owner)
            {
            }

            /// <summary>
            /// Exposes the owner's current item so data-binding expressions in the template can
            /// refer to it.
            /// </summary>
            public object DataItem
            {
                get
                {
                    return ((ControlPanel)this.Owner).Content;
                }
            }

            /// <summary>
            /// Library items have no rich-text editor, so this returns null.
            /// </summary>
            public override RadEditor Editor
            {
                get
                {
                    return null;
                }
            }

            public ITextControl SizeLabel
            {
                get
                {
                    // Only a found label is cached. When the label is missing, it is searched for
                    // again on every access.
                    if (this.sizeLabel == null)
                    {
                        this.sizeLabel = (ITextControl)FindControl(
                            typeof(ITextControl),
                            "sizeLabel",
                            false);
                    }
                    return this.sizeLabel;
                }
            }

            public ITextControl VideoSizeLabel
            {
                get
                {
                    if (this.videoSizeLabel == null)
                    {
                        this.videoSizeLabel = (ITextControl)FindControl(
                            typeof(ITextControl),
                            "videoSize",
                            false);
                    }
                    return this.videoSizeLabel;
                }
            }

            public Telerik.Web.UI.RadUpload ReUpload
            {
                get
                {
                    if (this.reUpload == null)
                    {
                        // The general re-upload control is found with FindRequiredControl.
                        // ReUploadButton_Command reads it before any other upload control.
                        this.reUpload = FindRequiredControl<Telerik.Web.UI.RadUpload>("reUploader");
                    }
                    return this.reUpload;
                }
            }

            public Telerik.Web.UI.RadUpload ImageReUpload
            {
                get
                {
                    this.LoadOptionalControls();
                    return imageReUpload;
                }
            }

            public Telerik.Web.UI.RadUpload VideoReUpload
            {
                get
                {
                    this.LoadOptionalControls();
                    return videoReUpload;
                }
            }

            public Telerik.Web.UI.RadUpload ThumbnailUpload
            {
                get
                {
                    this.LoadOptionalControls();
                    return this.thumbnailUpload;
                }
            }

            public IButtonControl ReUploadButton
            {
                get
                {
                    if (this.reUploadBtn == null)
                    {
                        // The button is found once and passed to MonitorChanges.BypassButtons when
                        // it is cached.
                        this.reUploadBtn = (IButtonControl)FindControl(
                            typeof(IButtonControl),
                            "reUploadBtn",
                            true);
                        MonitorChanges.BypassButtons(reUploadBtn);
                    }
                    return this.reUploadBtn;
                }
            }

            public IButtonControl ImageReUploadBtn
            {
                get
                {
                    this.LoadOptionalControls();
                    return image_reUploadBtn;
                }
            }

            public IButtonControl ThumbnailUploadButton
            {
                get
                {
                    this.LoadOptionalControls();
                    return this.tmbUploadBtn;
                }
            }

            public RadMultiPage MultiPage
            {
                get
                {
                    if (this.multiPage == null)
                    {
                        this.multiPage = (RadMultiPage)this.FindControl(
                            typeof(RadMultiPage),
                            "multiPage",
                            true);
                    }
                    return this.multiPage;
                }
            }

            public IButtonControl BatchEditButton
            {
                get
                {
                    if (this.batchEditButton == null)
                    {
                        // Found with FindRequiredControl and cast to a button.
                        this.batchEditButton = (IButtonControl)this.FindRequiredControl<Control>("batchEditButton");
                    }
                    return this.batchEditButton;
                }
            }

            public ITextControl FileInfo
            {
                get
                {
                    this.LoadOptionalControls();
                    return this.fileInfo;
                }
            }

            public PlaceHolder ImageHolder
            {
                get
                {
                    this.LoadOptionalControls();
                    return this.imageHolder;
                }
            }

            public PlaceHolder ViddlerHolder
            {
                get
                {
                    this.LoadOptionalControls();
                    return this.viddlerHolder;
                }
            }

            public PlaceHolder ItemHolder
            {
                get
                {
                    this.LoadOptionalControls();
                    return this.itemHolder;
                }
            }

            public RadProgressManager ProgressManager
            {
                get
                {
                    this.LoadOptionalControls();
                    return this.progressManager;
                }
            }

            public HtmlGenericControl FaqSection
            {
                get
                {
                    if (this.faqSection == null)
                    {
                        // Found with FindOptionalControl. Only a found control is cached, so a
                        // missing one is searched for on each access.
                        this.faqSection = this.FindOptionalControl<HtmlGenericControl>("divFaq");
                    }
                    return this.faqSection;
                }
            }

            public HtmlGenericControl WorkAreaSection
            {
                get
                {
                    if (this.workAreaSection == null)
                    {
                        this.workAreaSection = this.FindOptionalControl<HtmlGenericControl>("divWorkArea");
                    }
                    return this.workAreaSection;
                }
            }

            public IButtonControl VideoReUploadBtn
            {
                get
                {
                    this.LoadOptionalControls();
                    return this.video_reUploadBtn;
                }
            }

            private void LoadOptionalControls()
            {
                // Runs its lookups only once per container. Every property that calls it gets its
                // value from this single pass.
                if (!this.loadOptionalControls)
                {
                    //Thumbnails
                    this.tmbUploadBtn = (IButtonControl)FindControl(
                        typeof(IButtonControl),
                        "uploadThumbBtn",
                        false);
                    // The thumbnail, image re-upload and video re-upload buttons are passed to
                    // MonitorChanges.BypassButtons just like the general re-upload button.
                    MonitorChanges.BypassButtons(tmbUploadBtn);

                    //reupload
                    this.image_reUploadBtn = (IButtonControl)FindControl(
                        typeof(IButtonControl),
                        "image_reUploadBtn",
                        false);
                    MonitorChanges.BypassButtons(image_reUploadBtn);

                    this.video_reUploadBtn = (IButtonControl)FindControl(
                        typeof(IButtonControl),
                        "video_reUploaderBtn",
                        false);
                    MonitorChanges.BypassButtons(video_reUploadBtn);

                    // Optional upload controls. Any that the template lacks stay null, and callers
                    // check for null before using them.
                    this.thumbnailUpload = this.FindOptionalControl<Telerik.Web.UI.RadUpload>("uploadThumb");
                    this.imageReUpload = FindOptionalControl<Telerik.Web.UI.RadUpload>("image_reUploader");
                    this.videoReUpload = FindOptionalControl<Telerik.Web.UI.RadUpload>("video_reUploader");

                    this.fileInfo = (ITextControl)FindControl(
                       typeof(ITextControl),
                       "fileInfo",
                       false);

                    //Placeholders
                    this.itemHolder = this.FindOptionalControl<PlaceHolder>("itemHolder");
                    this.imageHolder = this.FindOptionalControl<PlaceHolder>("imageHolder");
                    this.viddlerHolder = FindOptionalControl<PlaceHolder>("viddlerHolder");

                    this.progressManager = FindOptionalControl<RadProgressManager>("RadProgressManager1");

                    this.loadOptionalControls = true;
                }
            }
        }
        #endregion
    }
}
