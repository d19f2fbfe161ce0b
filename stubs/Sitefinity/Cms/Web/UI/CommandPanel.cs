// Stand-in for the host CMS (Sitefinity): the older command panels shown beside a control panel.
using System.Web.UI.WebControls;
using Telerik.Web;

namespace Telerik.Cms.Web.UI
{
	/// <summary>A panel of commands for a control panel; a module's panel adds its own controls.</summary>
	public class CommandPanelBase : CompositeControl, ICommandPanel
	{
		public CommandPanelBase(IControlPanel ctrlPnl)
		{
			this.ControlPanel = ctrlPnl;
		}

		public IControlPanel ControlPanel { get; private set; }

		/// <summary>Builds the panel again, for the control panel's new state.</summary>
		public virtual void Refresh()
		{
			this.ChildControlsCreated = false;
		}
	}

	/// <summary>The host's own, empty, command panel.</summary>
	public class CommandPanel : CommandPanelBase
	{
		public CommandPanel(IControlPanel ctrlPnl)
			: base(ctrlPnl)
		{
		}
	}
}
