/*
 * Shows the backend list of libraries in two views, a RadGrid list and a paged repeater of boxes,
 * both bound to one ObjectDataSource that calls the host's LibraryManager. The view mode and the
 * current page are kept in control state, and on a first request the mode is read from the
 * "SfLibViewMode" cookie that tab clicks write. Tab clicks, pager changes and deletions each set
 * ChildControlsCreated to false so the child controls are rebuilt with the new state. Delete,
 * modify and create actions are hidden, disabled or guarded by CRUD permission checks, and
 * OnPreRender swaps in an empty panel when there are no libraries.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Telerik.Web.UI;
using Telerik.Security.Permissions;
using Telerik.Cms.Engine;
using Telerik.Cms.Web.UI;
using Telerik.Personalization;

namespace Telerik.Libraries.WebControls.Admin
{
	public class LibraryList<THost> : ViewModeControl<THost>
		where THost: Control, ILibraryHost
	{
		#region Properties

		public const string LibraryListTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryListView.ascx";

		[WebSysTemplate(LibraryListTemplateName, "LibraryListView_Template_Desc", "/Libraries/", false, "2008-11-16")]
		public override string LayoutTemplatePath
		{
			get { return base.LayoutTemplatePath; }
			set { base.LayoutTemplatePath = value; }
		}


		protected override string LayoutTemplateName
		{
			get { return LibraryListTemplateName; }
		}

		public virtual ContentManager Manager
		{
			get { return Host.Manager; }
		}

        public virtual Telerik.Libraries.LibraryManager LibManager
        {
            get { return this.Host.LibManager; }
        }

		/// <summary>
		/// Starts at the enum's default value until control state or the cookie sets it; it decides
		/// the selected tab, pager visibility and whether the data source pages.
		/// </summary>
		LibrariesViewMode currentViewMode;
		/// <summary>
		/// One-based page number, kept in control state; odsLibraries_Selecting turns it into a
		/// start row.
		/// </summary>
		int currentPage = 1;

		/// <summary>
		/// Stored in ViewState and falls back to 50 when unset; both the page count and the
		/// selection window use it.
		/// </summary>
		public int ItemsPerPage
		{
			get
			{
				object val = ViewState["ItemsPerPage"];
				if (val == null) return 50;
				else return (int)val;
			}
			set { ViewState["ItemsPerPage"] = value; }
		}

		protected virtual HyperLink UploadButton
		{
			get { return Container.GetControl<HyperLink>("uploadButton", true); }
		}

		protected virtual HyperLink CreateLibraryButton
		{
			get { return Container.GetControl<HyperLink>("createLibraryButton", true); }
		}

		protected virtual HyperLink CreateLibraryNewButton
		{
			get { return Container.GetControl<HyperLink>("createNew", true); }
		}


		protected virtual RadGrid AllLibrariesGrid
		{
			get { return Container.GetControl<RadGrid>("librariesGrid", true); }
		}

		protected virtual Repeater AllLibrariesRepeater
		{
			get { return Container.GetControl<Repeater>("librariesRepeater", true); }
		}

		protected virtual PlaceHolder EmptyWindow
		{
			get { return Container.GetControl<PlaceHolder>("emptyWindow", true); }
		}

		protected virtual RadMultiPage MultiPage
		{
			get { return Container.GetControl<RadMultiPage>("multiPage", true); }
		}

		protected virtual RadTabStrip TabStrip
		{
			get { return Container.GetControl<RadTabStrip>("viewMode", true); }
		}

		protected virtual PlaceHolder FullWindow
		{
			get { return Container.GetControl<PlaceHolder>("fullWindow", true); }
		}

		protected virtual PlaceHolder BrowseWindow
		{
			get { return Container.GetControl<PlaceHolder>("browseWindow", true); }
		}

		protected virtual MessageControl MessageControl
		{
			get { return Container.GetControl<MessageControl>("message", true); }
		}

		protected virtual Pager Pager1
		{
			get { return Container.GetControl<Pager>("pager1", true); }
		}

		protected virtual Pager Pager2
		{
			get { return Container.GetControl<Pager>("pager2", true); }
		}

        protected virtual HtmlGenericControl FaqSection
        {
            get { return Container.GetControl<HtmlGenericControl>("divFaq", true); }
        }

        protected virtual HtmlGenericControl WorkAreaSection
        {
            get { return Container.GetControl<HtmlGenericControl>("divWorkArea", true); }
        }

		protected override string AdditionalTemplateKey
		{
            get { return LibManager.Provider.Name; }
		}

        /// <summary>
        /// Passes false, unlike the other lookups, and EnsureUIPermissions treats a null result as
        /// an absent delimiter.
        /// </summary>
        protected virtual HtmlGenericControl Delimiter
        {
            get { return this.Container.GetControl<HtmlGenericControl>("delimiter", false); }
        }

		#endregion

		#region Initialization

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			// Without this registration ASP.NET would not call LoadControlState and
			// SaveControlState, so the view mode and page would reset on every postback.
			Page.RegisterRequiresControlState(this);
		}

		/// <summary>
		/// Reads the array built by SaveControlState: [0] base state, [1] view mode, [2] page; a
		/// null state leaves the field defaults.
		/// </summary>
		protected override void LoadControlState(object savedState)
		{
			if (savedState != null)
			{
				object[] state = (object[])savedState;

				base.LoadControlState(state[0]);

				currentViewMode = (LibrariesViewMode)state[1];
				currentPage = (int)state[2];
			}
		}

		protected override object SaveControlState()
		{
			object baseState = base.SaveControlState();
			// The element order must match the indices read in LoadControlState.
			object[] state = new object[] { baseState, currentViewMode, currentPage };

			return state;
		}

		protected override void InitializeControls(Control viewContainer)
		{
			// set up upload button
			this.UploadButton.NavigateUrl = CreateRootViewCommand(typeof(LibrariesControlPanel), typeof(LibraryItemsView), typeof(LibraryItemUpload<LibraryItemsView>));

			// set up create library button
			CreateLibraryButton.NavigateUrl = CreateHostViewCommand<LibraryNew<LibrariesView>>(null, null);
			CreateLibraryNewButton.NavigateUrl = CreateHostViewCommand<LibraryNew<LibrariesView>>(null, null);

			// get the library view mode
			if (!Page.IsPostBack)
			{
				// Read only on the first request, because on postbacks control state already
				// carries the mode; Enum.Parse throws if the cookie holds anything but a
				// LibrariesViewMode name.
				HttpCookie libCookie = HttpContext.Current.Request.Cookies["SfLibViewMode"];
				if (libCookie != null)
				{
					currentViewMode = (LibrariesViewMode)Enum.Parse(typeof(LibrariesViewMode), libCookie.Value);
				}
			}
			// List maps to tab 0 and every other mode to tab 1, the same mapping TabStrip_TabClick
			// uses in reverse.
			int tabIndex = currentViewMode == LibrariesViewMode.List ? 0 : 1;

			// set up pagers
			Pager1.SelectedPage = Pager2.SelectedPage = currentPage;
			// Rounds up so a partial page still counts: 101 libraries at 50 per page gives
			// Ceiling(2.02) = 3 pages, and 0 libraries gives 0.
			Pager1.PageCount = Pager2.PageCount = (int)Math.Ceiling((double)this.LibManager.LibrariesCount / ItemsPerPage);
			Pager1.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);
			Pager2.SelectedPageChanged += new EventHandler<EventArgs>(Pager_SelectedPageChanged);

			// set up tab strip
			MultiPage.SelectedIndex = tabIndex;
			TabStrip.SelectedIndex = tabIndex;
			TabStrip.TabClick += new RadTabStripEventHandler(TabStrip_TabClick);

			// hide pager for list view
			if (this.currentViewMode == LibrariesViewMode.List)
			{
				// The list view binds every library to the grid without paging, so the pagers
				// would have nothing to do.
				Pager1.Visible = Pager2.Visible = false;
			}

			// set up UI
			ObjectDataSource ods = new ObjectDataSource();
			ods.ID = "LibrariesDataSource";
			ods.TypeName = "Telerik.Libraries.LibraryManager";
			ods.SelectMethod = "GetAllLibraries";
			ods.SelectCountMethod = "GetLibrariesCount";
			ods.MaximumRowsParameterName = "max";
			ods.StartRowIndexParameterName = "from";
			ods.SortParameterName = "sortExp";
			ods.DeleteMethod = "DeleteLibrary";
			// With paging off, ObjectDataSource does not pass the "from" and "max" arguments, so
			// in list view GetAllLibraries is called without a row window.
			ods.EnablePaging = (this.currentViewMode == LibrariesViewMode.Boxes);
			// Supplies the host's existing manager instead of letting the data source create a new
			// LibraryManager from TypeName.
			ods.ObjectCreating += new ObjectDataSourceObjectEventHandler(odsLibraries_ObjectCreating);
			ods.Selecting += new ObjectDataSourceSelectingEventHandler(odsLibraries_Selecting);
			this.Controls.Add(ods);


			AllLibrariesGrid.DataSourceID = ods.ID;
			// Lets AllLibrariesGrid_ItemCommand read the ID of the row being deleted from
			// DataKeyValues.
			AllLibrariesGrid.MasterTableView.DataKeyNames = new string[] { "ID" };
			AllLibrariesGrid.ItemCommand += new GridCommandEventHandler(AllLibrariesGrid_ItemCommand);
			AllLibrariesGrid.ItemCreated += new GridItemEventHandler(AllLibrariesGrid_ItemCreated);
			AllLibrariesGrid.ItemDataBound += new GridItemEventHandler(AllLibrariesGrid_ItemDataBound);

			if (!this.LibManager.GetPermission(CrudRights.Modify).CheckDemand())
			{
				// Column index 5 is hidden for users without Modify rights, so the template's
				// column order must keep that column at that position.
				this.AllLibrariesGrid.Columns[5].Visible = false;
			}

			AllLibrariesRepeater.DataSourceID = ods.ID;
			AllLibrariesRepeater.ItemCreated += new RepeaterItemEventHandler(AllLibrariesRepeater_ItemCreated);
			AllLibrariesRepeater.ItemDataBound += new RepeaterItemEventHandler(AllLibrariesRepeater_ItemDataBound);

            SetUpFaqSection();

			EnsureUIPermissions();
		}

        /// <summary>
        /// Shows the FAQ panel according to the global "showFaq" personalization value, default
        /// true. When it is hidden and the content provider does not allow localization, the work
        /// area gets the "noInfoColumn" class, e.g. "work" becomes "work noInfoColumn" and an empty
        /// class becomes " noInfoColumn"; the Contains check keeps repeated rebuilds from appending
        /// it twice.
        /// </summary>
        private void SetUpFaqSection()
        {
            if (this.FaqSection != null)
            {
                bool showFaq = PersonalizationManager.DefaultInstance.GetGlobalValue<bool>("showFaq", true);
                this.FaqSection.Visible = showFaq;
                if (!showFaq && !this.Manager.Provider.AllowLocalization)
                {
                    if (this.WorkAreaSection != null)
                    {
                        string cssClass = this.WorkAreaSection.Attributes["class"];
                        if (string.IsNullOrEmpty(cssClass))
                        {
                            cssClass = string.Empty;
                        }
                        if (!cssClass.Contains("noInfoColumn"))
                        {
                            cssClass = cssClass + " noInfoColumn";
                        }
                        this.WorkAreaSection.Attributes["class"] = cssClass;
                    }
                }
            }
        }

		#endregion

		#region Methods


		#region Helper Methods

		void DeleteLibrary(Guid id)
		{
			ILibrary lib = this.LibManager.GetLibrary(id);
			this.LibManager.DeleteLibrary(lib);

			this.MessageControl.Message = Resources.Messages.LibraryDeleted;
			this.MessageControl.Mode = MessageMode.Success;

			// should be refreshed to remove deleted item
			this.ChildControlsCreated = false;
		}
		/// <summary>
		/// Checks Create against the host's content manager rather than LibManager, and hides both
		/// create links, the upload link and the optional delimiter together.
		/// </summary>
		protected virtual void EnsureUIPermissions()
		{
			// HIDE CREATE LIBRARY BUTTON IF THERE ARE NO create library PERMISSIONS FOR THE CURRENT USER
			if (!CheckPermission(CrudRights.Create))
			{
				CreateLibraryButton.Visible = false;

                if (this.Delimiter != null)
                {
                    this.Delimiter.Visible = false;
                }
				
				CreateLibraryNewButton.Visible = false;
				UploadButton.Visible = false;
			}
		}

		protected virtual bool CheckPermission(int right)
		{
			return Host.Manager.GetPermission(right).CheckDemand();
		}

		#endregion
		#endregion
		#region Event Handlers

		/// <summary>
		/// Tab 0 selects List and any other tab Boxes; the cookie lasts 30 minutes, so a fresh
		/// visit within that time reopens the same mode.
		/// </summary>
		protected void TabStrip_TabClick(object sender, RadTabStripEventArgs e)
		{
			currentViewMode = e.Tab.Index == 0 ? LibrariesViewMode.List : LibrariesViewMode.Boxes;

			HttpCookie cookie = new HttpCookie("SfLibViewMode", currentViewMode.ToString());
			cookie.Expires = DateTime.Now.AddMinutes(30);
			HttpContext.Current.Response.Cookies.Add(cookie);

			ChildControlsCreated = false;
		}

		protected void odsLibraries_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
		{
			e.ObjectInstance = this.LibManager;
		}

		/// <summary>
		/// Converts the one-based page into a zero-based start row: page 3 with 50 per page starts
		/// at 3*50-50 = 100 and takes 50 rows.
		/// </summary>
		protected void odsLibraries_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			e.Arguments.StartRowIndex = currentPage * ItemsPerPage - ItemsPerPage;
			e.Arguments.MaximumRows = ItemsPerPage;
		}

		/// <summary>
		/// Runs for each data row when items are created, so the Delete command handler is attached
		/// again on postbacks; users without Delete rights get no button, others get a confirm
		/// prompt and routing to Button_Command.
		/// </summary>
		protected void AllLibrariesRepeater_ItemCreated(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				IButtonControl delButton = (IButtonControl)e.Item.FindControl("libDelete");
				if (!this.LibManager.GetPermission(CrudRights.Delete).CheckDemand())
				{
					((delButton as WebControl)).Visible = false;
				}
				else
				{
					(delButton as WebControl).Attributes["onclick"] = "return confirm('" + Resources.Messages.AreYouSureLibraries + "');";
					delButton.CommandName = "Delete";
					delButton.Command += new CommandEventHandler(Button_Command);
				}
			}
		}

		/// <summary>
		/// Fills each box: the delete button's argument becomes the library ID, the name link opens
		/// the item list with the lower-cased type name as CSS class, and the count label format
		/// follows TypeName. An "Image" library with 12 items uses ImagesCountLabel formatted with
		/// 12; "Viddler" shares the video label and unknown types keep LibrariesCountLabel.
		/// </summary>
		protected void AllLibrariesRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				ILibrary lib = (ILibrary)e.Item.DataItem;
				Control ctrl = e.Item.FindControl("libDelete");
				if (ctrl != null && ctrl is IButtonControl)
				{
					IButtonControl button = ctrl as IButtonControl;
					button.CommandArgument = lib.ID.ToString();
				}

				ctrl = e.Item.FindControl("libName");
				if (ctrl != null && ctrl is HyperLink)
				{
					HyperLink hl = ctrl as HyperLink;
					hl.NavigateUrl = this.CreateRootViewCommand(null, lib.ID.ToString(), typeof(LibrariesControlPanel), typeof(LibraryItemsView), typeof(LibraryItemList));
					hl.CssClass = lib.TypeName.ToString().ToLower();
				}

				ctrl = e.Item.FindControl("libCount");
				if (ctrl != null && ctrl is ITextControl)
				{
					ITextControl lbl = ctrl as ITextControl;
					string format = Resources.Messages.LibrariesCountLabel;
					switch (lib.TypeName)
					{
						case "Image":
							format = Resources.Messages.ImagesCountLabel;
							break;
						case "Document":
							format = Resources.Messages.DocumentsCountLabel;
							break;
						case "Audio":
							format = Resources.Messages.AudiosCountLabel;
							break;
						case "Video":
                        case "Viddler":
							format = Resources.Messages.VideosCountLabel;
							break;
						case "Custom":
							format = Resources.Messages.LibrariesCountLabel;
							break;
					}

					lbl.Text = string.Format(format, lib.ItemsCount);
				}
			}
		}

		/// <summary>
		/// The Delete permission is demanded before the ID set as CommandArgument in
		/// AllLibrariesRepeater_ItemDataBound is parsed; any other command name is ignored.
		/// </summary>
		protected void Button_Command(object sender, CommandEventArgs e)
		{
			switch (e.CommandName)
			{
				case "Delete":
					{
						this.LibManager.GetPermission(CrudRights.Delete).Demand();
						Guid id = new Guid(e.CommandArgument.ToString());
						DeleteLibrary(id);
						break;
					}
				default:
					return;
			}
		}

		/// <summary>
		/// ChangeSettings only demands View and Modify rights and OpenLibrary does nothing here;
		/// Delete demands Delete rights and takes the ID from the row's data key set by
		/// DataKeyNames.
		/// </summary>
		protected void AllLibrariesGrid_ItemCommand(object source, GridCommandEventArgs e)
		{
			switch (e.CommandName)
			{
				case "ChangeSettings":
                {
					this.LibManager.GetPermission(CrudRights.View).Demand();
					this.LibManager.GetPermission(CrudRights.Modify).Demand();
					return;
                }
				case "OpenLibrary":
					return;
				case "Delete":
                {
					this.LibManager.GetPermission(CrudRights.Delete).Demand();
					Guid id = new Guid(e.Item.OwnerTableView.DataKeyValues[e.Item.ItemIndex]["ID"].ToString());
					DeleteLibrary(id);
					break;
                }
				default:
					return;
			}
		}

		/// <summary>
		/// Delete links get a confirm prompt when the user may delete and are disabled otherwise,
		/// so the grid still shows the column.
		/// </summary>
		protected void AllLibrariesGrid_ItemCreated(object sender, GridItemEventArgs e)
		{
			switch (e.Item.ItemType)
			{
				case GridItemType.AlternatingItem:
				case GridItemType.Item:
					LinkButton deleteButton = e.Item.FindControl("delete") as LinkButton;
					if (deleteButton != null)
					{
						if (this.LibManager.GetPermission(CrudRights.Delete).CheckDemand())
						{
							deleteButton.Attributes["onclick"] = "return confirm('" + Resources.Messages.AreYouSureLibraries + "');";
						}
						else
						{
							deleteButton.Enabled = false;
						}
					}
					break;
			}
		}

		/// <summary>
		/// The name link and the item-count link both open the library's item list, and the
		/// settings link opens LibraryEdit with the library ID as both arguments.
		/// </summary>
		protected void AllLibrariesGrid_ItemDataBound(object sender, GridItemEventArgs e)
		{
			switch (e.Item.ItemType)
			{
				case GridItemType.Item:
				case GridItemType.AlternatingItem:
					HyperLink button = (HyperLink)e.Item.FindControl("openLibrary");
					button.Text = (e.Item.DataItem as ILibrary).Name;
                    button.NavigateUrl = this.CreateRootViewCommand(null, (e.Item.DataItem as ILibrary).ID.ToString(), typeof(LibrariesControlPanel), typeof(LibraryItemsView), typeof(LibraryItemList));

					HyperLink changeSettings = (HyperLink)e.Item.FindControl("changeSettings");
					if (changeSettings != null)
                        changeSettings.NavigateUrl = CreateHostViewCommand<LibraryEdit<LibrariesView>>((e.Item.DataItem as ILibrary).ID.ToString(), (e.Item.DataItem as ILibrary).ID.ToString());

					HyperLink items = (HyperLink)e.Item.FindControl("itemCountLink");
					if (items != null)
					{
						items.Text = (e.Item.DataItem as ILibrary).ItemsCount.ToString();
                        items.NavigateUrl = this.CreateRootViewCommand(null, (e.Item.DataItem as ILibrary).ID.ToString(), typeof(LibrariesControlPanel), typeof(LibraryItemsView), typeof(LibraryItemList));
					}
					break;
			}
		}
		#endregion

		/// <summary>
		/// Runs after postback events, so a delete that leaves zero libraries already shows the
		/// empty panel in the same response.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			if (this.LibManager.LibrariesCount > 0)
			{
				FullWindow.Visible = true;
				BrowseWindow.Visible = true;
				EmptyWindow.Visible = false;
			}
			else
			{
				EmptyWindow.Visible = true;
				FullWindow.Visible = false;
				BrowseWindow.Visible = false;
			}
		}
		#region Pager Event Handlers

		/// <summary>
		/// Either pager can change the page; after the rebuild InitializeControls sets the same
		/// page on both.
		/// </summary>
		void Pager_SelectedPageChanged(object sender, EventArgs e)
		{
			this.currentPage = ((Pager)sender).SelectedPage;
			ChildControlsCreated = false;
		}
		#endregion
	}
}
