// Stand-in for the host CMS (Sitefinity): the older content control panel, one control showing a provider's item
// list, item editor and permissions by Mode, that the module's older ControlPanel derives from. Nothing in the host
// starts it; it holds only what that class calls and overrides.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Cms.Web.UI;
using Telerik.Security.Permissions;
using Telerik.Web;
using Telerik.Web.UI;

namespace Telerik.Cms.Engine.WebControls.Admin
{
	/// <summary>A tag or category chosen to filter the item list by.</summary>
	public class StringFilterEventArgs : EventArgs
	{
		public StringFilterEventArgs(string value)
		{
			this.Value = value;
		}

		public string Value { get; private set; }
	}

	public class ControlPanel : CompositeControl, IControlPanel
	{
		public enum Modes
		{
			List,
			Create,
			View,
			TagManager,
			CategoryManager,
			ModifyPermissions,
			CommentManager,
			CommentInformation
		}

		protected Telerik.Cms.Web.UI.CommandPanel[] commandPnls;
		protected string titleImpl;
		protected Guid itemId;
		protected string tagFilter;
		protected string categoryFilter;
		protected ContentManager manager;
		private ListContainer listCnt;
		private GenericContainer<ControlPanel> permissionsCnt;

		public virtual string ProviderName
		{
			get { return this.manager == null ? null : this.manager.Provider.Name; }
			set { this.manager = new ContentManager(value); }
		}

		public virtual string EditTemplatePath { get; set; }

		public virtual string Title
		{
			get { return this.titleImpl; }
		}

		public ICommandPanel[] CommandPanels
		{
			get { return this.commandPnls; }
		}

		public Modes Mode
		{
			get { return (Modes)(this.ViewState["Mode"] ?? Modes.List); }
			set { this.ViewState["Mode"] = value; }
		}

		public Guid ParentID { get; set; }

		public string TagFilter
		{
			get { return this.tagFilter; }
		}

		/// <summary>The list's filter: the chosen category, if any.</summary>
		public string FilterExpression
		{
			get { return string.IsNullOrEmpty(this.categoryFilter) ? null : "Category = " + this.categoryFilter; }
		}

		protected ListContainer ListCnt
		{
			get { return this.listCnt ?? (this.listCnt = new ListContainer(this)); }
		}

		protected EditorContainer EditCnt { get; set; }

		protected GenericContainer<ControlPanel> PermissionsCnt
		{
			get { return this.permissionsCnt ?? (this.permissionsCnt = new GenericContainer<ControlPanel>(this)); }
		}

		public void Refresh()
		{
			this.ChildControlsCreated = false;
		}

		public GlobalPermission GetPermission()
		{
			return this.manager.GetPermission();
		}

		public GlobalPermission GetPermission(int rights)
		{
			return this.manager.GetPermission(rights);
		}

		public GlobalPermission GetPermission(IContent content)
		{
			return this.manager.GetPermission(content);
		}

		public GlobalPermission GetPermission(IContent content, int rights)
		{
			return this.manager.GetPermission(content, rights);
		}

		/// <summary>The stand-in locks no item, so none is disabled.</summary>
		public bool IsDisabled(IContent content)
		{
			return false;
		}

		/// <summary>Adds the container of the current mode: the list, the editor or the permissions.</summary>
		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			switch (this.Mode)
			{
				case Modes.Create:
				case Modes.View:
					this.InitializeEditContainer();
					this.Controls.Add(this.EditCnt);
					break;
				case Modes.ModifyPermissions:
					this.Controls.Add(this.PermissionsCnt);
					break;
				default:
					this.Controls.Add(this.ListCnt);
					break;
			}
		}

		protected virtual void InitializeEditContainer()
		{
			this.EditCnt = new EditorContainer(this);
		}

		protected virtual void ItemMetaData_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
		}

		protected virtual void dataSource_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
		}

		protected virtual void button_Command(object sender, CommandEventArgs e)
		{
		}

		protected virtual void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
		{
		}

		protected virtual void Grid_RowCommand(object sender, GridViewCommandEventArgs e)
		{
		}

		protected virtual void categoriesManagment_CategoryFilter(object sender, StringFilterEventArgs e)
		{
			this.categoryFilter = e.Value;
			this.Mode = Modes.List;
		}

		protected virtual void tagsManagement_TagFilter(object sender, StringFilterEventArgs e)
		{
			this.tagFilter = e.Value;
			this.Mode = Modes.List;
		}

		/// <summary>The item list: a grid and a message.</summary>
		public class ListContainer : GenericContainer<ControlPanel>
		{
			public ListContainer(ControlPanel owner)
				: base(owner)
			{
				this.Grid = new GridView { ID = "grid" };
				this.MessageControl = new MessageControl { ID = "message" };
				this.Controls.Add(this.MessageControl);
				this.Controls.Add(this.Grid);
			}

			public GridView Grid { get; private set; }

			public MessageControl MessageControl { get; private set; }
		}

		/// <summary>The item editor: the item's meta fields, tags and message, found by id.</summary>
		public class EditorContainer : GenericContainer<ControlPanel>
		{
			public EditorContainer(ControlPanel owner)
				: base(owner)
			{
			}

			public bool SearchAllNamingContainers { get; set; }

			public virtual RadEditor Editor
			{
				get { return this.GetControl<RadEditor>("editor", false); }
			}

			public ContentMetaFields MetaFields
			{
				get { return this.GetControl<ContentMetaFields>("metaFields", true); }
			}

			public Tags.TagEditor TagsControl
			{
				get { return this.GetControl<Tags.TagEditor>("tags", false); }
			}

			public MessageControl MessageCtrl3
			{
				get { return this.GetControl<MessageControl>("message", true); }
			}

			public Control GetField(string key, bool mandatory)
			{
				return this.GetControl(key, mandatory);
			}
		}
	}
}

namespace Telerik.Cms.Engine.WebControls
{
	/// <summary>The provider chosen in a list of providers.</summary>
	public class ProviderEventArgs : EventArgs
	{
		public ProviderEventArgs(string selectedProviderName)
		{
			this.SelectedProviderName = selectedProviderName;
		}

		public string SelectedProviderName { get; private set; }
	}
}
