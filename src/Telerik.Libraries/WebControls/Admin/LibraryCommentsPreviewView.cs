using Telerik.Cms.Engine.WebControls.Admin;
using Telerik.Cms.Web.UI;

namespace Telerik.Libraries.WebControls.Admin
{
    public class LibraryCommentsPreviewView : CommentsPreview<CommentsView<LibrariesControlPanel>>
    {
        /// <summary>
        /// Const because attribute arguments must be compile-time constants; LayoutTemplateName
        /// returns the same name.
        /// </summary>
        public const string CommentsPreviewTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.CommentsPreview.ascx";

        /// <summary>
        /// This field holds the layout template path
        /// </summary>
        private string layoutTemplatePath;

        /// <summary>
        /// Gets the name of the layout template.
        /// </summary>
        /// <value>The name of the layout template.</value>
        protected override string LayoutTemplateName
        {
            get
            {
                return CommentsPreviewTemplateName;
            }
        }

        #region ITemplatable

        /// <summary>
        /// Gets or sets the layout template path.
        /// </summary>
        /// <value>The layout template path.</value>
        [WebSysTemplate(CommentsPreviewTemplateName, "CommentsPreview_Template_Desc", "/Libraries/", false, "2009-01-28")]
        public override string LayoutTemplatePath
        {
            get
            {
                return layoutTemplatePath;
            }
            // Stores whatever is assigned, including null, and the getter returns it unchanged.
            set
            {
                layoutTemplatePath = value;
            }
        }

        #endregion
    }
}
