// Stand-in for the host CMS (Sitefinity): editors of an item's meta fields, tags and category.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Cms.Engine.WebControls
{
	/// <summary>
	/// Editors of an item's meta fields: those named in Fields (comma separated), else all of the provider's but
	/// Name and Title. SaveContent writes the values into Content.
	/// </summary>
	public class ContentMetaFields : CompositeControl
	{
		private readonly Dictionary<string, Control> editors = new Dictionary<string, Control>();
		private IContent content;

		public ContentManager ContentManager { get; set; }

		public string ProviderName { get; set; }

		public string Fields { get; set; }

		public Guid ContentID
		{
			get { return (Guid)(this.ViewState["ContentID"] ?? Guid.Empty); }
			set
			{
				if (value != this.ContentID)
					this.ChildControlsCreated = false;
				this.ViewState["ContentID"] = value;
			}
		}

		public IContent Content
		{
			get { return this.content; }
			set { this.content = value; this.ContentID = value == null ? Guid.Empty : value.ID; }
		}

		private ContentManager Manager
		{
			get { return this.ContentManager ?? new ContentManager(this.ProviderName); }
		}

		private IEnumerable<IMetaInfo> Keys
		{
			get
			{
				IDictionary<string, IMetaInfo> all = this.Manager.MetaKeys;
				if (string.IsNullOrEmpty(this.Fields))
					return all.Values.Where(k => k.Key != "Name" && k.Key != "Title");
				return this.Fields.Split(',').Select(f => f.Trim()).Where(all.ContainsKey).Select(f => all[f]);
			}
		}

		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			this.editors.Clear();
			if (this.content == null && this.ContentID != Guid.Empty)
				this.content = this.Manager.GetContent(this.ContentID);
			this.Controls.Add(new LiteralControl("<dl class=\"metaFields\">"));
			foreach (IMetaInfo key in this.Keys)
			{
				object value = this.content == null ? null : this.content.GetMetaData(key.Key);
				Control editor;
				if (key.Key == "Category")
				{
					DropDownList list = new DropDownList { ID = key.Key };
					list.Items.Add(new ListItem(string.Empty, string.Empty));
					foreach (ICategory category in this.Manager.Provider.GetCategories())
						list.Items.Add(category.CategoryName);
					list.SelectedValue = list.Items.FindByValue(Convert.ToString(value)) != null ? Convert.ToString(value) : string.Empty;
					editor = list;
				}
				else
				{
					editor = new TextBox { ID = key.Key, Text = Convert.ToString(value), TextMode = key.ValueType == MetaValueTypes.LongText ? TextBoxMode.MultiLine : TextBoxMode.SingleLine };
				}
				this.editors[key.Key] = editor;
				this.Controls.Add(new LiteralControl("<dt>" + key.Key + "</dt><dd>"));
				this.Controls.Add(editor);
				this.Controls.Add(new LiteralControl("</dd>"));
			}
			this.Controls.Add(new LiteralControl("</dl>"));
		}

		/// <summary>Writes the editors' values into Content: whole numbers and dates as such, empty as null.</summary>
		public void SaveContent()
		{
			this.EnsureChildControls();
			foreach (IMetaInfo key in this.Keys)
			{
				Control editor;
				if (!this.editors.TryGetValue(key.Key, out editor))
					continue;
				string text = editor is ListControl ? ((ListControl)editor).SelectedValue : ((ITextControl)editor).Text;
				object value = text;
				if (string.IsNullOrEmpty(text))
					value = null;
				else if (key.ValueType == MetaValueTypes.Integer)
					value = long.Parse(text);
				else if (key.ValueType == MetaValueTypes.DateTime)
					value = DateTime.Parse(text);
				this.Content.SetMetaData(key.Key, value);
			}
		}
	}

	/// <summary>Edits an item's tags.</summary>
	public interface IContentTagEditor
	{
		string ProviderName { get; set; }
		Guid ContentId { get; set; }
		event ContentTagEditor.ChangedEventHandler Changed;
	}

	/// <summary>A box of comma separated tags; a change raises Changed with the tags.</summary>
	public class ContentTagEditor : CompositeControl, IContentTagEditor
	{
		public delegate void ChangedEventHandler(object sender, TagEditorChangedEventArgs e);

		public class TagEditorChangedEventArgs : EventArgs
		{
			public List<string> selectedTags;

			public TagEditorChangedEventArgs(List<string> tags)
			{
				this.selectedTags = tags;
			}
		}

		private TextBox box;

		public string ProviderName { get; set; }

		public Guid ContentId
		{
			get { return (Guid)(this.ViewState["ContentId"] ?? Guid.Empty); }
			set { this.ViewState["ContentId"] = value; }
		}

		public event ChangedEventHandler Changed;

		protected override void CreateChildControls()
		{
			this.box = new TextBox { ID = "tags", CssClass = "tags" };
			this.box.TextChanged += delegate
			{
				if (this.Changed != null)
					this.Changed(this, new TagEditorChangedEventArgs(this.box.Text.Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase).ToList()));
			};
			this.Controls.Add(this.box);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			this.EnsureChildControls();
			if (!this.Page.IsPostBack && this.ContentId != Guid.Empty)
				this.box.Text = string.Join(", ", new ContentManager(this.ProviderName).GetTags(this.ContentId).ToArray());
		}
	}
}

namespace Telerik.Cms.Engine.WebControls.Tags
{
	/// <summary>The older tag editor: the tag box, saved to an item when asked.</summary>
	public class TagEditor : ContentTagEditor
	{
		private List<string> tags;

		public TagEditor()
		{
			this.Changed += delegate(object sender, TagEditorChangedEventArgs e) { this.tags = e.selectedTags; };
		}

		public void SaveTags(Guid contentId)
		{
			if (this.tags != null)
				new ContentManager(this.ProviderName).SaveTags(contentId, this.tags);
		}
	}
}

namespace Telerik.Cms.Engine.WebControls.Categories
{
	/// <summary>A choice of one of the provider's categories.</summary>
	public class CategoriesField : CompositeControl
	{
		private DropDownList list;

		public string ProviderName { get; set; }

		public Guid ContentId { get; set; }

		public string SelectedCategory
		{
			get { this.EnsureChildControls(); return this.list.SelectedValue; }
		}

		protected override void CreateChildControls()
		{
			this.list = new DropDownList { ID = "category" };
			this.list.Items.Add(new ListItem(string.Empty, string.Empty));
			foreach (ICategory category in new ContentManager(this.ProviderName).Provider.GetCategories())
				this.list.Items.Add(category.CategoryName);
			this.Controls.Add(this.list);
		}
	}
}

namespace Telerik.Cms.Engine.WebControls
{
	/// <summary>Addresses of images that name a library item as "[Provider]ID".</summary>
	public static class SitefinityImage
	{
		/// <summary>The item's address for "[Provider]ID", else the url as it is.</summary>
		public static string ResolveImageUrl(System.Web.UI.WebControls.Image image, string url)
		{
			System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(url ?? string.Empty, @"^\[(?<provider>[^\]]+)\](?<id>[0-9a-fA-F-]{36})$");
			if (!match.Success)
				return url;
			IContent item = new ContentManager(match.Groups["provider"].Value).GetContent(new Guid(match.Groups["id"].Value));
			return item == null ? url : image.ResolveUrl(item.UrlWithExtension);
		}
	}
}
