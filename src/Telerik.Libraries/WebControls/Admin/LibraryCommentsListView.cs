using System;
using Telerik.Cms.Engine.WebControls.Admin;
using Telerik.Cms.Web.UI;

namespace Telerik.Libraries.WebControls.Admin
{
    public class LibraryCommentsListView : CommentsList<CommentsView<LibrariesControlPanel>>
    {
        /// <summary>
        /// Const so the WebSysTemplate attribute can take it; LayoutTemplateName returns the same
        /// name.
        /// </summary>
        public const string CommentsListTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.CommentsList.ascx";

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
                return CommentsListTemplateName;
            }
        }

        #region ITemplatable

        /// <summary>
        /// Gets or sets the layout template path.
        /// </summary>
        /// <value>The layout template path.</value>
        [WebSysTemplate(CommentsListTemplateName, "CommentsList_Template_Desc", "/Libraries/", false, "2009-01-14")]
        public override string LayoutTemplatePath
        {
            get
            {
                return layoutTemplatePath;
            }
            set
            {
                layoutTemplatePath = value;
            }
        }

        #endregion

        /// <summary>
        /// Gets the edit comment command.
        /// </summary>
        /// <param name="commentId">The comment id.</param>
        protected override String GetEditCommentCommand(String commentId)
        {
            // Carries the current ParentId along with the comment id, so the edit view keeps the
            // same parent context.
            return this.CreateHostViewCommand<LibraryCommentsEditView>(commentId, this.ParentId.ToString());
        }

        /// <summary>
        /// Gets the parent item command.
        /// </summary>
        protected override String GetParentItemCommand(String commentParentId)
        {
            // The type chain runs from the control panel through the items view to the item
            // preview, so the command opens the commented item under this ParentId.
            return CreateRootViewCommand(commentParentId, this.ParentId.ToString(), new Type[] { typeof(LibrariesControlPanel), typeof(LibraryItemsView), typeof(LibraryItemPreview)});
        }
    }
}
