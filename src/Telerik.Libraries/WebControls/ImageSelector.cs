namespace Telerik.Libraries.WebControls
{
	/// <summary>
	/// Control for selecting images, documents and other assets from Libraries module
	/// </summary>
	public class ImageSelector : Telerik.Libraries.WebControls.ItemSelector
	{
		#region Properties

		/// <summary>
		/// Gets weather page selection (Sitemap Tree) should be shown to the user  
		/// </summary>
		public override bool AllowPageSelection
		{
			//we don't allow page selection in images, documents selection
			get { return false; }
		}
		/// <summary>
		/// Gets mode for showing files in the selectors
		/// </summary>
		public override ViewMode ShowMode
		{
			// Fixed to Images and not configurable; this return value is the only thing that sets
			// this selector apart from DocumentsSelector.
			get { return ViewMode.Images; }
		}
		#endregion


	}
}
