namespace Telerik.Libraries.Services
{
	using System.Collections.Generic;
	using System.Web.Services;

	using Telerik.Cms.Web.UI;

	/// <summary>
	/// Lists the libraries of a provider for the library selectors: those of a type, or for "File" those that do
	/// not hold images. It answers at ~/Sitefinity/Admin/Services/LibrariesService.asmx.
	/// </summary>
	[WebService(Namespace = "http://www.telerik.com/Libraries/")]
	public class LibrariesService : WebService, IValueSelectorService
	{
		/// <summary>Gets the libraries of the provider (the default one when empty) for the target type.</summary>
		[WebMethod]
		public ValueSelectorItem[] GetItems(string providerName, string selectorTarget)
		{
			LibraryManager manager = string.IsNullOrEmpty(providerName) ? new LibraryManager() : new LibraryManager(providerName);
			bool isFile = selectorTarget == "File";
			List<ValueSelectorItem> items = new List<ValueSelectorItem>();
			foreach (ILibrary library in manager.GetAllLibraries(isFile ? "Image" : selectorTarget, !isFile))
			{
				items.Add(new ValueSelectorItem { Value = library.ID.ToString(), Text = library.Name });
			}
			return items.ToArray();
		}
	}
}
