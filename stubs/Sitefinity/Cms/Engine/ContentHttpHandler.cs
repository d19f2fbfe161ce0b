// Stand-in for the host CMS (Sitefinity): serves content items at the addresses IContent gives
// (~/Provider/ID[.ext].sflb; with ".tmb" after it, the thumbnail), and rewrites an item's address under a page
// (/page/Provider/ID.aspx?...) to the page itself.
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;

namespace Telerik.Cms.Engine
{
	/// <summary>
	/// Serves an item's data with its mime type. Query: download=true (as an attachment), width and height (the image
	/// fitted into that box; with decreaseOnly=true, never enlarged).
	/// </summary>
	public class ContentHttpHandler : IHttpHandler
	{
		private static readonly Regex ItemPath = new Regex(@"/(?<provider>[^/]+)/(?<id>[0-9a-fA-F-]{36})[^/]*$");

		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			string path = context.Request.Path;
			bool thumbnail = path.EndsWith(".tmb", StringComparison.OrdinalIgnoreCase);
			Match match = ItemPath.Match(path);
			ContentProviderBase provider = match.Success ? ContentManager.Providers[match.Groups["provider"].Value] : null;
			IContent item = provider == null ? null : provider.GetContent(new Guid(match.Groups["id"].Value));
			if (item == null)
				throw new HttpException(404, "Not found");
			byte[] data = item.Content as byte[] ?? System.Text.Encoding.UTF8.GetBytes(Convert.ToString(item.Content));
			string mimeType = item.MimeType;
			if (thumbnail && item.Thumbnails.Count > 0 && context.Request.QueryString["width"] == null)
			{
				IThumbnail thumb = (IThumbnail)item.Thumbnails[0];
				data = thumb.Content;
				mimeType = "image/jpeg";
			}
			else if ((thumbnail || context.Request.QueryString["width"] != null) && mimeType.StartsWith("image/"))
			{
				int width, height;
				int.TryParse(context.Request.QueryString["width"], out width);
				int.TryParse(context.Request.QueryString["height"], out height);
				using (Image image = Image.FromStream(new MemoryStream(data)))
				{
					if (width <= 0) width = thumbnail ? 120 : image.Width;
					if (height <= 0) height = thumbnail ? 120 : image.Height;
					bool decreaseOnly = thumbnail || context.Request.QueryString["decreaseOnly"] == "true";
					double ratio = Math.Min((double)width / image.Width, (double)height / image.Height);
					if (decreaseOnly && ratio > 1)
						ratio = 1;
					using (Bitmap resized = new Bitmap(image, Math.Max(1, (int)(image.Width * ratio)), Math.Max(1, (int)(image.Height * ratio))))
					using (MemoryStream output = new MemoryStream())
					{
						resized.Save(output, System.Drawing.Imaging.ImageFormat.Png);
						data = output.ToArray();
						mimeType = "image/png";
					}
				}
			}
			context.Response.ContentType = mimeType;
			if (context.Request.QueryString["download"] == "true")
				context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + item.GetMetaData("Name") + item.GetMetaData("Extension") + "\"");
			context.Response.OutputStream.Write(data, 0, data.Length);
		}
	}

	/// <summary>Rewrites /page/Provider/ID.aspx to /page.aspx, keeping the query that names the item.</summary>
	public class ContentUrlRewriterModule : IHttpModule
	{
		private static readonly Regex ItemUnderPage = new Regex(@"^(?<page>.*)/(?<provider>[^/]+)/[0-9a-fA-F-]{36}\.aspx$");

		public void Init(HttpApplication application)
		{
			application.BeginRequest += delegate
			{
				HttpContext context = application.Context;
				Match match = ItemUnderPage.Match(context.Request.Path);
				if (match.Success && ContentManager.Providers[match.Groups["provider"].Value] != null)
				{
					string page = match.Groups["page"].Value.Length > 1 ? match.Groups["page"].Value + ".aspx" : "/default.aspx";
					context.RewritePath(page, string.Empty, context.Request.QueryString.ToString());
				}
			};
		}

		public void Dispose()
		{
		}
	}

	public static class ContentUrlRewriterService
	{
		public enum FormatOptions
		{
			UrlFormatParameters
		}

		/// <summary>The url format parameters of the item; the stand-in's providers have no url format.</summary>
		public static string FormatURL(IContent content, ContentProviderBase provider, FormatOptions options)
		{
			return string.Empty;
		}
	}
}
