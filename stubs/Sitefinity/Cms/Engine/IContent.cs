// Stand-in for the host CMS (Sitefinity): a content item of a generic content provider.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telerik.Cms.Engine
{
	/// <summary>A content item: its data, mime type and meta fields.</summary>
	public interface IContent
	{
		Guid ID { get; }
		Guid ParentID { get; set; }
		object Content { get; set; }
		string MimeType { get; set; }
		string ProviderName { get; }
		string Url { get; }
		string UrlWithExtension { get; }
		string ThumbnailUrl { get; }
		DateTime DateCreated { get; }
		DateTime DateModified { get; }
		IList Thumbnails { get; }
		object GetMetaData(string key);
		void SetMetaData(string key, object value);
	}

	/// <summary>A thumbnail of a content item.</summary>
	public interface IThumbnail
	{
		Guid ID { get; }
		Guid ParentID { get; }
		byte[] Content { get; }
		string MimeType { get; }
		string Extension { get; }
		string Name { get; }
	}

	/// <summary>The in-memory content item of the stand-in providers.</summary>
	public class StagedContent : IContent, Streaming.IStreamableContent
	{
		internal Dictionary<string, object> meta = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		internal List<IThumbnail> thumbnails = new List<IThumbnail>();
		internal ContentProviderBase provider;
		private Guid id;

		public StagedContent(ContentProviderBase provider, Guid id, string mimeType)
		{
			this.provider = provider;
			this.id = id;
			this.MimeType = mimeType;
			this.DateCreated = this.DateModified = DateTime.Now;
		}

		public Guid ID { get { return this.id; } }
		public Guid ParentID { get; set; }
		public object Content { get; set; }
		public string MimeType { get; set; }
		public string ProviderName { get { return this.provider.Name; } }
		public DateTime DateCreated { get; internal set; }
		public DateTime DateModified { get; internal set; }
		public bool Locked { get; set; }
		public string Modifier { get; set; }
		public IList Thumbnails { get { return this.thumbnails; } }

		/// <summary>The item's address, served by the host.</summary>
		public string Url
		{
			get { return "~/" + this.ProviderName + "/" + this.ID + this.provider.ContentExtension; }
		}

		/// <summary>The item's address with its file extension before the provider's extension.</summary>
		public string UrlWithExtension
		{
			get { return "~/" + this.ProviderName + "/" + this.ID + this.GetMetaData("Extension") + this.provider.ContentExtension; }
		}

		/// <summary>The item's address; the provider's ThumbnailExtension after it asks for the thumbnail.</summary>
		public string ThumbnailUrl
		{
			get { return this.Url; }
		}

		public object GetMetaData(string key)
		{
			object value;
			return this.meta.TryGetValue(key, out value) ? value : null;
		}

		/// <summary>Sets a meta field; whole numbers are kept as Int64, as the host's integer fields are.</summary>
		public void SetMetaData(string key, object value)
		{
			if (value is int || value is short || value is byte)
				value = Convert.ToInt64(value);
			this.meta[key] = value;
		}

		internal StagedContent Copy()
		{
			StagedContent copy = (StagedContent)this.MemberwiseClone();
			copy.meta = new Dictionary<string, object>(this.meta, StringComparer.OrdinalIgnoreCase);
			copy.thumbnails = new List<IThumbnail>(this.thumbnails);
			return copy;
		}

		public override bool Equals(object obj)
		{
			IContent other = obj as IContent;
			return other != null && other.ID == this.ID;
		}

		public override int GetHashCode()
		{
			return this.id.GetHashCode();
		}
	}

	internal class Thumbnail : IThumbnail
	{
		public Guid ID { get; set; }
		public Guid ParentID { get; set; }
		public byte[] Content { get; set; }
		public string MimeType { get; set; }
		public string Extension { get; set; }
		public string Name { get; set; }
	}
}
