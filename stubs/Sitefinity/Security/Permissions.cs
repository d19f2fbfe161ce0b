// Stand-in for the host CMS (Sitefinity): users and permissions. The current user holds every right
// but those a caller has denied through SecurityManager.DeniedRights.
using System;
using System.Security;
using System.Web;

namespace Telerik.Security
{
	public static class SecurityManager
	{
		/// <summary>Rights (CrudRights flags) the current user is refused; none by default.</summary>
		public static int DeniedRights { get; set; }

		/// <summary>Whether the current user may do anything: when no right is denied.</summary>
		public static bool IsCurrentUserUnrestricted()
		{
			return DeniedRights == 0;
		}

		public static string GetCurrentUserName()
		{
			HttpContext context = HttpContext.Current;
			if (context != null && context.User != null && context.User.Identity.IsAuthenticated)
				return context.User.Identity.Name;
			return "admin";
		}
	}
}

namespace Telerik.Security
{
	public static class UserManager
	{
		public static string GetCurrentUserName()
		{
			return SecurityManager.GetCurrentUserName();
		}
	}
}

namespace Telerik.Security.Permissions
{
	/// <summary>An object that permissions are granted on.</summary>
	public interface ISecured
	{
		string Name { get; }
	}

	/// <summary>Rights, as flags.</summary>
	public static class CrudRights
	{
		public const int View = 1;
		public const int Create = 2;
		public const int Modify = 4;
		public const int Delete = 8;
		public const int ChangePermissions = 16;
	}

	public class ApplicationPermission
	{
		public ApplicationPermission(ISecured secured, int rights)
		{
			this.Secured = secured;
			this.Rights = rights;
		}

		public ISecured Secured { get; private set; }
		public int Rights { get; private set; }

		public bool CheckDemand()
		{
			return this.CheckDemand(this.Rights);
		}

		public bool CheckDemand(int rights)
		{
			// This stub checks only DeniedRights and never consults Secured, so every object gets
			// the same answer; the host's permissions are granted per secured object.
			return (rights & SecurityManager.DeniedRights) == 0;
		}

		/// <summary>Throws a SecurityException when the current user lacks the rights.</summary>
		public void Demand()
		{
			if (!this.CheckDemand())
				throw new SecurityException("Permission denied: " + this.Rights);
		}
	}

	public class GlobalPermission : ApplicationPermission
	{
		public GlobalPermission(ISecured secured, int rights)
			: base(secured, rights)
		{
		}
	}
}

namespace Telerik.Security.Web
{
	/// <summary>
	/// Stand-in for the host's sign-in: every request runs as the user "admin", signed in (no sign-in page, no
	/// passwords); SecurityManager.DeniedRights restricts what that user may do.
	/// </summary>
	public class SignInModule : System.Web.IHttpModule
	{
		public void Init(System.Web.HttpApplication application)
		{
			application.AuthenticateRequest += delegate
			{
				application.Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("admin", "Forms"), new string[0]);
			};
		}

		public void Dispose()
		{
		}
	}
}
