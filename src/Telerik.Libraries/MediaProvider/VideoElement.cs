/*
 * Defines the XML kept as the body of a video content item: a video root with unqualified elements
 * for the id, thumbnail and video URLs, embed HTML, length, view count, width, player and a dirty
 * flag. Media.SetVideo fills the first six from a MediaElement and serializes them with
 * XmlToObject; the other three keep their defaults.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Telerik.Libraries.MediaProvider
{
    [Serializable()]
    [XmlRoot(ElementName = "video", Namespace = "", IsNullable = false)]
    public class VideoElement
    {
        string id;
        string thumbUrl;
        string videoUrl;
        string oembed;
        int lengthInSeconds;
        int viewCount;

        /// <summary>
        /// Width 437, player "simple" and dirty true apply to new objects and to deserialized XML
        /// that lacks those elements. The 437 matches the width Media asks for when it fetches
        /// embed HTML.
        /// </summary>
        int width = 437;
        string playerType = "simple";

        bool isDirty = true;

        [System.Xml.Serialization.XmlElement(ElementName = "length_seconds", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int LengthInSeconds
        {
            get { return lengthInSeconds; }
            set { lengthInSeconds = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "view_count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ViewCount
        {
            get { return viewCount; }
            set { viewCount = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "thumb", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ThumbUrl
        {
            get { return thumbUrl; }
            set { thumbUrl = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "video_url", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VideoUrl
        {
            get { return videoUrl; }
            set { videoUrl = value; }
        }

        /// <summary>
        /// Holds the embed HTML itself, or ViddlerProvider's fallback message. XmlSerializer
        /// escapes the markup as element text.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "embed", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Oembed
        {
            get { return oembed; }
            set { oembed = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "width", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "player", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PlayerType
        {
            get { return playerType; }
            set { playerType = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "dirty", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }
    }
}
