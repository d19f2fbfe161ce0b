// Stand-in for the host CMS (Sitefinity): the public controls that show generic content, as a list (a template
// holding a Repeater "ListRepeater", with a pager; an item's HyperLink "SingleItemLink" leads to the item) or as one
// item (a template with an optional Repeater "Tags").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine.Configuration;
using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Web.UI;

namespace Telerik.Cms.Engine.WebControls
{
	/// <summary>A control that shows the content of a provider.</summary>
	public class ContentBasic : CompositeControl
	{
		public enum ItemKeyPersistanceMode
		{
			QueryString,
			SessionVariable,
			Cookie
		}

		private ContentManager manager;

		public virtual string ProviderName
		{
			get { return (string)this.ViewState["ProviderName"] ?? this.GetDefaultContentProvider(); }
			set { this.ViewState["ProviderName"] = value; this.manager = null; }
		}

		protected string ProviderNameImpl
		{
			get { return this.ProviderName; }
		}

		public ContentManager Manager
		{
			get
			{
				if (this.manager == null)
					this.manager = new ContentManager(this.ProviderName);
				return this.manager;
			}
		}

		/// <summary>Gets or sets the parents the items are taken from: a filter "ParentID IN (...)".</summary>
		public Guid[] ParentIDs
		{
			get { return new ContentFilterBuilder((ContentView)this).ParseParentsFilter(); }
			set
			{
				ContentFilterBuilder builder = new ContentFilterBuilder((ContentView)this);
				builder.RemoveFilter(new ContentFilterStatement("ParentID", string.Empty, ContentFilter.Condition.In));
				if (value != null && value.Length > 0)
					builder.AddFilter(new ContentFilterStatement("ParentID", builder.GenerateCommaDelimitedString(value), ContentFilter.Condition.In));
			}
		}

		public ItemKeyPersistanceMode ContentItemKeyPersistance { get; set; }

		public ItemKeyPersistanceMode ReturnUrlPersistance { get; set; }

		protected virtual string GetDefaultContentProvider()
		{
			return ContentEngineSection.Current.DefaultProvider;
		}
	}

	/// <summary>A presentation mode that a designer chose for a view.</summary>
	public class PresentationMode
	{
		public PresentationMode(string id)
		{
			this.ID = id;
		}

		public string ID { get; private set; }
	}

	/// <summary>The container of the single item template; its Repeater "Tags" lists the item's tags.</summary>
	public class SingleItemContainer : GenericContainer<ContentView>
	{
		public SingleItemContainer(ContentView owner)
			: base(owner)
		{
		}

		public Repeater Tags
		{
			get { return this.FindOptionalControl<Repeater>("Tags"); }
		}
	}

	/// <summary>Shows a list of items, or one item when its id is in the query string.</summary>
	public class ContentView : ContentBasic, IFilterableContentControl
	{
		public enum DisplayModes { Auto, List, Single, TaxonomyFilter, CategoryFilter }

		public enum BehaviorModes { Redirect, EmbededLightBox, List, SinglePreferListIfSet }

		protected DisplayModes displayModeImpl;
		protected Guid itemId;
		private ITemplate itemListTemplate;
		private ITemplate singleItemTemplate;

		public ContentView()
		{
			this.BehaviorMode = BehaviorModes.SinglePreferListIfSet;
		}

		#region Templates

		public virtual string ItemListTemplatePath
		{
			get { return (string)this.ViewState["ItemListTemplatePath"]; }
			set { this.ViewState["ItemListTemplatePath"] = value; }
		}

		public virtual string ItemListTemplateName { get; set; }

		public virtual string SingleItemTemplatePath
		{
			get { return (string)this.ViewState["SingleItemTemplatePath"]; }
			set { this.ViewState["SingleItemTemplatePath"] = value; }
		}

		public virtual string SingleItemTemplateName { get; set; }

