using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace Telerik.Libraries.Tests
{
	/// <summary>
	/// Runs test code inside an ASP.NET application, the way the module runs in the host's site: the tests' own
	/// (web.config = the tests' App.config), or the example site. Code runs as if in a request; pages are
	/// requested through HttpRuntime. The Viddler stand-in answers beside them.
	/// </summary>
	public class Site : MarshalByRefObject
	{
		/// <summary>Where the Viddler stand-in answers, as both configs say.</summary>
		public const string ViddlerUrl = "http://127.0.0.1:8790/";

		private static Site tests;
		private static Site example;

		/// <summary>Gets the example site (example/), with the test assembly in its bin.</summary>
		public static Site Example
		{
			get
			{
				lock (typeof(Site))
				{
					if (example == null)
						example = Start(Path.GetFullPath(Path.Combine(Bin, "../../../../../example")), null);
					return example;
				}
			}
		}

		private static string Bin
		{
			get { return Path.GetDirectoryName(typeof(Site).Assembly.Location); }
		}

		/// <summary>Runs the test in the tests' own site.</summary>
		public static void Run(Action test)
		{
			lock (typeof(Site))
			{
				if (tests == null)
					tests = Start(Path.Combine(Bin, "site"), Path.Combine(Bin, "Telerik.Libraries.Tests.dll.config"));
			}
			// The lock guards only creation; the test runs outside it.
			tests.Invoke(test);
		}

		private static Site Start(string root, string config)
		{
			Directory.CreateDirectory(Path.Combine(root, "bin"));
			Directory.CreateDirectory(Path.Combine(root, "Images"));
			Directory.CreateDirectory(Path.Combine(root, "Files"));
			foreach (string file in Directory.GetFiles(Bin, "*.dll"))
			{
				string name = Path.GetFileName(file);
				// The tests' site gets every DLL; the example site only gets the test, xunit and
				// ViddlerApi ones and keeps its own others.
				if (config != null || name.StartsWith("Telerik.Libraries.Tests") || name.StartsWith("xunit") || name.StartsWith("ViddlerApi"))
					File.Copy(file, Path.Combine(root, "bin", name), true);
			}
			if (config != null)
				File.Copy(config, Path.Combine(root, "web.config"), true);
			if (tests == null && example == null)
			{
				try
				{
					new ViddlerApi.ViddlerServer(ViddlerUrl, "example-key", new[] { "demo:secret", "other:pass" }).Start();
				}
				catch (System.Net.Sockets.SocketException)
				{
					// the example's start script runs one already, for the same users
				}
			}
			// The host loads Site from the root's bin, so the test assembly must be copied there
			// before this call.
			return (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", root);
		}

		/// <summary>Runs the code in this site, as if in a request.</summary>
		public void Invoke(Action test)
		{
			this.Call<object>(() => { test(); return null; });
		}

		/// <summary>Runs the code in this site, as if in a request, and gives back what it returns.</summary>
		public T Call<T>(Func<T> code)
		{
			try
			{
				// A fresh context per call; the finally clears it so later code on this thread
				// does not see a stale request.
				HttpContext.Current = new HttpContext(new SimpleWorkerRequest("default.aspx", string.Empty, new StringWriter()));
				return code();
			}
			catch (Exception error)
			{
				// The call crosses into the site's AppDomain, so the error comes back as a plain
				// Exception carrying the full text, which the caller can always load.
				throw new Exception(error.ToString());
			}
			finally
			{
				HttpContext.Current = null;
			}
		}

		/// <summary>Requests a page (or any path) of this site and gives back what it answers.</summary>
		public string Get(string path, string query)
		{
			return this.Send("GET", path, query, null, null, null).Body;
		}

		/// <summary>Sends a request: its status, Location, cookies set and body come back.</summary>
		public Answer Send(string verb, string path, string query, byte[] body, string contentType, string cookies, bool secure = false)
		{
			StringWriter output = new StringWriter();
			Request request = new Request(path, query ?? string.Empty, output) { Verb = verb, Body = body, ContentType = contentType, Cookies = cookies, Secure = secure };
			HttpRuntime.ProcessRequest(request);
			request.Answer.Body = output.ToString();
			return request.Answer;
		}

		[Serializable]
		public class Answer
		{
			public int Status = 200;
			public string Location;
			public System.Collections.Generic.List<string> SetCookies = new System.Collections.Generic.List<string>();
			public string Body;
		}

		/// <summary>A request for a path under the site's root, with a verb, a body and cookies.</summary>
		private class Request : SimpleWorkerRequest
		{
			private readonly string path;

			public Request(string path, string query, TextWriter output)
				: base(path, query, output)
			{
				// Paths come without a leading slash; the site is rooted at "/".
				this.path = "/" + path;
				this.Answer = new Answer();
			}

			public string Verb;
			public byte[] Body;
			public string ContentType;
			public string Cookies;
			public bool Secure;
			public Answer Answer;

			public override bool IsSecure()
			{
				return this.Secure;
			}

			public override int GetLocalPort()
			{
				return this.Secure ? 443 : base.GetLocalPort();
			}

			public override string GetHttpVerbName()
			{
				return this.Verb ?? "GET";
			}

			public override string GetKnownRequestHeader(int index)
			{
				switch (index)
				{
					case HeaderContentType: return this.ContentType;
					// No body means no Content-Length header.
					case HeaderContentLength: return this.Body == null ? null : this.Body.Length.ToString();
					case HeaderCookie: return this.Cookies;
					default: return base.GetKnownRequestHeader(index);
				}
			}

			public override byte[] GetPreloadedEntityBody()
			{
				return this.Body;
			}

			/// <summary>
			/// The whole body is given up front, so the runtime never asks for more.
			/// </summary>
			public override bool IsEntireEntityBodyIsPreloaded()
			{
				return true;
			}

			public override void SendStatus(int statusCode, string statusDescription)
			{
				this.Answer.Status = statusCode;
			}

			public override void SendKnownResponseHeader(int index, string value)
			{
				if (index == HeaderLocation)
					this.Answer.Location = value;
				else if (index == HeaderSetCookie)
					this.Answer.SetCookies.Add(value);
				base.SendKnownResponseHeader(index, value);
			}

			public override void SendUnknownResponseHeader(string name, string value)
			{
				if (name.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase))
					this.Answer.SetCookies.Add(value);
				else if (name.Equals("Location", StringComparison.OrdinalIgnoreCase))
					this.Answer.Location = value;
				base.SendUnknownResponseHeader(name, value);
			}

			public override string GetUriPath()
			{
				return this.path;
			}

			/// <summary>The path up to the file (as in "/Service.asmx" of "/Service.asmx/Method").</summary>
			public override string GetFilePath()
			{
				int at = this.path.IndexOf(".asmx/", StringComparison.OrdinalIgnoreCase);
				// Keeps ".asmx" (5 characters) and drops the slash: for "/Service.asmx/Method" the
				// match is at 8, giving "/Service.asmx" and leaving "/Method" as the path info.
				return at < 0 ? this.path : this.path.Substring(0, at + 5);
			}

			public override string GetPathInfo()
			{
				return this.path.Substring(this.GetFilePath().Length);
			}
		}

		/// <summary>
		/// Returning null gives the cross-domain proxy an unlimited lease, so a static site kept
		/// for all tests does not expire between calls.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
