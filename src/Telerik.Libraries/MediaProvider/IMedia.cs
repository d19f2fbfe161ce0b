using System.Collections.Generic;

namespace Telerik.Libraries.MediaProvider
{
    /// <summary>
    /// A video service that keeps a user's videos: the provider named in <c>telerik/mediaProvider</c>.
    /// </summary>
    public interface IMedia
    {
        /// <summary>Gets or sets the key the service gave this site.</summary>
        string ApiKey { get; set; }

        /// <summary>Gets or sets the address of the service's API.</summary>
        string BaseUrl { get; set; }

        /// <summary>Gets or sets the user whose videos are worked with.</summary>
        string Username { get; set; }

        /// <summary>Gets or sets the user's password.</summary>
        string Password { get; set; }

        MediaElement GetByUrl(string url);

        MediaElement Get(string id);

        MediaElement Upload(string fileName, string title, string description, string tags, byte[] data);

        MediaElement Save(string id, string title, string description, string tags);

        bool Delete(string id);

        /// <summary>Gets the html that embeds the video in a page.</summary>
        string GetOembed(string url, Player player, string width, string height);

        /// <summary>Gets the user's videos whose title, description or tags hold the filter; all when it is empty.</summary>
        IList<MediaElement> GetMyVideos(string filter);
    }

    /// <summary>
    /// The player a video is embedded with.
    /// </summary>
    public enum Player
    {
        /// <summary>The simple player.</summary>
        Simple,

        /// <summary>The full player.</summary>
        Player
    }
}
