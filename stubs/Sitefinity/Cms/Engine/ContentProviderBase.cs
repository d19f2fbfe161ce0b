// Stand-in for the host CMS (Sitefinity): a generic content provider keeping its content in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Linq;
using Telerik.Cms.Engine.Streaming;
using Telerik.Security.Permissions;

namespace Telerik.Cms.Engine
{
	/// <summary>A generic content provider: content items, their meta fields and thumbnails, held in memory.</summary>
	public class ContentProviderBase : ProviderBase, ISecured
	{
		private readonly Dictionary<Guid, StagedContent> items = new Dictionary<Guid, StagedContent>();
		private readonly Dictionary<string, string> variables = new Dictionary<string, string>();
		private readonly Dictionary<Guid, List<string>> tags = new Dictionary<Guid, List<string>>();
		private readonly Dictionary<string, Guid> tagIds = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<Guid, string> categories = new Dictionary<Guid, string>();
		private readonly Dictionary<Guid, List<ContentVersion>> versions = new Dictionary<Guid, List<ContentVersion>>();
		private readonly Dictionary<Guid, Comment> comments = new Dictionary<Guid, Comment>();
		private string contentExtension = ".sflb";
		private string editTemplate = "~/Sitefinity/Admin/ControlTemplates/Generic_Content/EditTemplate.ascx";

		protected object SyncRoot { get { return this.items; } }

		public override void Initialize(string name, NameValueCollection config)
		{
			base.Initialize(name, config);
			if (!string.IsNullOrEmpty(config["contentExtension"]))
				this.contentExtension = config["contentExtension"];
			if (!string.IsNullOrEmpty(config["editTemplate"]))
				this.editTemplate = config["editTemplate"];
		}

		/// <summary>The item editor's template of the older content admin.</summary>
		public string EditTemplate { get { return this.editTemplate; } }

		/// <summary>The extension the host serves this provider's items under.</summary>
		public string ContentExtension { get { return this.contentExtension; } }

		/// <summary>The extension that, after an item's address, asks for its thumbnail.</summary>
		public string ThumbnailExtension { get { return ".tmb"; } }

		/// <summary>The meta field that names an item.</summary>
		public string DefaultMetaField { get { return "Name"; } }

		public bool AllowLocalization { get { return false; } }

		public bool AllowWorkflow { get { return false; } }

		/// <summary>The provider's default cache settings: none.</summary>
		public Telerik.Caching.ICacheSettings Cache { get { return null; } }

		/// <summary>-1: no url format is configured.</summary>
		public int UrlFormatQueryStringIndex { get { return -1; } }

		/// <summary>Null: the stand-in keeps content as bytes.</summary>
		public StreamingProvider StreamingProvider { get { return null; } }

		/// <summary>The provider's security root.</summary>
		public ISecured Permissions { get { return this; } }

		/// <summary>The meta fields configured for this provider.</summary>
		public IDictionary<string, IMetaInfo> MetaKeys
		{
			get { return Configuration.ContentEngineSection.Current.GetMetaKeys(this.Name); }
		}

		public string GetVariable(string name)
		{
			string value;
			lock (this.SyncRoot)
				return this.variables.TryGetValue(name, out value) ? value : null;
		}

		public void SetVariable(string name, string value)
		{
			lock (this.SyncRoot)
				this.variables[name] = value;
		}

		/// <summary>Applies an update to each of the items and saves them.</summary>
		public void BulkUpdate<T>(IList items, Action<T> update)
		{
			foreach (T item in items)
			{
				update(item);
				this.SaveContent((IContent)item);
			}
		}

		public virtual IContent CreateContent(string mimeType)
		{
			return new StagedContent(this, Guid.NewGuid(), mimeType);
		}

		/// <summary>Saves the item as its current state, keeping the former state as a version.</summary>
		public virtual void SaveContent(IContent content)
		{
			StagedContent copy = ((StagedContent)content).Copy();
			copy.DateModified = DateTime.Now;
			copy.Modifier = Telerik.Security.SecurityManager.GetCurrentUserName();
			lock (this.SyncRoot)
			{
				List<ContentVersion> list;
				if (!this.versions.TryGetValue(content.ID, out list))
					this.versions[content.ID] = list = new List<ContentVersion>();
				list.Add(new ContentVersion(list.Count + 1, copy.Copy()));
				this.items[content.ID] = copy;
			}
		}

