// Stand-in for the host CMS (Sitefinity): the site's admin path and absolute addresses.
using System;
using System.Web;

namespace Telerik.Web
{
	public static class UrlPath
	{
		/// <summary>The address with the request's scheme and host; an address that can't be one throws ApplicationException.</summary>
		public static string ResolveAbsoluteUrl(string url)
		{
			try
			{
				string path = url.StartsWith("~", StringComparison.Ordinal) ? VirtualPathUtility.ToAbsolute(url) : url;
				return new Uri(HttpContext.Current.Request.Url, path).ToString();
			}
			catch (Exception ex) when (ex is ArgumentException || ex is HttpException || ex is UriFormatException)
			{
				throw new ApplicationException(ex.Message, ex);
			}
		}
	}
}

namespace Telerik.Cms.Web
{
	public static class UrlHelper
	{
		/// <summary>The admin's folder, in lower case.</summary>
		public const string LowerAdminPath = "~/sitefinity/admin/";
	}
}
