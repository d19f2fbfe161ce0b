// Stand-in for the host CMS (Sitefinity): the admin's views. A view shows its layout template and one of the
// views it adds, chosen by the route in the query string (?route=Panel.View.SubView&param=...&parentId=...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Framework.Web;

namespace Telerik.Cms.Web.UI
{
	/// <summary>A view of the admin: a layout template, and child views of which the route picks one.</summary>
	public abstract class ViewModeControl : CompositeControl
	{
		/// <summary>A view that a control adds, with the command text it offers.</summary>
		public class ViewInfo
		{
			public Type ViewType;
			public string Title;
			public string Description;
			public string CssClass;

			public string Name
			{
				get { return this.ViewType.Name; }
			}
		}

		private readonly List<ViewInfo> views = new List<ViewInfo>();
		private string title;

		/// <summary>Gets the view that added this one; null for the control panel.</summary>
		public ViewModeControl ParentView { get; internal set; }

		/// <summary>Gets the child view shown now.</summary>
		public ViewModeControl CurrentView { get; private set; }

		/// <summary>Gets the view's route segment: its type's name.</summary>
		public string Name
		{
			get { return this.GetType().Name; }
		}

		/// <summary>Gets the route from the control panel to this view, such as "Panel.View".</summary>
		public string Route
		{
			get { return this.ParentView == null ? this.Name : this.ParentView.Route + "." + this.Name; }
		}

		public virtual string Title
		{
			get { return this.title ?? (this.CurrentView != null ? this.CurrentView.Title : null); }
			set { this.title = value; }
		}

		public string ParentIdKey
		{
			get { return "parentId"; }
		}

		public string ParameterKey
		{
			get { return "param"; }
		}

		/// <summary>Gets the id in the query string's parentId: the library, for the views inside one.</summary>
		public Guid ParentId
		{
			get
			{
				Guid id;
				return Guid.TryParse(this.Context.Request.QueryString[this.ParentIdKey], out id) ? id : Guid.Empty;
			}
		}

		/// <summary>Gets the query string's param: an item's id, or a filter.</summary>
		public string Parameter
		{
			get { return this.Context.Request.QueryString[this.ParameterKey]; }
		}

		/// <summary>Gets the content provider the admin works with.</summary>
		public virtual string ProviderName
		{
			get
			{
				ViewModeControl root = this;
				while (root.ParentView != null)
					root = root.ParentView;
				return root == this ? this.Context.Request.QueryString["provider"] : root.ProviderName;
			}
		}

		public virtual string LayoutTemplatePath
		{
			get { return (string)this.ViewState["LayoutTemplatePath"]; }
			set { this.ViewState["LayoutTemplatePath"] = value; }
		}

		protected virtual string LayoutTemplateName
		{
			get { return null; }
		}

		protected virtual string AdditionalTemplateKey
		{
			get { return string.Empty; }
		}

		/// <summary>Gets the container the layout template was instantiated in.</summary>
		public GenericContainer Container { get; private set; }

		public IList<ViewInfo> Views
		{
			get
			{
				if (this.views.Count == 0)
					this.CreateViews();
				return this.views;
			}
		}

		protected virtual void CreateViews()
		{
		}

		protected void AddView<TView>() where TView : ViewModeControl
		{
			this.AddView<TView>(null, null, null, null, null);
		}

		protected void AddView<TView>(string name, string titleKey, string descriptionKey, string cssClass, ResourceManager resources) where TView : ViewModeControl
		{
			this.views.Add(new ViewInfo
			{
				ViewType = typeof(TView),
				Title = titleKey == null ? typeof(TView).Name : resources == null ? titleKey : resources.GetString(titleKey) ?? titleKey,
				Description = descriptionKey == null || resources == null ? descriptionKey : resources.GetString(descriptionKey),
				CssClass = cssClass
			});
		}

		/// <summary>Called when the layout template is in the container.</summary>
		protected virtual void InitializeControls(Control viewContainer)
		{
		}

