/*
 * Exposes the ImageGallery control as a toolbox entry, named and described by localized resource
 * messages.
 */
using Telerik.Web;

namespace Telerik.Libraries.WebControls
{
	public class GalleryToolboxItem : ToolboxItem
	{
		public GalleryToolboxItem()
			: base(typeof(ImageGallery))
		{
			base.DisplayName = Resources.Messages.Gallery_DisplayName;
			base.Description = Resources.Messages.Gallery_Description;
		}
	}
}
