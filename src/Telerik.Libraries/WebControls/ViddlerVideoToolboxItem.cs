/*
 * Registers the ViddlerVideo control as a toolbox item with a fixed display name and description.
 */
using Telerik.Web;

namespace Telerik.Libraries.WebControls
{
	public class ViddlerVideoToolboxItem : ToolboxItem
	{
		public ViddlerVideoToolboxItem()
			: base(typeof(ViddlerVideo))
		{
			this.DisplayName = "Viddler Video";
			this.Description = "Viddler video content control";
		}
	}
}
