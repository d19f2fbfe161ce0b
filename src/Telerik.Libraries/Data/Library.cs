/*
 * Holds one library's settings and reaches its items through the provider that created it.
 * ItemsCount and Size ask the provider again on every read, so neither is stored in the object.
 */
namespace Telerik.Libraries.Data
{
	using System;
	using System.Collections;

	using Telerik.Caching;
	using Telerik.Cms.Engine;

	/// <summary>
	/// A library kept by a <see cref="DefaultLibraryProvider"/>.
	/// </summary>
	[Serializable]
	public class Library : ILibrary
	{
		/// <summary>
		/// Not serialized, so a deserialized library has no provider, yet ItemsCount, Size and
		/// GetItems each need one.
		/// </summary>
		[NonSerialized]
		private DefaultLibraryProvider provider;
		private Guid id;
		private string owner;
		private Expiration expiration = new Expiration();

		internal Library(DefaultLibraryProvider provider, Guid id, string owner)
		{
			this.provider = provider;
			this.id = id;
			this.owner = owner;
			this.DateCreated = DateTime.Now;
		}

		public Guid ID
		{
			get { return this.id; }
		}

		public string Name { get; set; }

		public string TypeName { get; set; }

		public string Owner
		{
			get { return this.owner; }
		}

		public DateTime DateCreated { get; private set; }

		public int ItemsCount
		{
			get { return this.provider.RawContentCount(this.id); }
		}

		public long Size
		{
			get
			{
				long size = 0;
				foreach (IContent item in this.GetItems())
					size += Convert.ToInt64(item.GetMetaData("Size") ?? 0L);
				return size;
			}
		}

		public int MaxFiles { get; set; }

		public long MaxFileSize { get; set; }

		public long MaxSize { get; set; }

		public bool? LastModifiedDateEnabled { get; set; }

		public Expiration Expiration
		{
			get { return this.expiration; }
		}

		public bool RequireCaching { get; set; }

		public ICacheSettings CacheSettings { get; set; }

		public IList GetItems()
		{
			return this.provider.GetContent(0, 0, null, new Guid[] { this.id });
		}

		internal Library Copy()
		{
			// MemberwiseClone leaves the provider and the CacheSettings object shared with the
			// copy. Expiration is rebuilt field by field, so editing a copy's Expiration in place
			// leaves the stored library alone.
			Library copy = (Library)this.MemberwiseClone();
			copy.expiration = new Expiration();
			copy.expiration.Enabled = this.expiration.Enabled;
			copy.expiration.Option = this.expiration.Option;
			copy.expiration.Value = this.expiration.Value;
			return copy;
		}
	}
}