		/// <summary>The states the item was saved in, the first one first.</summary>
		public IList<ContentVersion> GetVersions(Guid id)
		{
			List<ContentVersion> list;
			lock (this.SyncRoot)
				return this.versions.TryGetValue(id, out list) ? list.ToArray() : new ContentVersion[0];
		}

		public IList<ICategory> GetCategories()
		{
			lock (this.SyncRoot)
				return this.categories.OrderBy(c => c.Value).Select(c => (ICategory)new Category { ID = c.Key, CategoryName = c.Value }).ToList();
		}

		public ICategory CreateCategory(string name)
		{
			lock (this.SyncRoot)
			{
				Category category = new Category { ID = Guid.NewGuid(), CategoryName = name };
				this.categories[category.ID] = name;
				return category;
			}
		}

		public void DeleteCategory(Guid id)
		{
			lock (this.SyncRoot)
				this.categories.Remove(id);
		}

		public ICategory GetCategory(Guid id)
		{
			string name;
			lock (this.SyncRoot)
				return this.categories.TryGetValue(id, out name) ? new Category { ID = id, CategoryName = name } : null;
		}

		/// <summary>The comments on the items under the parents (on all items when none is given).</summary>
		public IList<Comment> GetComments(Guid[] parentIDs)
		{
			List<Comment> all;
			lock (this.SyncRoot)
				all = this.comments.Values.OrderBy(c => c.DateCreated).ToList();
			if (parentIDs == null || parentIDs.Length == 0)
				return all;
			HashSet<Guid> contentIds = new HashSet<Guid>(this.GetContent(0, 0, null, parentIDs).Cast<IContent>().Select(c => c.ID));
			return all.Where(c => contentIds.Contains(c.ParentID)).ToList();
		}

		public Comment GetComment(Guid id)
		{
			Comment comment;
			lock (this.SyncRoot)
				return this.comments.TryGetValue(id, out comment) ? comment : null;
		}

		public void SaveComment(Comment comment)
		{
			lock (this.SyncRoot)
				this.comments[comment.ID] = comment;
		}

		public void DeleteComment(Guid id)
		{
			lock (this.SyncRoot)
				this.comments.Remove(id);
		}

		public virtual IContent GetContent(Guid id)
		{
			StagedContent item;
			lock (this.SyncRoot)
				return this.items.TryGetValue(id, out item) ? item.Copy() : null;
		}

		public virtual void DeleteContent(Guid id)
		{
			lock (this.SyncRoot)
				this.items.Remove(id);
		}

		/// <summary>Items under the given parents (all when none is given) that meet the filter, by creation date.</summary>
		public virtual IList GetContent(int from, int max, IMetaSearchInfo[] filter, Guid[] parentIDs)
		{
			List<StagedContent> all;
			lock (this.SyncRoot)
				all = this.items.Values.ToList();
			IEnumerable<StagedContent> found = all
				.Where(c => parentIDs == null || parentIDs.Length == 0 || parentIDs.Contains(c.ParentID))
				.Where(c => MetaSearchInfo.Matches(c, filter))
				.OrderBy(c => c.DateCreated)
				.Skip(from);
			if (max > 0)
				found = found.Take(max);
			return found.Select(c => c.Copy()).ToList();
		}

		/// <summary>Items under the given parents that carry the tag (any, when none is given) and meet the filter.</summary>
		public List<IContent> GetContent(string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter)
		{
			return this.GetContent(0, 0, filter, parentIDs).Cast<IContent>()
				.Where(c => string.IsNullOrEmpty(tagName) || this.GetTags(c.ID).Contains(tagName, StringComparer.OrdinalIgnoreCase))
				.ToList();
		}

		public IList<string> GetTags(Guid contentId)
		{
			List<string> list;
			lock (this.SyncRoot)
				return this.tags.TryGetValue(contentId, out list) ? list.ToArray() : new string[0];
		}

