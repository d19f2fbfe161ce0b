namespace Telerik.Libraries.WebControls
{
	/// <summary>
	/// How a download list shows its files.
	/// </summary>
	public enum DownloadListDisplayMode
	{
		List,
		Table
	}
}
