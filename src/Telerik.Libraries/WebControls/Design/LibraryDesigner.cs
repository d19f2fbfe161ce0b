/*
 * Base design-time editor for library view controls: it builds an editing panel from a layout
 * template and writes edits back to the designed LibraryViewBase. CreateChildControls clears its
 * controls, calls InitializeComponent to create the container, take the designed control and
 * instantiate the template, then calls CreateDesignerControls only when a designed control exists,
 * and finally adds the container. CreateDesignerControls prepares a LibraryManager, binds the
 * paging controls and the parent selector, then binds list and single-item checkboxes when
 * EnableListMode or EnableSingleMode is set. The change handlers pass each edited control to
 * UpdateProperty and raise OnPropertyChanged, and a change in the parent selection is turned into
 * a ParentID filter on the component. Subclasses override InitializeComponent to supply their own
 * container and set the mode flags before calling the base CreateDesignerControls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Framework.Web;
using Telerik.Framework.Web.Design;
using Telerik.Libraries.Resources;
using Telerik.Web.UI;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.WebControls;
using Telerik.Security;
using Telerik.Framework;
using Telerik.Cms.Engine.ContentViewFiltering;

namespace Telerik.Libraries.WebControls.Design
{
    [Obsolete("LibraryDesigner is no more in use.")]
	public class LibraryDesigner : ControlDesigner
    {
        #region Construction
        /// <summary>
        /// The library type only decides the parent selector's target, "Image" or "File".
        /// </summary>
        public LibraryDesigner(LibraryType libraryType)
        {
            this.libraryType = libraryType;
        }
        #endregion

		#region Protected fields
		/// <summary>
		/// Both off by default; subclasses switch them on in CreateDesignerControls before calling
		/// the base version.
		/// </summary>
		protected bool EnableListMode = false;
		protected bool EnableSingleMode = false;
		#endregion

		#region Properties
        /// <summary>
        /// The ITemplate instance corresponding to the <see cref="LayoutTemplatePath"/> template.
        /// </summary>
        public ITemplate ItemTemplate
        {
            get
            {
                // Loaded once and cached until the setter replaces it; because ProviderNameImpl
                // reads the component, InitializeComponent assigns the component before first
                // touching this property.
                if (itemTemplate == null)
                    itemTemplate = ControlUtils.GetTemplate(
                        this.LayoutTemplatePath,
                        this.LayoutTemplateName,
                        GetType(),
                        GetType(),
                        GetType(),
                        ProviderNameImpl
                        );
                return itemTemplate;
            }
            set { itemTemplate = value; }
        }

        /// <summary>
        /// Gets the layout template path
        /// </summary>
        [WebSysTemplate(
             layoutTemplateName,
              "LibraryDesigner_LayoutTemplate_Desc",
              "/Libraries/",
              false,
              "2008-02-05"
        )]
        public override string LayoutTemplatePath
        {
            // Redeclared only to carry this class's WebSysTemplate attribute; get and set go
            // straight to the base.
            get { return base.LayoutTemplatePath; }
            set { base.LayoutTemplatePath = value; }
        }

        /// <summary>
        /// Gets the name of the embedded layout template.
        /// </summary>
        protected override string LayoutTemplateName
        {
            get { return layoutTemplateName; }
        }
        #endregion

		#region Other Protected
		protected LibraryDesignerContainer ItemContainer
		{
			get { return container; }
			set { container = value; }
		}

		/// <summary>
		/// The actual component being designed
		/// </summary>
		protected LibraryViewBase Component
		{
			get { return component; }
			set { component = value; }
		}

		/// <summary>
		/// Instance of LibraryManager class
		/// </summary>
		protected LibraryManager Manager
		{
			get { return manager; }
			set { manager = value; }
		}

        protected string ProviderNameImpl
        {
            get 
            { 
                // Falls back to the default content provider when there is no component yet or its
                // ProviderName is null or empty; for example, a component with ProviderName ""
                // yields LibraryManager.DefaultContentProvider.
                if (this.component == null || String.IsNullOrEmpty(this.component.ProviderName))
            	{
            		return LibraryManager.DefaultContentProvider;
            	}
            	return this.component.ProviderName;
            }
        }
		#endregion

		#region Create layout
        /// <summary>
        /// Left empty so no outer begin or end tag is written around the container.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }
		#endregion
        #region CreateChildControls

        protected override void CreateChildControls()
        {
            // Clearing first keeps a repeated call from stacking a second container next to the
            // first.
            Controls.Clear();
            InitializeComponent();

            // Without a designed control only the bare template is added, with no values loaded
            // and no handlers attached.
            if (DesignedControl != null)
                CreateDesignerControls();

            Controls.Add(container);
        }

        protected virtual void InitializeComponent()
        {
            container = new LibraryDesignerContainer(this);

			if (DesignedControl != null)
				component = (LibraryViewBase)DesignedControl;

			ItemTemplate.InstantiateIn(container);
        }

        protected virtual void CreateDesignerControls()
        {
			// The manager is reused across calls and only recreated when missing or when the
			// component's provider has changed.
			if (this.manager == null || this.manager.Provider.Name != ProviderNameImpl)
			{
				this.manager = new LibraryManager(ProviderNameImpl);
			}

            container.AllowPaging.CheckedChanged += new EventHandler(Chk_CheckedChanged);
            container.AllowPaging.Checked = component.AllowPaging;

            container.ItemsPerPage.TextChanged += new EventHandler(Txt_TextChanged);
            container.ItemsPerPage.Text = component.ItemsPerPage.ToString();
            // With paging off the box shows "0" and gets the "disabled" CSS class; the cast
            // requires the template's ItemsPerPage control to be a WebControl.
            if (!container.AllowPaging.Checked)
            {
                container.ItemsPerPage.Text = "0";
                ((WebControl)container.ItemsPerPage).CssClass = "disabled";
            }
            // The builder reads the component's existing parent filter, so the selector opens with
            // the libraries already chosen.
            ContentFilterBuilder filter = new ContentFilterBuilder(this.component);
            if(container.GuidSelector != null)
            {
                container.GuidSelector.SelectedValues = new List<Guid>(filter.ParseParentsFilter());
                container.GuidSelector.ProviderName = component.ProviderName;
                // Any type other than Image, including Files, targets "File".
                container.GuidSelector.SelectorTarget = this.libraryType == LibraryType.Image ? "Image" : "File";
                container.GuidSelector.Changed += new EventHandler(GuidSelector_Changed);
            }

			if (this.EnableListMode)
			    this.CreateDesignerListModeControls();
			
			if (this.EnableSingleMode)
				this.CreateDesignerSingleModeControls();
        }

        protected virtual void CreateDesignerListModeControls()
        {
            container.EnableTitleInList.CheckedChanged += new EventHandler(Chk_CheckedChanged);
            container.EnableTitleInList.Checked = component.EnableTitleInList;

            container.EnableAuthorInList.CheckedChanged += new EventHandler(Chk_CheckedChanged);
            container.EnableAuthorInList.Checked = component.EnableAuthorInList;

            container.EnableUploadDateInList.CheckedChanged += new EventHandler(Chk_CheckedChanged);
            container.EnableUploadDateInList.Checked = component.EnableUploadDateInList;

            container.EnableTagsInList.CheckedChanged += new EventHandler(Chk_CheckedChanged);
            container.EnableTagsInList.Checked = component.EnableTagsInList;
        }

        protected virtual void CreateDesignerSingleModeControls()
        {
          container.EnableTitleInSingleItem.CheckedChanged += new EventHandler(Chk_CheckedChanged);
          container.EnableTitleInSingleItem.Checked = component.EnableTitleInSingleItem;

          container.EnableAuthorInSingleItem.CheckedChanged += new EventHandler(Chk_CheckedChanged);
          container.EnableAuthorInSingleItem.Checked = component.EnableAuthorInSingleItem;

          container.EnableUploadDateInSingleItem.CheckedChanged += new EventHandler(Chk_CheckedChanged);
          container.EnableUploadDateInSingleItem.Checked = component.EnableUploadDateInSingleItem;

          container.EnableTagsInSingleItem.CheckedChanged += new EventHandler(Chk_CheckedChanged);
          container.EnableTagsInSingleItem.Checked = component.EnableTagsInSingleItem;
        }
        #endregion

        #region Events

        protected void Txt_TextChanged(object sender, EventArgs e)
        {
            // The sender is the control that changed; UpdateProperty gets it with the component
            // before the property-changed notification is raised.
            this.UpdateProperty(sender, component);
            OnPropertyChanged(EventArgs.Empty);
        }

        protected void Ddl_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateProperty(sender, component);
            OnPropertyChanged(EventArgs.Empty);
        }

        protected void Chk_CheckedChanged(object sender, EventArgs e)
        {
            UpdateProperty(sender, component);
            // Runs after every checkbox change, not only the paging one; e.g. unchecking
            // AllowPaging while ItemsPerPage is 10 stores 0.
            if (!component.AllowPaging)
            {
                component.ItemsPerPage = 0;
            }
            OnPropertyChanged(EventArgs.Empty);
        }

        protected virtual void GuidSelector_Changed(object sender, EventArgs e)
        {
            ContentFilterBuilder builder = new ContentFilterBuilder(component);
            // The selected GUIDs are joined with commas into one ParentID equality statement; an
            // empty selection gives an empty ids string.
            string ids = builder.GenerateCommaDelimitedString<Guid>(container.GuidSelector.SelectedValues);
            ContentFilterStatement fsStaelement = new ContentFilterStatement("ParentID", ids, ContentFilter.Condition.IsEqualTo, ContentFilter.JoinType.And);
            // Selecting all items or nothing removes the parent filter and clears ParentIDs, which
            // requires the component to also be a ContentBasic; otherwise the filter is added.
            if (container.GuidSelector.SelectAllItems || string.IsNullOrEmpty(ids))
            {
                builder.RemoveFilter(fsStaelement);
                ((ContentBasic)component).ParentIDs = new Guid[] { };
            }
            else if(!string.IsNullOrEmpty(ids))
            {
                builder.AddFilter(fsStaelement);
            }
            OnPropertyChanged(EventArgs.Empty);
        }
        #endregion

		#region Private fields & constants
		/// <summary>
		/// Embedded template name taken from the LibrariesTemplates constants.
		/// </summary>
		private const string layoutTemplateName = LibrariesTemplates.Backend.LibraryControlDesigner;
        private ITemplate itemTemplate;
        private LibraryDesignerContainer container;
        private LibraryViewBase component;
        private LibraryManager manager;
        LibraryType libraryType;
		#endregion

		#region ItemContainer
		/// <summary>
		/// Exposes the template's editing controls by ID; AllowPaging and ItemsPerPage are looked
		/// up on every access, the checkboxes and selector once and then cached.
		/// </summary>
		protected class LibraryDesignerContainer : GenericContainer<LibraryDesigner>
		{
			#region Construction
			public LibraryDesignerContainer(LibraryDesigner owner)
				: base(owner, true)
			{ }
			#endregion

			#region Properties
			public ICheckBoxControl AllowPaging
			{
				get { return GetControl<ICheckBoxControl>("AllowPaging", true); }
			}

			public IEditableTextControl ItemsPerPage
			{
				get { return GetControl<IEditableTextControl>("ItemsPerPage", true); }
			}

			#region Content List Mode
            public ICheckBoxControl EnableTitleInList
            {
                get
                {
                    if (enableTitleInList == null)
                        enableTitleInList = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableTitleInList", true);
                    return enableTitleInList;
                }
            }

            public ICheckBoxControl EnableAuthorInList
            {
                get
                {
                    if (enableAuthorInList == null)
                        enableAuthorInList = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableAuthorInList", true);
                    return enableAuthorInList;
                }
            }

            public ICheckBoxControl EnableUploadDateInList
            {
                get
                {
                    if (enableUploadDateInList == null)
                        enableUploadDateInList = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableUploadDateInList", true);
                    return enableUploadDateInList;
                }
            }

            public ICheckBoxControl EnableTagsInList
            {
                get
                {
                    if (enableTagsInList == null)
                        enableTagsInList = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableTagsInList", true);
                    return enableTagsInList;
                }
            }
			#endregion

            #region Content Single Mode
            public ICheckBoxControl EnableTitleInSingleItem
            {
                get
                {
                    if (enableTitleInSingleItem == null)
                        enableTitleInSingleItem = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableTitleInSingleItem", true);
                    return enableTitleInSingleItem;
                }
            }

            public ICheckBoxControl EnableAuthorInSingleItem
            {
                get
                {
                    if (enableAuthorInSingleItem == null)
                        enableAuthorInSingleItem = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableAuthorInSingleItem", true);
                    return enableAuthorInSingleItem;
                }
            }

            public ICheckBoxControl EnableUploadDateInSingleItem
            {
                get
                {
                    if (enableUploadDateInSingleItem == null)
                        enableUploadDateInSingleItem = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableUploadDateInSingleItem", true);
                    return enableUploadDateInSingleItem;
                }
            }

            public ICheckBoxControl EnableTagsInSingleItem
            {
                get
                {
                    if (enableTagsInSingleItem == null)
                        enableTagsInSingleItem = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableTagsInSingleItem", true);
                    return enableTagsInSingleItem;
                }
            }
            #endregion

            #region Library Parent Selector

            /// <summary>
            /// Looked up with FindRequiredControl under the ID GuidSelector and cached after the
            /// first access.
            /// </summary>
            public ValueSelector<Guid> GuidSelector
            {
                get
                {
                    if (guidSelector == null)
                        guidSelector = FindRequiredControl<ValueSelector<Guid>>("GuidSelector");

                    return guidSelector;
                }
            }
            #endregion
			#endregion

			#region Private fields & constants
			private ICheckBoxControl allowPaging;
			private IEditableTextControl itemsPerPage;

            #region Library List Mode
            private ICheckBoxControl enableTitleInList;
            private ICheckBoxControl enableAuthorInList;
            private ICheckBoxControl enableUploadDateInList;
            private ICheckBoxControl enableTagsInList;
            #endregion

            #region Library Single Mode
            private ICheckBoxControl enableTitleInSingleItem;
            private ICheckBoxControl enableAuthorInSingleItem;
            private ICheckBoxControl enableUploadDateInSingleItem;
            private ICheckBoxControl enableTagsInSingleItem;
            #endregion

            #region Library Parent selector
            private ValueSelector<Guid> guidSelector;
            #endregion
			#endregion
		}
		#endregion

        #region Private methods

        /// <summary>
        /// Template that adds no controls; the subclasses' default templates derive from it.
        /// </summary>
        protected class DefaultLibraryDesignerTemplate : ITemplate
        {
            #region ITemplate Members

            public void InstantiateIn(Control container)
            {
            }

            #endregion
        }

        #endregion
    }
}
