/*
 * Hosts the admin views for the items of one media library and gives them the shared content and
 * library managers of its panel host. CreateViews registers list, upload, batch edit, preview,
 * edit and history views. Title lazily looks up and caches the library name.
 */
using System.Runtime.CompilerServices;

using Telerik.Framework;
using Telerik.Cms.Engine;
using Telerik.Cms.Web.UI;

using Telerik.Cms.Engine.WebControls.Admin;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// A control panel which serves to administer 
    /// media libraries.
    /// </summary>
    public class LibraryItemsView : ViewModeControl<LibrariesControlPanel>, ILibraryHost, IGenericContentHost
    {
        /// <summary>
        /// Cache for Title; it stays null when no library matches ParentId, so the lookup is
        /// repeated on each read.
        /// </summary>
        private string libraryName;

        public ContentManager Manager
        {
            get
            {
                return Host.Manager;
            }
        }

        public LibraryManager LibManager
        {
            get
            {
                return Host.LibManager;
            }
        }

        /// <summary>
        /// Adds the library provider name to the template key, so each provider can have its own
        /// templates.
        /// </summary>
        protected override string AdditionalTemplateKey
        {
            get
            {
                return Host.LibManager.Provider.Name;
            }
        }

        public override string Title
        {
            get
            {
                if (libraryName == null)
                {
                    ILibrary library = Host.LibManager.GetLibrary(ParentId);
                    if (library != null)
                    {
                        libraryName = library.Name;
                    }
                }
                return libraryName;
            }
            set
            {
                base.Title = value;
            }
        }

        #region Overrides
        /// <summary>
        /// Registers every view this panel can switch to; LibraryItemPreview and the other item
        /// views reach the managers through this host.
        /// </summary>
        protected override void CreateViews()
        {
            this.AddView<LibraryItemList>();
            this.AddView<LibraryItemUpload<LibraryItemsView>>();
            this.AddView<LibraryItemBatchEdit<LibraryItemsView>>();
            this.AddView<LibraryItemPreview>();
            this.AddView<LibraryItemEdit>();
            this.AddView<LibraryItemHistory>();
        }
        #endregion
    }
}
