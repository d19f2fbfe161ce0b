// Stand-in for the host CMS (Sitefinity): the generic content admin views a module's views derive from: the item
// list, edit, preview and history; categories, tags and permissions; comments. Each finds its controls by id in
// the layout template the module gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Web.UI;
using Telerik.Personalization;
using Telerik.Security;
using Telerik.Security.Permissions;
using Telerik.Web.UI;

namespace Telerik.Cms.Engine.WebControls.Admin
{
	/// <summary>A view that works with a content manager.</summary>
	public interface IGenericContentHost
	{
		ContentManager Manager { get; }
	}

	/// <summary>
	/// A view of the items of the library (ParentId), filtered by the param ("Field = value AND ..."). Unless
	/// something else binds it, the grid "ItemsGrid" lists them, and hides "emptyWindow" when there are some.
	/// </summary>
	public abstract class ContentItemsList<THost> : ViewModeControl<THost>, IFilterableContentControl where THost : Control, IGenericContentHost
	{
		private string filterExpression;

		public ContentManager Manager
		{
			get { return this.Host.Manager; }
		}

		/// <summary>Gets the address of an item's preview; "{#ID#}" stands for the item's id.</summary>
		public virtual string ItemViewUrl
		{
			get { return null; }
		}

		/// <summary>Gets the address of an item's editor; "{#ID#}" stands for the item's id.</summary>
		public virtual string ItemEditUrl
		{
			get { return null; }
		}

		public ContentFilterBuilder FilterBuilder
		{
			get { return new ContentFilterBuilder(this); }
		}

		/// <summary>Gets or sets the filter the list shows, as in "Category = Travel": at first the param, unless it is an item's id.</summary>
		public string FilterExpression
		{
			get
			{
				Guid id;
				if (this.filterExpression == null)
					this.filterExpression = Guid.TryParse(this.Parameter, out id) ? string.Empty : this.Parameter ?? string.Empty;
				return this.filterExpression;
			}
			set { this.filterExpression = value; }
		}

		/// <summary>Gets the control "filterExpression" that shows the filter.</summary>
		protected ITextControl FilterExpressionField
		{
			get { return this.Container.GetControl<ITextControl>("filterExpression", true); }
		}

		/// <summary>Wires the optional search box "searchText" and button "searchButton", and the link "clearFilter".</summary>
		protected void InitializeSearch()
		{
			TextBox text = this.Container.GetControl<TextBox>("searchText", false);
			IButtonControl button = this.Container.GetControl<IButtonControl>("searchButton", false);
			HyperLink clear = this.Container.GetControl<HyperLink>("clearFilter", false);
			if (clear != null)
				clear.NavigateUrl = this.GetFilterListCommand(null);
			if (text == null || button == null)
				return;
			button.Click += delegate
			{
				string filter = this.FilterExpression;
				if (text.Text.Trim().Length > 0)
					filter = (filter.Length > 0 ? filter + " AND " : string.Empty) + "Name LIKE %" + text.Text.Trim() + "%";
				this.Redirect(this.GetFilterListCommand(filter), null);
			};
		}

		protected virtual string GetFilterListCommand(string filter)
		{
			return this.CreateCommand(this.Route, filter, this.ParentId.ToString());
		}

		protected virtual bool CheckPermission(int right)
		{
			return this.Manager.GetPermission(right).CheckDemand();
		}

		/// <summary>The items of the library that meet the filter.</summary>
		protected IList<IContent> SelectItems()
		{
			string tag = this.FilterBuilder.ParseTagFilter();
			return this.Manager.GetContent(0, 0, this.FilterBuilder.ParseMetaFieldsFilter(), new Guid[] { this.ParentId }).Cast<IContent>()
				.Where(c => tag == null || this.Manager.GetTags(c.ID).Contains(tag, StringComparer.OrdinalIgnoreCase))
				.ToList();
		}

		/// <summary>Gets the grid "ItemsGrid" of the layout template, if it has one.</summary>
		private RadGrid ItemsGrid
		{
			get { return this.Container == null ? null : this.Container.GetControl<RadGrid>("ItemsGrid", false); }
		}

		/// <summary>Handles the commands of the grid's rows, from the postback on.</summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			if (this.ItemsGrid != null)
				this.ItemsGrid.ItemCommand += this.ItemsGridItemCommand;
		}

