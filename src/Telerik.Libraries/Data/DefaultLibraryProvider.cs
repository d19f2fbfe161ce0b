/*
 * Keeps libraries in a dictionary guarded by SyncRoot, and answers item queries by filtering the
 * base's content. Each library handed in or out is a copy made by Library.Copy. A caller therefore
 * edits its own object, and nothing changes in the store until SaveLibrary. Library lists and item
 * lists both pass through Sort and then Page, which returns the result as an ArrayList.
 */
namespace Telerik.Libraries.Data
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	using Telerik.Cms.Engine;
	using Telerik.Libraries.Resources;
	using Telerik.Security;

	/// <summary>
	/// The content provider of the libraries: libraries are kept with the provider's content, in memory.
	/// </summary>
	public class DefaultLibraryProvider : ContentProviderBase, ILibraryProvider
	{
		/// <summary>
		/// Keyed by library ID, and read or written only inside lock (SyncRoot).
		/// </summary>
		private readonly Dictionary<Guid, Library> libraries = new Dictionary<Guid, Library>();

		#region Libraries

		public ILibrary CreateLibrary()
		{
			// The new library stays out of the store until it is passed to SaveLibrary.
			return new Library(this, Guid.NewGuid(), SecurityManager.GetCurrentUserName());
		}

		public void SaveLibrary(ILibrary library)
		{
			lock (this.SyncRoot)
			{
				// Names are unique regardless of case. Saving "Photos" while another ID holds
				// "photos" throws, but saving the same ID again under its own name passes.
				foreach (Library other in this.libraries.Values)
				{
					if (other.ID != library.ID && string.Equals(other.Name, library.Name, StringComparison.OrdinalIgnoreCase))
						throw new ArgumentException(Messages.DuplicateLibrary);
				}
				// The cast requires the Library class. A copy is stored, so later edits to the
				// caller's object stay out of the store until the next save.
				this.libraries[library.ID] = ((Library)library).Copy();
			}
		}

		public void DeleteLibrary(ILibrary library)
		{
			this.DeleteLibrary(library.ID);
		}

		public void DeleteLibrary(Guid id)
		{
			// Passing 0 and 0 for the paging arguments, the library's items are deleted one by one
			// through DeleteContent before the library is removed, outside the lock.
			foreach (IContent item in this.GetContent(0, 0, null, new Guid[] { id }))
				this.DeleteContent(item.ID);
			lock (this.SyncRoot)
				this.libraries.Remove(id);
		}

		public ILibrary GetLibrary(Guid id)
		{
			Library library;
			// Gives null for an unknown id and a copy otherwise.
			lock (this.SyncRoot)
				return this.libraries.TryGetValue(id, out library) ? library.Copy() : null;
		}

		public ILibrary GetLibrary(string name)
		{
			lock (this.SyncRoot)
			{
				// The lookup ignores case, matching the uniqueness rule that SaveLibrary keeps.
				Library library = this.libraries.Values.FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
				return library == null ? null : library.Copy();
			}
		}

		public IList GetAllLibraries()
		{
			return this.GetAllLibraries(null);
		}

		public IList GetAllLibraries(string sortExpression)
		{
			int count;
			// from 0 and max 0 mean no skip and no limit in Page.
			return this.GetAllLibraries(0, 0, out count, sortExpression);
		}

		public IList GetAllLibraries(int from, int max, out int count, string sortExpression)
		{
			return this.GetAllLibraries(from, max, out count, sortExpression, null, true);
		}

		public IList GetAllLibraries(string typeName, bool isEqual)
		{
			int count;
			return this.GetAllLibraries(0, 0, out count, null, typeName, isEqual);
		}

		/// <summary>Libraries of the type (or of other types when <paramref name="isEqual"/> is false), sorted and paged.</summary>
		public IList GetAllLibraries(int from, int max, out int count, string sortExpression, string typeName, bool isEqual)
		{
			List<Library> all;
			// Copies are taken under the lock, so filtering and sorting run without holding it.
			lock (this.SyncRoot)
				all = this.libraries.Values.Select(l => l.Copy()).ToList();
			// An empty typeName skips the filter whatever isEqual is. With isEqual false,
			// libraries whose TypeName is null also pass.
			if (!string.IsNullOrEmpty(typeName))
				all = all.Where(l => (l.TypeName == typeName) == isEqual).ToList();
			// count is the total after filtering and before paging.
			count = all.Count;
			// OrderBy is stable, so creation order breaks the ties the sort expression leaves, and
			// it is the whole order when there is no expression.
			return Page(Sort(all.OrderBy(l => l.DateCreated).ToList(), sortExpression), from, max);
		}

		public int GetLibrariesCount()
		{
			lock (this.SyncRoot)
				return this.libraries.Count;
		}

		#endregion

		#region Items

		public int ImagesCount(Guid parentID)
		{
			// Counts only items whose mime type begins with "image/", in any case.
			return this.GetContent(null, new Guid[] { parentID }, null).Count(IsImage);
		}

		public IList GetImages(int from, int max, string sortExpression, Guid[] parentIDs)
		{
			return this.GetImages(from, max, sortExpression, null, parentIDs, null);
		}

		public IList GetImages(int from, int max, string sortExpression, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter)
		{
			return Page(Sort(this.GetContent(tagName, parentIDs, filter).Where(IsImage).ToList(), sortExpression), from, max);
		}

		public int DocumentsCount(Guid parentID)
		{
			// Items with a null mime type fail IsImage, so they count as documents.
			return this.GetContent(null, new Guid[] { parentID }, null).Count(c => !IsImage(c));
		}

		public IList GetDocuments(int from, int max, string sortExpression, Guid[] parentIDs)
		{
			return this.GetDocuments(from, max, sortExpression, null, parentIDs, null);
		}

		public IList GetDocuments(int from, int max, string sortExpression, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter)
		{
			return Page(Sort(this.GetContent(tagName, parentIDs, filter).Where(c => !IsImage(c)).ToList(), sortExpression), from, max);
		}

		public int RawContentCount(Guid parentID)
		{
			return this.GetContent(null, new Guid[] { parentID }, null).Count;
		}

		public IList GetRawContent(int from, int max, string sortExpression, Guid[] parentIDs)
		{
			return this.GetRawContent(from, max, sortExpression, null, parentIDs, null);
		}

		public IList GetRawContent(int from, int max, string sortExpression, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter)
		{
			return Page(Sort(this.GetContent(tagName, parentIDs, filter), sortExpression), from, max);
		}

		private static bool IsImage(IContent content)
		{
			return content.MimeType != null && content.MimeType.StartsWith("image/", StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region Sorting and paging

		/// <summary>Sorts by a property or meta field, as in "Name" or "Name DESC".</summary>
		private static List<T> Sort<T>(List<T> items, string sortExpression)
		{
			// Null or empty leaves the list in the order it came in.
			if (string.IsNullOrEmpty(sortExpression))
				return items;
			string[] parts = sortExpression.Trim().Split(' ');
			string field = parts[0];
			// Only the last word decides the direction: "Name DESC" sorts descending, while "Name"
			// or "Name ASC" sorts ascending.
			bool descending = parts.Length > 1 && parts[parts.Length - 1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
			Func<T, object> key = delegate(T item)
			{
				// A property of the item's runtime type comes first. Failing that, IContent items
				// fall back to the meta field of that name, and other items get a null key.
				PropertyDescriptor property = TypeDescriptor.GetProperties(item.GetType())[field];
				if (property != null)
					return property.GetValue(item);
				IContent content = item as IContent;
				return content == null ? null : content.GetMetaData(field);
			};
			IComparer<object> comparer = Comparer<object>.Create(delegate(object x, object y)
			{
				// If either key is a string, both are compared as text, and Convert.ToString turns
				// a null key into an empty string.
				if (x is string || y is string)
					return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
				// Comparer.Default puts null before any other value.
				return Comparer.Default.Compare(x, y);
			});
			return (descending ? items.OrderByDescending(key, comparer) : items.OrderBy(key, comparer)).ToList();
		}

		private static IList Page<T>(List<T> items, int from, int max)
		{
			// A negative from counts as 0, and a max of 0 or less takes every remaining item. For
			// example, from 10 and max 5 over 12 items gives items 10 and 11.
			IEnumerable<T> page = items.Skip(Math.Max(0, from));
			if (max > 0)
				page = page.Take(max);
			return new ArrayList(page.ToArray());
		}

		#endregion
	}
}
