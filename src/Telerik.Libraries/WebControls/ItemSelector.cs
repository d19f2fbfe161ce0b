/*
 * Lets the user pick a file from a library, or a page when page selection is allowed, and reports
 * the choice through Value as a string. CreateChildControls fills SelectorContainer from the item
 * template, and SelectorContainer finds and caches the template's named controls. The control
 * shows either a list of libraries or the items of one library. Each list is bound through an
 * ObjectDataSource that reuses this control's LibraryManager. Clicking a library, going back,
 * paging or picking a letter changes mode, page or filter and sets ChildControlsCreated to false,
 * so the view is rebuilt from the new state. Mode, library and page survive postbacks in control
 * state.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Telerik.Framework.Web;
using Telerik.Framework;
using System.Web.UI.WebControls;
using Telerik.Libraries.Resources;
using Telerik.Libraries;
using System.Web.UI.HtmlControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Web.UI;
using Telerik.Security.Permissions;

namespace Telerik.Libraries.WebControls
{
	public class ItemSelector : WebUITypeEditor<string>, IFilterableContentControl
	{
		#region Constants
		
		public class DefaultTemplate : ITemplate
		{
			/// <summary>
			/// Adds nothing, so a template loaded with this type as fallback produces an empty
			/// container.
			/// </summary>
			public void InstantiateIn(Control container)
			{
			}
		}

		/// <summary>
		/// Wraps the instantiated item template and gives typed, cached access to its named
		/// controls. Each getter looks its control up on first use only.
		/// </summary>
		public class SelectorContainer : GenericContainer<ItemSelector>
		{
			/// <summary>
			/// Set once LoadOptional has run, so the optional lookups happen at most once even when
			/// they find nothing.
			/// </summary>
			private bool optionalLoaded;

			private Pager pager1;
			private Pager pager2;
			private IButtonControl backToLibraries;
			private HiddenField hiddenField;
			private HiddenField unresolvedValue;
			private RadTabStrip itemsStrip;
			private PlaceHolder librariesHolder;
			private PlaceHolder itemsHolder;
			private PlaceHolder noLibrariesHolder;
			private Repeater librariesList;
			private Repeater itemsList;
			private WebUITypeEditor<string> files;
			private WebUITypeEditor<string> cmsUrlWebEditor;
			private PlaceHolder buttonsHolder;
			private ITextControl libraryName;
			private Cms.Engine.WebControls.ContentAlphabetLinks alphabet;

			public SelectorContainer(ItemSelector owner)
				:base(owner)
			{

			}

			public RadTabStrip TabStrip
			{
				get
				{
					if (itemsStrip == null)
						itemsStrip = FindRequiredControl<RadTabStrip>("tabStripItems");

					return itemsStrip;
				}
			}

			public PlaceHolder LibrariesHolder
			{
				get
				{
					if (librariesHolder == null)
						librariesHolder = FindRequiredControl<PlaceHolder>("librariesScreen");

					return librariesHolder;
				}
			}

			public PlaceHolder ItemsHolder
			{
				get
				{
					if (itemsHolder == null)
						itemsHolder = FindRequiredControl<PlaceHolder>("itemsScreen");

					return itemsHolder;
				}
			}

			public PlaceHolder NoLibrariesHolder
			{
				get
				{
					if (noLibrariesHolder == null)
						noLibrariesHolder = FindRequiredControl<PlaceHolder>("noLibrariesHolder");

					return noLibrariesHolder;
				}
			}

			public Repeater LibrariesRepeater
			{
				get
				{
					if (librariesList == null)
						librariesList = FindRequiredControl<Repeater>("librariesList");

					return librariesList;
				}
			}

			public Repeater ItemsRepeater
			{
				get
				{
					if (itemsList == null)
						itemsList = FindRequiredControl<Repeater>("itemsList");

					return itemsList;
				}
			}

			public WebUITypeEditor<string> Files
			{
				get
				{
					if (files == null)
						files = FindRequiredControl<WebUITypeEditor<string>>("urlWebEditor");

					return files;
				}
			}

			public HiddenField SelectedValue
			{
				get
				{
					if (hiddenField == null)
						hiddenField = FindRequiredControl<HiddenField>("selectedValue");

					return hiddenField;
				}
			}

			public HiddenField UnresolvedValue
			{
				get
				{
					if (unresolvedValue == null)
						unresolvedValue = FindRequiredControl<HiddenField>("unresolvedValue");

					return unresolvedValue;
				}
			}

			public IButtonControl BackToLibraries
			{
				get
				{
					if (backToLibraries == null)
						backToLibraries = (IButtonControl)FindControl(typeof(IButtonControl), "backToLibraries", true);

					return backToLibraries;
				}
			}

			public Pager UpperPager
			{
				get
				{
					// Optional controls may be absent from the template, so callers must check
					// this result for null.
					LoadOptional();

					return pager1;
				}
			}

			public Pager BottomPager
			{
				get
				{
					LoadOptional();

					return pager2;
				}
			}

			public WebUITypeEditor<string> PagesSelector
			{
				get
				{
					if (cmsUrlWebEditor == null)
						cmsUrlWebEditor = FindRequiredControl<WebUITypeEditor<string>>("cmsUrlWebEditor");

					return cmsUrlWebEditor;
				}
			}

			public PlaceHolder ButtonsHolder
			{
				get
				{
					if (buttonsHolder == null)
						buttonsHolder = FindRequiredControl<PlaceHolder>("buttonsHolder");

					return buttonsHolder;
				}
			}

			public ITextControl LibraryName
			{
				get
				{
					if (libraryName == null)
						libraryName = (ITextControl)FindControl(typeof(ITextControl), "libraryName", true);

					return libraryName;
				}
			}

			public Telerik.Cms.Engine.WebControls.ContentAlphabetLinks ContentAlphabetLinksControl
			{
				get
				{
					// LoadOptional checks the flag itself too; this check only skips the call.
					if (!optionalLoaded)
						LoadOptional();

					return this.alphabet;
				}
			}

			/// <summary>
			/// Looks up the two pagers and the alphabet links together. A null result is kept and
			/// not retried, because the flag is set in all cases.
			/// </summary>
			private void LoadOptional()
			{
				if (!optionalLoaded)
				{
					pager1 = FindOptionalControl<Pager>("pager1");
					pager2 = FindOptionalControl<Pager>("pager2");
					alphabet = FindControl(typeof(Cms.Engine.WebControls.ContentAlphabetLinks), "alphabet", false) as Cms.Engine.WebControls.ContentAlphabetLinks;
					optionalLoaded = true;
				}
			}
		}

		#endregion

		#region Enums

		/// <summary>
		/// LibrariesView lists the libraries; ItemsView lists the contents of selectedLibrary.
		/// </summary>
		protected enum DisplayMode
		{
			LibrariesView,
			ItemsView
		}

		/// <summary>
		/// All shows every item, Images only images and Documents only documents; the choice
		/// changes both the library list and the item query.
		/// </summary>
		public enum ViewMode
		{
			All,
			Images,
			Documents
		}
		#endregion

		#region Fields

		/// <summary>
		/// Created anew on each CreateChildControls, so lookups cached in an older container are
		/// dropped on rebuild.
		/// </summary>
		protected SelectorContainer container;
		
		protected LibraryManager manager;
		/// <summary>
		/// One-based page number; dataSource_Selecting turns it into a start row.
		/// </summary>
		protected int currentPagerPage = 1;
		protected ITemplate iTemplate;
		protected DisplayMode mode;
		/// <summary>
		/// Minus one means no tab was recorded; CreateChildControls then keeps the default tab.
		/// </summary>
		protected int selectedTabIndex = -1;
		/// <summary>
		/// Guid.Empty means no library is chosen, and the items query then gets no parent filter.
		/// </summary>
		protected Guid selectedLibrary;
		/// <summary>
		/// Filled from the unresolved hidden field when hosted and returned by Value ahead of the
		/// selected hidden value.
		/// </summary>
		protected string selectedUrl;
		/// <summary>
		/// Counted by LibrariesRepeater_ItemCreated and read in OnPreRender to decide whether the
		/// no-libraries message is shown.
		/// </summary>
		protected int visibleLibraries;
		private string sortExprn;
		private ContentFilterBuilder filterBuilder;
		private string filterExpression = string.Empty;

		#endregion

		#region Properties

		public int ItemsPerPage
		{
			get
			{
				// Defaults to 50 items per page when never set.
				object result = ViewState["ItemsPerPage"];

				if (result == null)
					return 50;

				return (int)result;
			}
			set
			{
				ViewState["ItemsPerPage"] = value;
			}
		}

		public ITemplate ItemTemplate
		{
			get
			{
				// Loaded on first use from ItemTemplatePath, with DefaultTemplate as the type
				// argument.
				if (iTemplate == null)
					iTemplate = ControlUtils.GetTemplate<DefaultTemplate>(ItemTemplatePath);

				return iTemplate;
			}
			set
			{
				iTemplate = value;
			}
		}

		public string ItemTemplatePath
		{
			get
			{
				object result = ViewState["ItemTemplatePath"];

				if (result == null)
					return "~/Sitefinity/Admin/ControlTemplates/Libraries/Dialogs/ItemSelector.ascx";

				return (string)result;
			}
			set
			{
				ViewState["ItemTemplatePath"] = value;
			}
		}

		public override string Value
		{
			get
			{
				// The result depends on which page view the selected tab opens, so the value comes
				// from the tab the user is on.
				if (container.TabStrip.SelectedTab.PageViewID == "pagesTab")
					return container.PagesSelector.Value;
				else if (container.TabStrip.SelectedTab.PageViewID == "pageViewLibraries")
				{
					// When a hosted control reported a URL through the unresolved field, that URL
					// wins over the plain hidden value.
					if (!string.IsNullOrEmpty(selectedUrl))
						return selectedUrl;

					return container.SelectedValue.Value;
				}
				else if (container.TabStrip.SelectedTab.PageViewID == "pageViewFiles")
					return container.Files.Value;
				else
					return string.Empty;
			}
			set
			{
			}
		}

		public string ProviderName
		{
			get
			{
				object result = ViewState["providerName"];
				if (result == null)
					return string.Empty;

				return (string)result;
			}
			set
			{
				ViewState["providerName"] = value;
			}
		}

		public string SortingExpression
		{
			get
			{
				// Kept in a field, not in view state, so a value set in code lasts only for the
				// current request.
				if (sortExprn == null)
					return "Name ASC";
				return sortExprn;
			}
			set
			{
				sortExprn = value;
			}
		}

		public virtual ViewMode ShowMode
		{
			get
			{
				// Subclasses override this to fix the mode, as the images and documents selectors
				// do.
				object result = ViewState["ShowMode"];

				if (result == null)
					return ViewMode.All;

				return (ViewMode)result;
			}
			set
			{
				ViewState["ShowMode"] = value;
			}
		}

		public string AssignedControl
		{
			get
			{
				object result = ViewState["AssignedControl"];

				if (result == null)
					return string.Empty;

				return (string)result;
			}
			set
			{
				ViewState["AssignedControl"] = value;
			}
		}

		public virtual bool AllowPageSelection
		{
			get
			{
				// Defaults to true; when false CreateChildControls hides the first tab.
				object result = ViewState["AllowPageSelection"];

				if (result == null)
					return true;

				return (bool)result;
			}
			set
			{
				ViewState["AllowPageSelection"] = value;
			}
		}

		private LibraryManager Manager
		{
			get
			{
				// Created once per control with the current ProviderName and handed to every data
				// source through ObjectCreating.
				if (manager == null)
					manager = new LibraryManager(ProviderName);

				return manager;
			}
		}

		private DisplayMode Mode
		{
			get
			{
				return mode;
			}
			// Besides storing the mode, remembers the current tab so the rebuild reopens it, and
			// forces CreateChildControls to run again so the new view is built.
			set
			{
				mode = value;
				selectedTabIndex = container.TabStrip.SelectedIndex;
				ChildControlsCreated = false;
			}
		}

		public virtual string FilterExpression
		{
			get
			{
				return this.filterExpression;
			}
			set
			{
				this.filterExpression = value;
			}
		}

		protected virtual ContentFilterBuilder FilterBuilder
		{
			get
			{
				if (this.filterBuilder == null)
				{
					// The builder is given this control, and dataSource_Selecting asks it for the
					// meta field filter.
					this.filterBuilder = new ContentFilterBuilder(this);
				}
				return this.filterBuilder;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Compares exact types, so only plain Image and HyperLink controls match; subclasses and
		/// null return false.
		/// </summary>
		public static bool ControlNeedsResolvedUrl(object control)
		{
			if (control == null)
				return false;
			Type t = control.GetType();
			return (t == typeof(System.Web.UI.WebControls.Image) || t == typeof(System.Web.UI.WebControls.HyperLink));
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Empty, so this control writes no outer begin tag around the template markup.
		/// </summary>
		public override void RenderBeginTag(HtmlTextWriter writer)
		{
		}

		public override void RenderEndTag(HtmlTextWriter writer)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			// Needed so LoadControlState and SaveControlState are called and the view state
			// survives postbacks.
			if (this.Page != null)
				this.Page.RegisterRequiresControlState(this);
		}

		protected override void LoadControlState(object savedState)
		{
			if (savedState != null)
			{
				// Indices must match the order used in SaveControlState: base state, mode,
				// library, page.
				object[] state = (object[])savedState;

				base.LoadControlState(state[0]);

				this.mode = (DisplayMode)state[1];
				this.selectedLibrary = (Guid)state[2];
				this.currentPagerPage = (int)state[3];
			}
		}

		protected override object SaveControlState()
		{
			// Mode, library and page are kept in control state so navigation still works when view
			// state is off.
			return new object[] { base.SaveControlState(), this.mode, this.selectedLibrary, this.currentPagerPage };
		}

		protected override void CreateChildControls()
		{
			// A fresh container is used on each call, because mode, page and filter changes
			// trigger a full rebuild.
			container = new SelectorContainer(this);
			this.ItemTemplate.InstantiateIn(container);
			this.Controls.Add(container);

			if (!AllowPageSelection)
			{
				// Hides the page selection tab and opens the next one, so the dialog starts on
				// files.
				container.TabStrip.Tabs[0].Visible = false;
				container.TabStrip.SelectedIndex = 1;
				container.TabStrip.MultiPage.SelectedIndex = 1;
			}
			else
			{
				container.TabStrip.SelectedIndex = 0;
				container.TabStrip.MultiPage.SelectedIndex = 0;
			}

			//call this later otherwise the tab will close on every opening because of postback
			if (selectedTabIndex >= 0)
			{
				// Applied after the defaults so a rebuild from the Mode setter keeps the tab the
				// user was on instead of the first one.
				container.TabStrip.SelectedIndex = selectedTabIndex;
				container.TabStrip.MultiPage.SelectedIndex = selectedTabIndex;
			}

			switch (this.Mode)
			{
				case DisplayMode.LibrariesView:
					CreateLibrariesView();
					break;
				case DisplayMode.ItemsView:
					CreateItemsView();
					break;
			}

			// When hosted, the template's own buttons are hidden and the chosen URL arrives
			// through the unresolved hidden field.
			if (this.HostControl != null)
			{
				container.ButtonsHolder.Visible = false;
				container.UnresolvedValue.ValueChanged += new EventHandler(UnresolvedValue_ValueChanged);
			}
		}

		private void UnresolvedValue_ValueChanged(object sender, EventArgs e)
		{
			// Stores the posted URL so Value can return it on the libraries tab.
			selectedUrl = ((HiddenField)sender).Value;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			// Shows the no-libraries message when no library row stayed visible during this
			// request.
			if (this.visibleLibraries == 0)
				container.NoLibrariesHolder.Visible = true;
			else
				container.NoLibrariesHolder.Visible = false;
		}

		protected void CreateLibrariesView()
		{
			container.ItemsHolder.Visible = false;
			container.LibrariesHolder.Visible = true;

			// Pages through LibraryManager.GetAllLibraries; the max, from and sortExp names are
			// its parameter names, and the instance comes from odsLibs_ObjectCreating.
			ObjectDataSource ods = new ObjectDataSource();
			ods.ID = "LibrariesDataSource";
			ods.TypeName = "Telerik.Libraries.LibraryManager";
			ods.SelectMethod = "GetAllLibraries";
			ods.SelectCountMethod = "GetLibrariesCount";
			ods.MaximumRowsParameterName = "max";
			ods.StartRowIndexParameterName = "from";
			ods.SortParameterName = "sortExp";
			ods.EnablePaging = true;

			ods.ObjectCreating += new ObjectDataSourceObjectEventHandler(odsLibs_ObjectCreating);
			ods.Selecting += new ObjectDataSourceSelectingEventHandler(odsLibs_Selecting);
			container.Controls.Add(ods);

			// The item handler hides rows and counts visible ones, so it must be attached before
			// DataBind.
			container.LibrariesRepeater.ItemCreated += new RepeaterItemEventHandler(LibrariesRepeater_ItemCreated);
			container.LibrariesRepeater.DataSource = ods;
			container.LibrariesRepeater.DataBind();
		}

		private void odsLibs_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// Passes SortingExpression, by default "Name ASC", to the library query.
			e.Arguments.SortExpression = this.SortingExpression;
		}

		private void CreateItemsView()
		{
			// Used for the heading text once the data source is set up.
			ILibrary library = Manager.GetLibrary(selectedLibrary);

			container.ItemsHolder.Visible = true;
			container.LibrariesHolder.Visible = false;

			if (container.ContentAlphabetLinksControl != null)
			{
				container.ContentAlphabetLinksControl.LetterCommand += new CommandEventHandler(alphabet_ItemCommand);
			}
		
			ObjectDataSource ods = new ObjectDataSource();
			ods.ID = "ContentDataSource";
			ods.TypeName = "Telerik.Libraries.LibraryManager";

			// Each mode picks its own select and count methods and sets the pager page count to
			// the item count divided by ItemsPerPage, rounded up; for example, 101 items at 50 per
			// page give 3 pages.
			if (this.ShowMode == ViewMode.All)
			{
				ILibrary l = Manager.GetLibrary(selectedLibrary);

				// Non-image libraries have their items wrapped in a docs div, as in Documents
				// mode.
				if (l.TypeName != "Image")
				{
					Literal openDivTag = container.ItemsHolder.FindControl("openDivTag") as Literal;

					Literal closingDivTag = container.ItemsHolder.FindControl("closingDivTag") as Literal;
					

					openDivTag.Text = "<div id=\"docs\">";
					closingDivTag.Text ="</div>";
				}

				ods.SelectMethod = "GetContent";
				int cnt = (int)Math.Ceiling((double)l.ItemsCount / (double)this.ItemsPerPage);
				
				if (container.UpperPager != null)
					container.UpperPager.PageCount = cnt;

				if (container.BottomPager != null)
					container.BottomPager.PageCount = cnt;

				ods.SelectCountMethod = "ContentCount";
			}
			else if (this.ShowMode == ViewMode.Documents)
			{
				Literal openDivTag = container.ItemsHolder.FindControl("openDivTag") as Literal;

				Literal closingDivTag = container.ItemsHolder.FindControl("closingDivTag") as Literal;
				
				openDivTag.Text = "<div id=\"docs\">";
				closingDivTag.Text = "</div>";
				ods.SelectMethod = "GetDocuments";

				int cnt = (int)Math.Ceiling((double)this.Manager.DocumentsCount(this.selectedLibrary) / (double)this.ItemsPerPage);

				if (container.BottomPager != null)
					container.BottomPager.PageCount = cnt;

				if (container.UpperPager != null)
					container.UpperPager.PageCount = cnt;

				ods.SelectCountMethod = "DocumentsCount";
			}
			else if (this.ShowMode == ViewMode.Images)
			{
				ods.SelectMethod = "GetImages";

				int cnt = (int)Math.Ceiling((double)this.Manager.ImagesCount(this.selectedLibrary) / (double)this.ItemsPerPage);

				if (container.BottomPager != null)
					container.BottomPager.PageCount = cnt;

				if (container.UpperPager != null)
					container.UpperPager.PageCount = cnt;

				ods.SelectCountMethod = "ImagesCount";
			}

			// Declares the parameter only; dataSource_Selecting fills it with the library ID on
			// each select.
			if (selectedLibrary != Guid.Empty)
				ods.SelectParameters.Add("parentIDs", null);

			ods.MaximumRowsParameterName = "max";
			ods.StartRowIndexParameterName = "from";
			ods.SortParameterName = "sortExp";
			ods.EnablePaging = true;

			ods.Selecting += new ObjectDataSourceSelectingEventHandler(dataSource_Selecting);
			ods.ObjectCreating += new ObjectDataSourceObjectEventHandler(dataSource_ObjectCreating);
			
			container.Controls.Add(ods);

			container.LibraryName.Text = library.Name;
			container.BackToLibraries.Command += new CommandEventHandler(BackToLibraries_Command);

			// Restores the saved page on both pagers so the bound data and the pager agree.
			if (container.UpperPager != null)
			{
				container.UpperPager.SelectedPage = this.currentPagerPage;
				container.UpperPager.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);
			}

			if (container.BottomPager != null)
			{
				container.BottomPager.SelectedPage = this.currentPagerPage;
				container.BottomPager.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);
			}
			
			// The data-bound handler builds each item's click script, so it is attached before
			// DataBind.
			container.ItemsRepeater.ItemDataBound += new RepeaterItemEventHandler(ItemsRepeater_ItemDataBound);
			container.ItemsRepeater.DataSource = ods;
			container.ItemsRepeater.DataBind();
		}

		private void Pager_SelectedPageChanged(object sender, EventArgs e)
		{
			// Both pagers share this handler; the new page is kept in control state, and the
			// rebuild rebinds that page.
			this.currentPagerPage = ((Pager)sender).SelectedPage;
			ChildControlsCreated = false;
		}

		private void BackToLibraries_Command(object sender, CommandEventArgs e)
		{
			// Going through the Mode setter also saves the tab and forces a rebuild.
			this.Mode = DisplayMode.LibrariesView;
		}

		/// <summary>
		/// Raised when Item or AlternatingItem is data bound in Repeater
		/// </summary>
		private void ItemsRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			// Header, footer and separator rows carry no data item and are skipped.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				IContent file = (IContent)e.Item.DataItem;

				Control item;

				item = e.Item.FindControl("contentView");

				if (item != null && item is ItemView)
				{
					((ItemView)item).ContentID = file.ID;
				}

				item = e.Item.FindControl("itemLi");

				if (item != null && item is HtmlGenericControl)
				{
					long width = 0, height = 0;
					string alternateText = string.Empty, name = string.Empty;

					object metaValue;

					// Width and Height are read as long and default to 0 when missing; missing
					// text values stay empty.
					metaValue = file.GetMetaData("Width");
					if (metaValue != null) width = (long)metaValue;

					metaValue = file.GetMetaData("Height");
					if (metaValue != null) height = (long)metaValue;

					metaValue = file.GetMetaData("AlternateText");
					if (metaValue != null) alternateText = (string)metaValue;

					metaValue = file.GetMetaData("Name");
					if (metaValue != null) name = (string)metaValue;



					HtmlGenericControl li = (HtmlGenericControl)item;
					// The extension's first character is removed for the CSS class, so ".pdf"
					// gives "pdf".
					li.Attributes["class"] = ((string)file.GetMetaData("Extension")).Remove(0, 1);

					

					// [ProviderName]Identity
					string value = "[" + file.ProviderName + "]" + file.ID;
					// UrlWithExtension
					string url = this.Page.ResolveUrl(file.UrlWithExtension);

					//if the dialog need url accellerator don't use the [provider]Guid
					if (ControlNeedsResolvedUrl(this.TypeContainer))
						value = url;


					// Size is passed only when both dimensions are positive; otherwise empty
					// strings go to the script, as for documents without size data.
					if (width > 0 && height > 0)
						li.Attributes["onclick"] = "setSelected('" + HttpUtility.JavaScriptStringEncode(value) + "', '" + HttpUtility.JavaScriptStringEncode(url) + "', this, '" + HttpUtility.JavaScriptStringEncode(alternateText) + "', '" + HttpUtility.JavaScriptStringEncode(name) + "', '" + width.ToString() + "', '" + height.ToString() + "');";
					else
						li.Attributes["onclick"] = "setSelected('" + HttpUtility.JavaScriptStringEncode(value) + "', '" + HttpUtility.JavaScriptStringEncode(url) + "', this, '" + HttpUtility.JavaScriptStringEncode(alternateText) + "', '" + HttpUtility.JavaScriptStringEncode(name) + "', '', '');";
				}
			}
		}

		/// <summary>
		/// Raised when date source is created
		/// </summary>
		private void dataSource_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
		{
			// Hands the data source the shared manager so it does not create its own
			// LibraryManager.
			e.ObjectInstance = this.Manager;
		}

		/// <summary>
		/// Raised when data source is selecting data
		/// </summary>
		private void dataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// Converts the one-based page to a start row: page 3 at 50 per page gives 3 * 50 - 50
			// = 100.
			e.Arguments.StartRowIndex = (currentPagerPage * ItemsPerPage) - ItemsPerPage;
			e.Arguments.MaximumRows = ItemsPerPage;

			// The parent, sort, tag and filter arguments are set only when a library is chosen.
			if (selectedLibrary != Guid.Empty)
			{
				e.InputParameters["parentIDs"] = new Guid[] { selectedLibrary };
				e.Arguments.SortExpression = this.SortingExpression;
				e.InputParameters["tagName"] = string.Empty;
				e.InputParameters["filter"] = this.FilterBuilder.ParseMetaFieldsFilter();
				// In All mode the status and itemInfo arguments are passed as null.
				if (this.ShowMode == ViewMode.All)
				{
					e.InputParameters["status"] = null;
					e.InputParameters["itemInfo"] = null;
				}
			}
		}

		private void odsLibs_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
		{
			e.ObjectInstance = Manager;
		}

		private void LibrariesRepeater_ItemCreated(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				// Every row is hidden when the user lacks view rights on the library manager, and
				// it is then not counted as visible.
				if (!this.Manager.GetPermission(CrudRights.View).CheckDemand())
				{
					e.Item.Visible = false;
					return;
				}

				Control item = null;

				ILibrary library = (ILibrary)e.Item.DataItem;
				int cnt = 0;

				//set items count
				if (this.ShowMode == ViewMode.All)
				{
					cnt = library.ItemsCount;
				}
				else if (this.ShowMode == ViewMode.Images)
				{
					cnt = this.Manager.ImagesCount(library.ID);

					if (cnt <= 0)
						e.Item.Visible = false;
				}
				else if (this.ShowMode == ViewMode.Documents)
				{
					// Image libraries are hidden in Documents mode without counting their
					// documents.
					if (library.TypeName == "Image")
					{
						e.Item.Visible = false;
					}
					else
					{
						cnt = this.Manager.DocumentsCount(library.ID);

						if (cnt <= 0)
							e.Item.Visible = false;
					}
				}

				item = e.Item.FindControl("imagesCount");

				if (item != null && item is ITextControl)
				{
					// The label says images in Images mode and items otherwise.
					if (this.ShowMode == ViewMode.Images)
						((ITextControl)item).Text = cnt.ToString() + " " + Messages.ImagesLower;
					else
						((ITextControl)item).Text = cnt.ToString() + " " + Messages.Items;
				}

				item = e.Item.FindControl("librarySelector");

				if (item != null && item is IButtonControl)
				{
					IButtonControl button = item as IButtonControl;
					// The library ID travels as the command argument and is parsed back in
					// button_Command.
					button.CommandArgument = library.ID.ToString();
					button.Command += new CommandEventHandler(button_Command);
				}

				// Only rows still visible here count toward the no-libraries check.
				if (e.Item.Visible)
					visibleLibraries++;
			}
		}

		private void button_Command(object sender, CommandEventArgs e)
		{
			// Records the chosen library before switching, so the rebuilt items view queries it.
			this.selectedLibrary = new Guid((string)e.CommandArgument);
			this.Mode = DisplayMode.ItemsView;
		}

		private void alphabet_ItemCommand(object source, CommandEventArgs e)
		{
			SearchByLetter((string)e.CommandArgument);
		}

		private void SearchByLetter(string letter)
		{
			// The show-all entry adds no condition; any other letter adds a Name starts-with
			// filter, so "a" becomes "A%". The rebuild then rebinds with the filter.
			if (!letter.Equals(Messages.ShowAllLetters))
				this.FilterBuilder.AddFilter(new ContentFilterStatement("Name", letter.ToUpper() + "%", ContentFilter.Condition.Like, ContentFilter.JoinType.And));

			ChildControlsCreated = false;
		}
        #endregion
	}
}
