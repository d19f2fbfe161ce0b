// Stand-in for the Viddler video service: a small HTTP server on 127.0.0.1 that knows the users it is started
// with and keeps the videos uploaded to it, in memory. Every call carries api_key; calls for a user carry the
// sessionid that "auth" gives. Answers are XML: <video>, <videos>, <auth>, <oembed>, or <error> with a 4xx status.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace ViddlerApi
{
	public class ViddlerServer
	{
		private class Video
		{
			public string Id, Owner, FileName, Title, Description, Tags;
			public byte[] Data;
			public DateTime Uploaded;
			public int Views;
		}

		private readonly HttpListener listener = new HttpListener();
		private readonly string prefix;
		private readonly string apiKey;
		private readonly Dictionary<string, string> users;
		private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
		private readonly Dictionary<string, Video> videos = new Dictionary<string, Video>();
		private int next;

		/// <param name="prefix">Where to listen, such as http://127.0.0.1:8790/</param>
		/// <param name="users">user:password pairs.</param>
		public ViddlerServer(string prefix, string apiKey, IEnumerable<string> users)
		{
			this.prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
			this.apiKey = apiKey;
			this.users = users.Select(u => u.Split(new[] { ':' }, 2)).ToDictionary(p => p[0], p => p[1]);
			this.listener.Prefixes.Add(this.prefix);
		}

		public static void Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: ViddlerApi.exe http://127.0.0.1:PORT/ API_KEY [user:password ...]");
				Environment.Exit(2);
			}
			new ViddlerServer(args[0], args[1], args.Skip(2)).Start();
			Console.WriteLine("Viddler stand-in listening on " + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start()
		{
			this.listener.Start();
			new Thread(() =>
			{
				while (this.listener.IsListening)
				{
					HttpListenerContext context;
					try { context = this.listener.GetContext(); }
					catch (HttpListenerException) { return; }
					catch (ObjectDisposedException) { return; }
					ThreadPool.QueueUserWorkItem(_ => this.Serve(context));
				}
			}) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			this.listener.Close();
		}

		private void Serve(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			try
			{
				string path = context.Request.Url.AbsolutePath.Trim('/');
				NameValueCollection q = HttpUtility.ParseQueryString(context.Request.Url.Query);
				if (path.StartsWith("thumbnail"))
				{
					this.Thumbnail(response);
					return;
				}
				if (path.StartsWith("v/"))
				{
					Video video = this.Find(path.Substring(2));
					if (video == null)
						throw new HttpException(404, "no such video");
					response.ContentType = "application/octet-stream";
					response.OutputStream.Write(video.Data, 0, video.Data.Length);
					response.Close();
					return;
				}
				if (q["api_key"] != this.apiKey)
					throw new HttpException(401, "invalid api key");
				XElement answer;
				lock (this.videos)
					answer = this.Call(path, q, context.Request);
				this.Write(response, 200, answer);
			}
			catch (HttpException error)
			{
				this.Write(response, error.GetHttpCode(), new XElement("error", error.Message));
			}
			catch (Exception error)
			{
				this.Write(response, 500, new XElement("error", error.Message));
			}
		}

		private XElement Call(string path, NameValueCollection q, HttpListenerRequest request)
		{
			switch (path)
			{
				case "auth":
					string password;
					if (q["user"] == null || !this.users.TryGetValue(q["user"], out password) || password != q["password"])
						throw new HttpException(403, "invalid username or password");
					string session = Guid.NewGuid().ToString("N");
					this.sessions[session] = q["user"];
					return new XElement("auth", new XElement("sessionid", session));
				case "video":
					Video found = q["id"] != null ? this.Find(q["id"]) : this.FindByUrl(q["url"]);
					if (found == null)
						throw new HttpException(404, "no such video");
					found.Views++;
					return this.Details(found);
				case "upload":
					Video video = new Video
					{
						Id = (++this.next).ToString("x8"),
						Owner = this.User(q),
						FileName = q["filename"],
						Title = q["title"],
						Description = q["description"],
						Tags = q["tags"],
						Uploaded = DateTime.UtcNow
					};
					using (MemoryStream data = new MemoryStream())
					{
						request.InputStream.CopyTo(data);
						video.Data = data.ToArray();
					}
					this.videos[video.Id] = video;
					return this.Details(video);
				case "details":
					Video own = this.Own(q);
					own.Title = q["title"] ?? own.Title;
					own.Description = q["description"] ?? own.Description;
					own.Tags = q["tags"] ?? own.Tags;
					return this.Details(own);
				case "delete":
					this.videos.Remove(this.Own(q).Id);
					return new XElement("ok");
				case "videos":
					string user = this.User(q);
					return new XElement("videos", this.videos.Values.Where(v => v.Owner == user).OrderBy(v => v.Uploaded).Select(this.Details));
				case "oembed":
					Video shown = this.FindByUrl(q["url"]);
					if (shown == null)
						throw new HttpException(404, "no such video");
					string width = string.IsNullOrEmpty(q["width"]) ? "437" : q["width"];
					string height = string.IsNullOrEmpty(q["height"]) ? "370" : q["height"];
					string type = q["type"] ?? "simple";
					return new XElement("oembed",
						new XElement("type", type),
						new XElement("html", string.Format(
							"<object class=\"viddler-{0}\" width=\"{1}\" height=\"{2}\" data=\"{3}v/{4}\" type=\"application/x-shockwave-flash\"><param name=\"movie\" value=\"{3}v/{4}\" /></object>",
							type, width, height, this.prefix, shown.Id)));
				default:
					throw new HttpException(404, "unknown call " + path);
			}
		}

		private string User(NameValueCollection q)
		{
			string user;
			if (q["sessionid"] == null || !this.sessions.TryGetValue(q["sessionid"], out user))
				throw new HttpException(403, "not signed in");
			return user;
		}

		private Video Own(NameValueCollection q)
		{
			Video video = this.Find(q["id"]);
			if (video == null)
				throw new HttpException(404, "no such video");
			if (video.Owner != this.User(q))
				throw new HttpException(403, "not the owner");
			return video;
		}

		private Video Find(string id)
		{
			Video video;
			return id != null && this.videos.TryGetValue(id, out video) ? video : null;
		}

		private Video FindByUrl(string url)
		{
			if (string.IsNullOrEmpty(url))
				return null;
			string id = url.TrimEnd('/');
			return this.Find(id.Substring(id.LastIndexOf('/') + 1));
		}

		private XElement Details(Video v)
		{
			// length_seconds here is the upload's size in bytes divided by 1024, not the running
			// time that a real video service reports; a 5,120-byte upload gives 5, and one under
			// 1,024 bytes gives 0.
			return new XElement("video",
				new XElement("id", v.Id),
				new XElement("url", this.prefix + "v/" + v.Id),
				new XElement("permalink", this.prefix + "v/" + v.Id),
				new XElement("title", v.Title),
				new XElement("description", v.Description),
				new XElement("author", v.Owner),
				new XElement("length_seconds", v.Data.Length / 1024),
				new XElement("view_count", v.Views),
				new XElement("upload_time", (long)(v.Uploaded - new DateTime(1970, 1, 1)).TotalMilliseconds),
				new XElement("thumbnail_url", this.prefix + "thumbnail/" + v.Id + ".png"),
				new XElement("tags", (v.Tags ?? string.Empty).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(t => new XElement("global", t.Trim()))));
		}

		private void Thumbnail(HttpListenerResponse response)
		{
			// Every thumbnail request gets the same blank white 120 by 90 PNG: the video id in the
			// path is never read, so even an unknown id gets an image, where a real service shows
			// a frame of that video.
			using (Bitmap blank = new Bitmap(120, 90))
			using (MemoryStream data = new MemoryStream())
			{
				using (Graphics g = Graphics.FromImage(blank))
					g.Clear(Color.White);
				blank.Save(data, ImageFormat.Png);
				response.ContentType = "image/png";
				response.OutputStream.Write(data.ToArray(), 0, (int)data.Length);
				response.Close();
			}
		}

		private void Write(HttpListenerResponse response, int status, XElement body)
		{
			byte[] data = Encoding.UTF8.GetBytes(body.ToString());
			response.StatusCode = status;
			response.ContentType = "text/xml; charset=utf-8";
			response.OutputStream.Write(data, 0, data.Length);
			response.Close();
		}
	}
}
