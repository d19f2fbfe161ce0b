// Stand-in for Affirma.ThreeSharp, the Amazon S3 client: buckets are folders and objects are files under the
// folder that the appSetting "ThreeSharp.Folder" names, relative to the application (the temp folder's "threesharp" when not set).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security;
using System.Xml;
using Affirma.ThreeSharp.Model;

namespace Affirma.ThreeSharp
{
	public class ThreeSharpConfig
	{
		public string AwsAccessKeyID { get; set; }
		public string AwsSecretAccessKey { get; set; }
	}

	public interface IThreeSharp
	{
		BucketListResponse BucketList(BucketListRequest request);
		BucketAddResponse BucketAdd(BucketAddRequest request);
		ObjectAddResponse ObjectAdd(ObjectAddRequest request);
		ObjectGetResponse ObjectGet(ObjectGetRequest request);
		ObjectDeleteResponse ObjectDelete(ObjectDeleteRequest request);
	}
}

namespace Affirma.ThreeSharp.Query
{
	/// <summary>Does the requests on the local folder.</summary>
	public class ThreeSharpQuery : IThreeSharp
	{
		private readonly string root;

		public ThreeSharpQuery(ThreeSharpConfig config)
		{
			// The keys are only checked for being non-empty and never used after this, unlike the
			// real client, which signs each request it sends to Amazon S3 with them.
			if (config == null || string.IsNullOrEmpty(config.AwsAccessKeyID) || string.IsNullOrEmpty(config.AwsSecretAccessKey))
				throw new SecurityException("Missing AWS credentials.");
			this.root = ConfigurationManager.AppSettings["ThreeSharp.Folder"] ?? Path.Combine(Path.GetTempPath(), "threesharp");
			this.root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.root);
		}

		private string Bucket(Request request)
		{
			return Path.Combine(this.root, request.BucketName);
		}

		private string Object(Request request)
		{
			if (!Directory.Exists(this.Bucket(request)))
				throw new WebException("NoSuchBucket: " + request.BucketName);
			return Path.Combine(this.Bucket(request), request.Key.Replace('/', Path.DirectorySeparatorChar));
		}

		public BucketListResponse BucketList(BucketListRequest request)
		{
			XmlDocument result = new XmlDocument();
			if (Directory.Exists(this.Bucket(request)))
			{
				result.LoadXml("<ListBucketResult><Name/></ListBucketResult>");
				result.DocumentElement.FirstChild.InnerText = request.BucketName;
				foreach (string file in Directory.GetFiles(this.Bucket(request), "*", SearchOption.AllDirectories))
				{
					XmlElement key = result.CreateElement("Key");
					key.InnerText = file.Substring(this.Bucket(request).Length + 1).Replace(Path.DirectorySeparatorChar, '/');
					result.DocumentElement.AppendChild(result.CreateElement("Contents")).AppendChild(key);
				}
			}
			else
			{
				// A missing bucket still gives an OK response, carrying an Error document, whereas
				// S3 itself answers such a listing with 404 and the NoSuchBucket code.
				result.LoadXml("<Error><Code>NoSuchBucket</Code></Error>");
			}
			return new BucketListResponse(HttpStatusCode.OK, result);
		}

		public BucketAddResponse BucketAdd(BucketAddRequest request)
		{
			Directory.CreateDirectory(this.Bucket(request));
			return new BucketAddResponse(HttpStatusCode.OK);
		}

		public ObjectAddResponse ObjectAdd(ObjectAddRequest request)
		{
			string path = this.Object(request);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// The bytes are written straight to a local file; nothing is sent over the network,
			// and the headers and metadata set on the request are ignored.
			File.WriteAllBytes(path, request.Data ?? new byte[0]);
			return new ObjectAddResponse(HttpStatusCode.OK);
		}

		public ObjectGetResponse ObjectGet(ObjectGetRequest request)
		{
			string path = this.Object(request);
			if (!File.Exists(path))
				throw new WebException("NoSuchKey: " + request.Key);
			return new ObjectGetResponse(HttpStatusCode.OK, File.ReadAllBytes(path));
		}

		public ObjectDeleteResponse ObjectDelete(ObjectDeleteRequest request)
		{
			File.Delete(this.Object(request));
			return new ObjectDeleteResponse(HttpStatusCode.NoContent);
		}
	}
}

namespace Affirma.ThreeSharp.Model
{
	public abstract class Request : IDisposable
	{
		protected Request(string bucketName, string key)
		{
			this.BucketName = bucketName;
			this.Key = key;
			this.Headers = new Dictionary<string, string>();
			this.MetaData = new Dictionary<string, string>();
		}

		public string BucketName { get; private set; }
		public string Key { get; private set; }
		public Dictionary<string, string> Headers { get; private set; }
		public Dictionary<string, string> MetaData { get; private set; }
		public byte[] Data { get; private set; }

		public void LoadStreamWithBytes(byte[] data)
		{
			this.Data = data;
		}

		public void Dispose()
		{
		}
	}

	public abstract class Response : IDisposable
	{
		private readonly XmlDocument xml;
		private readonly byte[] data;

		protected Response(HttpStatusCode status, XmlDocument xml, byte[] data)
		{
			this.StatusCode = status;
			this.xml = xml;
			this.data = data;
		}

		public HttpStatusCode StatusCode { get; private set; }

		public XmlDocument StreamResponseToXmlDocument()
		{
			return this.xml;
		}

		public byte[] StreamResponseToBytes()
		{
			return this.data;
		}

		public void Dispose()
		{
		}
	}

	public class BucketListRequest : Request { public BucketListRequest(string bucketName) : base(bucketName, null) { } }
	public class BucketAddRequest : Request { public BucketAddRequest(string bucketName) : base(bucketName, null) { } }
	public class ObjectAddRequest : Request { public ObjectAddRequest(string bucketName, string key) : base(bucketName, key) { } }
	public class ObjectGetRequest : Request { public ObjectGetRequest(string bucketName, string key) : base(bucketName, key) { } }
	public class ObjectDeleteRequest : Request { public ObjectDeleteRequest(string bucketName, string key) : base(bucketName, key) { } }

	public class BucketListResponse : Response { public BucketListResponse(HttpStatusCode status, XmlDocument xml) : base(status, xml, null) { } }
	public class BucketAddResponse : Response { public BucketAddResponse(HttpStatusCode status) : base(status, null, null) { } }
	public class ObjectAddResponse : Response { public ObjectAddResponse(HttpStatusCode status) : base(status, null, null) { } }
	public class ObjectGetResponse : Response { public ObjectGetResponse(HttpStatusCode status, byte[] data) : base(status, null, data) { } }
	public class ObjectDeleteResponse : Response { public ObjectDeleteResponse(HttpStatusCode status) : base(status, null, null) { } }
}