		/// <summary>Sets the item's tags; with none given (null) they stay as they are.</summary>
		public void SaveTags(Guid contentId, List<string> tags)
		{
			if (tags == null)
				return;
			lock (this.SyncRoot)
			{
				this.tags[contentId] = new List<string>(tags);
				foreach (string tag in tags)
				{
					if (!this.tagIds.ContainsKey(tag))
						this.tagIds[tag] = Guid.NewGuid();
				}
			}
		}

		/// <summary>The tag with the id, and the items that carry it; null when there is none.</summary>
		public ITag GetTag(Guid tagId)
		{
			lock (this.SyncRoot)
			{
				string name = this.tagIds.Where(t => t.Value == tagId).Select(t => t.Key).FirstOrDefault();
				if (name == null)
					return null;
				return this.GetTag(name);
			}
		}

		/// <summary>The tag with the name; null when no item carries it.</summary>
		public ITag GetTag(string name)
		{
			lock (this.SyncRoot)
			{
				Guid id;
				if (!this.tagIds.TryGetValue(name, out id))
					return null;
				List<ITaggedContent> tagged = this.tags.Where(t => t.Value.Contains(name, StringComparer.OrdinalIgnoreCase))
					.Select(t => (ITaggedContent)new TaggedContent { ContentID = t.Key }).ToList();
				return new Tag { ID = id, TagName = name, TaggedContent = tagged };
			}
		}

		public virtual IThumbnail AddThumbnail(IContent content, byte[] data, string mimeType, string extension, string name, bool replace)
		{
			Thumbnail thumb = new Thumbnail { ID = Guid.NewGuid(), ParentID = content.ID, Content = data, MimeType = mimeType, Extension = extension, Name = name };
			StagedContent item = (StagedContent)content;
			if (replace)
				item.thumbnails.Clear();
			item.thumbnails.Add(thumb);
			return thumb;
		}

		public virtual void SaveThumbnail(IThumbnail thumbnail)
		{
			lock (this.SyncRoot)
			{
				StagedContent item;
				if (!this.items.TryGetValue(thumbnail.ParentID, out item))
					return;
				item.thumbnails.RemoveAll(t => t.ID == thumbnail.ID);
				item.thumbnails.Add(thumbnail);
			}
		}
	}

	/// <summary>A saved state of an item.</summary>
	public class ContentVersion
	{
		public ContentVersion(int number, StagedContent content)
		{
			this.Number = number;
			this.Content = content;
		}

		public int Number { get; private set; }
		public StagedContent Content { get; private set; }
		public DateTime DateModified { get { return this.Content.DateModified; } }
		public string Modifier { get { return this.Content.Modifier; } }
		public string Name { get { return Convert.ToString(this.Content.GetMetaData("Name")); } }
	}

	public interface ICategory
	{
		Guid ID { get; }
		string CategoryName { get; }
	}

	internal class Category : ICategory
	{
		public Guid ID { get; set; }
		public string CategoryName { get; set; }
	}

	/// <summary>A visitor's comment on an item.</summary>
	[Serializable]
	public class Comment
	{
		public Comment(Guid parentId)
		{
			this.ID = Guid.NewGuid();
			this.ParentID = parentId;
			this.DateCreated = DateTime.Now;
		}

		public Guid ID { get; private set; }
		public Guid ParentID { get; private set; }
		public string Author { get; set; }
		public string Email { get; set; }
		public string Text { get; set; }
		public DateTime DateCreated { get; private set; }
	}

	public interface ITag
	{
		Guid ID { get; }
		string TagName { get; }
		IList TaggedContent { get; }
	}

	public interface ITaggedContent
	{
		Guid ContentID { get; }
	}

	internal class Tag : ITag
	{
		public Guid ID { get; set; }
		public string TagName { get; set; }
		public IList TaggedContent { get; set; }
	}

	internal class TaggedContent : ITaggedContent
	{
		public Guid ContentID { get; set; }
	}

	public class ContentProviderCollection : ProviderCollection
	{
		public new ContentProviderBase this[string name]
		{
			get { return (ContentProviderBase)base[name]; }
		}
	}
}
