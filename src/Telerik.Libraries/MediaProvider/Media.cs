using System;
using System.Collections.Generic;
using System.IO;
using Telerik.Cms.Engine;

namespace Telerik.Libraries.MediaProvider
{
    /// <summary>
    /// Wraps an IMedia client whose credentials are stored as a content item in a per-provider
    /// library named libraryName, "_" and the provider name, e.g. "VdrNetCred_Libraries" for
    /// provider "Libraries". The credential item of a selected library is the first item whose Name
    /// equals that library's ID string.
    /// </summary>
    public class Media : IDisposable
    {
        const string libraryName = "VdrNetCred";

        IMedia media;
        LibraryManager manager;

        readonly string providerName = string.Empty;
        readonly Guid selectedLib = Guid.Empty;

        public Media(Guid selectedLib, string prov)
        {
            // A null provider name falls back to the configured default, which is an empty string
            // when no configuration handler is loaded.
            providerName = prov ?? LibraryManager.DefaultProviderName;
            this.selectedLib = selectedLib;
            // Ensures the credential library exists before any lookup, so the first use on a
            // provider creates it.
            this.CreateLibraryIfNecessary();
            var credentialContent = this.GetContent(selectedLib);

            var username = string.Empty;
            var password = string.Empty;

            // Without stored credentials the client is created with an empty username and
            // password.
            if (credentialContent != null)
            {
                var profile = XmlToObject<VideoCredential>.Deserialize((string)credentialContent.Content);
                username = profile.Username;
                password = profile.Password;
            }

            media = MediaFactory.Create(username, password);
        }

        public IContent GetContent(Guid libraryId)
        {
            IContent result = null;

            // Matches on Name only, with no parent filter. The first hit is used, and null means
            // none was found.
            var items = Manager.GetContent(new MetaSearchInfo(MetaValueTypes.String, "Name", libraryId.ToString()));
            if (items.Count > 0)
            {
                result = items[0] as IContent;
            }

            return result;
        }

        public VideoCredential GetStoredCredential()
        {
            var content = this.GetContent(selectedLib);
            if (content != null)
            {
                return XmlToObject<VideoCredential>.Deserialize((string)content.Content);
            }

            return null;
        }

        public LibraryManager Manager
        {
            get
            {
                if (this.manager == null)
                {
                    this.manager = new LibraryManager(providerName);
                }
                return this.manager;
            }
        }

        /// <summary>
        /// Does nothing when both values are empty. An empty password keeps the stored one, so the
        /// username can change alone; an empty username with a password is stored as given.
        /// </summary>
        public void CreateCredential(string username, string password)
        {
            if (string.IsNullOrEmpty(username) && string.IsNullOrEmpty(password))
            {
                return;
            }

            var items = Manager.GetContent(new MetaSearchInfo(MetaValueTypes.String, "Name", selectedLib.ToString()));
            var library = this.CreateLibraryIfNecessary();
            var content = default(IContent);

            if (items.Count > 0)
            {
                content = (IContent)items[0];
                // An existing credential is edited through its staged copy.
                content = Manager.GetStagedContent(content.ID);
            }
            else
            {
                content = Manager.CreateContent("text/xml");
            }

            var credential = new VideoCredential();

            credential.Username = username;
            credential.Password = password;

            if (string.IsNullOrEmpty(password))
            {
                var oldCredential = XmlToObject<VideoCredential>.Deserialize((string)content.Content);
                if (oldCredential != null)
                {
                    credential.Password = oldCredential.Password;
                }
            }

            content.Content = XmlToObject<VideoCredential>.Serialize(credential);
            content.ParentID = library.ID;
            content.SetMetaData("ParentID", library.ID);
            content.SetMetaData("Name", selectedLib.ToString());
            content.SetMetaData("Extension", ".txt");

            Manager.SaveContent(content);
        }