		public virtual ITemplate ItemListTemplate
		{
			get
			{
				if (this.itemListTemplate == null)
					this.itemListTemplate = Telerik.Framework.Web.ControlUtils.GetTemplate(this.ItemListTemplatePath, this.ItemListTemplateName, this.AssemblyInfo, this.LocalizationAssemblyInfo, this.GetType(), "ItemListTemplate");
				return this.itemListTemplate;
			}
			set { this.itemListTemplate = value; }
		}

		public virtual ITemplate SingleItemTemplate
		{
			get
			{
				if (this.singleItemTemplate == null)
					this.singleItemTemplate = Telerik.Framework.Web.ControlUtils.GetTemplate(this.SingleItemTemplatePath, this.SingleItemTemplateName, this.AssemblyInfo, this.LocalizationAssemblyInfo, this.GetType(), "SingleItemTemplate");
				return this.singleItemTemplate;
			}
			set { this.singleItemTemplate = value; }
		}

		/// <summary>The type whose assembly holds the embedded templates.</summary>
		public Type AssemblyInfo
		{
			get { return this.GetType(); }
		}

		public Type LocalizationAssemblyInfo
		{
			get { return this.GetType(); }
		}

		public Control ListContainer { get; private set; }

		public SingleItemContainer SingleContainer { get; private set; }

		#endregion

		#region Query keys and modes

		public virtual string ContentItemKey { get; set; }

		public virtual string ContentProviderKey { get; set; }

		public virtual string TagItemKey { get; set; }

		public string CategoryKey
		{
			get { return "CategoryID"; }
		}

		public string PageKey
		{
			get { return "Page"; }
		}

		public string SingleItemUrl { get; set; }

		public Guid TagID { get; private set; }

		public Guid CategoryID { get; private set; }

		public int CurrentPage { get; private set; }

		public bool AllowLinksToPrevNextItem
		{
			get { return (bool)(this.ViewState["AllowLinksToPrevNextItem"] ?? false); }
			set { this.ViewState["AllowLinksToPrevNextItem"] = value; }
		}

		public DateTime? CurrentDate { get; set; }

		public DateTime? DateFrom { get; set; }

		public virtual DisplayModes DisplayMode { get; set; }

		public BehaviorModes BehaviorMode { get; set; }

		/// <summary>Gets or sets the id of the presentation mode a designer chose.</summary>
		public string PresentationModeID
		{
			get { return (string)this.ViewState["PresentationModeID"]; }
			set { this.ViewState["PresentationModeID"] = value; }
		}

		public PresentationMode SelectedPresentationMode
		{
			get { return new PresentationMode(this.PresentationModeID ?? string.Empty); }
		}

		protected virtual bool SingleModeSupported
		{
			get { return true; }
		}

		protected virtual bool LibraryContent
		{
			get { return false; }
		}

		#endregion

		#region Data

		public bool AllowPaging { get; set; }

		public virtual int ItemsPerPage { get; set; }

		/// <summary>Gets or sets the filter, as in "ParentID IN (a, b) AND Extension = .pdf"; see ContentFilterBuilder.</summary>
		public virtual string FilterExpression
		{
			get { return (string)this.ViewState["FilterExpression"] ?? string.Empty; }
			set { this.ViewState["FilterExpression"] = value; }
		}

		public ContentFilterBuilder GetFilterBuilder()
		{
			return new ContentFilterBuilder(this);
		}

		protected virtual void BuildFilterFromLegacyProperties()
		{
		}

		protected int GetContentStartIndex()
		{
			return this.AllowPaging ? (Math.Max(this.CurrentPage, 1) - 1) * this.ItemsPerPage : 0;
		}

		protected int GetPageSize()
		{
			return this.AllowPaging ? this.ItemsPerPage : 0;
		}

		/// <summary>The items that meet the filters.</summary>
		protected virtual IList CreateDataSource()
		{
			return this.CreateDataSource(0, 0);
		}

