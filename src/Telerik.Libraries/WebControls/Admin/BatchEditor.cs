/*
 * Shows a single paged screen for editing the metadata of many library items at once, plus tags
 * and an optional category shared by all of them. The layout comes from a user-control template
 * loaded into a private container, which finds the buttons, repeater, pagers and editors by ID on
 * first use. Items come from one of two sources: an ObjectDataSource that asks LibraryManager for
 * the selected library's children a page at a time, or a caller-supplied list of content IDs that
 * is paged in memory. The current page and the ID list are kept in control state, and a page
 * change or a new ID list clears ChildControlsCreated so the whole tree is rebuilt. Saving walks
 * the repeater rows, saves each item and applies the shared tags and category, then raises Saved,
 * while the back and cancel buttons raise Cancel.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ComponentModel;
using System.Web.UI.Design;
using Telerik.Framework.Web;
using System.Web;
using Telerik.Libraries.WebControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.WebControls.Tags;
using Telerik.Security.Permissions; using System.Configuration.Provider;
using Telerik.Cms.Engine.WebControls.Categories;
using Resource = Telerik.Libraries.Resources.Messages;

namespace Telerik.Libraries.WebControls.Admin
{
    public class BatchEditor : CompositeControl
    {
        /// <summary>
        /// Keys into the control's Events list for the Cancel and Saved events; only the object
        /// identity matters, not any value.
        /// </summary>
        public static object EventCancelKey = new object();
        public static object EventSavedKey = new object();

        private ITemplate template;
        private BatchEditorContainer container;
        /// <summary>
        /// Cached manager, replaced by the Manager getter whenever its provider name no longer
        /// matches ProviderName.
        /// </summary>
        private LibraryManager manager;
        /// <summary>
        /// True exactly when dataSource is non-null, because both are only set together in the
        /// CustomDataSource setter.
        /// </summary>
        private bool isCustomDataSource = false;
        private IList<Guid> dataSource = null;
        /// <summary>
        /// 1-based page number, persisted in control state and fed both to the pagers and to the
        /// paging arithmetic in both data modes.
        /// </summary>
        private int currentPage = 1;

        /// <summary>
        /// Supplies the type argument for ControlUtils.GetTemplate; instantiating it adds no
        /// controls.
        /// </summary>
        private class DefaultTemplate : ITemplate
        {
            #region ITemplate Members

            public void InstantiateIn(Control container)
            {
            }

            #endregion
        }

        /// <summary>
        /// Exposes the named controls of the instantiated template; each lookup runs on first
        /// access and is cached in its backing field, so the template must be instantiated before
        /// any property is read.
        /// </summary>
        private class BatchEditorContainer : GenericContainer<BatchEditor>
        {
            private IButtonControl backToItemsButton;
            private IButtonControl saveButton1;
            private IButtonControl saveButton2;
            private IButtonControl cancelButton1;
            private IButtonControl cancelButton2;
            private Repeater itemList;
            private TagEditor commonTags;
            private CategoriesField commonCategories;
            private Pager pager1;
            private Pager pager2 = null;
            /// <summary>
            /// Guards LoadOptional so the optional lookups run once; callers test pager2 and
            /// commonCategories for null because the template may leave them out.
            /// </summary>
            private bool optionalLoaded = false;

            public BatchEditorContainer(BatchEditor owner)
                : base(owner)
            {
            }

            public IButtonControl BackToItemsButton
            {
                get
                {
                    if (backToItemsButton == null)
                    {
                        // The control is cast to IButtonControl, so any button type works as long
                        // as it implements that interface; other types make the cast fail.
                        backToItemsButton = (IButtonControl)FindRequiredControl<Control>("backButton");
                    }
                    return backToItemsButton;
                }
            }

            public IButtonControl SaveButton1
            {
                get
                {
                    if (saveButton1 == null)
                    {
                        saveButton1 = (IButtonControl)FindRequiredControl<Control>("saveButton1");
                    }
                    return saveButton1;
                }
            }

            public IButtonControl SaveButton2
            {
                get
                {
                    if (saveButton2 == null)
                    {
                        saveButton2 = (IButtonControl)FindRequiredControl<Control>("saveButton2");
                    }
                    return saveButton2;
                }
            }

            public IButtonControl CancelButton1
            {
                get
                {
                    if (cancelButton1 == null)
                    {
                        cancelButton1 = (IButtonControl)FindRequiredControl<Control>("cancelButton1");
                    }
                    return cancelButton1;
                }
            }

            public IButtonControl CancelButton2
            {
                get
                {
                    if (cancelButton2 == null)
                    {
                        cancelButton2 = (IButtonControl)FindRequiredControl<Control>("cancelButton2");
                    }
                    return cancelButton2;
                }
            }

            public Repeater ItemList
            {
                get
                {
                    if (itemList == null)
                    {
                        itemList = FindRequiredControl<Repeater>("itemList");
                    }
                    return itemList;
                }
            }

            public TagEditor CommonTags
            {
                get
                {
                    if (commonTags == null)
                    {
                        commonTags = FindRequiredControl<TagEditor>("commonTags");
                    }
                    return commonTags;
                }
            }

            /// <summary>
            /// Reading this calls LoadOptional, which resolves both optional controls together on
            /// the first access of either.
            /// </summary>
            public CategoriesField CommonCategories
            {
                get
                {
                    this.LoadOptional();
                    return commonCategories;
                }
            }

            public Pager Pager1
            {
                get
                {
                    if (pager1 == null)
                    {
                        pager1 = FindRequiredControl<Pager>("pager1");
                    }

                    return pager1;
                }
            }

            public Pager Pager2
            {
                get
                {
                    this.LoadOptional();
                    return pager2;
                }
            }

            private void LoadOptional()
            {
                if (!optionalLoaded)
                {
                    pager2 = this.FindOptionalControl<Pager>("pager2");
                    commonCategories = FindOptionalControl<CategoriesField>("commonCategories");

                    optionalLoaded = true;
                }
            }
        }

        public BatchEditor()
        {
        }

        /// <summary>
        /// Kept in ViewState; unset means null, and Manager throws in that case.
        /// </summary>
        public string ProviderName
        {
            get
            {
                object propProviderName = this.ViewState["ProviderName"];
                if (propProviderName == null)
                {
                    return null;
                }
                return (string)propProviderName;
            }
            set
            {
                this.ViewState["ProviderName"] = value;
            }
        }

        /// <summary>
        /// Falls back to the built-in admin template path when no path has been assigned.
        /// </summary>
        public string ControlTemplatePath
        {
            get
            {
                object propProviderName = this.ViewState["ControlTemplatePath"];
                if (propProviderName == null)
                {
                    return "~/Sitefinity/Admin/ControlTemplates/Libraries/BatchEditor.ascx";
                }
                return (string)propProviderName;
            }
            set
            {
                this.ViewState["ControlTemplatePath"] = value;
            }
        }

        public Guid SelectedLibraryID
        {
            get
            {
                // The value is stored as a Guid but read back through ToString and parsed, so a
                // stored string form of a Guid works too; unset gives Guid.Empty.
                object temp = this.ViewState["SelectedLibraryID"];
                if (temp == null)
                {
                    return Guid.Empty;
                }
                return new Guid(temp.ToString());
            }
            set
            {
                this.ViewState["SelectedLibraryID"] = value;
            }
        }

        public LibraryManager Manager
        {
            get
            {
                if (ProviderName == null)
                {
                    throw new ArgumentException(Resource.ProviderNull);
                }
                // Rebuilds the manager when ProviderName changed since the last access, e.g. after
                // switching providers on a reused control instance.
                if (manager == null || manager.Provider.Name != ProviderName)
                {
                    manager = new LibraryManager(ProviderName);
                }
                return manager;
            }
        }

        /// <summary>
        /// Assigning a non-null list switches to in-memory paging over those IDs, and assigning
        /// null returns to the ObjectDataSource path; either way the cleared ChildControlsCreated
        /// makes the next EnsureChildControls rebuild the tree.
        /// </summary>
        public virtual IList<Guid> CustomDataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
                isCustomDataSource = !(value == null);
                ChildControlsCreated = false;
            }
        }

        public int ItemsPerPage
        {
            get
            {
                object ipp = this.ViewState["ItemsPerPage"];
                if (ipp != null)
                {
                    return (int)ipp;
                }

                // Default page size of 25 when none is set; used as the page size and divisor in
                // both data modes.
                return 25;
            }
            set
            {
                this.ViewState["ItemsPerPage"] = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.Page != null)
            {
                // Registering makes ASP.NET call LoadControlState and SaveControlState, so the
                // page number and ID list survive postbacks even with ViewState disabled.
                this.Page.RegisterRequiresControlState(this);
            }
        }

        protected override void LoadControlState(object savedState)
        {
            if (savedState != null)
            {
                // Layout matches SaveControlState: [0] base state, [1] current page, [2] custom ID
                // list or null.
                object[] states = (object[])savedState;
                base.LoadControlState(states[0]);
                this.currentPage = (int)states[1];
                if (states[2] != null)
                {
                    // Restoring through the property rather than the field also sets
                    // isCustomDataSource and marks children for rebuild.
                    this.CustomDataSource = (IList<Guid>)states[2];
                }
            }
        }

        protected override object SaveControlState()
        {
            // The ID list object itself is put into control state, so whatever list is assigned is
            // persisted with the page.
            return new object[] { base.SaveControlState(), this.currentPage, this.dataSource };
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            // Nothing is built unless the View permission demand for the current provider passes.
            Manager.GetPermission(CrudRights.View).Demand();
            container = new BatchEditorContainer(this);
            template = ControlUtils.GetTemplate<DefaultTemplate>(ControlTemplatePath);
            // The template must be in the container before any container property is read, since
            // those look controls up by ID.
            template.InstantiateIn(container);

            // Back and both cancel buttons share the BackToItems command, so Button_Command raises
            // Cancel for any of them.
            container.BackToItemsButton.CommandName = "BackToItems";
            container.BackToItemsButton.Command += new CommandEventHandler(Button_Command);

            container.CancelButton1.CommandName = "BackToItems";
            container.CancelButton1.Command += new CommandEventHandler(Button_Command);

            container.CancelButton2.CommandName = "BackToItems";
            container.CancelButton2.Command += new CommandEventHandler(Button_Command);

            this.Controls.Add(container);

            // Categories are optional in the template; the category and tag editors get the same
            // provider as the items they annotate.
            if (container.CommonCategories != null)
            {
                container.CommonCategories.ProviderName = this.ProviderName;
            }
            container.CommonTags.ProviderName = this.ProviderName;

            // Hooked before any binding, which happens later in this method for custom data or
            // when the repeater binds through DataSourceID.
            container.ItemList.ItemDataBound += new RepeaterItemEventHandler(ItemList_ItemDataBound);

            container.SaveButton1.CommandName = "Save";
            container.SaveButton1.Command += new CommandEventHandler(Button_Command);

            container.SaveButton2.CommandName = "Save";
            container.SaveButton2.Command += new CommandEventHandler(Button_Command);

            // Both pagers start at the persisted page; their change handler stores the new page
            // and requests a rebuild.
            container.Pager1.SelectedPage = currentPage;
            container.Pager1.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);

            if (container.Pager2 != null)
            {
                container.Pager2.SelectedPage = currentPage;
                container.Pager2.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);
            }
            if (!isCustomDataSource)
            {
                // The ObjectDataSource creates a LibraryManager and calls GetChildItems with
                // paging arguments named from and max; ods_Selecting overrides those values on
                // every select.
                ObjectDataSource ods = new ObjectDataSource();
                ods.ID = "itemsDataSource";
                ods.TypeName = "Telerik.Libraries.LibraryManager";
                ods.SelectMethod = "GetChildItems";
                ods.SelectCountMethod = "ContentCount";
                ods.MaximumRowsParameterName = "max";
                ods.StartRowIndexParameterName = "from";
                ods.EnablePaging = true;
                // Added as the Guid's string form; ods_Selecting replaces it with the Guid value
                // itself before the select runs.
                ods.SelectParameters.Add("parentId", TypeCode.Object, SelectedLibraryID.ToString());
                ods.Selecting += new ObjectDataSourceSelectingEventHandler(ods_Selecting);

                ((Control)container).Controls.Add(ods);

                int itemCount = (int)Math.Ceiling((double)Manager.ContentCount(SelectedLibraryID));
                // Page count rounds up, e.g. 60 items at 25 per page gives 2.4, so 3 pages; an
                // empty library gives 0 pages.
                int pCount = (int)Math.Ceiling((double)itemCount / (double)ItemsPerPage);
                container.Pager1.PageCount = pCount;
                if (container.Pager2 != null)
                {
                    container.Pager2.PageCount = pCount;
                }

                // Binding is left to the repeater through its DataSourceID rather than an explicit
                // DataBind here.
                container.ItemList.DataSourceID = ods.ID;
            }
            else
            {

                // IDs whose GetContent returns null are skipped, so the page count reflects found
                // items only, e.g. 30 IDs with 2 missing gives 28 items and Ceiling(28 / 25) = 2
                // pages.
                List<Telerik.Cms.Engine.IContent> data = new List<IContent>(this.CustomDataSource.Count);
                foreach (Guid id in this.CustomDataSource)
                {
                    IContent item = Manager.GetContent(id);
                    if (item != null)
                    {
                        data.Add(item);
                    }
                }
                PagedDataSource pds = new PagedDataSource();
                pds.DataSource = data;
                pds.AllowPaging = true;
                pds.PageSize = ItemsPerPage;
                // PagedDataSource pages are zero-based while currentPage is 1-based, so page 1
                // maps to index 0.
                pds.CurrentPageIndex = currentPage - 1;

                int pCount = (int)Math.Ceiling((double)data.Count / (double)ItemsPerPage);
                container.Pager1.PageCount = pCount;
                if (container.Pager2 != null)
                {
                    container.Pager2.PageCount = pCount;
                }

                container.ItemList.DataSource = pds;
                // Bound immediately here, unlike the ObjectDataSource path.
                container.ItemList.DataBind();
            }
        }

        /// <summary>
        /// Drives paging from the external pagers rather than from the repeater, e.g. 25 per page
        /// on page 3 gives StartRowIndex 25 * 3 - 25 = 50 and MaximumRows 25, so rows 50 to 74.
        /// </summary>
        private void ods_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters["parentId"] = this.SelectedLibraryID;
            e.Arguments.StartRowIndex = this.ItemsPerPage * currentPage - this.ItemsPerPage;
            e.Arguments.MaximumRows = this.ItemsPerPage;
        }

        /// <summary>
        /// Either pager can raise this; the page is read from the sender, and the rebuild pushes it
        /// into both pagers.
        /// </summary>
        private void Pager_SelectedPageChanged(object sender, EventArgs e)
        {
            this.currentPage = ((Pager)sender).SelectedPage;
            this.ChildControlsCreated = false;
        }

        #region Events

        [Category("Action")]
        public event EventHandler<EventArgs> Cancel
        {
            // Handlers live in the Events list under EventCancelKey and are invoked by OnCancel.
            add
            {
                Events.AddHandler(EventCancelKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventCancelKey, value);
            }
        }

        [Category("Action")]
        public event EventHandler<EventArgs> Saved
        {
            add
            {
                Events.AddHandler(EventSavedKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventSavedKey, value);
            }
        }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Handles every command button wired in CreateChildControls, choosing the action by
        /// CommandName alone.
        /// </summary>
        private void Button_Command(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "BackToItems":
                    OnCancel(EventArgs.Empty);
                    break;
                case "Save":
                    // Modify rights are demanded once, before any item is touched.
                    Manager.GetPermission(CrudRights.Modify).Demand();
                    ILibrary library = this.Manager.GetLibrary(SelectedLibraryID);
                    // Only the rows currently in the repeater, i.e. the current page, are saved.
                    foreach (RepeaterItem ri in container.ItemList.Items)
                    {
                        // Each row's meta-field control is looked up by the library's type name
                        // first, with the Default control as the fallback.
                        ContentMetaFields cmf = (ContentMetaFields)ri.FindControl(library.TypeName);
                        if (cmf == null)
                        {
                            cmf = (ContentMetaFields)ri.FindControl("Default");
                        }
                        // ContentID comes from the value set in ItemList_ItemDataBound, and
                        // cmf.SaveContent runs against the staged copy assigned just above.
                        IContent c = Manager.GetStagedContent(cmf.ContentID);
                        cmf.Content = c;
                        cmf.ContentManager = Manager;
                        cmf.SaveContent();
                        if (container.CommonCategories != null)
                        {
                            container.CommonCategories.ContentId = c.ID;
                            // An empty category selection leaves each item's existing category
                            // untouched.
                            if (!String.IsNullOrEmpty(container.CommonCategories.SelectedCategory))
                            {
                                cmf.Content.SetMetaData("Category", container.CommonCategories.SelectedCategory);
                            }
                        }
                        // The manager save comes after the category metadata is set, so the
                        // category change is included in the same save.
                        this.manager.SaveContent((Telerik.Cms.Engine.IContent)cmf.Content);

                        // The shared tag set is written to every item on the page.
                        container.CommonTags.ContentId = c.ID;
                        container.CommonTags.SaveTags(c.ID);
                    }
                    // Saved is raised once, after all rows have been processed.
                    OnSaved(EventArgs.Empty);
                    break;
            }
        }
        /// <summary>
        /// Fills one repeater row: chooses between a thumbnail image and a text info block, then
        /// points the row's meta-field control at the item so Save can read it back later.
        /// </summary>
        private void ItemList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            IContent content = (IContent)e.Item.DataItem;
            // The library is fetched again for every row, because its TypeName drives both the
            // thumbnail choice and the meta-field control.
            ILibrary library = this.Manager.GetLibrary(SelectedLibraryID);
            Image thumb = (Image)e.Item.FindControl("thumbnail");

            if (library.TypeName != "Image")
            {
                // Items in non-image libraries with no thumbnails hide the picture and show the
                // info holder with the file name instead.
                if (content.Thumbnails.Count == 0)
                {
                    thumb.Visible = false;
                    PlaceHolder phImage = (PlaceHolder)e.Item.FindControl("imagePlaceholder");
                    phImage.Visible = false;
                    Control infoHolder = e.Item.FindControl("infoHolder");
                    if (infoHolder != null)
                    {
                        infoHolder.Visible = true;
                        Control ctrl = e.Item.FindControl("itemInfo");
                        // The CSS class is the Extension metadata with its first character
                        // removed, e.g. ".pdf" gives "pdf".
                        if (ctrl != null)
                        {
                            (ctrl as WebControl).CssClass = ((string)content.GetMetaData("Extension")).Remove(0, 1);
                        }
                        ctrl = e.Item.FindControl("itemName");
                        if (ctrl != null && ctrl is ITextControl)
                        {
                            (ctrl as ITextControl).Text = (string)content.GetMetaData("Name");
                        }
                    }
                }
                else
                {
                    // The URL is content URL plus the provider's thumbnail extension plus a query
                    // asking for at most 150 by 150 that only shrinks.
                    thumb.ImageUrl = content.Url + Manager.Provider.ThumbnailExtension + "?width=150&height=150&decreaseOnly=true";
                }
            }
            else
            {
                thumb.ImageUrl = content.Url + Manager.Provider.ThumbnailExtension + "?width=150&height=150&decreaseOnly=true";
            }
            // Image libraries use the control with ID Image and all others use Default.
            string metaContainerID = library.TypeName == "Image" ? library.TypeName : "Default";
            ContentMetaFields metaFields = (ContentMetaFields)e.Item.FindControl(metaContainerID);
            metaFields.Visible = true;
            // Save later reads ContentID back from this same control to load the staged content.
            metaFields.ContentID = content.ID;
            metaFields.ContentManager = Manager;
        }

        #endregion

        #region Event Raising Methods

        private void OnCancel(EventArgs e)
        {
            // The delegate is read from the Events list; with no subscribers nothing is raised.
            EventHandler<EventArgs> handler = (EventHandler<EventArgs>)Events[EventCancelKey];

            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnSaved(EventArgs e)
        {
            EventHandler<EventArgs> handler = (EventHandler<EventArgs>)Events[EventSavedKey];

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
