namespace Telerik.Libraries
{
	using Telerik.Cms.Engine.WebControls.Admin;

	/// <summary>
	/// A view of the libraries admin that its child views take their managers from.
	/// </summary>
	public interface ILibraryHost : IGenericContentHost
	{
		/// <summary>Gets the library manager of the provider the admin works with.</summary>
		LibraryManager LibManager { get; }
	}
}