		/// <summary>A page of the items that meet the filters; all of them when <paramref name="itemsPerPage"/> is 0.</summary>
		protected virtual IList CreateDataSource(int startIndex, int itemsPerPage)
		{
			ContentFilterBuilder builder = this.GetFilterBuilder();
			bool filtered = ContentFilterStatement.Parse(this.FilterExpression).Any(s => s.Field == "ParentID");
			Guid[] parentIds = builder.ParseParentsFilter();
			if (filtered && parentIds.Length == 0)
				return new List<IContent>();
			IEnumerable<IContent> items = this.Manager.GetContent(0, 0, builder.ParseMetaFieldsFilter(), filtered ? parentIds : null).Cast<IContent>()
				.Skip(startIndex);
			if (itemsPerPage > 0)
				items = items.Take(itemsPerPage);
			return items.ToList();
		}

		/// <summary>The items that meet the filters and carry the tag.</summary>
		protected virtual IList CreateDataSourceByTag(Guid tagID)
		{
			ITag tag = this.Manager.GetTag(tagID);
			if (tag == null)
				return new List<IContent>();
			HashSet<Guid> tagged = new HashSet<Guid>(tag.TaggedContent.Cast<ITaggedContent>().Select(t => t.ContentID));
			return this.CreateDataSource().Cast<IContent>().Where(c => tagged.Contains(c.ID)).ToList();
		}

		public int SelectContentCount()
		{
			return this.TagID != Guid.Empty ? this.CreateDataSourceByTag(this.TagID).Count : this.CreateDataSource().Count;
		}

		#endregion

		#region Rendering

		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			this.ReadQuery();
			if (this.itemId != Guid.Empty && this.DisplayMode != DisplayModes.List && this.SingleModeSupported)
			{
				IContent item = this.Manager.GetContent(this.itemId);
				this.displayModeImpl = DisplayModes.Single;
				this.SingleContainer = new SingleItemContainer(this);
				this.SingleItemTemplate.InstantiateIn(this.SingleContainer);
				this.Controls.Add(this.SingleContainer);
				if (item != null)
				{
					this.SetItemMetadata(this.SingleContainer, item);
					this.SetSingleItemContent(item);
				}
				return;
			}
			this.displayModeImpl = this.TagID != Guid.Empty ? DisplayModes.TaxonomyFilter : DisplayModes.List;
			GenericContainer list = new GenericContainer();
			this.ListContainer = list;
			this.ItemListTemplate.InstantiateIn(list);
			this.Controls.Add(list);
			IList items = this.TagID != Guid.Empty ? this.CreateDataSourceByTag(this.TagID)
				: this.AllowPaging ? this.CreateDataSource(this.GetContentStartIndex(), this.GetPageSize()) : this.CreateDataSource();
			Repeater repeater = list.FindOptionalControl<Repeater>("ListRepeater");
			if (repeater != null)
			{
				repeater.ItemDataBound += delegate(object sender, RepeaterItemEventArgs e)
				{
					if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
					{
						this.SetItemHeaderContent(e.Item, (IContent)e.Item.DataItem);
						this.SetItemMetadata(e.Item, (IContent)e.Item.DataItem);
					}
				};
				repeater.DataSource = items;
				repeater.DataBind();
			}
			if (items.Count == 0 && this is IEmptyControl)
				this.Controls.Add(new LiteralControl("<p class=\"sfEmpty\">" + HttpUtility.HtmlEncode(((IEmptyControl)this).SetEmptyControlDefaultMessage()) + "</p>"));
			if (this.AllowPaging && this.TagID == Guid.Empty)
				this.AddPager();
		}

		private void ReadQuery()
		{
			HttpRequest request = this.Context.Request;
			string provider = request.QueryString[this.ContentProviderKey ?? "Provider"];
			if (!string.IsNullOrEmpty(provider) && ContentManager.Providers[provider] != null)
				this.ProviderName = provider;
			Guid id;
			if (Guid.TryParse(request.QueryString[this.ContentItemKey ?? "ContentItem"], out id))
				this.itemId = id;
			if (Guid.TryParse(request.QueryString[this.TagItemKey ?? "TagID"], out id))
				this.TagID = id;
			if (Guid.TryParse(request.QueryString[this.CategoryKey], out id))
				this.CategoryID = id;
			int page;
			this.CurrentPage = int.TryParse(request.QueryString[this.PageKey], out page) && page > 0 ? page : 1;
		}

