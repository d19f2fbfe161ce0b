using Telerik.Cms.Engine;
using Telerik.Cms.Web.UI;
using Telerik.Libraries.Resources;
using Telerik.Cms.Engine.WebControls.Admin;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Represents the control that lets the user see the history of a library item.
    /// </summary>
    public class LibraryItemHistory : ContentItemHistory<LibraryItemsView>
    {
        public const string LibraryItemHistoryTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryItemHistory.ascx";

        /// <summary>
        /// Gets or sets the name of the web system template.
        /// </summary>
        /// <value>The name of the web system template.</value>
        protected override string LayoutTemplateName
        {
            get
            {
                return LibraryItemHistoryTemplateName;
            }
        }

        /// <summary>
        /// Gets or sets the layoutTemplatePath = Path should end on "/"
        /// </summary>
        /// <value>The layout template path.</value>
        [WebSysTemplate(LibraryItemHistoryTemplateName, "LibraryItemHistory_Template_Desc", "/Libraries/", false, "2008-11-27")]
        public override string LayoutTemplatePath
        {
            get
            {
                return base.LayoutTemplatePath;
            }
            set
            {
                base.LayoutTemplatePath = value;
            }
        }

        /// <summary>
        /// Opens the edit view for the given item; the id is the only argument, so no parent
        /// library is passed along.
        /// </summary>
        protected override string GetEditCommand(System.Guid itemId)
        {
            return CreateHostViewCommand<LibraryItemEdit>(itemId.ToString());
        }

        protected override string GetListCommand()
        {
            // The first argument is null and the parent id goes second, so the list opens on the
            // library that owns the item rather than on the item itself.
            return CreateHostViewCommand<LibraryItemList>(null, this.ParentId.ToString());
        }

        protected override string GetPreviewCommand(System.Guid itemId)
        {
            // Opens the preview view for the given item by id only, in the same form as the edit
            // command.
            return CreateHostViewCommand<LibraryItemPreview>(itemId.ToString());
        }
    }
}
