using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace Telerik.Libraries.Tests
{
	/// <summary>
	/// Runs test code inside an ASP.NET application whose web.config is the tests' App.config,
	/// the way the module runs in the host's site; each test runs as if in a request.
	/// The Viddler stand-in answers beside it.
	/// </summary>
	public class Site : MarshalByRefObject
	{
		/// <summary>Where the Viddler stand-in answers, as the tests' config says.</summary>
		public const string ViddlerUrl = "http://127.0.0.1:8790/";

		private static Site instance;

		public static void Run(Action test)
		{
			lock (typeof(Site))
			{
				if (instance == null)
					instance = Start();
			}
			instance.Invoke(test);
		}

		private static Site Start()
		{
			string bin = Path.GetDirectoryName(typeof(Site).Assembly.Location);
			string root = Path.Combine(bin, "site");
			Directory.CreateDirectory(Path.Combine(root, "bin"));
			foreach (string file in Directory.GetFiles(bin, "*.dll"))
				File.Copy(file, Path.Combine(root, "bin", Path.GetFileName(file)), true);
			File.Copy(Path.Combine(bin, "Telerik.Libraries.Tests.dll.config"), Path.Combine(root, "web.config"), true);
			new ViddlerApi.ViddlerServer(ViddlerUrl, "test-key", new[] { "demo:secret", "other:pass" }).Start();
			return (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", root);
		}

		public void Invoke(Action test)
		{
			try
			{
				HttpContext.Current = new HttpContext(new SimpleWorkerRequest("default.aspx", string.Empty, new StringWriter()));
				test();
			}
			catch (Exception error)
			{
				throw new Exception(error.ToString());
			}
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
