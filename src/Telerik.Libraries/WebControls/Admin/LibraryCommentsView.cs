/*
 * Comments area for libraries: it registers the list, edit and preview comment views and serves
 * the host panel's cached managers, so comments are handled through the host's provider.
 */
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls.Admin;

namespace Telerik.Libraries.WebControls.Admin
{
    public class LibraryCommentsView : CommentsView<LibrariesControlPanel>
    {
        public override ContentManager Manager
        {
            get
            {
                return this.Host.Manager;
            }
        }

        public LibraryManager LibraryManger
        {
            get
            {
                return this.Host.LibManager;
            }
        }

        protected override void CreateViews()
        {
            this.AddView<LibraryCommentsListView>();
            this.AddView<LibraryCommentsEditView>();
            this.AddView<LibraryCommentsPreviewView>();
        }
    }
}
