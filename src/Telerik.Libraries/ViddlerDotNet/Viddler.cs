/*
 * Builds each request URL from the base url, the method name and the api key, then adds the
 * session id once a user has signed in, followed by name-value pairs. XmlSerializer turns the XML
 * reply into a data contract. Passing a byte array, even an empty one, makes the call a POST,
 * while null keeps it a GET. AuthenticateUser must run before any call that needs a user. The
 * session id it gets is kept in the instance and sent with every later call.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using Telerik.Libraries.ViddlerDotNet.DataContracts;

namespace Telerik.Libraries.ViddlerDotNet
{
    /// <summary>
    /// A client of the Viddler video service: XML over HTTP at the base url, each call carrying the api key,
    /// and a user's calls carrying the session that <see cref="AuthenticateUser"/> opens.
    /// </summary>
    public class Viddler
    {
        private readonly string apiKey;
        private readonly string baseUrl;
        /// <summary>
        /// Set only by AuthenticateUser, which clears it first.
        /// </summary>
        private string sessionId;

        public Viddler(string apiKey, string baseUrl)
        {
            this.apiKey = apiKey;
            // A trailing slash is ensured, so "api" and "api/" both give "api/auth" for the auth
            // call.
            this.baseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
        }

        /// <summary>Gets whether a user is signed in.</summary>
        public bool IsAuthenticated
        {
            get { return this.sessionId != null; }
        }

        /// <summary>Signs the user in; a wrong name or password leaves the client not authenticated.</summary>
        public void AuthenticateUser(string user, string password)
        {
            // Cleared first, so a failed sign-in never leaves an earlier user's session in use.
            this.sessionId = null;
            try
            {
                this.sessionId = Read<AuthResponse>(this.Call("auth", null, "user", user, "password", password)).SessionId;
            }
            catch (WebException error)
            {
                HttpWebResponse response = error.Response as HttpWebResponse;
                // Only 403 Forbidden counts as a wrong name or password. Any other status, and a
                // WebException with no HTTP response, is thrown again.
                if (response == null || response.StatusCode != HttpStatusCode.Forbidden)
                    throw;
            }
        }

        public VideoDetails GetVideoDetails(string url)
        {
            return Read<VideoDetails>(this.Call("video", null, "url", url));
        }

        public VideoDetails GetVideoDetails(string id, bool includeComments, bool includeEmbedCode)
        {
            return Read<VideoDetails>(this.Call("video", null, "id", id));
        }

        public VideoDetails UploadVideo(string fileName, string title, string tags, string description, bool makePublic, byte[] data)
        {
            // makePublic is sent as "1" or "0", and the file bytes form the POST body.
            return Read<VideoDetails>(this.Call("upload", data,
                "filename", fileName, "title", title, "tags", tags, "description", description, "public", makePublic ? "1" : "0"));
        }

        public VideoDetails SetDetails(string id, string title, string description, string tags)
        {
            // An empty array makes this a POST even though the body is empty. DeleteVideo does the
            // same.
            return Read<VideoDetails>(this.Call("details", new byte[0],
                "id", id, "title", title, "description", description, "tags", tags));
        }

        public void DeleteVideo(string id)
        {
            this.Call("delete", new byte[0], "id", id);
        }

        public Oembed GetOembed(string url, string type, string width, string height)
        {
            return Read<Oembed>(this.Call("oembed", null, "url", url, "type", type, "width", width, "height", height));
        }

        public VideoList GetVideosByUser(string user)
        {
            return Read<VideoList>(this.Call("videos", null, "user", user));
        }

        /// <summary>Calls the service: a GET, or a POST of the data when there is some; fails with a WebException on an error status.</summary>
        private string Call(string method, byte[] data, params string[] parameters)
        {
            StringBuilder url = new StringBuilder(this.baseUrl + method + "?api_key=" + HttpUtility.UrlEncode(this.apiKey));
            // The session id is appended as it is, while the key and the parameter values go
            // through UrlEncode.
            if (this.sessionId != null)
                url.Append("&sessionid=").Append(this.sessionId);
            // Parameters alternate name and value, and a null value drops its pair. For example,
            // ("a", "1", "b", null) adds only "&a=1", and a trailing name with no value is
            // ignored.
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                if (parameters[i + 1] != null)
                    url.Append('&').Append(parameters[i]).Append('=').Append(HttpUtility.UrlEncode(parameters[i + 1]));
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.ToString());
            if (data != null)
            {
                request.Method = "POST";
                request.ContentType = "application/octet-stream";
                // ContentLength has to be set before the request stream is opened.
                request.ContentLength = data.Length;
                using (Stream body = request.GetRequestStream())
                    body.Write(data, 0, data.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Public, so that XmlSerializer can build a serializer for it.
        /// </summary>
        [XmlRoot("auth")]
        public class AuthResponse
        {
            [XmlElement("sessionid")]
            public string SessionId { get; set; }
        }

        /// <summary>
        /// A new XmlSerializer is made per call. The type's XmlRoot must match the reply's root
        /// element, or Deserialize throws InvalidOperationException.
        /// </summary>
        private static T Read<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
