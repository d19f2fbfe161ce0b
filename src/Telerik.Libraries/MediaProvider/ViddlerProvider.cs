/*
 * Implements IMedia on top of the Viddler API client. Each operation builds a new Viddler client
 * from the API key and base URL, signs in with the stored username and password, and maps the
 * returned VideoDetails through FillStorage. Failures are handled per method: Get and Save return
 * null, Delete returns false, GetOembed returns a fixed message and GetMyVideos rethrows keeping
 * only the message. GetByUrl and Upload let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Libraries.ViddlerDotNet;
using Telerik.Libraries.ViddlerDotNet.DataContracts;
using System.Reflection;

namespace Telerik.Libraries.MediaProvider
{
    public class ViddlerProvider : IMedia
    {
        string apiKey;
        public string ApiKey
        {
            get
            {
                return this.apiKey;
            }
            set
            {
                this.apiKey = value;
            }
        }

        string baseUrl;
        public string BaseUrl
        {
            get
            {
                return this.baseUrl;
            }
            set
            {
                this.baseUrl = value;
            }
        }

        string username;
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        string password;
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// An explicit interface member, so it is reachable only through an IMedia reference such
        /// as the one Media holds.
        /// </summary>
        MediaElement IMedia.GetByUrl(string url)
        {
            Viddler viddler = new Viddler(apiKey, this.baseUrl);
            viddler.AuthenticateUser(username, password);

            VideoDetails details = viddler.GetVideoDetails(url);

            return FillStorage(details);
        }

        /// <summary>
        /// Any failure, sign-in included, gives null instead of an exception.
        /// </summary>
        public MediaElement Get(string Id)
        {
            try
            {
                Viddler viddler = new Viddler(apiKey, this.baseUrl);
                viddler.AuthenticateUser(username, password);
                return FillStorage(viddler.GetVideoDetails(Id, true, true));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uploads only after sign-in succeeded; otherwise it returns null and makes no upload
        /// call.
        /// </summary>
        MediaElement IMedia.Upload(string fileName, string title, string description, string tags,
            byte[] data)
        {
            Viddler viddler = new Viddler(apiKey, this.baseUrl);
            viddler.AuthenticateUser(username, password);

            if (viddler.IsAuthenticated)
            {
                VideoDetails response = viddler.UploadVideo(fileName, title, tags, description, true, data);
                return FillStorage(response);
            }

            return null;
        }

        public MediaElement Save(string Id, string title, string description, string tags)
        {
            try
            {
                Viddler viddler = new Viddler(apiKey, this.baseUrl);
                viddler.AuthenticateUser(username, password);
                VideoDetails details = viddler.SetDetails(Id, title, description, tags);
                return FillStorage(details);
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Returns true once the delete call completes without throwing, and false when not signed
        /// in or when the call throws.
        /// </summary>
        public bool Delete(string Id)
        {
            Viddler viddler = new Viddler(apiKey, this.baseUrl);
            viddler.AuthenticateUser(username, password);

            try
            {
                if (viddler.IsAuthenticated)
                {
                    viddler.DeleteVideo(Id);
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// The Player enum name is lowercased for the request, so Player.Simple is sent as
        /// "simple".
        /// </summary>
        public string GetOembed(string url, Player player, string width, string height)
        {
            string embedHtml = string.Empty;

            Viddler viddler = new Viddler(apiKey, this.baseUrl);
            viddler.AuthenticateUser(username, password);

            try
            {
                Oembed embedInfo = viddler.GetOembed(url, player.ToString().ToLower(), width, height);
                embedHtml = embedInfo.EmbedHtml;
            }
            catch (Exception)
            {
                // The caller receives this text in place of embed HTML, and Media stores it as the
                // video's Oembed.
                embedHtml = "Can not embed the video, please wait for minutes or set the appropiate privillege.";
            }

            return embedHtml;
        }

        /// <summary>
        /// With a null or empty filter every video is kept. Otherwise the title, description and
        /// global tags are joined with spaces and searched for filter, ignoring case; for example,
        /// "cat" keeps a video titled "Catalog".
        /// </summary>
        public IList<MediaElement> GetMyVideos(string filter)
        {
            IList<MediaElement> videos = new List<MediaElement>();

            try
            {
                // Throws before any network call when either credential is empty.
                Validate();

                Viddler viddler = new Viddler(apiKey, this.baseUrl);
                viddler.AuthenticateUser(username, password);

                VideoList list = viddler.GetVideosByUser(username);

                foreach (VideoDetails details in list.Videos)
                {
                    if (string.IsNullOrEmpty(filter))
                    {
                        videos.Add(FillStorage(details));
                    }
                    else
                    {
                        var merged = string.Join(" ", new string[] { 
                            details.Title ?? string.Empty, 
                            details.Description ?? string.Empty,
                            string.Join(" ", details.Tags == null ? new string[]{} : details.Tags.Global)
                        });
                        if (merged.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            videos.Add(FillStorage(details));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is kept; the original exception type and stack trace are
                // dropped.
                throw new Exception(e.Message);
            }

            return videos;
        }

        void Validate()
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                throw new Exception("Invalid username/password.");
            }
        }

        /// <summary>
        /// Copies the main fields, then adds every public property of details to Metas under its
        /// lowercased name, so a property Foo becomes "foo". Dictionary.Add throws if two property
        /// names differ only in case.
        /// </summary>
        static MediaElement FillStorage(VideoDetails details)
        {
            MediaElement result = new MediaElement();

            result.Url = details.Url;
            result.Title = details.Title;
            result.Description = details.Description;
            result.ThumbUrl = details.ThumbnailUrl;
            result.Permalink = details.Permalink;
            result.Id = details.ID;

            PropertyInfo[] properties = details.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                result.Metas.Add(property.Name.ToLower(), property.GetValue(details, null));
            }

            return result;
        }
    }
}