		public virtual void Refresh()
		{
			this.ChildControlsCreated = false;
		}

		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			this.Container = null;
			string templateName = this.LayoutTemplateName;
			if (!string.IsNullOrEmpty(this.LayoutTemplatePath) || !string.IsNullOrEmpty(templateName))
			{
				this.Container = new GenericContainer();
				ControlUtils.GetTemplate(this.LayoutTemplatePath, templateName, this.GetType(), this.GetType(), this.GetType(), this.AdditionalTemplateKey).InstantiateIn(this.Container);
				this.InitializeControls(this.Container);
				this.Controls.Add(this.Container);
			}
			if (this.Views.Count > 0)
			{
				string[] route = (this.Context.Request.QueryString["route"] ?? string.Empty).Split('.');
				int depth = this.Route.Split('.').Length;
				ViewInfo view = depth < route.Length ? this.views.FirstOrDefault(v => v.Name == route[depth]) : null;
				ViewModeControl child = (ViewModeControl)Activator.CreateInstance((view ?? this.views[0]).ViewType);
				child.ParentView = this;
				child.ID = "view";
				this.CurrentView = child;
				Control holder = this.Container == null ? null : this.Container.FindOptionalControl<Control>("viewContainer");
				(holder ?? this).Controls.Add(child);
			}
		}

		#region Commands

		/// <summary>The admin page's address for a route, with the param and parent id.</summary>
		protected string CreateCommand(string route, string param, string parentId)
		{
			string url = this.Context.Request.Path + "?route=" + HttpUtility.UrlEncode(route);
			if (!string.IsNullOrEmpty(param))
				url += "&" + this.ParameterKey + "=" + HttpUtility.UrlEncode(param);
			if (!string.IsNullOrEmpty(parentId) && parentId != Guid.Empty.ToString())
				url += "&" + this.ParentIdKey + "=" + HttpUtility.UrlEncode(parentId);
			if (!string.IsNullOrEmpty(this.ProviderName))
				url += "&provider=" + HttpUtility.UrlEncode(this.ProviderName);
			return url;
		}

		public string CreateRootViewCommand(params Type[] route)
		{
			return this.CreateRootViewCommand(null, (string)null, route);
		}

		public string CreateRootViewCommand(string param, params Type[] route)
		{
			return this.CreateRootViewCommand(param, (string)null, route);
		}

		/// <summary>The address of the view at the route, given from the control panel down.</summary>
		public string CreateRootViewCommand(string param, string parentId, params Type[] route)
		{
			return this.CreateCommand(string.Join(".", route.Select(t => t.Name).ToArray()), param, parentId);
		}

		public void NavigateRootViewCommand(string param, string parentId, params Type[] route)
		{
			this.Redirect(this.CreateRootViewCommand(param, parentId, route), null);
		}

		public void NavigateRootViewCommand(params Type[] route)
		{
			this.Redirect(this.CreateRootViewCommand(route), null);
		}

		protected void Redirect(string url, string message)
		{
			if (!string.IsNullOrEmpty(message))
				url += "&message=" + HttpUtility.UrlEncode(message);
			this.Context.Response.Redirect(url, false);
			this.Context.ApplicationInstance.CompleteRequest();
		}

		#endregion
	}

	/// <summary>A view whose host is the view (or control panel) of type <typeparamref name="THost"/> that shows it.</summary>
	public abstract class ViewModeControl<THost> : ViewModeControl where THost : Control
	{
		private THost host;

		public virtual THost Host
		{
			get
			{
				if (this.host == null)
				{
					for (ViewModeControl view = this; view != null && this.host == null; view = view.ParentView)
						this.host = view as THost;
				}
				return this.host;
			}
			set { this.host = value; }
		}

		private string HostRoute
		{
			get
			{
				ViewModeControl host = this.Host as ViewModeControl;
				return host == null ? typeof(THost).Name : host.Route;
			}
		}

		/// <summary>The address of a view of this view's host, outside any library.</summary>
		public string CreateHostViewCommand<TView>()
		{
			return this.CreateHostViewCommand<TView>(null, null);
		}

		/// <summary>The address of a view of this view's host with the param, in the current library.</summary>
		public string CreateHostViewCommand<TView>(string param)
		{
			return this.CreateHostViewCommand<TView>(param, this.ParentId.ToString());
		}

		public string CreateHostViewCommand<TView>(string param, string parentId)
		{
			return this.CreateCommand(this.HostRoute + "." + typeof(TView).Name, param, parentId);
		}

		/// <summary>Goes to a view of this view's host, with a message for it.</summary>
		public void NavigateHostCommand<TView>(string param, string parentId, string message)
		{
			this.Redirect(this.CreateHostViewCommand<TView>(param, parentId), message);
		}
	}
}
