// Stand-in for the host CMS (Sitefinity): loading control templates, from a file or from a resource embedded in
// the control's assembly (served to the page compiler by a VirtualPathProvider under ~/Sitefinity/Embedded/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;
using System.Web.UI;

namespace Telerik.Framework.Web
{
	public static class ControlUtils
	{
		private const string EmbeddedRoot = "~/Sitefinity/Embedded/";
		private static bool registered;

		/// <summary>The admin route in the query string, such as "Panel.View.SubView".</summary>
		public static string GetCurrentRoute()
		{
			return HttpContext.Current.Request.QueryString["route"] ?? string.Empty;
		}

		public static List<string> ParseRoute(string route)
		{
			return new List<string>((route ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries));
		}

		/// <summary>The route up to and with the segment <paramref name="name"/>.</summary>
		public static string SliceRoute(List<string> route, string name)
		{
			int at = route.IndexOf(name);
			return string.Join(".", (at < 0 ? route : route.GetRange(0, at + 1)).ToArray());
		}

		/// <summary>The template at the path when one is given, else the resource embedded in the assembly of <paramref name="assemblyInfo"/>.</summary>
		public static ITemplate GetTemplate(string templatePath, string embeddedName, Type assemblyInfo, Type localizationAssemblyInfo, Type controlType, string cacheKey)
		{
			if (!string.IsNullOrEmpty(templatePath))
				return LoadTemplate(templatePath);
			EnsureProvider();
			return LoadTemplate(EmbeddedRoot + (assemblyInfo ?? controlType).Assembly.GetName().Name + "/" + embeddedName);
		}

		/// <summary>The template file at the path, or <typeparamref name="TDefault"/> when there is none.</summary>
		public static ITemplate GetTemplate<TDefault>(string templatePath) where TDefault : ITemplate, new()
		{
			if (!string.IsNullOrEmpty(templatePath) && HostingEnvironment.VirtualPathProvider.FileExists(templatePath))
				return LoadTemplate(templatePath);
			return new TDefault();
		}

		private static ITemplate LoadTemplate(string virtualPath)
		{
			return new UserControlTemplate(virtualPath);
		}

		/// <summary>Instantiates the .ascx as a user control whose controls exist as soon as it is added.</summary>
		private class UserControlTemplate : ITemplate
		{
			private readonly string virtualPath;

			public UserControlTemplate(string virtualPath)
			{
				this.virtualPath = virtualPath;
			}

			public void InstantiateIn(Control container)
			{
				TemplateControl page = HttpContext.Current.Handler as TemplateControl ?? new Page();
				container.Controls.Add(page.LoadControl(this.virtualPath));
			}
		}

		private static void EnsureProvider()
		{
			lock (typeof(ControlUtils))
			{
				if (!registered)
				{
					HostingEnvironment.RegisterVirtualPathProvider(new EmbeddedTemplateProvider());
					registered = true;
				}
			}
		}

		private class EmbeddedTemplateProvider : VirtualPathProvider
		{
			private static Assembly FindAssembly(string virtualPath, out string resource)
			{
				resource = null;
				string path = VirtualPathUtility.ToAppRelative(virtualPath);
				if (!path.StartsWith(EmbeddedRoot, StringComparison.OrdinalIgnoreCase))
					return null;
				string[] parts = path.Substring(EmbeddedRoot.Length).Split(new[] { '/' }, 2);
				if (parts.Length < 2)
					return null;
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (assembly.GetName().Name == parts[0] && assembly.GetManifestResourceInfo(parts[1]) != null)
					{
						resource = parts[1];
						return assembly;
					}
				}
				return null;
			}

			public override bool FileExists(string virtualPath)
			{
				string resource;
				return FindAssembly(virtualPath, out resource) != null || this.Previous.FileExists(virtualPath);
			}

			public override VirtualFile GetFile(string virtualPath)
			{
				string resource;
				Assembly assembly = FindAssembly(virtualPath, out resource);
				return assembly == null ? this.Previous.GetFile(virtualPath) : new EmbeddedFile(virtualPath, assembly, resource);
			}

			public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
			{
				string resource;
				return FindAssembly(virtualPath, out resource) != null ? null : this.Previous.GetCacheDependency(virtualPath, virtualPathDependencies, utcStart);
			}
		}

		private class EmbeddedFile : VirtualFile
		{
			private readonly Assembly assembly;
			private readonly string resource;

			public EmbeddedFile(string virtualPath, Assembly assembly, string resource)
				: base(virtualPath)
			{
				this.assembly = assembly;
				this.resource = resource;
			}

			public override Stream Open()
			{
				return this.assembly.GetManifestResourceStream(this.resource);
			}
		}
	}
}
