using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Telerik.Libraries.Tests
{
	/// <summary>
	/// Uses the example site's pages as a browser would: keeps cookies, posts forms back with their hidden
	/// fields, follows redirects.
	/// </summary>
	public class Browser
	{
		private readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

		/// <summary>Gets the address of the page shown now, as "path?query".</summary>
		public string Url { get; private set; }

		/// <summary>Gets or sets whether the pages are requested over HTTPS (port 443).</summary>
		public bool Secure { get; set; }

		/// <summary>Gets the page shown now.</summary>
		public string Page { get; private set; }

		/// <summary>The prefix of the names of the admin's view controls.</summary>
		public const string View = "controlPanel$view$view$ctl00$ctl00$";

		public string Open(string url)
		{
			return this.Send("GET", url, null, null);
		}

		/// <summary>Posts the page's form back: its hidden fields, the fields given and, when given, the control raising the event.</summary>
		public string Post(IDictionary<string, string> fields, string eventTarget = null, string eventArgument = "", IDictionary<string, Tuple<string, byte[]>> files = null)
		{
			// Hidden fields such as the view state are read from the page and posted back. The
			// pattern needs the attribute order type, name, id, value, so a hidden input written
			// in another order is not sent.
			Dictionary<string, string> form = Regex.Matches(this.Page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
				.Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
			// With no event target, a button's name given among the fields raises its click
			// instead.
			if (eventTarget != null)
			{
				form["__EVENTTARGET"] = eventTarget;
				form["__EVENTARGUMENT"] = eventArgument;
			}
			// Fields given here overwrite hidden fields of the same name.
			foreach (KeyValuePair<string, string> field in fields)
				form[field.Key] = field.Value;
			string action = WebUtility.HtmlDecode(Regex.Match(this.Page, "<form[^>]* action=\"([^\"]+)\"").Groups[1].Value);
			string boundary = "----form" + Guid.NewGuid().ToString("N");
			MemoryStream body = new MemoryStream();
			foreach (KeyValuePair<string, string> field in form)
				Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
			// Files follow the plain fields. Each part's content type comes from the file name's
			// extension.
			foreach (KeyValuePair<string, Tuple<string, byte[]>> file in files ?? new Dictionary<string, Tuple<string, byte[]>>())
			{
				Write(body, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + file.Key + "\"; filename=\"" + file.Value.Item1 + "\"\r\nContent-Type: " + System.Web.MimeMapping.GetMimeMapping(file.Value.Item1) + "\r\n\r\n");
				body.Write(file.Value.Item2, 0, file.Value.Item2.Length);
				Write(body, "\r\n");
			}
			Write(body, "--" + boundary + "--\r\n");
			string current = this.Url.Split('?')[0];
			// A relative action resolves against the current folder, so action "admin.aspx?x" on
			// "/admin.aspx?y" posts to "admin.aspx?x" under "/".
			string target = action.StartsWith("/") ? action : current.Substring(0, current.LastIndexOf('/') + 1) + action;
			return this.Send("POST", target, body.ToArray(), "multipart/form-data; boundary=" + boundary);
		}

		/// <summary>The name of a control that posts back, found by the end of its name.</summary>
		public string Target(string nameEnd, int index = 0)
		{
			// The name is matched as rendered in the markup, quoted with &#39;. The given end must
			// sit right before the closing quote, and index picks the match in page order.
			MatchCollection found = Regex.Matches(this.Page, "__doPostBack\\(&#39;([^&]*" + Regex.Escape(nameEnd) + ")&#39;");
			Assert.True(found.Count > index, "no control " + nameEnd);
			return found[index].Groups[1].Value;
		}

		/// <summary>The page's text, without tags and scripts.</summary>
		public string Text
		{
			get
			{
				// Scripts go before tags so their code never reaches the text. Tags become spaces
				// so neighbouring words stay apart. Whitespace collapses to one space, which the
				// tests' phrase assertions rely on.
				string text = Regex.Replace(this.Page, "<script.*?</script>", string.Empty, RegexOptions.Singleline);
				return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", " ")), "\\s+", " ");
			}
		}

		private string Send(string verb, string url, byte[] body, string contentType)
		{
			// At most five requests are made; if all five redirect, this throws.
			for (int redirects = 0; redirects < 5; redirects++)
			{
				int at = url.IndexOf('?');
				string path = (at < 0 ? url : url.Substring(0, at)).TrimStart('/');
				string query = at < 0 ? null : url.Substring(at + 1);
				string cookie = string.Join("; ", this.cookies.Select(c => c.Key + "=" + c.Value).ToArray());
				Site.Answer answer = Site.Example.Send(verb, path, query, body, contentType, cookie, this.Secure);
				foreach (string set in answer.SetCookies)
				{
					// Only "name=value" before the first ';' is kept, split at the first '=' so a
					// value may itself hold '='.
					string[] pair = set.Split(';')[0].Split(new[] { '=' }, 2);
					Match expires = Regex.Match(set, "expires=([^;]+)", RegexOptions.IgnoreCase);
					DateTime when;
					// An empty value or a past expiry removes the cookie, as a browser does.
					if (pair[1].Length == 0 || expires.Success && DateTime.TryParse(expires.Groups[1].Value, out when) && when < DateTime.Now)
						this.cookies.Remove(pair[0]);
					else
						this.cookies[pair[0]] = pair[1];
				}
				// Url and Page are set on every hop, so after redirects they hold the last page.
				this.Url = url;
				this.Page = answer.Body;
				// Only a 302 with a Location is followed; any other status but 200 fails the test.
				if (answer.Status != 302 || answer.Location == null)
				{
					Assert.True(answer.Status == 200, "HTTP " + answer.Status + " for " + url + ": " + answer.Body.Substring(0, Math.Min(3000, answer.Body.Length)));
					return this.Page;
				}
				// The request goes to Site.Example, so an absolute Location is cut to its path and
				// query.
				url = answer.Location.StartsWith("http") ? new Uri(answer.Location).PathAndQuery : answer.Location;
				// A redirect is always followed with a bodiless GET, even after a POST.
				verb = "GET";
				body = null;
				contentType = null;
			}
			throw new InvalidOperationException("too many redirects");
		}

		private static void Write(Stream stream, string text)
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			stream.Write(data, 0, data.Length);
		}
	}
}
