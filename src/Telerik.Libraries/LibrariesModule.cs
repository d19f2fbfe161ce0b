/*
 * Registers the library module with the framework. It supplies the module's name, title and
 * description and exposes the library manager's security roots, choosing the default provider's
 * root as the main one. It also lists three toolbox controls, builds a control panel and returns
 * false from CanCreate.
 */
using System.Collections.Generic;
using System.Web.UI;
using Telerik.Cms.Engine;
using Telerik.Framework;
using Telerik.Libraries.Configuration;
using Telerik.Libraries.WebControls;
using Telerik.Security;
using Telerik.Security.Permissions;
using Telerik.Web;
using Telerik.Libraries.Resources;
using Telerik.Libraries.WebControls.Admin;
using Telerik.Libraries.Data;

namespace Telerik.Libraries
{
    /// <summary>
    /// Implements IModule for the Library Module
    /// </summary>
    public class LibrariesModule : SecuredModule
    {
        #region Overriden Module Members

        /// <summary>
        /// Gets the library module name.
        /// </summary>
        public override string Name
        {
            get { return "Libraries"; }
        }

        /// <summary>
        /// Gets the library module title.
        /// </summary>
        public override string Title
        {
            get { return Messages.ModuleTitle; }
        }

        /// <summary>
        /// Gets the library module description.
        /// </summary>
        public override string Description
        {
            get { return Messages.ModuleDescription; }
        }

        public override ISecured SecurityRoot
        {
            // Looks up the root keyed by the configured default provider name in the same
            // dictionary that SecurityRoots returns.
            get { return SecurityRoots[ConfigHelper.Handler.DefaultProvider]; }
        }

        public override IDictionary<string, ISecured> SecurityRoots
        {
            get
            {
                return LibraryManager.SecurityRoots;
            }
        }

        public override IList<Telerik.Web.IToolboxItem> Controls
        {
            get
            {
                // A new list is built on every read, so a caller changing it does not affect later
                // reads.
                return new List<IToolboxItem>(
                            new ToolboxItem[]
                            {
                                new DownloadListToolboxItem()
                                ,new GalleryToolboxItem()
                                ,new ViddlerVideoToolboxItem()
                            });
            }
        }

        public override Control CreateControlPanel(TemplateControl parent)
        {
            // The parent argument is not passed on; the panel is always created with false.
            return new LibrariesControlPanel(false);
        }

        public override bool CanCreate()
        {
            return false;
        }
        #endregion
    }
}
