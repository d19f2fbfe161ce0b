/*
 * Lists and manages the items of one media library in the back-end admin. InitializeControls loads
 * the library from ParentId, filters content to that parent, and shows or hides buttons by the
 * user's rights. For image and video libraries in thumbnail mode, it swaps the grid for a repeater
 * that SelectContent binds to a paged ObjectDataSource over LibraryManager. RenderThumbList then
 * wires each thumbnail's edit, delete, name and preview controls. Button, pager and view-switch
 * handlers change state such as currentPage, ImageViewMode or stored content, then set
 * ChildControlsCreated to false so the controls are built again with the new state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls.Admin;
using Telerik.Security;
using Telerik.Security.Permissions;
using Telerik.Web.UI;
using Telerik.Libraries.Resources;

namespace Telerik.Libraries.WebControls.Admin
{
    public class LibraryItemList : ContentItemsList<LibraryItemsView>
    {
        /// <summary>
        /// Embedded resource name of the layout template; the WebSysTemplate attribute on
        /// LayoutTemplatePath reuses it.
        /// </summary>
        public const string LIBRARY_ITEM_LIST_TEMPLATE_NAME = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryItemList.ascx";

        /// <summary>
        /// Kept in step with the library field by the LibraryId setter; InitializeControls and the
        /// data source read both.
        /// </summary>
        private Guid libraryId;
        private ILibrary library;

        /// <summary>
        /// One-based page number shown by both pagers. It is a plain field, so it starts at 1 on
        /// each request unless a pager event sets it before the controls are rebuilt.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Written by libItemsDS_Deleting with the default meta field of the item being deleted.
        /// </summary>
        private string deletedItemName;
        private string itemViewUrl;
        private string itemEditUrl;

        protected override string LayoutTemplateName
        {
            get { return LIBRARY_ITEM_LIST_TEMPLATE_NAME; }
        }

        /// <summary>
        /// Gets or sets the name of the template for the current class. Override this property in the derived class if a template other than the default one should be used.
        /// </summary>
        /// <returns>The full path and name of the template that will be used in this class.
        ///                 </returns>
        [WebSysTemplate(LIBRARY_ITEM_LIST_TEMPLATE_NAME, "LibraryItemList_Template_Desc", "/Libraries/", false, "2008-11-27")]
        public override string LayoutTemplatePath
        {
            get { return base.LayoutTemplatePath; }
            set { base.LayoutTemplatePath = value; }
        }

        public LibraryManager LibManager
        {
            get { return base.Host.LibManager; }
        }

        public Guid LibraryId
        {
            get { return libraryId; }
            set
            {
                // The library is fetched again only when the id actually changes, and Guid.Empty
                // clears it to null.
                if (value != libraryId)
                {
                    libraryId = value;
                    if (libraryId != Guid.Empty)
                        library = LibManager.GetLibrary(LibraryId);
                    else
                        library = null;
                }
            }
        }

        public String ImageViewMode
        {
            get
            {
                // Falls back to "Thumbnails" when nothing is stored in view state. The
                // InitializeControls branches compare against that exact string.
                if (ViewState["imgsViewMode"] == null)
                    return "Thumbnails";
                else
                    return (String)ViewState["imgsViewMode"];
            }
            set { ViewState["imgsViewMode"] = value; }
        }

        public Int32 ItemsPerPage
        {
            get
            {
                // Falls back to 50 items per page when nothing is stored in view state. The pager
                // count and the data source row window both divide by this value.
                if (ViewState["ItemsPerPage"] != null)
                    return (int)ViewState["ItemsPerPage"];
                return 50;
            }
            set { ViewState["ItemsPerPage"] = value; }
        }

        public override String ItemViewUrl
        {
            get
            {
                // Built once per instance and cached, whereas ItemEditUrl builds its command
                // string on every read. The "{#ID#}" token is passed through unchanged.
                if (itemViewUrl == null)
                    itemViewUrl = CreateHostViewCommand<LibraryItemPreview>("{#ID#}");
                return itemViewUrl;
            }
        }

        public override String ItemEditUrl
        {
            get { return CreateHostViewCommand<LibraryItemEdit>("{#ID#}"); }
        }

        /// <summary>
        /// Each of these properties looks its control up by ID in Container on every read; nothing
        /// is cached.
        /// </summary>
        protected virtual HyperLink UploadButton
        {
            get { return Container.GetControl<HyperLink>("createNewButton", true); }
        }

        protected virtual HyperLink BatchEditButton
        {
            get { return Container.GetControl<HyperLink>("batchEditButton", true); }
        }

        protected virtual Repeater ImagesList
        {
            get { return Container.GetControl<Repeater>("imagesList", true); }
        }

        protected virtual ListControl SwitchViewList
        {
            get { return Container.GetControl<ListControl>("switchViewList", true); }
        }

        protected virtual ITextControl SwitchViewLabel
        {
            get { return (ITextControl)Container.GetControl<Control>("switchViewListLabel", true); }
        }

        protected virtual ITextControl TypeLabel
        {
            get { return (ITextControl)Container.GetControl<Control>("typeLabel", true); }
        }

        protected virtual ITextControl LibraryName
        {
            get { return (ITextControl)Container.GetControl<Control>("libraryName", true); }
        }

        protected virtual IButtonControl DeleteLibraryButton
        {
            get { return (IButtonControl)Container.GetControl<Control>("deleteLibrary", true); }
        }

        protected virtual HtmlGenericControl BatchDiv
        {
            get { return Container.GetControl<HtmlGenericControl>("batchDiv", true); }
        }

        protected virtual Pager Pager1
        {
            get { return Container.GetControl<Pager>("pager1", false); }
        }

        protected virtual Pager Pager2
        {
            get { return Container.GetControl<Pager>("pager2", true); }
        }

        protected virtual RadGrid ItemsGrid
        {
            get { return Container.GetControl<RadGrid>("ItemsGrid", true); }
        }

        protected virtual RadCodeBlock RadCodeBlock1
        {
            get { return Container.GetControl<RadCodeBlock>("RadCodeBlock1", false); }
        }

        protected virtual PlaceHolder EmptyWindow
        {
            get { return Container.GetControl<PlaceHolder>("emptyWindow", false); }
        }

        protected virtual MessageControl MessageControl
        {
            get { return Container.GetControl<MessageControl>("message", true); }
        }

        protected virtual HiddenField CultureInfoField
        {
            get { return Container.GetControl<HiddenField>("cultureInfoField", false); }
        }

        protected virtual IButtonControl DeleteGroupButton
        {
            get { return Container.GetControl<IButtonControl>("deleteGroupButton", false); }
        }

        protected virtual IButtonControl MoveGroupButton
        {
            get { return Container.GetControl<IButtonControl>("moveGroupButton", false); }
        }

        protected virtual RadComboBox DestinationLibrariesGrid
        {
            get { return Container.GetControl<RadComboBox>("cmbDestinationLibrariesGrid", false); }
        }

        protected virtual RadComboBox DestinationLibrariesRepeater
        {
            get { return Container.GetControl<RadComboBox>("cmbDestinationLibrariesRepeater", false); }
        }

        protected virtual PlaceHolder GroupOperationsGrid
        {
            get { return Container.GetControl<PlaceHolder>("groupOpsGrid", false); }
        }

        protected virtual PlaceHolder GroupOperationsRepeater
        {
            get { return Container.GetControl<PlaceHolder>("groupOpsRepeater", false); }
        }

        /// <summary>
        /// Holds the comma-separated item IDs that Button_Command splits for group delete and group
        /// move.
        /// </summary>
        protected virtual HiddenField GroupOperationsItemIDs
        {
            get { return Container.GetControl<HiddenField>("listOfIDs", true); }
        }

        protected virtual PlaceHolder GroupSelectionHolder
        {
            get { return Container.GetControl<PlaceHolder>("groupSelectionHolder", true); }
        }

        protected virtual IButtonControl GroupOperationsLink
        {
            get { return Container.GetControl<IButtonControl>("groupOperationsLink", true); }
        }

        protected virtual IButtonControl GroupOperationsDeleteButton1
        {
            get { return Container.GetControl<IButtonControl>("btnDeleteGroupGrid", true); }
        }

        protected virtual IButtonControl GroupOperationsMoveButton1
        {
            get { return Container.GetControl<IButtonControl>("moveGroupGridExpander", true); }
        }

        protected virtual IButtonControl GroupOperationsMoveButton2
        {
            get { return Container.GetControl<IButtonControl>("moveGroupExpander", true); }
        }

        protected virtual PlaceHolder DeleteHolderGrid
        {
            get { return Container.GetControl<PlaceHolder>("deleteHolderGrid", true); }
        }

        protected virtual PlaceHolder DeleteHolderRepeater
        {
            get { return Container.GetControl<PlaceHolder>("deleteHolderRepeater", true); }
        }

        protected virtual PlaceHolder MoveHolderGrid
        {
            get { return Container.GetControl<PlaceHolder>("moveHolderGrid", true); }
        }

        protected virtual PlaceHolder MoveHolderRepeater
        {
            get { return Container.GetControl<PlaceHolder>("moveHolderRepeater", true); }
        }

        protected override void InitializeControls(Control viewContainer)
        {
            // Setting LibraryId loads the library field, which the rest of this method reads for
            // its type, title and ID.
            if (ParentId != Guid.Empty)
                LibraryId = ParentId;

            // The current UI culture's LCID is written as a decimal string into the hidden field
            // when the template has one.
            if ( CultureInfoField != null )
                CultureInfoField.Value = System.Globalization.CultureInfo.CurrentUICulture.LCID.ToString();

            // Restricts the listed content to items whose ParentID equals this list's ParentId.
            FilterBuilder.AddFilter(
                new ContentFilterStatement("ParentID", ParentId.ToString(),
                                           ContentFilter.Condition.Equal, ContentFilter.JoinType.And));

            FilterExpressionField.Text = FilterExpression;
            InitializeSearch();
 
            // The cookie is read only on the first request; on postbacks the mode already stored
            // in view state, or set by the view switch, wins.
            if (!this.Page.IsPostBack)
            {
                HttpCookie imageCookie = HttpContext.Current.Request.Cookies["SfLibImageViewMode"];
                if (imageCookie != null)
                    ImageViewMode = imageCookie.Value;
            }

            // The group-operations link is hidden only when the user has neither Modify nor
            // Delete; each right alone also controls its own pair of holders below.
            if (!LibManager.GetPermission(CrudRights.Modify).CheckDemand() && !LibManager.GetPermission(CrudRights.Delete).CheckDemand())
            {
                ((WebControl)GroupOperationsLink).Visible = false;
            }
            if (!LibManager.GetPermission(CrudRights.Delete).CheckDemand())
            {
                DeleteHolderGrid.Visible = false;
                DeleteHolderRepeater.Visible = false;
            }
            if (!LibManager.GetPermission(CrudRights.Modify).CheckDemand())
            {
                MoveHolderGrid.Visible = false;
                MoveHolderRepeater.Visible = false;
            }
            // Image libraries get the view switch. In thumbnail mode the grid and its code block
            // are hidden and the thumbnail repeater, repeater group operations and selection
            // holder are shown, with items read through LibraryManager.GetImages.
            if (library.TypeName == "Image")
            {
                SwitchViewList.Visible = true;
                SwitchViewList.SelectedValue = ImageViewMode;
                // The handler is attached on every initialization, so the change event reaches
                // SwitchViewList_SelectedIndexChanged on each rebuild.
                SwitchViewList.SelectedIndexChanged += new EventHandler(SwitchViewList_SelectedIndexChanged);
                (SwitchViewLabel as Control).Visible = true;
                if (ImageViewMode == "Thumbnails")
                {
                    ItemsGrid.Visible = false;
                    if (RadCodeBlock1 != null)
                    {
                        RadCodeBlock1.Visible = false;
                    }

                    ImagesList.Visible = true;
                    GroupOperationsGrid.Visible = false;
                    GroupOperationsRepeater.Visible = true;
                    GroupSelectionHolder.Visible = true;
                    SelectContent("GetImages");
                }
            }
            else if (library.TypeName == "Viddler" || library.TypeName == "Video")
            {
                SwitchViewList.Visible = true;
                SwitchViewList.SelectedValue = ImageViewMode;
                SwitchViewList.SelectedIndexChanged += new EventHandler(SwitchViewList_SelectedIndexChanged);
                (SwitchViewLabel as Control).Visible = true;
                if (ImageViewMode == "Thumbnails")
                {
                    ItemsGrid.Visible = false;
                    if (RadCodeBlock1 != null)
                    {
                        RadCodeBlock1.Visible = false;
                    }
                    ImagesList.Visible = true;
                    GroupOperationsGrid.Visible = false;
                    GroupOperationsRepeater.Visible = true;
                    GroupSelectionHolder.Visible = true;
                    SelectContent("GetRawContent");
                }
            }

            ItemsGrid.ItemDataBound += new GridItemEventHandler(ItemsGrid_ItemDataBound);

            TypeLabel.Text = library.TypeName;
            LibraryName.Text = new LibraryInfo(library).Title;

            // Move targets are every other library that LibraryHelper finds compatible with this
            // one. The same list feeds the grid and repeater combo boxes, so both offer the same
            // choices.
            IList destinationLibraries = new List<ILibrary>();
            foreach (ILibrary lib in LibManager.GetAllLibraries())
            {
                if (lib.ID != library.ID && LibraryHelper.CheckExtensionCompatibility(library,lib))
                    destinationLibraries.Add(lib);
            }

            DestinationLibrariesGrid.DataSource = destinationLibraries;
            DestinationLibrariesGrid.DataBind();

            DestinationLibrariesRepeater.DataSource = destinationLibraries;
            DestinationLibrariesRepeater.DataBind();

            // Deleting the whole library checks the Delete right through Manager. The button gets
            // a browser confirm dialog and routes to Button_Command as "DeleteLibrary".
            if (Manager.GetPermission(CrudRights.Delete).CheckDemand())
            {
                (DeleteLibraryButton as LinkButton).OnClientClick = "return confirm('" + Messages.AreYouSureLibraries + "')";
                DeleteLibraryButton.CommandName = "DeleteLibrary";
                DeleteLibraryButton.Command += new CommandEventHandler(Button_Command);
            }
            else
            {
                (DeleteLibraryButton as WebControl).Visible = false;
            }

            if (Manager.GetPermission(CrudRights.Create).CheckDemand())
            {
                // The upload link opens the upload view with this library's ID as the second
                // argument.
                UploadButton.NavigateUrl = CreateHostViewCommand<LibraryItemUpload<LibraryItemsView>>(null, LibraryId.ToString());
            }
            else
            {
                UploadButton.Visible = false;
            }
            if (Manager.GetPermission(CrudRights.Modify).CheckDemand())
            {
                BatchEditButton.NavigateUrl = CreateHostViewCommand<LibraryItemBatchEdit<LibraryItemsView>>(null, LibraryId.ToString());
            }
            else
            {
                BatchDiv.Visible = false;
            }

            {
                MoveGroupButton.CommandName = "GroupMove";
                MoveGroupButton.Command += new CommandEventHandler(Button_Command);
                (MoveGroupButton as WebControl).Attributes["onclick"] = "return confirm('" + Messages.AreYouSure_Move + "');";

                DeleteGroupButton.CommandName = "GroupDelete";
                (DeleteGroupButton as WebControl).Attributes["onclick"] = "return confirm('" + Messages.AreYouSure + "');";
                DeleteGroupButton.Command += new CommandEventHandler(Button_Command);

                GroupOperationsMoveButton1.CommandName = "GroupMove";
                GroupOperationsMoveButton1.Command += new CommandEventHandler(Button_Command);
                (GroupOperationsMoveButton1 as WebControl).Attributes["onclick"] = "return confirm('" + Messages.AreYouSure_Move + "');";

                GroupOperationsDeleteButton1.CommandName = "GroupDelete";
                (GroupOperationsDeleteButton1 as WebControl).Attributes["onclick"] = "return confirm('" + Messages.AreYouSure + "');";
                GroupOperationsDeleteButton1.Command += new CommandEventHandler(Button_Command);
            }

            // The empty-library panel first looks for a child named after the library's Name with
            // keys prefixed by that name. For example, a Name of "Images" looks up "Images_or",
            // "Images_changeSettings" and so on. If that child is missing, it falls back to the
            // "default" child with the unprefixed keys.
            if (EmptyWindow != null)
            {
                LibraryInfo li = new LibraryInfo(library);
                String orKey = li.Name + "_or";
                String changeSettingsKey = li.Name + "_changeSettings";
                String createNewKey = li.Name + "_createNewEmpty";
                String permissionsKey = li.Name + "_managerPermissions";
                Control ctrl = EmptyWindow.FindControl(li.Name);

                if (ctrl == null)
                {
                    ctrl = EmptyWindow.FindControl("default");
                    orKey = "or";
                    changeSettingsKey = "changeSettings";
                    createNewKey = "createNewEmpty";
                    permissionsKey = "managerPermissions";
                }

                if (ctrl != null)
                {
                    ctrl.Visible = true;
                    Control changeSettingsButton = ctrl.FindControl(changeSettingsKey);
                    Control changeSettingsOr = ctrl.FindControl(orKey);
                    Control changeManagerPermissionsBttn = ctrl.FindControl(permissionsKey);
                    Control createNewMessage = ctrl.FindControl(createNewKey);

                    // The settings button and its "or" text are toggled together and only when
                    // both exist. They are shown only with View plus Create or Modify, and the
                    // button then raises "ChangeSettings".
                    if (changeSettingsButton != null && changeSettingsOr != null)
                    {
                        if (LibManager.GetPermission().CheckDemand(CrudRights.View))
                        {
                            if (LibManager.GetPermission().CheckDemand(CrudRights.Create) || LibManager.GetPermission().CheckDemand(CrudRights.Modify))
                            {
                                changeSettingsButton.Visible = true;
                                changeSettingsOr.Visible = true;
                                if (changeSettingsButton is IButtonControl)
                                    (changeSettingsButton as IButtonControl).CommandName = "ChangeSettings";
                            }
                            else
                            {
                                changeSettingsButton.Visible = false;
                                changeSettingsOr.Visible = false;
                            }
                        }
                        else
                        {
                            changeSettingsButton.Visible = false;
                            changeSettingsOr.Visible = false;
                        }
                    }
                    // The permissions button stays visible and raises "SetPermissions" only for
                    // users holding ChangePermissions.
                    if (changeManagerPermissionsBttn != null)
                    {
                        if (!LibManager.GetPermission(CrudRights.ChangePermissions).CheckDemand())
                        {
                            changeManagerPermissionsBttn.Visible = false;
                        }
                        else
                        {
                            (changeManagerPermissionsBttn as IButtonControl).CommandName = "SetPermissions";
                        }
                    }
                    // The "create new" message becomes a link to the upload view for this library
                    // when the user has Create, and is hidden otherwise.
                    if (createNewMessage != null)
                    {
                        if (!LibManager.GetPermission(CrudRights.Create).CheckDemand())
                        {
                            createNewMessage.Visible = false;
                        }
                        else
                        {
                            (createNewMessage as HyperLink).NavigateUrl = CreateHostViewCommand<LibraryItemUpload<LibraryItemsView>>(null, library.ID.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the data source that feeds the thumbnail repeater. methodName names the
        /// LibraryManager select method, and the sort, paging and delete parameter names must match
        /// that method's signature. ObjectCreating hands the data source the existing LibManager
        /// instead of letting it construct one.
        /// </summary>
        protected virtual void SelectContent(string methodName)
        {
            ObjectDataSource dsItems = new ObjectDataSource();
            dsItems.ID = "LibraryItemsDS";
            dsItems.TypeName = "Telerik.Libraries.LibraryManager";
            dsItems.SelectMethod = methodName;
            dsItems.SortParameterName = "sortExp";
            dsItems.MaximumRowsParameterName = "max";
            dsItems.StartRowIndexParameterName = "from";
            dsItems.EnablePaging = (ImageViewMode == "Thumbnails");
            dsItems.DeleteMethod = "DeleteContent";
            // The delete parameter starts as the empty Guid in string form; libItemsDS_Deleting
            // reads the first input parameter as a Guid.
            dsItems.DeleteParameters.Add("id", Guid.Empty.ToString());

            dsItems.Selecting += new ObjectDataSourceSelectingEventHandler(libItemsDS_Selecting);
            dsItems.Deleting += new ObjectDataSourceMethodEventHandler(libItemsDS_Deleting);
            dsItems.Deleted += new ObjectDataSourceStatusEventHandler(libItemsDS_Deleted);
            dsItems.ObjectCreating += new ObjectDataSourceObjectEventHandler(libItemsDS_ObjectCreating);
            dsItems.Selected += new ObjectDataSourceStatusEventHandler(libItemsDS_Selected);

            // The data source is added to this control's children so it takes part in the page
            // lifecycle and the repeater can find it by ID.
            this.Controls.Add(dsItems);

            Pager1.SelectedPage = Pager2.SelectedPage = currentPage;
            // The page count is the library's content count divided by ItemsPerPage, rounded up.
            // For example, 120 items at 50 per page gives ceil(2.4) = 3 pages, and an empty
            // library gives 0.
            Pager1.PageCount = Pager2.PageCount = (int)Math.Ceiling((double)LibManager.ContentCount(LibraryId) / ItemsPerPage);

            Pager1.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);
            Pager2.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);

            // Both pagers are hidden outside thumbnail mode, matching EnablePaging being off
            // there.
            if (ImageViewMode != "Thumbnails")
            {
                Pager1.Visible = Pager2.Visible = false;
            }

            // The repeater binds by data source ID. ItemCreated wires the delete command, and
            // ItemDataBound fills each thumbnail.
            ImagesList.DataSourceID = dsItems.ID;
            ImagesList.ItemCreated += new RepeaterItemEventHandler(ImagesList_ItemCreated);
            ImagesList.ItemDataBound += new RepeaterItemEventHandler(ImagesList_ItemDataBound);
        }

        /// <summary>
        /// Fills one thumbnail's controls. It prefers the staged current state of the item when
        /// LibraryManager returns one, so locks and metadata reflect that state, and checks rights
        /// on that item.
        /// </summary>
        private void RenderThumbList(IContent currentItem, RepeaterItemEventArgs e)
        {
            StagedContent currState = LibManager.GetCurrentState(currentItem.ID, true, true);

            if (currState != null)
                currentItem = currState;

            GlobalPermission contentPermissions = LibManager.GetPermission(currentItem);

            Control ctrl = e.Item.FindControl("editBtn");

            if (ctrl != null && ctrl is HyperLink)
            {
                // Edit is disabled when another user holds the lock or the user lacks Modify on
                // the item. Otherwise it links to the edit view with the item's ID and its
                // library's ID.
                if (IsDisabled(currentItem) || !contentPermissions.CheckDemand(CrudRights.Modify))
                {
                    (ctrl as WebControl).Enabled = false;
                }
                else
                {
                    (ctrl as HyperLink).NavigateUrl = CreateHostViewCommand<LibraryItemEdit>(currentItem.ID.ToString(), currentItem.ParentID.ToString());
                }
            }
            ctrl = e.Item.FindControl("deleteBtn");

            if (ctrl != null && ctrl is IButtonControl)
            {
                // Delete is disabled and styled "deleteDis" under the same lock test or without
                // Delete. Otherwise it confirms in the browser and raises "DeleteItem" with the
                // item's ID as argument.
                if ( IsDisabled(currentItem) || !contentPermissions.CheckDemand(CrudRights.Delete))
                {
                    (ctrl as WebControl).Enabled = false;
                    (ctrl as WebControl).CssClass = "deleteDis";
                }
                else
                {
                    (ctrl as LinkButton).Attributes.Add("onclick", "return confirm('" + Messages.ItemDeleteMsg + "');");
                    (ctrl as IButtonControl).Command += new CommandEventHandler(Button_Command);
                    (ctrl as IButtonControl).CommandName = "DeleteItem";
                    (ctrl as IButtonControl).CommandArgument = currentItem.ID.ToString();
                }
            }

            ctrl = e.Item.FindControl("itemName");

            if (ctrl != null && ctrl is ITextControl)
            {
                // Names longer than 30 characters are cut to the first 30 plus "...". A
                // 42-character name is shown as 33 characters.
                String itemName = (String)currentItem.GetMetaData("Name");

                if (itemName.Length > 30)
                    itemName = itemName.Substring(0, 30) + "...";
                
                (ctrl as ITextControl).Text = itemName;
            }

            ctrl = e.Item.FindControl("itemImage");

            if (ctrl != null && ctrl is HyperLink)
            {
                (ctrl as HyperLink).NavigateUrl = CreateHostViewCommand<LibraryItemPreview>(currentItem.ID.ToString(), currentItem.ParentID.ToString());
            }
        }

        /// <summary>
        /// Returns true only for StagedContent that is locked, whose Modifier differs from the
        /// current user name when compared ordinally ignoring case, and when the current user is
        /// not unrestricted. Null or non-staged content is never disabled.
        /// </summary>
        public virtual bool IsDisabled( IContent currState )
        {
            bool isLocked = false;
            if (currState != null && currState is StagedContent)
                isLocked = ((StagedContent)currState).Locked && !SecurityManager.GetCurrentUserName().Equals(((StagedContent)currState).Modifier, StringComparison.OrdinalIgnoreCase) &&
                !SecurityManager.IsCurrentUserUnrestricted();

            return isLocked;
        }

        protected override string GetFilterListCommand(string filter)
        {
            // Filter links route back to this same list view with the filter as argument.
            return CreateHostViewCommand<LibraryItemList>(filter);
        }

        /// <summary>
        /// Checks for the permission for the specified right.
        /// </summary>       
        protected override bool CheckPermission(int right)
        {
            // Rights are checked against the host's library manager.
            return (Host.LibManager.GetPermission(right)).CheckDemand();
        }
        
        /// <summary>
        /// Manages the changes in the currently selected Page for StandartListView.
        /// </summary>
        protected void Pager_SelectedPageChanged(object sender, EventArgs e)
        {
            // Storing the page and clearing ChildControlsCreated makes the controls build again,
            // so SelectContent and libItemsDS_Selecting use the new page.
            currentPage = ((Pager)sender).SelectedPage;
            ChildControlsCreated = false;
        }

        protected void Button_Command(object sender, CommandEventArgs e)
        {
            // Empty entries are dropped, so a value such as "a,,b," yields two IDs and an empty
            // field yields none. Each remaining entry must parse as a Guid.
            string[] GroupIDs = GroupOperationsItemIDs.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            switch (e.CommandName)
            {
                // After deleting the library the view navigates back to the library list and
                // returns at once, because there is nothing left to rebuild.
                case "DeleteLibrary":
                    LibManager.DeleteLibrary(LibraryId);
                    NavigateRootViewCommand(new Type[]
                    {
                        typeof (LibrariesControlPanel), 
                        typeof (LibrariesView) , 
                        typeof (LibraryList<LibrariesView>)
                    });
                    return;
                case "DeleteItem":
                    LibManager.DeleteContent(new Guid(e.CommandArgument.ToString()));
                    MessageControl.Message = Messages.ItemDeleted;
                    break;
                case "GroupDelete" :
                    foreach (String id in GroupIDs)
                    {
                        this.Manager.DeleteContent(new Guid(id));
                    }
                    break;
                // The destination combo is chosen by which group-operations placeholder is
                // visible, grid or repeater. If its selected value is not a Guid, nothing moves.
                // Otherwise each selected item is reloaded, reparented to the destination and
                // saved.
                case "GroupMove":
                    Guid destLibId;
                    if (!Guid.TryParse((GroupOperationsGrid.Visible ? DestinationLibrariesGrid : DestinationLibrariesRepeater).SelectedValue, out destLibId))
                        break;
                    foreach (String id in GroupIDs)
                    {
                        IContent cnt = this.Manager.GetContent(new Guid(id));
                        cnt.ParentID = destLibId;
                        this.Manager.SaveContent(cnt);
                    }
                    break;
                default:
                    // Unknown commands return without forcing a rebuild.
                    return;
            }
            // Every handled command except library deletion rebuilds the child controls so the
            // list reflects the change.
            ChildControlsCreated = false;
        }

        protected void libItemsDS_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
        {
            // Supplies the existing manager as the instance on which the data source calls its
            // select and delete methods.
            e.ObjectInstance = LibManager;
        }

        protected void libItemsDS_Deleted(object sender, ObjectDataSourceStatusEventArgs e)
        {
        }

        protected void libItemsDS_Deleting(object sender, ObjectDataSourceMethodEventArgs e)
        {
            // Looks up the item by the first input parameter, read as a Guid, and keeps its
            // default meta field value.
            IContent deletedItem = LibManager.GetContent((Guid)e.InputParameters[0]);

            deletedItemName = (string)deletedItem.GetMetaData(LibManager.Provider.DefaultMetaField);
        }

        protected void libItemsDS_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The parent filter is passed only when a library is set; tag and meta-field filters
            // come from the filter builder.
            if (LibraryId != Guid.Empty)
                e.InputParameters["parentIDs"] = new Guid[] { LibraryId };

            e.InputParameters["tagName"] = this.FilterBuilder.ParseTagFilter();
            e.InputParameters["filter"] = this.FilterBuilder.ParseMetaFieldsFilter();
            // The row window is computed from the one-based page. For example, page 3 at 50 per
            // page starts at row 100 and reads at most 50 rows.
            e.Arguments.StartRowIndex = currentPage * ItemsPerPage - ItemsPerPage;
            e.Arguments.MaximumRows = ItemsPerPage;
        }

        protected void libItemsDS_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // The select method's return value is read as a collection. If it has items, the
            // empty-library panel is hidden; if it is null or empty, batch edit is disabled.
            ICollection items = (ICollection)e.ReturnValue;

            if (items != null && items.Count > 0)
            {
                if (EmptyWindow != null)
                    EmptyWindow.Visible = false;
            }
            else
            {
                BatchEditButton.Enabled = false;
            }
        }

        protected void SwitchViewList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The first selected option becomes the view mode and is also kept in a cookie for 30
            // minutes. InitializeControls reads that cookie on the next first request.
            foreach (ListItem item in ((ListControl)sender).Items)
            {
                if (item.Selected)
                {
                    ImageViewMode = item.Value;
                    HttpCookie imageCookie = new HttpCookie("SfLibImageViewMode", item.Value);
                    imageCookie.Expires = DateTime.Now.AddMinutes(30);
                    HttpContext.Current.Response.Cookies.Add(imageCookie);

                    break;
                }
            }

            // Forces a rebuild so the new mode takes effect on this request.
            ChildControlsCreated = false;
        }

        protected void ImagesList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows are ignored; only data and alternating rows are
            // filled.
            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                    IContent itemData = (IContent)e.Item.DataItem;
                    RenderThumbList(itemData, e);

                    ILibrary lib = LibManager.GetLibrary(itemData.ParentID);

                    // Viddler items hold XML in Content. When it deserializes into a VideoElement,
                    // the thumbnail takes its ThumbUrl at a width of 150, and the Height attribute
                    // is removed.
                    if (lib.TypeName == "Viddler")
                    {
                        if (itemData.Content is String)
                        {
                            Image img = (Image)e.Item.FindControl("thumbImage");
                            Telerik.Libraries.MediaProvider.VideoElement videoEl = Telerik.Libraries.MediaProvider.XmlToObject<Telerik.Libraries.MediaProvider.VideoElement>.Deserialize((String)itemData.Content);
                            if (videoEl != null)
                            {
                                img.Width = new Unit(150);
                                img.Attributes.Remove("Height");
                                img.ImageUrl = videoEl.ThumbUrl;
                            }
                        }
                    }
                    else
                    {
                        // Other items use their own thumbnail URL, requested at 150 by 150 with
                        // decreaseOnly, and only when they have thumbnails. This branch also wires
                        // the selection checkbox to the client SelectSingleItem function with its
                        // client ID and the item's ID.
                        Image img = (Image)e.Item.FindControl("thumbImage");
                        if ( itemData.Thumbnails.Count > 0 )
                        img.ImageUrl = itemData.ThumbnailUrl + "?width=150&height=150&decreaseOnly=true";

                        CheckBox CB = (CheckBox)e.Item.FindControl("selectItemCB");
                        if (CB != null)
                        {
                            CB.Attributes["onclick"] = "SelectSingleItem('" + CB.ClientID + "', '" + itemData.ID.ToString() + "');";
                        }
                    }
                    
                    IButtonControl deleteCMD = (IButtonControl)e.Item.FindControl("deleteBtn");
                    if ( deleteCMD != null )
                    {
                        // The delete command argument is set to the bound item's ID even when
                        // RenderThumbList disabled the button.
                        deleteCMD.CommandArgument = (e.Item.DataItem as IContent).ID.ToString();
                    }
                    break;
            }
        }

        protected void ImagesList_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            // ItemCreated runs whenever rows are created, including when a repeater rebuilds rows
            // from view state without binding. Wiring the delete command here lets a postback from
            // that button reach Button_Command.
            switch (e.Item.ItemType)
            {
                case ListItemType.Item:
                case ListItemType.AlternatingItem:
                    IButtonControl ctrl = (IButtonControl)e.Item.FindControl("deleteBtn");
                    if (ctrl != null)
                    {
                        ctrl.CommandName = "DeleteItem";
                        ctrl.Command += new CommandEventHandler(Button_Command);
                    }
                    break;
            }
        }

        /// <summary>
        /// Manages the changes in the currently selected Page for StandartListView.
        /// </summary>
        protected void currentPager_SelectedPageChanged(object sender, EventArgs e)
        {
            // Same steps as Pager_SelectedPageChanged: store the page from the sending pager, then
            // force a rebuild.
            currentPage = ((Pager)sender).SelectedPage;
            ChildControlsCreated = false;
        }

        protected void ItemsGrid_ItemDataBound(object sender, GridItemEventArgs e)
        {
        }
    }
}
