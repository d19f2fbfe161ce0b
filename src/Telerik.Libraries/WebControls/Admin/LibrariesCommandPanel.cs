using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Libraries.Configuration;
using Telerik.Cms.Web.UI.Backend;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Engine.WebControls.Admin;

namespace Telerik.Libraries.WebControls.Admin
{
	/// <summary>
	/// Libraries module Command Panel.
	/// </summary>
	public class LibrariesCommandPanel : ViewModeControl<LibrariesControlPanel>, Telerik.Web.ICommandPanel
	{
		/// <summary>
		/// The command panel template name
		/// </summary>
		public const string LIBRARIES_COMMAND_PANEL = "Telerik.Libraries.Resources.ControlTemplates.Backend.CommandPanel.ascx";

		/// <summary>
		/// The panel passed to the constructor. Host falls back to it when no host has been
		/// assigned.
		/// </summary>
		private Telerik.Web.IControlPanel controlPanel;

		private LibrariesControlPanel host;

		/// <summary>
		/// Initializes a new instance of the <see cref="LibrariesCommandPanel"/> class.
		/// </summary>
		public LibrariesCommandPanel(Telerik.Web.IControlPanel ctrlPnl)
		{
			this.controlPanel = ctrlPnl;
		}

		/// <summary>
		/// Selected template path
		/// </summary>
		[WebSysTemplate("Telerik.Libraries.Resources.ControlTemplates.Backend.CommandPanel.ascx", "LibrariesCommandPanel_Desc", "/Libraries/", false, "2009-01-15")]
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
		/// Layout template name
		/// </summary>
		protected override string LayoutTemplateName
		{
			get { return LIBRARIES_COMMAND_PANEL; }
		}

		/// <summary>
		/// Gets the control panel.
		/// </summary>
		/// <value>The control panel.</value>
		public Telerik.Web.IControlPanel ControlPanel
		{
			get
			{
				return this.controlPanel;
			}
		}

		/// <summary>
		/// Gets or sets the control panel.
		/// </summary>
		/// <value>The control panel.</value>
		public override LibrariesControlPanel Host
		{
			get
			{
				// Only a LibrariesControlPanel can act as host. For any other control panel Host
				// stays null unless assigned, and Manager and AdditionalTemplateKey both
				// dereference Host.
				if (this.host == null && this.controlPanel is LibrariesControlPanel)
				{
					this.host = (LibrariesControlPanel)this.controlPanel;
				}

				return this.host;
			}
			set
			{
				this.host = value;
			}
		}

		/// <summary>
		/// Gets the manager.
		/// </summary>
		/// <value>The ContentManager manager.</value>
		protected Telerik.Cms.Engine.ContentManager Manager
		{
			get
			{
				return this.Host.Manager;
			}
		}

		protected HyperLink PermissionsCommand
		{
			get
			{
				return this.Container.GetControl<HyperLink>("permissionsCommand",true);
			}
		}

		protected HyperLink AllLibrariesCommand
		{
			get
			{
				return this.Container.GetControl<HyperLink>("allLibrariesCommand",true);
			}
		}

		protected override string AdditionalTemplateKey
		{
			// The provider name is the extra template key, the same key used by LibrariesView and
			// LibraryEdit.
			get { return Host.LibManager.Provider.Name; }
		}

		/// <summary>
		/// Allows the control to initialize data bound and user interface elements.
		/// </summary>
		protected override void InitializeControls(System.Web.UI.Control viewContainer)
		{
			// Both links open views of the host control panel, not views inside this command
			// panel.
			PermissionsCommand.NavigateUrl = this.CreateHostViewCommand<PermissionsView>();
			AllLibrariesCommand.NavigateUrl = this.CreateHostViewCommand<LibrariesView>();
		}

        public void Refresh()
        {
            // Clearing the flag makes ASP.NET create the child controls again the next time they
            // are needed, so the links are rebuilt.
            this.ChildControlsCreated = false;
        }
	}
}