		/// <summary>Binds the grid "ItemsGrid" when it is shown and nothing else bound it.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			RadGrid grid = this.ItemsGrid;
			if (grid == null || !grid.Visible || !string.IsNullOrEmpty(grid.DataSourceID))
				return;
			grid.ItemDataBound += this.ItemsGridItemDataBound;
			IList<IContent> items = this.SelectItems();
			grid.DataSource = items;
			grid.DataBind();
			Control empty = this.Container.GetControl<Control>("emptyWindow", false);
			if (empty != null && items.Count > 0)
				empty.Visible = false;
		}

		/// <summary>Fills a row: itemName, viewLink, editLink, deleteItem and selectItemCB.</summary>
		private void ItemsGridItemDataBound(object sender, GridItemEventArgs e)
		{
			if (e.Item.ItemType != GridItemType.Item && e.Item.ItemType != GridItemType.AlternatingItem)
				return;
			IContent item = (IContent)e.Item.DataItem;
			ITextControl name = e.Item.FindControl("itemName") as ITextControl;
			if (name != null)
				name.Text = Convert.ToString(item.GetMetaData("Name"));
			HyperLink view = e.Item.FindControl("viewLink") as HyperLink;
			if (view != null && this.ItemViewUrl != null)
				view.NavigateUrl = ItemUrl(this.ItemViewUrl, item);
			HyperLink edit = e.Item.FindControl("editLink") as HyperLink;
			if (edit != null && this.ItemEditUrl != null)
				edit.NavigateUrl = ItemUrl(this.ItemEditUrl, item);
			IButtonControl delete = e.Item.FindControl("deleteItem") as IButtonControl;
			if (delete != null)
			{
				delete.CommandName = "DeleteItem";
				delete.CommandArgument = item.ID.ToString();
				((WebControl)delete).Visible = this.CheckPermission(CrudRights.Delete);
			}
			CheckBox select = e.Item.FindControl("selectItemCB") as CheckBox;
			if (select != null)
				select.Attributes["onclick"] = "SelectSingleItem('" + select.ClientID + "', '" + item.ID + "');";
		}

		/// <summary>The item's address: "{#ID#}" in the pattern, as it is or URL-encoded, becomes the item's id.</summary>
		private static string ItemUrl(string pattern, IContent item)
		{
			return pattern.Replace("{#ID#}", item.ID.ToString()).Replace(HttpUtility.UrlEncode("{#ID#}"), item.ID.ToString());
		}

		private void ItemsGridItemCommand(object sender, GridCommandEventArgs e)
		{
			if (e.CommandName != "DeleteItem")
				return;
			this.Manager.GetPermission(CrudRights.Delete).Demand();
			this.Manager.DeleteContent(new Guid((string)e.CommandArgument));
			this.Redirect(this.GetFilterListCommand(this.FilterExpression), null);
		}
	}

	/// <summary>A view of one item, named by the param.</summary>
	public abstract class ContentItemView<THost> : ViewModeControl<THost> where THost : Control, IGenericContentHost
	{
		public ContentManager Manager
		{
			get { return this.Host.Manager; }
		}

		/// <summary>Gets the item's id, the param.</summary>
		public Guid DataItemId
		{
			get
			{
				Guid id;
				return Guid.TryParse(this.Parameter, out id) ? id : Guid.Empty;
			}
		}

		/// <summary>Gets the optional tab strip "tabStrip": preview, edit, history.</summary>
		protected RadTabStrip TabStrip
		{
			get { return this.Container == null ? null : this.Container.GetControl<RadTabStrip>("tabStrip", false); }
		}

		/// <summary>The address of this view for another item.</summary>
		protected virtual string GetEditCommand(Guid itemId)
		{
			return this.CreateCommand(this.Route, itemId.ToString(), this.ParentId.ToString());
		}

		protected virtual string GetPreviewCommand(Guid itemId)
		{
			return null;
		}

		protected virtual string GetListCommand()
		{
			return null;
		}

		protected virtual string GetHistoryCommand(Guid itemId)
		{
			return null;
		}

		/// <summary>Whether another user holds the item's lock.</summary>
		public virtual bool IsDisabled(IContent content)
		{
			StagedContent staged = content as StagedContent;
			return staged != null && staged.Locked && !SecurityManager.GetCurrentUserName().Equals(staged.Modifier, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Shows the optional help column "divFaq" as the user's setting "showFaq" says.</summary>
		protected void SetUpFaqSection()
		{
			HtmlGenericControl faq = this.Container == null ? null : this.Container.GetControl<HtmlGenericControl>("divFaq", false);
			if (faq != null)
				faq.Visible = PersonalizationManager.DefaultInstance.GetGlobalValue<bool>("showFaq", true);
		}

		/// <summary>Points the tab strip's tabs at the preview, edit and history views.</summary>
		protected override void InitializeControls(Control viewContainer)
		{
			RadTabStrip tabs = this.TabStrip;
			if (tabs != null && tabs.Tabs.Count >= 3)
			{
				tabs.Tabs[0].NavigateUrl = this.GetPreviewCommand(this.DataItemId);
				tabs.Tabs[1].NavigateUrl = this.GetEditCommand(this.DataItemId);
				tabs.Tabs[2].NavigateUrl = this.GetHistoryCommand(this.DataItemId);
			}
		}
	}

	/// <summary>Edits an item.</summary>
	public abstract class ContentItemEdit<THost> : ContentItemView<THost> where THost : Control, IGenericContentHost
	{
		/// <summary>Gets or sets the tags chosen; the item's tags until the tag editor changes them.</summary>
		public List<string> SelectedTags
		{
			get { return (List<string>)this.ViewState["SelectedTags"] ?? this.Manager.GetTags(this.DataItemId).ToList(); }
			set { this.ViewState["SelectedTags"] = value; }
		}

		protected virtual void DemandPermission(int right)
		{
			this.Manager.GetPermission(right).Demand();
		}

		protected virtual void DemandPermission(int right, IContent content)
		{
			this.Manager.GetPermission(content, right).Demand();
		}

		protected virtual bool CheckPermission(int right, IContent content)
		{
			return this.Manager.GetPermission(content, right).CheckDemand();
		}

		public virtual bool CheckPermission(Guid ownerId, int rights)
		{
			return this.Manager.GetPermission(ownerId, rights).CheckDemand();
		}
	}

	/// <summary>Shows an item: a back link "backButton1" and the preview "contentPreview".</summary>
	public abstract class ContentItemPreview<THost> : ContentItemView<THost> where THost : Control, IGenericContentHost
	{
		protected HyperLink BackButton1
		{
			get { return this.Container.GetControl<HyperLink>("backButton1", true); }
		}

		protected Control ContentPreview
		{
			get { return this.Container.GetControl<Control>("contentPreview", true); }
		}

		protected override void InitializeControls(Control viewContainer)
		{
			base.InitializeControls(viewContainer);
			this.BackButton1.NavigateUrl = this.GetListCommand();
		}
	}

	/// <summary>The versions of an item (Repeater "versionsList"), each one can be restored ("revert").</summary>
	public abstract class ContentItemHistory<THost> : ContentItemView<THost> where THost : Control, IGenericContentHost
	{
		protected override void InitializeControls(Control viewContainer)
		{
			base.InitializeControls(viewContainer);
			HyperLink back = this.Container.GetControl<HyperLink>("backButton", false);
			if (back != null)
				back.NavigateUrl = this.GetListCommand();
			Repeater list = this.Container.GetControl<Repeater>("versionsList", true);
			list.ItemCommand += delegate(object sender, RepeaterCommandEventArgs e)
			{
				this.Manager.GetPermission(CrudRights.Modify).Demand();
				ContentVersion version = this.Manager.Provider.GetVersions(this.DataItemId).First(v => v.Number == int.Parse((string)e.CommandArgument));
				this.Manager.SaveContent(version.Content);
				this.Redirect(this.GetPreviewCommand(this.DataItemId) ?? this.GetEditCommand(this.DataItemId), null);
			};
			list.DataSource = this.Manager.Provider.GetVersions(this.DataItemId).Reverse();
			list.DataBind();
		}
	}

	/// <summary>The provider's categories (Repeater "categoriesList"), adding ("categoryName", "addCategory") and opening one.</summary>
	public abstract class CategoriesView<THost> : ViewModeControl<THost>, IFilterableContentControl where THost : Control, IGenericContentHost
	{

		public virtual Guid[] ParentIDs { get; set; }

		/// <summary>Gets or sets the filter the opened items are shown with.</summary>
		public string FilterExpression { get; set; }

		public ContentFilterBuilder FilterBuilder
		{
			get { return new ContentFilterBuilder(this); }
		}

		protected override void InitializeControls(Control viewContainer)
		{
			ContentManager manager = this.Host.Manager;
			TextBox name = this.Container.GetControl<TextBox>("categoryName", false);
			IButtonControl add = this.Container.GetControl<IButtonControl>("addCategory", false);
			if (name != null && add != null)
			{
				add.Click += delegate
				{
					manager.GetPermission(CrudRights.Create).Demand();
					if (name.Text.Trim().Length > 0 && !manager.Provider.GetCategories().Any(c => c.CategoryName.Equals(name.Text.Trim(), StringComparison.OrdinalIgnoreCase)))
						manager.Provider.CreateCategory(name.Text.Trim());
					this.Redirect(this.CreateCommand(this.Route, null, this.ParentId.ToString()), null);
				};
			}
			IList<IContent> items = manager.GetContent(0, 0, null, this.ParentIDs).Cast<IContent>().ToList();
			Repeater list = this.Container.GetControl<Repeater>("categoriesList", true);
			list.ItemCommand += delegate(object sender, RepeaterCommandEventArgs e)
			{
				Guid id = new Guid((string)e.CommandArgument);
				if (e.CommandName == "Delete")
				{
					manager.GetPermission(CrudRights.Delete).Demand();
					manager.Provider.DeleteCategory(id);
					this.Redirect(this.CreateCommand(this.Route, null, this.ParentId.ToString()), null);
				}
				else
				{
					this.OpenContent(id);
				}
			};
			list.DataSource = manager.Provider.GetCategories()
				.Select(c => new { c.ID, c.CategoryName, Count = items.Count(i => c.CategoryName.Equals(i.GetMetaData("Category") as string, StringComparison.OrdinalIgnoreCase)) })
				.ToList();
			list.DataBind();
		}

		/// <summary>Opens the items of the category.</summary>
		protected virtual void OpenContent(Guid categoryId)
		{
			ICategory category = this.Host.Manager.Provider.GetCategory(categoryId);
			this.FilterBuilder.AddFilter(new ContentFilterStatement("Category", category == null ? string.Empty : category.CategoryName, ContentFilter.Condition.IsEqualTo));
			this.RedirectOnOpenContent(this.FilterExpression);
		}

		protected virtual void RedirectOnOpenContent(string filterExpr)
		{
		}
	}

	/// <summary>The tags of the items (Repeater "tagsList"), each opens the items that carry it.</summary>
	public abstract class TagsView<THost> : ViewModeControl<THost>, IFilterableContentControl where THost : Control, IGenericContentHost
	{

		public virtual Guid[] ParentIds { get; set; }

		/// <summary>Gets or sets the filter the opened items are shown with.</summary>
		public string FilterExpression { get; set; }

		public ContentFilterBuilder FilterBuilder
		{
			get { return new ContentFilterBuilder(this); }
		}

		protected override void InitializeControls(Control viewContainer)
		{
			ContentManager manager = this.Host.Manager;
			List<string> tags = manager.GetContent(0, 0, null, this.ParentIds).Cast<IContent>().SelectMany(c => manager.GetTags(c.ID)).ToList();
			Repeater list = this.Container.GetControl<Repeater>("tagsList", true);
			list.ItemCommand += delegate(object sender, RepeaterCommandEventArgs e)
			{
				this.OpenContent(new Guid((string)e.CommandArgument));
			};
			list.DataSource = tags.GroupBy(t => t, StringComparer.OrdinalIgnoreCase)
				.Select(g => new { manager.Provider.GetTag(g.Key).ID, TagName = g.Key, Count = g.Count() })
				.OrderBy(t => t.TagName)
				.ToList();
			list.DataBind();
		}

		/// <summary>Opens the items that carry the tag.</summary>
		protected virtual void OpenContent(Guid tagId)
		{
			ITag tag = this.Host.Manager.GetTag(tagId);
			this.FilterBuilder.AddFilter(new ContentFilterStatement("Tag", tag == null ? string.Empty : tag.TagName, ContentFilter.Condition.IsEqualTo));
			this.RedirectOnOpenContent(this.FilterExpression);
		}

		protected virtual void RedirectOnOpenContent(string filterExpr)
		{
		}
	}

	/// <summary>The current user's rights on the provider (Repeater "rightsList": Right, Granted).</summary>
	public abstract class PermissionsView<THost> : ViewModeControl<THost> where THost : Control, IGenericContentHost
	{
		protected override void InitializeControls(Control viewContainer)
		{
			ContentManager manager = this.Host.Manager;
			Repeater list = this.Container.GetControl<Repeater>("rightsList", true);
			list.DataSource = new[] { "View", "Create", "Modify", "Delete", "ChangePermissions" }
				.Select(right => new { Right = right, Granted = manager.GetPermission((int)typeof(CrudRights).GetField(right).GetValue(null)).CheckDemand() })
				.ToList();
			list.DataBind();
			ITextControl user = this.Container.GetControl<ITextControl>("userName", false);
			if (user != null)
				user.Text = SecurityManager.GetCurrentUserName();
		}
	}

	/// <summary>The comments on the items of a library: its views are a list, an editor and a preview.</summary>
	public abstract class CommentsView<THost> : ViewModeControl<THost>, IGenericContentHost where THost : Control
	{
		public abstract ContentManager Manager { get; }
	}

	/// <summary>The comments on the items of the library (Repeater "commentsList").</summary>
	public abstract class CommentsList<THost> : ViewModeControl<THost> where THost : Control, IGenericContentHost
	{
		protected override void InitializeControls(Control viewContainer)
		{
			ContentManager manager = this.Host.Manager;
			Repeater list = this.Container.GetControl<Repeater>("commentsList", true);
			list.ItemCommand += delegate(object sender, RepeaterCommandEventArgs e)
			{
				manager.GetPermission(CrudRights.Delete).Demand();
				manager.Provider.DeleteComment(new Guid((string)e.CommandArgument));
				this.Redirect(this.CreateCommand(this.Route, null, this.ParentId.ToString()), null);
			};
			list.ItemDataBound += delegate(object sender, RepeaterItemEventArgs e)
			{
				Comment comment = e.Item.DataItem as Comment;
				if (comment == null)
					return;
				HyperLink edit = e.Item.FindControl("editLink") as HyperLink;
				if (edit != null)
					edit.NavigateUrl = this.GetEditCommentCommand(comment.ID.ToString());
				HyperLink parent = e.Item.FindControl("parentLink") as HyperLink;
				if (parent != null)
				{
					IContent item = manager.GetContent(comment.ParentID);
					parent.Text = item == null ? string.Empty : Convert.ToString(item.GetMetaData("Name"));
					parent.NavigateUrl = this.GetParentItemCommand(comment.ParentID.ToString());
				}
			};
			list.DataSource = manager.Provider.GetComments(this.ParentId == Guid.Empty ? null : new Guid[] { this.ParentId });
			list.DataBind();
		}

		protected virtual string GetEditCommentCommand(string commentId)
		{
			return null;
		}

		protected virtual string GetParentItemCommand(string commentParentId)
		{
			return null;
		}
	}

	/// <summary>Edits the comment named by the param: "author", "email", "text", "saveButton", "cancelButton", "parentLink".</summary>
	public abstract class CommentsEdit<THost> : ViewModeControl<THost> where THost : Control, IGenericContentHost
	{
		protected override void InitializeControls(Control viewContainer)
		{
			ContentManager manager = this.Host.Manager;
			Comment comment = manager.Provider.GetComment(new Guid(this.Parameter));
			TextBox author = this.Container.GetControl<TextBox>("author", true);
			TextBox email = this.Container.GetControl<TextBox>("email", false);
			TextBox text = this.Container.GetControl<TextBox>("text", true);
			HyperLink cancel = this.Container.GetControl<HyperLink>("cancelButton", false);
			if (cancel != null)
				cancel.NavigateUrl = this.GetCancelCommand();
			HyperLink parent = this.Container.GetControl<HyperLink>("parentLink", false);
			if (parent != null)
				parent.NavigateUrl = this.GetParentItemCommand(comment.ParentID.ToString());
			if (!this.Page.IsPostBack)
			{
				author.Text = comment.Author;
				text.Text = comment.Text;
				if (email != null)
					email.Text = comment.Email;
			}
			this.Container.GetControl<IButtonControl>("saveButton", true).Click += delegate
			{
				manager.GetPermission(CrudRights.Modify).Demand();
				comment.Author = author.Text;
				comment.Text = text.Text;
				if (email != null)
					comment.Email = email.Text;
				manager.Provider.SaveComment(comment);
				this.RedirectOnSave("The comment was saved.");
			};
		}

		protected virtual string GetParentItemCommand(string commentParentId)
		{
			return null;
		}

		protected virtual string GetCancelCommand()
		{
			return null;
		}

		protected virtual void RedirectOnSave(string message)
		{
		}
	}

	/// <summary>Shows the comment named by the param: "author", "text", "date".</summary>
	public abstract class CommentsPreview<THost> : ViewModeControl<THost> where THost : Control, IGenericContentHost
	{
		protected override void InitializeControls(Control viewContainer)
		{
			Comment comment = this.Host.Manager.Provider.GetComment(new Guid(this.Parameter));
			this.Container.GetControl<ITextControl>("author", true).Text = comment.Author;
			this.Container.GetControl<ITextControl>("text", true).Text = comment.Text;
			ITextControl date = this.Container.GetControl<ITextControl>("date", false);
			if (date != null)
				date.Text = comment.DateCreated.ToString();
		}
	}
}
