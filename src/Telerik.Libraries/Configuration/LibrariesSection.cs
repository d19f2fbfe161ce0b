namespace Telerik.Libraries.Configuration
{
	using System.Configuration;

	/// <summary>
	/// The section <c>telerik/libraries</c>: the providers that hold libraries, the library types and browser caching.
	/// </summary>
	public class LibrariesSection : ConfigurationSection
	{
		/// <summary>Gets the provider that Media and the module's admin start with.</summary>
		[ConfigurationProperty("defaultProvider", DefaultValue = "Libraries")]
		public string DefaultProvider
		{
			// Both defaults are "Libraries", so without these attributes the default provider and
			// the default content provider are the same.
			get { return (string)this["defaultProvider"]; }
		}

		/// <summary>Gets the content provider a LibraryManager uses when none is named.</summary>
		[ConfigurationProperty("defaultContentProvider", DefaultValue = "Libraries")]
		public string DefaultContentProvider
		{
			get { return (string)this["defaultContentProvider"]; }
		}

		/// <summary>Gets the generic content providers that hold libraries.</summary>
		[ConfigurationProperty("genericContentProviders")]
		[ConfigurationCollection(typeof(GenericContentElement))]
		public ConfigElementCollection<GenericContentElement> GenericContentProviders
		{
			get { return (ConfigElementCollection<GenericContentElement>)this["genericContentProviders"]; }
		}

		/// <summary>Gets the library types.</summary>
		[ConfigurationProperty("libraryTypes")]
		[ConfigurationCollection(typeof(LibraryInfoElement))]
		public ConfigElementCollection<LibraryInfoElement> LibraryInfoElements
		{
			get { return (ConfigElementCollection<LibraryInfoElement>)this["libraryTypes"]; }
		}

		/// <summary>Gets the browser cache settings of the items served.</summary>
		[ConfigurationProperty("browserCache")]
		public BrowserCacheElement BrowserCacheSettings
		{
			get { return (BrowserCacheElement)this["browserCache"]; }
		}
	}

	/// <summary>
	/// A collection of configuration elements, keyed by each element's key.
	/// </summary>
	public class ConfigElementCollection<T> : ConfigurationElementCollection where T : ConfigurationElement, IKeyedElement, new()
	{
		/// <summary>
		/// The new() constraint lets the collection build any element type it is declared with.
		/// </summary>
		protected override ConfigurationElement CreateNewElement()
		{
			return new T();
		}

		/// <summary>
		/// Elements are keyed by IKeyedElement.Key. Two elements with the same key in one
		/// collection are rejected when the section loads.
		/// </summary>
		protected override object GetElementKey(ConfigurationElement element)
		{
			return ((T)element).Key;
		}
	}

	/// <summary>
	/// An element of a <see cref="ConfigElementCollection{T}"/>.
	/// </summary>
	public interface IKeyedElement
	{
		string Key { get; }
	}

	/// <summary>
	/// The settings of one generic content provider that holds libraries.
	/// </summary>
	public class GenericContentElement : ConfigurationElement, IKeyedElement
	{
		/// <summary>
		/// providerName is both the key and required. An element without it fails to load.
		/// </summary>
		[ConfigurationProperty("providerName", IsKey = true, IsRequired = true)]
		public string ProviderName
		{
			get { return (string)this["providerName"]; }
		}

		/// <summary>Gets whether a thumbnail is made when an image is uploaded.</summary>
		[ConfigurationProperty("generateThumbsOnUpload", DefaultValue = true)]
		public bool GenerateThumbsOnUpload
		{
			get { return (bool)this["generateThumbsOnUpload"]; }
		}

		/// <summary>
		/// With the defaults, thumbnails are 320 by 240, a 4:3 ratio.
		/// </summary>
		[ConfigurationProperty("defaultThumbnailWidth", DefaultValue = 320)]
		public int DefaultThumbnailWidth
		{
			get { return (int)this["defaultThumbnailWidth"]; }
		}

		[ConfigurationProperty("defaultThumbnailHeight", DefaultValue = 240)]
		public int DefaultThumbnailHeight
		{
			get { return (int)this["defaultThumbnailHeight"]; }
		}

		/// <summary>Gets the meta field that holds an item's publication date.</summary>
		[ConfigurationProperty("publicationDateField", DefaultValue = "Publication_Date")]
		public string PublicationDateField
		{
			get { return (string)this["publicationDateField"]; }
		}

		/// <summary>
		/// Implemented explicitly, so the key appears only through IKeyedElement, where the
		/// collection reads it.
		/// </summary>
		string IKeyedElement.Key
		{
			get { return this.ProviderName; }
		}
	}

	/// <summary>
	/// A library type: its name, title, the file extensions it takes and its items' meta fields.
	/// </summary>
	public class LibraryInfoElement : ConfigurationElement, IKeyedElement
	{
		[ConfigurationProperty("name", IsKey = true, IsRequired = true)]
		public string Name
		{
			get { return (string)this["name"]; }
		}

		[ConfigurationProperty("title")]
		public string Title
		{
			get { return (string)this["title"]; }
		}

		/// <summary>Gets the extensions, such as ".jpg,.png"; "*" or ".*" takes any.</summary>
		[ConfigurationProperty("extensions", DefaultValue = "*")]
		public string DefaultExtensions
		{
			get { return (string)this["extensions"]; }
		}

		/// <summary>Gets the items' meta fields, a comma separated list.</summary>
		[ConfigurationProperty("metaKeys", DefaultValue = "")]
		public string MetaKeys
		{
			// The empty default means a library type has no meta fields.
			get { return (string)this["metaKeys"]; }
		}

		[ConfigurationProperty("itemEditTemplatePath")]
		public string LibraryItemEditTemplatePath
		{
			get { return (string)this["itemEditTemplatePath"]; }
		}

		[ConfigurationProperty("itemBatchEditTemplatePath")]
		public string LibraryItemBatchEditTemplatePath
		{
			get { return (string)this["itemBatchEditTemplatePath"]; }
		}

		/// <summary>
		/// Library types are keyed by name.
		/// </summary>
		string IKeyedElement.Key
		{
			get { return this.Name; }
		}
	}

	/// <summary>
	/// The browser cache settings of the items served.
	/// </summary>
	public class BrowserCacheElement : ConfigurationElement
	{
		/// <summary>Gets whether served items carry a last-modified date, unless a library says otherwise.</summary>
		[ConfigurationProperty("lastModifiedDateEnabled", DefaultValue = true)]
		public bool LastModifiedDateEnabled
		{
			get { return (bool)this["lastModifiedDateEnabled"]; }
		}
	}
}
