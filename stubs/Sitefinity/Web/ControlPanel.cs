// Stand-in for the host CMS (Sitefinity): what the admin page asks of a module's control panel.
using System.Web.UI;

namespace Telerik.Web
{
	/// <summary>A module's admin: its title and the command panels shown beside it.</summary>
	public interface IControlPanel
	{
		string Title { get; }
		ICommandPanel[] CommandPanels { get; }
		void Refresh();
	}

	/// <summary>A panel of commands (links to views) shown beside a control panel.</summary>
	public interface ICommandPanel
	{
		IControlPanel ControlPanel { get; }
		void Refresh();
	}
}
