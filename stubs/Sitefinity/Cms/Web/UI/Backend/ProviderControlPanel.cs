// Stand-in for the host CMS (Sitefinity): a module's control panel over one of several content providers, and the
// command panels beside it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web;

namespace Telerik.Cms.Web.UI.Backend
{
	/// <summary>A command: a view (by route) with its text.</summary>
	public class CommandItem
	{
		public string ViewName;
		public string Route;
		public string Param;
		public string ParentId;
		public string Url;
		public string Title;
		public string Description;
		public string CssClass;
	}

	/// <summary>A panel of links to views.</summary>
	public class CommandPanel : Control, ICommandPanel
	{
		private readonly List<CommandItem> commands = new List<CommandItem>();

		public string Title { get; set; }

		public IControlPanel ControlPanel { get; set; }

		public IList<CommandItem> Commands
		{
			get { return this.commands; }
		}

		public void AddCommand(string viewName, string route, string param, string title, string description, string cssClass)
		{
			this.AddCommand(viewName, route, param, null, null, title, description, cssClass);
		}

		public void AddCommand(string viewName, string route, string param, string parentId, string title, string description, string cssClass)
		{
			this.AddCommand(viewName, route, param, parentId, null, title, description, cssClass);
		}

		/// <summary>Adds a link to the view under the route (the route alone when the view is empty); <paramref name="url"/> replaces the link when given.</summary>
		public void AddCommand(string viewName, string route, string param, string parentId, string url, string title, string description, string cssClass)
		{
			this.commands.Add(new CommandItem { ViewName = viewName, Route = route, Param = param, ParentId = parentId, Url = url, Title = title, Description = description, CssClass = cssClass });
		}

		public void Refresh()
		{
		}

		private string GetUrl(CommandItem command)
		{
			if (!string.IsNullOrEmpty(command.Url))
				return command.Url;
			HttpRequest request = this.Context.Request;
			string route = string.IsNullOrEmpty(command.ViewName) ? command.Route : command.Route + "." + command.ViewName;
			string url = request.Path + "?route=" + HttpUtility.UrlEncode(route);
			if (!string.IsNullOrEmpty(command.Param))
				url += "&param=" + HttpUtility.UrlEncode(command.Param);
			if (!string.IsNullOrEmpty(command.ParentId))
				url += "&parentId=" + HttpUtility.UrlEncode(command.ParentId);
			if (!string.IsNullOrEmpty(request.QueryString["provider"]))
				url += "&provider=" + HttpUtility.UrlEncode(request.QueryString["provider"]);
			return url;
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "commandPanel");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			if (!string.IsNullOrEmpty(this.Title))
			{
				writer.RenderBeginTag(HtmlTextWriterTag.H3);
				writer.WriteEncodedText(this.Title);
				writer.RenderEndTag();
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Ul);
			foreach (CommandItem command in this.commands)
			{
				if (!string.IsNullOrEmpty(command.CssClass))
					writer.AddAttribute(HtmlTextWriterAttribute.Class, command.CssClass);
				writer.RenderBeginTag(HtmlTextWriterTag.Li);
				writer.AddAttribute(HtmlTextWriterAttribute.Href, this.GetUrl(command));
				if (!string.IsNullOrEmpty(command.Description))
					writer.AddAttribute(HtmlTextWriterAttribute.Title, command.Description);
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.WriteEncodedText(command.Title ?? command.ViewName);
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
			writer.RenderEndTag();
		}
	}

	/// <summary>
	/// A control panel over one of the module's content providers: a choice of provider, then the view the route
	/// names. Its command panels are made by CreateStandardCommandPanels.
	/// </summary>
	public abstract class ProviderControlPanel<TSelf> : ViewModeControl<TSelf>, IControlPanel where TSelf : Control
	{
		private readonly bool autoGenerateViewCommands;

		protected ProviderControlPanel()
			: this(true)
		{
		}

		protected ProviderControlPanel(bool autoGenerateViewCommands)
		{
			this.autoGenerateViewCommands = autoGenerateViewCommands;
		}

		/// <summary>Gets the provider in the query string when the user may use it, else the default one.</summary>
		public override string ProviderName
		{
			get
			{
				string asked = this.Context.Request.QueryString["provider"];
				return !string.IsNullOrEmpty(asked) && this.GetProviderNames().Contains(asked) ? asked : this.GetDefaultProviderName();
			}
		}

		protected abstract string GetDefaultProviderName();

		protected abstract string[] GetProviderNames();

		public ICommandPanel[] CommandPanels
		{
			get
			{
				List<CommandItem> commands = this.Views.Select(v => new CommandItem { ViewName = v.Name, Route = this.Name, Title = v.Title, Description = v.Description, CssClass = v.CssClass }).ToList();
				List<ICommandPanel> panels = new List<ICommandPanel>();
				this.CreateStandardCommandPanels(this.Context.Request.QueryString["route"], commands, panels);
				foreach (CommandPanel panel in panels.OfType<CommandPanel>())
					panel.ControlPanel = this;
				return panels.ToArray();
			}
		}

		/// <summary>Adds the command panels for the view shown; by default one with a link to each view.</summary>
		protected virtual void CreateStandardCommandPanels(string viewMode, List<CommandItem> commandsInfo, List<ICommandPanel> list)
		{
			if (!this.autoGenerateViewCommands)
				return;
			CommandPanel panel = new CommandPanel { Title = this.Title };
			foreach (CommandItem command in commandsInfo)
				panel.AddCommand(command.ViewName, command.Route, null, command.Title, command.Description, command.CssClass);
			list.Add(panel);
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			string[] providers = this.GetProviderNames();
			DropDownList choice = new DropDownList { ID = "providerChoice", AutoPostBack = true, CssClass = "providerChoice" };
			foreach (string provider in providers)
				choice.Items.Add(new ListItem(provider, provider) { Selected = provider == this.ProviderName });
			choice.SelectedIndexChanged += delegate
			{
				this.Redirect(this.Context.Request.Path + "?provider=" + HttpUtility.UrlEncode(choice.SelectedValue), null);
			};
			this.Controls.AddAt(0, choice);
		}
	}
}
