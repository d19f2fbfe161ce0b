/*
 * Backend control panel of the libraries module. It lazily builds a ContentManager and a
 * LibraryManager for the current ProviderName, which its child views reach through Host, and
 * Refresh clears both so they are rebuilt on next use. CreateViews registers the child views, and
 * CreateStandardCommandPanels builds the side command panels. When a library is open (ParentId
 * set), those panels target that library; otherwise they show module-wide commands. Provider lists
 * and the default provider are limited to providers whose security root grants the current user
 * View rights.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Linq;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls.Admin;
using Telerik.Cms.Web.UI.Backend;
using Telerik.Libraries.Configuration;
using Telerik.Libraries.Resources;
using Telerik.Security.Permissions;
using Telerik.Web;
using Telerik.Framework.Web;
using Telerik.Security;

namespace Telerik.Libraries.WebControls.Admin
{
	/// <summary>
	/// Libraries module Control Panel.
	/// </summary>
	public class LibrariesControlPanel : ProviderControlPanel<LibrariesControlPanel>, ILibraryHost, IGenericContentHost
	{
		/// <summary>
		/// Cached per instance and shared by every view that asks the host; null means "not yet
		/// built", and Refresh resets both fields to null.
		/// </summary>
		private ContentManager manager;
		private LibraryManager libManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="LibrariesControlPanel"/> class.
		/// </summary>
		public LibrariesControlPanel()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="LibrariesControlPanel"/> class.
        /// </summary>
        public LibrariesControlPanel(bool autoGenerateViewCommands)
            : base(autoGenerateViewCommands)
        {
        }

		/// <summary>
		/// Gets the manager.
		/// </summary>
		/// <value>The manager.</value>
		public ContentManager Manager
		{
			get
			{
				// Built once from the ProviderName at first access; a later provider change has no
				// effect until Refresh clears the field.
				if (this.manager == null)
				{
					this.manager = new ContentManager(this.ProviderName);
				}

				return this.manager;
			}
		}

		/// <summary>
		/// Gets the library manager.
		/// </summary>
		/// <value>The library manager.</value>
		public virtual LibraryManager LibManager
		{
			get
			{
				if (this.libManager == null)
				{
					this.libManager = new LibraryManager(this.ProviderName);
				}
				return this.libManager;
			}
		}

		#region Properties
		/// <summary>
		/// Gets or sets the title of this module
		/// </summary>
		public override string Title
		{
			get
			{
				// The getter always returns the module title from the resource messages, whatever
				// was passed to the setter.
				return Telerik.Libraries.Resources.Messages.ModuleTitle;
			}
			set
			{
				base.Title = value;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Creates the views.
		/// </summary>
		protected override void CreateViews()
		{
			// Views
			this.AddView<LibrariesView>(null, "AllLibraries", "CommandPanel_AllLibraries_Desc", string.Empty, Telerik.Libraries.Resources.Messages.ResourceManager);
			this.AddView<LibraryItemsView>();
			this.AddView<CategoriesView>(null, "Categories", "CommandPanel_Categories_Desc", "cat", Telerik.Libraries.Resources.Messages.ResourceManager);
			this.AddView<TagsView>(null, "Tags", "CommandPanel_Tags_Desc", "tags", Telerik.Libraries.Resources.Messages.ResourceManager);
			this.AddView<PermissionsView>(null, "Permissions", "CommandPanel_Permissions_Desc", string.Empty, Telerik.Libraries.Resources.Messages.ResourceManager);
			this.AddView<LibraryCommentsView>(null, "Comments", "CommentsDescription", "comments", Telerik.Libraries.Resources.Messages.ResourceManager);
			this.AddView<ViddlerSynchronizerView>();
		}

		/// <summary>
		/// Creates the standard command panels.
		/// </summary>
		/// <param name="viewMode">The view mode.</param>
		/// <param name="commandsInfo">The command info.</param>
		/// <param name="list">The list.</param>
		protected override void CreateStandardCommandPanels(string viewMode, List<CommandItem> commandsInfo, List<Telerik.Web.ICommandPanel> list)
		{
			// A non-empty ParentId means the user is inside one library, so commands for its items
			// are built; Guid.Empty gives the module-level list instead.
			if (this.ParentId != Guid.Empty)
			{
				this.CreateItemsCommands(list);
			}
			else
			{
				this.CreateLibrariesCommands(list);
			}
		}

		private void CreateItemsCommands(List<Telerik.Web.ICommandPanel> list)
		{
			Telerik.Cms.Web.UI.Backend.CommandPanel navigationCmdPanel = new Telerik.Cms.Web.UI.Backend.CommandPanel();
			// A back link to the full library list, placed in its own panel above the library
			// commands.
			navigationCmdPanel.AddCommand("", "LibrariesControlPanel.LibrariesView.LibraryList`1", null, null, Telerik.Libraries.Resources.Messages.AllLibraries, string.Empty, "backWrapp");
			list.Add(navigationCmdPanel);

            Telerik.Cms.Web.UI.Backend.CommandPanel cmdPanel = new Telerik.Cms.Web.UI.Backend.CommandPanel();
            cmdPanel.Title = Messages.ExploreLibrary;
            // The label for the items command depends on the library type. For example, TypeName
            // "Video" gives Messages.Movies, while "Viddler" or any unknown type falls to the
            // default Messages.Items.
            var itemsName = Messages.Items;
            // GetLibrary can return null. A null library keeps the generic Items label, adds no
            // comments or synchronizer commands, and leaves only the Modify permission to unlock
            // the settings command.
            var library = LibManager.GetLibrary(ParentId);
            if (library != null)
            {
                switch (library.TypeName)
                {
                    case "Image":
                        itemsName = Messages.Images;
                        break;
                    case "Document":
                        itemsName = Messages.Documents;
                        break;
                    case "Video":
                        itemsName = Messages.Movies;
                        break;
                    default:
                        itemsName = Messages.Items;
                        break;
                }
            }

			// Each command routes through the current route sliced at this panel's Name and
			// carries ParentId, so the target view opens inside the same library.
			cmdPanel.AddCommand("LibraryItemsView", ControlUtils.SliceRoute(this.GetControlPanelRoute(), this.Name), null, this.ParentId.ToString(), null, itemsName, Messages.ItemsDescription, "all");
            cmdPanel.AddCommand("CategoriesView", ControlUtils.SliceRoute(this.GetControlPanelRoute(), this.Name), null, this.ParentId.ToString(), null, Messages.Categories_Categories, Messages.CategoriesDescription, "all");
            cmdPanel.AddCommand("TagsView", ControlUtils.SliceRoute(this.GetControlPanelRoute(), this.Name), null, this.ParentId.ToString(), null, Messages.Tags, Messages.TagsDescription, "all");

            if (library != null)
            {
                // Comments are offered only for Video and Viddler libraries.
                if (library.TypeName == "Video" || library.TypeName == "Viddler")
                {
                    cmdPanel.AddCommand("LibraryCommentsView", ControlUtils.SliceRoute(this.GetControlPanelRoute(), this.Name), null, this.ParentId.ToString(), null, Messages.Comments, Messages.CommentsDescription, "all");
                }
            }
			// Add Viddler synchronizer only if library is a Viddler Library
			if (library != null  && library.TypeName == "Viddler")
            {
                // The synchronizer view is reachable only from a Viddler library, although
                // CreateViews always registers it.
                cmdPanel.AddCommand("ViddlerSynchronizerView", ControlUtils.SliceRoute(this.GetControlPanelRoute(), this.Name), null, this.ParentId.ToString(), null, Messages.VideoSynchronizer, Messages.VideoSynchronizer_Desc, "all");
            }

			list.Add(cmdPanel);

            Telerik.Cms.Web.UI.Backend.CommandPanel toolsCmdPanel = new Telerik.Cms.Web.UI.Backend.CommandPanel();
            toolsCmdPanel.Title = Messages.SetDetails;

            if (this.ParentId != Guid.Empty)
            {
                // Settings appear for users holding Modify rights on the library manager, or for
                // the library's owner. The owner is matched to the current user name ignoring
                // case; a null library skips the owner test.
                if (LibManager.GetPermission(CrudRights.Modify).CheckDemand() || (library != null && library.Owner.Equals(SecurityManager.GetCurrentUserName(),StringComparison.OrdinalIgnoreCase)))
                    toolsCmdPanel.AddCommand("LibraryEdit`1", "LibrariesControlPanel.LibrariesView", null, this.ParentId.ToString(), Messages.SetDetails, string.Empty, "settings");
            }

            // The Permissions command is added in every case, after any settings command.
            toolsCmdPanel.AddCommand("PermissionsView", ControlUtils.SliceRoute(this.GetControlPanelRoute(), this.Name), null, this.ParentId.ToString(), null, Messages.Permissions, string.Empty, "globalPerm");
            list.Add(toolsCmdPanel);
		}

		private void CreateLibrariesCommands(List<Telerik.Web.ICommandPanel> list)
		{
			// Common views
            Telerik.Cms.Web.UI.Backend.CommandPanel cmdPanel = new Telerik.Cms.Web.UI.Backend.CommandPanel();
            cmdPanel.Title = Messages.ExploreModule;
			// With no library open, only the full library list and the global permissions commands
			// are offered.
			cmdPanel.AddCommand("LibrariesView", ControlUtils.SliceRoute(this.GetControlPanelRoute(), this.Name), null, Messages.AllLibraries, Messages.AllLibrariesDescription, "all");
			cmdPanel.AddCommand("PermissionsView", ControlUtils.SliceRoute(this.GetControlPanelRoute(), this.Name), null, Messages.Permissions, Messages.PermissionsDescription, "globalPerm");
			list.Add(cmdPanel);
		}

        protected override string GetDefaultProviderName()
        {
            // The configured default provider wins if the user may view it. Otherwise the
            // configured providers are tried in order and the first viewable one is returned; if
            // none is viewable, the result is an empty string. For example, with default A denied
            // and providers [A, B] where B is allowed, the result is "B".
            var userPermission = new GlobalPermission(LibraryManager.SecurityRoots[ConfigHelper.Handler.DefaultContentProvider], CrudRights.View);

            if (userPermission.CheckDemand())
            {
                return ConfigHelper.Handler.DefaultContentProvider;
            }

			foreach (GenericContentElement gce in ConfigHelper.Handler.GenericContentProviders)
			{
				userPermission = new GlobalPermission(LibraryManager.SecurityRoots[gce.ProviderName], CrudRights.View);
                if (userPermission.CheckDemand())
				{
					return gce.ProviderName;
				}
			}
            return string.Empty;
        }

        protected override string[] GetProviderNames()
        {
			// Capacity is preset to the configured count. The result keeps configuration order,
			// holds only providers whose security root grants View, and is an empty array if none
			// do.
			List<string> providers = new List<string>(ConfigHelper.Handler.GenericContentProviders.Count);
			foreach (GenericContentElement gce in ConfigHelper.Handler.GenericContentProviders)
			{
				GlobalPermission userPerm = new GlobalPermission(LibraryManager.SecurityRoots[gce.ProviderName], CrudRights.View);
				if (userPerm.CheckDemand())
				{
					providers.Add(gce.ProviderName);
				}
			}
			return providers.ToArray();
        }

		#endregion
        public override void Refresh()
        {
            // Clearing the cached managers after the base refresh makes the next Manager or
            // LibManager access build new ones for the ProviderName in effect at that time.
            base.Refresh();
            this.manager = null;
            this.libManager = null;
        }

        private List<string> GetControlPanelRoute()
        {
            // When the current request carries no route, the route is seeded with this panel's
            // Name so SliceRoute in the command builders still has a root to slice from.
            List<string> route = ControlUtils.ParseRoute(ControlUtils.GetCurrentRoute());
            if (route.Count == 0)
            {
                route.Add(this.Name);
            }

            return route;
        }
	}
}
