namespace Telerik.Libraries
{
	using System;
	using System.Collections;

	using Telerik.Caching;
	using Telerik.Cms.Engine;

	/// <summary>
	/// A library: a named container of items of one type, with its limits and caching settings.
	/// </summary>
	public interface ILibrary
	{
		/// <summary>Gets the library's id.</summary>
		Guid ID { get; }

		/// <summary>Gets or sets the library's unique name.</summary>
		string Name { get; set; }

		/// <summary>Gets or sets the library type: Image, Document, Video, Viddler, Audio or Custom.</summary>
		string TypeName { get; set; }

		/// <summary>Gets the name of the user who created the library.</summary>
		string Owner { get; }

		/// <summary>Gets the number of items in the library.</summary>
		int ItemsCount { get; }

		/// <summary>Gets the bytes the library's items take.</summary>
		long Size { get; }

		/// <summary>Gets or sets the most items the library holds; 0 for no limit.</summary>
		int MaxFiles { get; set; }

		/// <summary>Gets or sets the largest file the library takes, in bytes; 0 for no limit.</summary>
		long MaxFileSize { get; set; }

		/// <summary>Gets or sets the most bytes the library holds; 0 for no limit.</summary>
		long MaxSize { get; set; }

		/// <summary>Gets or sets whether served items carry a last-modified date; null for the configured default.</summary>
		bool? LastModifiedDateEnabled { get; set; }

		/// <summary>Gets the expiration of the items served, edited in place.</summary>
		Expiration Expiration { get; }

		/// <summary>Gets or sets whether served items are cached.</summary>
		bool RequireCaching { get; set; }

		/// <summary>Gets or sets the cache settings of the served items.</summary>
		ICacheSettings CacheSettings { get; set; }

		/// <summary>Gets the library's items, as a new list.</summary>
		IList GetItems();
	}

	/// <summary>
	/// A content provider that also keeps libraries.
	/// </summary>
	public interface ILibraryProvider
	{
		ILibrary CreateLibrary();
		/// <summary>Saves the library; throws ArgumentException when another library has its name.</summary>
		void SaveLibrary(ILibrary library);
		void DeleteLibrary(ILibrary library);
		void DeleteLibrary(Guid id);
		ILibrary GetLibrary(Guid id);
		ILibrary GetLibrary(string name);
		IList GetAllLibraries();
		IList GetAllLibraries(string sortExpression);
		IList GetAllLibraries(int from, int max, out int count, string sortExpression);
		IList GetAllLibraries(string typeName, bool isEqual);
		IList GetAllLibraries(int from, int max, out int count, string sortExpression, string typeName, bool isEqual);
		int GetLibrariesCount();
		int ImagesCount(Guid parentID);
		IList GetImages(int from, int max, string sortExpression, Guid[] parentIDs);
		IList GetImages(int from, int max, string sortExpression, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter);
		int DocumentsCount(Guid parentID);
		IList GetDocuments(int from, int max, string sortExpression, Guid[] parentIDs);
		IList GetDocuments(int from, int max, string sortExpression, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter);
		int RawContentCount(Guid parentID);
		IList GetRawContent(int from, int max, string sortExpression, Guid[] parentIDs);
		IList GetRawContent(int from, int max, string sortExpression, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter);
	}
}
