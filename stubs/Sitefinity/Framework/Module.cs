// Stand-in for the host CMS (Sitefinity): a module the host loads, its personalization values, and mime types.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Telerik.Security.Permissions;
using Telerik.Web;

namespace Telerik.Framework
{
	/// <summary>A module with its security roots, toolbox controls and admin control panel.</summary>
	public abstract class SecuredModule
	{
		public abstract string Name { get; }
		public abstract string Title { get; }
		public abstract string Description { get; }
		public abstract ISecured SecurityRoot { get; }
		public abstract IDictionary<string, ISecured> SecurityRoots { get; }
		public abstract IList<IToolboxItem> Controls { get; }
		public abstract Control CreateControlPanel(TemplateControl parent);

		public virtual bool CanCreate()
		{
			return false;
		}
	}
}

namespace Telerik.Personalization
{
	/// <summary>Per-user values; the stand-in keeps them in memory, for the life of the site.</summary>
	public class PersonalizationManager
	{
		private static readonly PersonalizationManager instance = new PersonalizationManager();
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static PersonalizationManager DefaultInstance
		{
			get { return instance; }
		}

		public T GetGlobalValue<T>(string key, T defaultValue)
		{
			object value;
			lock (this.values)
				return this.values.TryGetValue("/" + key, out value) ? (T)value : defaultValue;
		}

		/// <summary>The user's value of a module's key; the type's default when none was saved.</summary>
		public T GetModuleValue<T>(string userName, string key, string module)
		{
			object value;
			lock (this.values)
				return this.values.TryGetValue(userName + "/" + module + "/" + key, out value) ? (T)value : default(T);
		}

		public void SaveModuleValue(string userName, string key, string module, object value)
		{
			lock (this.values)
				this.values[userName + "/" + module + "/" + key] = value;
		}
	}
}

namespace Telerik.Framework.Web
{
	public static class MimeMapper
	{
		public static string GetMimeMapping(string fileName)
		{
			return MimeMapping.GetMimeMapping(fileName);
		}
	}
}