        ILibrary CreateLibraryIfNecessary()
        {
            var library = Manager.GetLibrary(libraryName + "_" + this.providerName);

            if (library == null)
            {
                // Uses the field directly, which relies on Manager having been read just above.
                library = manager.CreateLibrary();
                library.Name = libraryName + "_" + this.providerName;
                library.TypeName = "Custom";
                Manager.SaveLibrary(library);
            }

            return library;
        }

        public MediaElement GetByUrl(string url)
        {
            return media.GetByUrl(url);
        }

        public MediaElement Get(string Id)
        {
            return media.Get(Id);
        }

        public MediaElement Upload(string fileName, string title, string description, string tags, byte[] data)
        {
            return media.Upload(fileName, title, description, tags, data);
        }

        /// <summary>
        /// Makes the content item hold the video: its video element and meta fields, as the synchronizer
        /// and an upload into a Viddler library keep them.
        /// </summary>
        public void SetVideo(IContent content, MediaElement element)
        {
            //create a new videoelement from the search
            VideoElement videoElement = new VideoElement();
            videoElement.Id = element.Id;
            videoElement.VideoUrl = element.Url;
            videoElement.ThumbUrl = element.ThumbUrl;
            // Embed code is requested for the simple player at width "437" with no height.
            videoElement.Oembed = this.GetOembed(element.Url, Player.Simple, "437", null);
            // Convert.ToInt32 turns a null value into 0 and throws FormatException for non-numeric
            // text.
            videoElement.LengthInSeconds = Convert.ToInt32(element.Metas["length"]);
            videoElement.ViewCount = Convert.ToInt32(element.Metas["viewcount"]);
            //set the general metadata for the videocontent , this is the base
            content.SetMetaData("Name", element.Title);
            //get added ContentProvider configuration provider type
            ContentProviderBase provider = ContentManager.Providers[content.ProviderName];
            //make sure that the metafields has the key we are looking for
            //as the other cms may have added other fields
            if (provider.MetaKeys.ContainsKey("PermaLink"))
            {
                //use the url as the permalink,we can use this to get the exact library
                //when looking for match
                content.SetMetaData("PermaLink", element.Url);
            }
            else
            {
                // Thrown when the provider's meta keys lack PermaLink, after Name has already been
                // set on the item.
                throw new Exception("Failed to set Libraries.PermaLink please verify the key under metaFields section in web.config");
            }
            //set the author
            content.SetMetaData("Author", Convert.ToString(element.Metas["author"]));
            content.SetMetaData("Description", element.Description);
            //make sure to set the parentid for the libraries content
            //without the parendID the library will not show
            content.SetMetaData("ParentID", selectedLib);
            //the extension should always be flv for libraries type video, maybe in the future we may add 
            //a choice for other video types, but for now, it should be flv
            content.SetMetaData("Extension", ".flv");
            //serialize the content into an xml
            content.Content = XmlToObject<VideoElement>.Serialize(videoElement);
            //set the published date for the video                            
            content.SetMetaData("Publication_Date", MediaElement.GetDate(Convert.ToString(element.Metas["uploadtime"])));
        }

        public MediaElement Save(string Id, string title, string description, string tags)
        {
            return media.Save(Id, title, description, tags);
        }

        public bool Delete(string Id)
        {
            return media.Delete(Id);
        }

        public string GetOembed(string url, Player player, string width, string height)
        {
            return media.GetOembed(url, player, width, height);
        }

        /// <summary>
        /// Copies into a new array, so callers cannot change the client's list through the result.
        /// </summary>
        public MediaElement[] GetMyVideos(string filter)
        {
            IList<MediaElement> medias = media.GetMyVideos(filter);
            MediaElement[] videos = new MediaElement[medias.Count];
            medias.CopyTo(videos, 0);
            return videos;
        }

        /// <summary>
        /// Only drops the client reference; the manager stays with the instance.
        /// </summary>
        public void Dispose()
        {
            media = null;
        }


        static readonly IDictionary<string, IList<MediaElement>> filteredVideos = new Dictionary<string, IList<MediaElement>>();
    }
}
