/*
 * Carries one video's details as a media provider returns them. Fixed fields hold the id, URLs,
 * title, description and tags, and Metas holds every property of the source object under its
 * lowercase name. ViddlerProvider fills it, and Media.SetVideo reads length, viewcount, author and
 * uploadtime from Metas.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Libraries.MediaProvider
{
    public class MediaElement
    {
        /// <summary>
        /// The string fields start as empty strings rather than null.
        /// </summary>
        private string thumbUrl = string.Empty;
        private string id = string.Empty;
        private string permalink = string.Empty;
        private string description = string.Empty;
        private string tags = string.Empty;
        private string url = string.Empty;
        private string title = string.Empty;
        private IDictionary<string, object> metas;

        public string Id
        {
            get
            { return id; }
            set
            { id = value; }
        }

        public string ThumbUrl
        {
            get
            { return thumbUrl; }
            set
            { thumbUrl = value; }
        }

        public string Permalink
        {
            get
            { return permalink; }
            set
            { permalink = value; }
        }

        public string Description
        {
            get
            { return description; }
            set
            { description = value; }
        }

        public string Tags
        {
            get
            { return tags; }
            set
            { tags = value; }
        }

        public string Url
        {
            get
            { return url; }
            set
            { url = value; }
        }

        public string Title
        {
            get
            { return title; }
            set
            { title = value; }
        }

        /// <summary>
        /// Created on first read, so callers can add entries without checking for null.
        /// </summary>
        public IDictionary<string, object> Metas
        {
            get
            {
                if (this.metas == null)
                {
                    this.metas = new Dictionary<string, object>();
                }
                return this.metas;
            }
        }

        /// <summary>
        /// Reads timeStamp as milliseconds since 1970-01-01 00:00; for example "1000" gives one
        /// second past that midnight. Null or unparsable text leaves time at 0 and returns the
        /// epoch itself. The Kind of the result is Unspecified.
        /// </summary>
        public static DateTime GetDate(string timeStamp)
        {
            var time = 0L;
            long.TryParse(timeStamp, out time);
            var result = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            result = result.AddMilliseconds(time);
            return result;
        }
    }
}
