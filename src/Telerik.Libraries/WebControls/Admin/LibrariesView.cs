/*
 * Backend container for the library list, new-library and edit-library screens, registered as
 * child view modes with itself as their host type. It forwards its managers and template key to
 * the host LibrariesControlPanel, so the child screens share the host's cached, provider-bound
 * managers.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Web.UI.Backend;
using Telerik.Cms.Engine;
using System.Web.Security;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.WebControls.Admin;
using System.Configuration.Provider;

namespace Telerik.Libraries.WebControls.Admin
{
	/// <summary>
	/// Library view
	/// </summary>
	public class LibrariesView : ViewModeControl<LibrariesControlPanel>, ILibraryHost, IGenericContentHost
	{
        /// <summary>
        /// Creates the view mode controls.
        /// </summary>
        protected override void CreateViews()
		{
			this.AddView<LibraryList<LibrariesView>>();
			this.AddView<LibraryNew<LibrariesView>>();
			this.AddView<LibraryEdit<LibrariesView>>();
		}

		/// <summary>
		/// Gets the library manager.
		/// </summary>
		/// <value>The library manager.</value>
		public virtual LibraryManager LibManager
		{
			get
			{
                // The host's instance is returned rather than a new one, so a host Refresh also
                // switches this view to the new provider.
                return Host.LibManager;
			}
		}

		public virtual Telerik.Cms.Engine.ContentManager Manager
		{
			get
			{
				return Host.Manager;
			}
		}

		protected override string AdditionalTemplateKey
		{
			// The template key follows the host's current library provider name.
			get { return Host.LibManager.Provider.Name; }
		}
	}
}
