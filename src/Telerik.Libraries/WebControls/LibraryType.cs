namespace Telerik.Libraries.WebControls
{
	/// <summary>
	/// The kinds of library a selector offers.
	/// </summary>
	public enum LibraryType
	{
		Image,
		Files
	}
}
