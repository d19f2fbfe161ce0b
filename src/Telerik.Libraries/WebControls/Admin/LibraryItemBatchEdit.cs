/*
 * Lets a user edit the metadata, a shared category and shared tags of many library items at once,
 * then save them and return to the item list. InitializeControls checks view rights, wires the
 * buttons, tag editor and pagers, and then binds the repeater. It binds either to the library's
 * child items through a paged ObjectDataSource over LibraryManager, or to an explicit list of
 * content ids, which can also come from an upload cookie. ItemList_ItemDataBound sets up each
 * row's thumbnail and meta-field control, and Button_Command on Save writes every row back through
 * staged content. The library id, page size, id list and tags persist in ViewState, while
 * currentPage lives only for the request and is changed by pager events before child controls are
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine;
using Telerik.Libraries.Data;
using Telerik.Security;
using Telerik.Security.Permissions;
using Telerik.Personalization;
using Telerik.Cms.Engine.WebControls.Categories;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Engine.WebControls.Admin;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// A control that is used to batch edit/modify the items of a library.
    /// </summary>
    public class LibraryItemBatchEdit<THost> : ViewModeControl<THost>
        where THost : Control, ILibraryHost
    {
        /// <summary>
        /// Returned by LayoutTemplateName and also used as the key of the WebSysTemplate attribute
        /// on LayoutTemplatePath.
        /// </summary>
        public const string LibraryItemBatchEditTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryItemBatchEdit.ascx";

        #region Protected Members
        protected virtual HyperLink BackToItemsButton
        {
            get { return this.Container.GetControl<HyperLink>("backButton", true); }
        }

        protected virtual IButtonControl CancelButton1
        {
            get { return this.Container.GetControl<IButtonControl>("cancelButton1", true); }
        }

        protected virtual IButtonControl CancelButton2
        {
            get { return this.Container.GetControl<IButtonControl>("cancelButton2", true); }
        }

        /// <summary>
        /// Callers null-check this property and both pagers before use, so a template may leave
        /// them out; the other template controls are used without a null check.
        /// </summary>
        protected virtual CategoriesField CommonCategories
        {
            get { return this.Container.GetControl<CategoriesField>("commonCategories", false); }
        }

        protected virtual IContentTagEditor CommonTags
        {
            get { return this.Container.GetControl<IContentTagEditor>("commonTags", true); }
        }
        
        protected virtual Repeater ItemList
        {
            get { return this.Container.GetControl<Repeater>("itemList", true); }
        }

        protected virtual Pager Pager1
        {
            get { return this.Container.GetControl<Pager>("pager1", false); }
        }

        protected virtual Pager Pager2
        {
            get { return this.Container.GetControl<Pager>("pager2", false); }
        }

        protected virtual IButtonControl SaveButton1
        {
            // Fetched as a plain Control and converted with 'as', so a control that does not
            // implement IButtonControl comes back as null.
            get { return this.Container.GetControl<Control>
                       ("saveButton1", true) as IButtonControl; }
        }

        protected virtual IButtonControl SaveButton2
        {
            get { return this.Container.GetControl<Control>
                       ("saveButton2", true) as IButtonControl; }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Not kept in ViewState: it starts false on every request and becomes true only when the
        /// CustomDataSource setter runs during that request.
        /// </summary>
        private bool isCustomDataSource;
        private IList<Guid> dataSource;
        /// <summary>
        /// One-based page number; it is reset to 1 on each request and changed only by
        /// Pager_SelectedPageChanged.
        /// </summary>
        private int currentPage = 1;
        #endregion

        #region Public Properties

        public LibraryManager LibManager
        {
            get { return Host.LibManager; }
        }

        public static object EventCancelKey = new object();
        /// <summary>
        /// Object identity key for the Saved handlers in the control's Events list; being static,
        /// it is shared by all instances.
        /// </summary>
        public static object EventSavedKey = new object();

        public Guid SelectedLibraryID
        {
            set
            {
                this.ViewState["SelectedLibraryID"] = value;
            }
            get
            {
                // The Guid is read back through its string form, and an unset value yields
                // Guid.Empty.
                object savedValue = this.ViewState["SelectedLibraryID"];
                if (savedValue == null)
                    return Guid.Empty;
                else
                    return new Guid(savedValue.ToString());
            }
        }

        public int ItemsPerPage
        {
            set
            {
                this.ViewState["ItemsPerPage"] = value;
            }
            get
            {
                if (this.ViewState["ItemsPerPage"] != null)
                {
                    return (int)this.ViewState["ItemsPerPage"];
                }
                // Page size falls back to 25 rows when none has been set.
                return 25;
            }
        }

        /// <summary>
        /// The data source property returns a list of Guids which represent the content ids of the content items that need to be edited.
        /// </summary>
        public virtual IList<Guid> CustomDataSource
        {
            get
            {
                // When nothing is stored, a new empty list is returned but not saved, so adding to
                // it has no lasting effect.
                object savedValue = this.ViewState["BatchEditDataSource"];
                if (savedValue == null)
                    return new List<Guid>();
                else
                    return (IList<Guid>)savedValue;
            }
            set
            {
                this.ViewState["BatchEditDataSource"] = value;
                // Assigning null clears the stored list and switches back to library-wide binding.
                isCustomDataSource = value != null;
                // Clearing ChildControlsCreated makes ASP.NET rebuild the child controls, so
                // InitializeControls runs again against the new source.
                ChildControlsCreated = false;
            }
        }

        /// <summary>
        /// The Tags common for all content items with provided Ids
        /// </summary>
        public List<string> SelectedTags
        {
            get
            {
                // Stays null until the tag editor raises Changed; Save passes whatever value is
                // here to SaveTags for every item.
                object savedValue = this.ViewState["SelectedTags"];
                if (savedValue != null)
                    return (List<string>)savedValue;
                else return null; 
            }
            set
            {
                this.ViewState["SelectedTags"] = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets the layout template name
        /// </summary>
        protected override string LayoutTemplateName
        {
            get { return LibraryItemBatchEditTemplateName; }
        }

        /// <summary>
        /// Gets the key of the additional template, which is the name of the library provider.
        /// </summary>
        protected override string AdditionalTemplateKey
        {
            // The provider name selects a provider-specific variant of the layout template.
            get { return this.LibManager.Provider.Name; }
        }

        /// <summary>
        /// Gets or sets the path of the template to be user as layout of this control. By setting this property you overwrite the
        /// ILayoutControl.LayoutTemplateName property and specify directly the physical path to a template.
        /// </summary>
        [WebSysTemplate(LibraryItemBatchEditTemplateName, "LibraryItemBatchEdit_Template_Desc", "/Libraries/", false, "2008-11-27")]
        public override string LayoutTemplatePath
        {
            get
            {
                // A host-supplied ParentId overrides any library id already in ViewState.
                if (this.ParentId != Guid.Empty)
                    SelectedLibraryID = ParentId;

                ILibrary library = LibManager.GetLibrary(SelectedLibraryID);

                if (library != null)
                {
                    LibraryInfo info = new LibraryInfo(library);
                    // A batch-edit template path set on the library wins; otherwise the base path
                    // is used.
                    if (!string.IsNullOrEmpty(info.LibraryItemBatchEditTemplatePath))
                    {
                        return info.LibraryItemBatchEditTemplatePath;
                    }
                }

                return base.LayoutTemplatePath;
            }
            set
            {
                base.LayoutTemplatePath = value;
            }
        }

        #region Injection Point Implementation

        /// <summary>
        /// Initializes the components of the batch edit control
        /// </summary>
        /// <param name="viewContainer"></param>
        protected override void InitializeControls(Control viewContainer)
        {
            // Demand throws when the current user lacks view rights, so nothing below runs for
            // such a user.
            this.LibManager.GetPermission(CrudRights.View).Demand();
            if (ParentId != Guid.Empty && SelectedLibraryID == Guid.Empty)
                SelectedLibraryID = ParentId;

            // The back link opens LibraryItemList for the same library.
            this.BackToItemsButton.NavigateUrl = this.CreateHostViewCommand<LibraryItemList>(null, SelectedLibraryID.ToString());

            // These command names are what Button_Command switches on; all four buttons share that
            // one handler.
            this.CancelButton1.CommandName = "Cancel";
            this.CancelButton2.CommandName = "Cancel";
            this.CancelButton1.Command += new CommandEventHandler(Button_Command);
            this.CancelButton2.Command += new CommandEventHandler(Button_Command);

            if (this.CommonCategories != null)
            {
                this.CommonCategories.ProviderName = this.LibManager.Provider.Name;
            }

            this.CommonTags.ProviderName = this.LibManager.Provider.Name;
            // Changed stores the chosen tags in ViewState so they survive until Save is clicked.
            this.CommonTags.Changed += new ContentTagEditor.ChangedEventHandler(CommonTags_Changed);

            this.ItemList.ItemDataBound += new RepeaterItemEventHandler(ItemList_ItemDataBound);
            
            this.SaveButton1.CommandName = "Save";
            this.SaveButton1.Command += new CommandEventHandler(Button_Command);

            this.SaveButton2.CommandName = "Save";
            this.SaveButton2.Command += new CommandEventHandler(Button_Command);

            if (this.Pager1 != null)
            {
                // Both pagers show the same page, because both are set from currentPage and both
                // report to the same handler.
                this.Pager1.SelectedPage = currentPage;
                this.Pager1.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);

            }

            if (this.Pager2 != null)
            {
                this.Pager2.SelectedPage = currentPage;
                this.Pager2.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);
            }

            // The cookie holds comma-separated content ids; when present, it replaces any other
            // item source for this request.
            HttpCookie newCookie = HttpContext.Current.Request.Cookies["SitefinityLibUploadedItems"];
            if (newCookie != null)
            {
                // Each piece must be a valid Guid string, or the Guid constructor throws
                // FormatException.
                string[] itemIds = newCookie.Value.Split(',');
                CustomDataSource = new List<Guid>(itemIds.Length);
                foreach (string item in itemIds)
                {
                    // Each Add goes through the getter, which returns the list just stored in
                    // ViewState, so the ids collect there.
                    CustomDataSource.Add(new Guid(item));
                }
            }

            if (!isCustomDataSource)
            {
                // The ObjectDataSource calls GetChildItems(parentId, from, max) and ContentCount
                // on LibManager; paging values come from ods_Selecting.
                ObjectDataSource ods = new ObjectDataSource();
                ods.ID = "itemsDataSource";
                ods.TypeName = "Telerik.Libraries.LibraryManager";
                ods.SelectMethod = "GetChildItems";
                ods.SelectCountMethod = "ContentCount";
                ods.MaximumRowsParameterName = "max";
                ods.StartRowIndexParameterName = "from";
                ods.EnablePaging = true;
                ods.SelectParameters.Add("parentId", System.TypeCode.Object, SelectedLibraryID.ToString());
                ods.Selecting += new ObjectDataSourceSelectingEventHandler(ods_Selecting);
                // ObjectCreating hands the data source the existing LibManager rather than letting
                // it construct its own.
                ods.ObjectCreating += new ObjectDataSourceObjectEventHandler(ods_ObjectCreating);
                // Added to Controls so the repeater can find it through DataSourceID.
                Controls.Add(ods);

                int items = (int)Math.Ceiling(LibManager.ContentCount(SelectedLibraryID) + 0.0);

                // Page count is rounded up: for example, 60 items at 25 per page gives 2.4, so 3
                // pages; an empty library gives 0 pages.
                double pages = items / (double)ItemsPerPage;
                int pageCount = (int)Math.Ceiling(pages); ;
                if (this.Pager1 != null)
                {
                    this.Pager1.PageCount = pageCount;
                }
                if (this.Pager2 != null)
                {
                    this.Pager2.PageCount = pageCount;
                }

                ItemList.DataSourceID = ods.ID;
            }
            else
            {
                // Ids whose content cannot be found are skipped, so the page count reflects only
                // items that were loaded.
                List<IContent> items = new List<IContent>(CustomDataSource.Count);

                foreach (Guid id in CustomDataSource)
                {
                    IContent item = LibManager.GetContent(id);
                    if (item != null)
                        items.Add(item);
                }

                PagedDataSource pds = new PagedDataSource();
                pds.DataSource = items;
                pds.AllowPaging = true;
                pds.PageSize = this.ItemsPerPage;
                // PagedDataSource indexes pages from zero: page 2 at 25 per page shows items 25 to
                // 49.
                pds.CurrentPageIndex = currentPage - 1;
                int pageCount = (int)Math.Ceiling(items.Count / (double)this.ItemsPerPage);
                if (Pager1 != null)
                {
                    Pager1.PageCount = pageCount;
                }
                if (Pager2 != null)
                {
                    Pager2.PageCount = pageCount;
                }

                ItemList.DataSource = pds;
                // This branch binds at once, whereas the ObjectDataSource branch binds when the
                // repeater asks for its data.
                ItemList.DataBind();
            }
        }
        #endregion

        protected void CommonTags_Changed(object sender, ContentTagEditor.TagEditorChangedEventArgs e)
        {
            SelectedTags = e.selectedTags;
        }


        void ods_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
        {
            // Reuses the host's manager so queries go through the same provider as the rest of the
            // control.
            e.ObjectInstance = LibManager;
        }

        protected void Pager_SelectedPageChanged(object sender, EventArgs e)
        {
            // The sender must be a Pager; the rebuild triggered on the next line binds the newly
            // chosen page.
            currentPage = (sender as Pager).SelectedPage;
            this.ChildControlsCreated = false;
        }

        /// <summary>
        /// On command select the proper action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="command"></param>
        protected void Button_Command(object sender, CommandEventArgs command)
        {
            // Save writes every shown row and then returns to the list; Cancel only clears the
            // upload cookie and returns; any other command is ignored.
            switch (command.CommandName)
            {
                case "Save":
                    // demand modify permissions on all of the included items
                    foreach (Guid includedItemId in CustomDataSource) 
                    {
                        // Every demand runs before any write, so one missing modify right stops
                        // the save before any item changes.
                        LibManager.GetPermission(includedItemId, CrudRights.Modify).Demand();
                    }

                    ILibrary library = LibManager.GetLibrary(SelectedLibraryID);

                    foreach (RepeaterItem item in ItemList.Items)
                    {
                        // The control is looked up by the library's type name, with "Default" as
                        // the fallback; this matches the key ItemList_ItemDataBound made visible.
                        ContentMetaFields metaFields = (ContentMetaFields)item.FindControl(library.TypeName);
                        if (metaFields == null)
                            metaFields = (ContentMetaFields)item.FindControl("Default");

                        // The content id was stored on the meta-field control during data binding;
                        // the staged copy is loaded, changed, and then saved below.
                        IContent content = LibManager.GetStagedContent(metaFields.ContentID);
                        metaFields.Content = content;
                        metaFields.ContentManager = LibManager;
                        metaFields.SaveContent();
                        
                        if (CommonCategories != null)
                        {
                            CommonCategories.ContentId = content.ID;
                            // The category is written only when one is selected, so an empty
                            // choice leaves each item's existing category alone.
                            if (!string.IsNullOrEmpty(CommonCategories.SelectedCategory))
                            {
                                metaFields.Content.SetMetaData("Category", CommonCategories.SelectedCategory);
                            }
                        }

                        // The staged content is saved after both the field values and the category
                        // have been applied to it.
                        LibManager.SaveContent((StagedContent)metaFields.Content);

                        CommonTags.ContentId = content.ID;


                        
                        // Every item receives the same tag list taken from the common tag editor.
                        LibManager.SaveTags(content.ID, SelectedTags);
                    }

                    // Saved is raised once, after all rows have been written and before the cookie
                    // is removed and the page navigates away.
                    OnSaved(new EventArgs());

                    // delete the cookie that contains the ID's of the uploaded items
                    HttpCookie newCookie = HttpContext.Current.Request.Cookies["SitefinityLibUploadedItems"];
                    if (newCookie != null)
                    {
                        // Giving the cookie a past expiry makes the browser delete it, so the
                        // upload list is not picked up again on later requests.
                        newCookie.Expires = System.DateTime.Now.AddDays(-1);
                        HttpContext.Current.Response.Cookies.Add(newCookie);
                    }

                    // Goes back to LibraryItemList for the library that was being edited.
                    this.NavigateHostCommand<LibraryItemList>(null, this.SelectedLibraryID.ToString(), string.Empty);
                    break;
                case "Cancel":

                    // delete the cookie that contains the ID's of the uploaded items
                    // this is needed because the user requested the cancel command 
                    // and so no uploaded item is needed
                    HttpCookie cookie = HttpContext.Current.Request.Cookies["SitefinityLibUploadedItems"];
                    if (cookie != null)
                    {
                        // Same expiry step as in Save, so cancelled uploads are not offered for
                        // batch editing again.
                        cookie.Expires = System.DateTime.Now.AddDays(-1);
                        HttpContext.Current.Response.Cookies.Add(cookie);
                    }

                    // if the user chooses to cancel the batch operation, the uploaded
                    // items are not usefull and so we navigate to the libraryItemList without doing 
                    // anything else with the uploaded items
                    this.NavigateHostCommand<LibraryItemList>(null, SelectedLibraryID.ToString(), string.Empty);
                    break;
                default:
                    return;
            }
        }

        protected void ItemList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Both binding modes supply IContent rows, so this cast holds for library items and
            // for custom id lists alike.
            IContent item = (IContent)e.Item.DataItem;

            var library = LibManager.GetLibrary(SelectedLibraryID);

            Image thumbnail = (Image)e.Item.FindControl("thumbnail");

            // Image libraries always show a thumbnail, while other libraries show one only when
            // the item has thumbnails.
            if (library.TypeName != "Image")
            {
                if (item.Thumbnails.Count == 0)
                {
                    // Without thumbnails, the image area is hidden and an info block with the file
                    // name is shown instead.
                    thumbnail.Visible = false;

                    // hide the image placeholder for non-image libraries
                    PlaceHolder imagePlaceholder = (PlaceHolder)e.Item.FindControl("imagePlaceholder");
                    imagePlaceholder.Visible = false;

                    // show the info placeholder
                    Control ip = e.Item.FindControl("infoHolder");
                    if (ip != null)
                    {
                        ip.Visible = true;
                        Control itemInfo = e.Item.FindControl("itemInfo");
                        if (itemInfo != null)
                        {
                            (itemInfo as WebControl).CssClass = Convert.ToString(item.GetMetaData("Extension")).TrimStart('.');
                        }

                        itemInfo = e.Item.FindControl("itemName");
                        if (itemInfo != null && itemInfo is ITextControl)
                        {
                            (itemInfo as ITextControl).Text = (string)item.GetMetaData("Name");
                        }
                    }
                }
                else
                {
                    // The thumbnail URL asks for at most 150 by 150 pixels and allows only
                    // shrinking, never enlarging.
                    thumbnail.ImageUrl = item.Url + LibManager.Provider.ThumbnailExtension + "?width=150&height=150&decreaseOnly=true";
                }
            }
            else
            {
                thumbnail.ImageUrl = item.Url + LibManager.Provider.ThumbnailExtension + "?width=150&height=150&decreaseOnly=true";
            }

            // Image libraries use the "Image" meta-field control and all others use "Default";
            // Save looks them up the same way.
            string metaFieldsKey = (library.TypeName == "Image" ? library.TypeName : "Default");
            ContentMetaFields metaFieldFields = (ContentMetaFields)e.Item.FindControl(metaFieldsKey);
            metaFieldFields.Visible = true;
            // Storing the content id here is what lets Save later load the matching staged content
            // for this row.
            metaFieldFields.ContentID = item.ID;
            metaFieldFields.ContentManager = LibManager; 
        }

        protected void ods_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["parentId"] = this.SelectedLibraryID;
            // This overrides the ObjectDataSource's own paging values: for example, page 3 at 25
            // per page starts at row 50 and takes 25 rows.
            e.Arguments.StartRowIndex = this.ItemsPerPage * currentPage - this.ItemsPerPage;
            e.Arguments.MaximumRows = this.ItemsPerPage;
        }

        /// <summary>
        /// Occurs when the user clicks the Save button on the batch edit items dialog.
        /// </summary>
        [
        Category("Action")
        ]
        public event EventHandler<EventArgs> Saved
        {
            // Handlers are stored in the control's Events list under EventSavedKey instead of in a
            // delegate field.
            add { Events.AddHandler(EventSavedKey, value); }
            remove { Events.RemoveHandler(EventSavedKey, value); }
        }

        /// <summary>
        /// Raises the <see cref="Saved"/> event.
        /// </summary>
        private void OnSaved(EventArgs e)
        {
            // Looks up the combined handler for EventSavedKey and calls it only when at least one
            // handler is attached.
            EventHandler<EventArgs> handlers = (EventHandler<EventArgs>)Events[EventSavedKey];
            if (handlers != null)
                handlers(this, e);
        }
    }
}
