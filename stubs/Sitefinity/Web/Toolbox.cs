// Stand-in for the host CMS (Sitefinity): toolbox entries of modules, and the current page's address.
using System;
using System.Web;

namespace Telerik.Web
{
	public interface IToolboxItem
	{
		Type ControlType { get; }
		string DisplayName { get; }
		string Description { get; }
	}

	/// <summary>A control a module offers for pages.</summary>
	public class ToolboxItem : IToolboxItem
	{
		public ToolboxItem(Type controlType)
		{
			this.ControlType = controlType;
			this.DisplayName = controlType.Name;
		}

		public Type ControlType { get; private set; }
		public string DisplayName { get; set; }
		public string Description { get; set; }
	}

	public static class CmsContext
	{
		/// <summary>The address of the page being served.</summary>
		public static PageUrl CurrentUrl
		{
			get
			{
				HttpContext context = HttpContext.Current;
				return context == null ? null : new PageUrl(context.Request.Path);
			}
		}
	}

	public class PageUrl
	{
		public PageUrl(string path)
		{
			this.Path = path;
		}

		public string Path { get; private set; }
	}
}
