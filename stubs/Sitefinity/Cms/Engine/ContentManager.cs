// Stand-in for the host CMS (Sitefinity): the generic content manager over the configured providers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Configuration;
using Telerik.Cms.Engine.Configuration;
using Telerik.Security.Permissions;

namespace Telerik.Cms.Engine
{
	/// <summary>Works with the content of one provider of the <c>telerik/cmsEngine</c> section.</summary>
	public class ContentManager
	{
		private static ContentProviderCollection providers;
		private static readonly object sync = new object();
		private ContentProviderBase provider;

		public ContentManager()
		{
			this.provider = Providers[this.DefaultProvider];
		}

		public ContentManager(string providerName)
		{
			this.provider = Providers[string.IsNullOrEmpty(providerName) ? this.DefaultProvider : providerName];
			if (this.provider == null)
				throw new ArgumentException("Unknown content provider: " + providerName);
		}

		public static ContentProviderCollection Providers
		{
			get
			{
				lock (sync)
				{
					if (providers == null)
					{
						ContentProviderCollection list = new ContentProviderCollection();
						ProvidersHelper.InstantiateProviders(ContentEngineSection.Current.Providers, list, typeof(ContentProviderBase));
						providers = list;
					}
					return providers;
				}
			}
		}

		public virtual string DefaultProvider
		{
			get { return ContentEngineSection.Current.DefaultProvider; }
		}

		public ContentProviderBase Provider { get { return this.provider; } }

		public Streaming.StreamingProvider StreamingProvider { get { return this.provider.StreamingProvider; } }

		public IDictionary<string, IMetaInfo> MetaKeys { get { return this.provider.MetaKeys; } }

		public IContent CreateContent(string mimeType) { return this.provider.CreateContent(mimeType); }

		public void SaveContent(IContent content) { this.provider.SaveContent(content); }

		public IContent GetContent(Guid id) { return this.provider.GetContent(id); }

		public void DeleteContent(IContent content) { this.provider.DeleteContent(content.ID); }

		public void DeleteContent(Guid id) { this.provider.DeleteContent(id); }

		public IList GetContent(int from, int max, IMetaSearchInfo[] filter, Guid[] parentIDs)
		{
			return this.provider.GetContent(from, max, filter, parentIDs);
		}

		/// <summary>A page of the items under the parents that carry the tag and meet the filter, sorted; the stand-in has no status or localization to filter by.</summary>
		public IList GetContent(int from, int max, string sortExp, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter, object status, object itemInfo)
		{
			IEnumerable<IContent> items = this.provider.GetContent(tagName, parentIDs, filter);
			if (!string.IsNullOrEmpty(sortExp))
				items = items.OrderBy(c => Convert.ToString(c.GetMetaData(sortExp.Split(' ')[0])), StringComparer.CurrentCultureIgnoreCase);
			items = items.Skip(from);
			return (max > 0 ? items.Take(max) : items).ToList();
		}

		public int ContentCount(Guid[] parentIDs, string tagName, IMetaSearchInfo[] filter, object status, object itemInfo)
		{
			return this.GetContent(0, 0, null, tagName, parentIDs, filter, status, itemInfo).Count;
		}

		public IList GetContent(IMetaSearchInfo filter)
		{
			return this.provider.GetContent(0, 0, new IMetaSearchInfo[] { filter }, null);
		}

		/// <summary>The item as it is being edited; saving it makes it the item's current state.</summary>
		public IContent GetStagedContent(Guid id) { return this.provider.GetContent(id); }

		/// <summary>The item as it is now; the stand-in keeps one state, so both flags give the same item.</summary>
		public IContent GetCurrentState(Guid id, bool staged) { return this.provider.GetContent(id); }

		public IList GetChildItems(Guid parentId)
		{
			return this.provider.GetContent(0, 0, null, new Guid[] { parentId });
		}

		public ITag GetTag(Guid tagId) { return this.provider.GetTag(tagId); }

		public IList<string> GetTags(Guid contentId) { return this.provider.GetTags(contentId); }

		public void SaveTags(Guid contentId, List<string> tags) { this.provider.SaveTags(contentId, tags); }

		public IThumbnail AddThumbnail(IContent content, byte[] data, string mimeType, string extension, string name, bool replace)
		{
			return this.provider.AddThumbnail(content, data, mimeType, extension, name, replace);
		}

		public void SaveThumbnail(IThumbnail thumbnail) { this.provider.SaveThumbnail(thumbnail); }

		/// <summary>The current user's permission for the given rights on this provider.</summary>
		public GlobalPermission GetPermission(int rights)
		{
			return new GlobalPermission(this.provider.Permissions, rights);
		}

		public GlobalPermission GetPermission()
		{
			return this.GetPermission(CrudRights.View);
		}

		/// <summary>The current user's permission on an item: the provider's.</summary>
		public GlobalPermission GetPermission(IContent content)
		{
			return this.GetPermission(CrudRights.View);
		}

		public GlobalPermission GetPermission(IContent content, int rights)
		{
			return this.GetPermission(rights);
		}

		public GlobalPermission GetPermission(Guid ownerId, int rights)
		{
			return this.GetPermission(rights);
		}

		public StagedContent GetCurrentState(Guid id, bool staged, bool includeLocked)
		{
			return (StagedContent)this.provider.GetContent(id);
		}

		public StagedContent GetCurrentState(Guid id)
		{
			return (StagedContent)this.provider.GetContent(id);
		}

		public int ContentCount(Guid parentId)
		{
			return this.GetChildItems(parentId).Count;
		}

		/// <summary>The number of the parent's items that meet the filter expression.</summary>
		public int ContentCount(Guid parentId, string filterExpression)
		{
			return this.ContentCount(new Guid[] { parentId }, null, ContentViewFiltering.ContentFilterStatement.Parse(filterExpression).Select(s => s.ToSearch()).ToArray(), null, null);
		}

		public int TaggedContentCount(Guid[] parentIDs, string tagName)
		{
			return this.ContentCount(parentIDs, tagName, null, null, null);
		}

		public IList GetChildItems(Guid parentId, int from, int max)
		{
			return this.provider.GetContent(from, max, null, new Guid[] { parentId });
		}

		/// <summary>The meta fields of the item: the provider's.</summary>
		public IDictionary<string, IMetaInfo> GetMetaKeys(IContent content)
		{
			return this.provider.MetaKeys;
		}

		/// <summary>The stand-in counts categories when asked, so there is no cache to clear.</summary>
		public void InvalidateCategoryCountCache(string category)
		{
		}
	}
}
