namespace Telerik.Libraries.WebControls
{
	using Telerik.Framework.Web.Design;

	/// <summary>
	/// Shows the videos of Video libraries: the sibling of <see cref="ViddlerVideo"/> for videos kept in the site.
	/// </summary>
	[ControlDesigner("Telerik.Libraries.WebControls.Design.VideoDesigner, Telerik.Libraries")]
	public class Video : VideoBase
	{
		/// <summary>Gets or sets the list template; the video list's template by default.</summary>
		public override string ItemListTemplateName
		{
			get { return base.ItemListTemplateName ?? "Telerik.Libraries.Resources.ControlTemplates.Frontend.ListViddlerVideoMaster.ascx"; }
			set { base.ItemListTemplateName = value; }
		}

		/// <summary>Gets or sets the single item template; the video player's template by default.</summary>
		public override string SingleItemTemplateName
		{
			get { return base.SingleItemTemplateName ?? "Telerik.Libraries.Resources.ControlTemplates.Frontend.VideoDetails.ascx"; }
			set { base.SingleItemTemplateName = value; }
		}

		protected override string GetLibraryType()
		{
			return "Video";
		}
	}
}
