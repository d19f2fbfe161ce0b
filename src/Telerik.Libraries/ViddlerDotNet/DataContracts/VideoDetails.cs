using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telerik.Libraries.ViddlerDotNet.DataContracts
{
    /// <summary>
    /// A video as the Viddler service describes it.
    /// </summary>
    [XmlRoot("video")]
    public class VideoDetails
    {
        [XmlElement("id")]
        public string ID { get; set; }

        [XmlElement("url")]
        public string Url { get; set; }

        [XmlElement("permalink")]
        public string Permalink { get; set; }

        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("description")]
        public string Description { get; set; }

        [XmlElement("author")]
        public string Author { get; set; }

        /// <summary>Gets or sets the length in seconds.</summary>
        [XmlElement("length_seconds")]
        public int Length { get; set; }

        [XmlElement("view_count")]
        public int ViewCount { get; set; }

        /// <summary>Gets or sets the upload time, in milliseconds since 1970.</summary>
        [XmlElement("upload_time")]
        public string UploadTime { get; set; }

        [XmlElement("thumbnail_url")]
        public string ThumbnailUrl { get; set; }

        [XmlElement("tags")]
        public VideoTags Tags { get; set; }
    }

    /// <summary>
    /// The tags of a video; none when the video has none.
    /// </summary>
    public class VideoTags
    {
        private string[] global = new string[0];

        [XmlElement("global")]
        public string[] Global
        {
            get { return this.global; }
            set { this.global = value ?? new string[0]; }
        }
    }

    /// <summary>
    /// A list of videos.
    /// </summary>
    [XmlRoot("videos")]
    public class VideoList
    {
        [XmlElement("video")]
        public List<VideoDetails> Videos { get; set; }
    }

    /// <summary>
    /// How a video is embedded in a page.
    /// </summary>
    [XmlRoot("oembed")]
    public class Oembed
    {
        [XmlElement("type")]
        public string Type { get; set; }

        [XmlElement("html")]
        public string EmbedHtml { get; set; }
    }
}