		private void AddPager()
		{
			int count = this.CreateDataSource().Count;
			int pages = this.ItemsPerPage > 0 ? (count + this.ItemsPerPage - 1) / this.ItemsPerPage : 1;
			if (pages < 2)
				return;
			Panel pager = new Panel { CssClass = "sfPager" };
			for (int page = 1; page <= pages; page++)
			{
				if (page == this.CurrentPage)
					pager.Controls.Add(new LiteralControl("<span>" + page + "</span> "));
				else
					pager.Controls.Add(new HyperLink { Text = page.ToString(), NavigateUrl = this.Context.Request.Path + "?" + this.PageKey + "=" + page });
			}
			this.Controls.Add(pager);
		}

		/// <summary>In a list, points the item's HyperLink "SingleItemLink" at the item's page.</summary>
		protected virtual void SetItemMetadata(Control itemContainer, IContent contentItem)
		{
			HyperLink link = this.displayModeImpl == DisplayModes.Single ? null : this.FindContentViewControl("SingleItemLink", itemContainer) as HyperLink;
			if (link != null)
				link.NavigateUrl = this.ResolveUrl(this.GetItemUrl(contentItem, this.SingleItemUrl));
		}

		protected virtual void SetItemHeaderContent(Control itemContainer, IContent contentItem)
		{
		}

		protected virtual void SetSingleItemContent(IContent item)
		{
			if (this.SingleContainer.Tags != null)
				this.SetItemTags(this.SingleContainer.Tags, item);
		}

		/// <summary>Binds the item's tags, each with the address that lists the items carrying it.</summary>
		protected void SetItemTags(Repeater repeater, IContent item)
		{
			repeater.DataSource = this.Manager.GetTags(item.ID)
				.Select(name => this.Manager.Provider.GetTag(name))
				.Where(tag => tag != null)
				.Select(tag => new { tag.TagName, Url = this.Context.Request.Path + "?" + this.TagItemKey + "=" + tag.ID })
				.ToList();
			repeater.DataBind();
		}

		public Control FindContentViewControl(string id, Control container)
		{
			return GenericContainer.Find(container, id, TraverseMethod.DepthFirst);
		}

		/// <summary>The address of the page that shows the item: the single item url (or this page) with the item's keys.</summary>
		protected virtual string GetItemUrl(IContent contentItem, string singleItemUrl)
		{
			return this.GetItemUrl(contentItem, singleItemUrl, true);
		}

		/// <summary>The address of the item; unless <paramref name="onThisPage"/>, as "~/Provider/ID.aspx" under the page, which the host rewrites.</summary>
		protected string GetItemUrl(IContent contentItem, string singleItemUrl, bool onThisPage)
		{
			string query = "?" + this.ContentProviderKey + "=" + contentItem.ProviderName + "&" + this.ContentItemKey + "=" + contentItem.ID;
			if (!onThisPage)
				return "~/" + contentItem.ProviderName + "/" + contentItem.ID + ".aspx" + query;
			string path = string.IsNullOrEmpty(singleItemUrl) ? this.Context.Request.Path : singleItemUrl;
			int at = path.IndexOf('?');
			return (at < 0 ? path : path.Substring(0, at)) + query;
		}

		#endregion
	}

	/// <summary>Shows one content item; its controls are made before rendering, once ContentID is known.</summary>
	public class GenericContent : WebControl, INamingContainer
	{
		/// <summary>
		/// Nothing in this stub builds child controls or renders the item, so this control writes
		/// only an empty span. Sitefinity's GenericContent shows the item's content.
		/// </summary>
		public Guid ContentID
		{
			get { return (Guid)(this.ViewState["ContentID"] ?? Guid.Empty); }
			set { this.ViewState["ContentID"] = value; }
		}

		public virtual string ProviderName
		{
			get { return (string)this.ViewState["ProviderName"] ?? ContentEngineSection.Current.DefaultProvider; }
			set { this.ViewState["ProviderName"] = value; }
		}

		public bool UseStagedVersion { get; set; }
	}
}
