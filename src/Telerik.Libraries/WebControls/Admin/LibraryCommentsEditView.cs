using System;
using Telerik.Cms.Engine.WebControls.Admin;
using Telerik.Cms.Web.UI;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Edit comments view for libraries.
    /// </summary>
    public class LibraryCommentsEditView : CommentsEdit<CommentsView<LibrariesControlPanel>>
    {
        /// <summary>
        /// Embedded template used when no LayoutTemplatePath is given.
        /// </summary>
        public const string CommentsEditTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.CommentsEdit.ascx";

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
                return CommentsEditTemplateName;
            }
        }

        #region ITemplatable

        /// <summary>
        /// Gets or sets the layout template path.
        /// </summary>
        /// <value>The layout template path.</value>
        [WebSysTemplate(CommentsEditTemplateName, "CommentsEdit_Template_Desc", "/Libraries/", false, "2009-01-28")]
        public override string LayoutTemplatePath
        {
            get
            {
                // The path is kept in this class's own field, not in base.LayoutTemplatePath, so
                // base members never see a value set here.
                return layoutTemplatePath;
            }
            set
            {
                layoutTemplatePath = value;
            }
        }

        #endregion

        /// <summary>
        /// Gets the parent item command.
        /// </summary>
        protected override String GetParentItemCommand(String commentParentId)
        {
            // Points the parent link at the item preview inside the libraries panel, with the
            // current library id as the parent.
            return CreateRootViewCommand(commentParentId, this.ParentId.ToString(), new Type[] { typeof(LibrariesControlPanel), typeof(LibraryItemsView), typeof(LibraryItemPreview) });
        }

        protected override string GetCancelCommand()
        {
            // Cancel returns to the comments view of the same library.
            return CreateRootViewCommand(null, this.ParentId.ToString(), new Type[] { typeof(LibrariesControlPanel), typeof(LibraryCommentsView) });
        }

        protected override void RedirectOnSave(string message)
        {
            // After a save, shows the comments list of the same library and passes the save
            // message on.
            this.NavigateHostCommand<LibraryCommentsListView>(null, this.ParentId.ToString(), message);
        }
    }
}
