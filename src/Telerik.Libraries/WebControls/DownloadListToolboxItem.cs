/*
 * Registers the DownloadList control as a toolbox entry whose display name and description come
 * from localized resource messages.
 */
using Telerik.Web;

namespace Telerik.Libraries.WebControls
{
	public class DownloadListToolboxItem : ToolboxItem
	{
        public DownloadListToolboxItem()
			: base(typeof(DownloadList))
		{
            base.DisplayName = Resources.Messages.DownloadList_DisplayName;
            base.Description = Resources.Messages.DownloadList_Description;
        }
	}
}
