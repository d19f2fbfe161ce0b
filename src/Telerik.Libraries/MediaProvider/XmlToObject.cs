/*
 * Turns objects of type T into XML text with XmlSerializer and back; Media uses it for the
 * credentials and video elements it stores as content.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Telerik.Libraries.MediaProvider
{
    public abstract class XmlToObject<T>
    {
        /// <summary>
        /// Parses with DTDs prohibited and no resolver. Null, malformed or mismatched XML returns
        /// default(T), which is null for the classes used here.
        /// </summary>
        public static T Deserialize(string xml)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(new XmlTextReader(new StringReader(xml)) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
            }
            catch
            {
                return default(T);
            }
        }

        public static string Serialize(T element)
        {
            var serializer = new XmlSerializer(typeof(T));
            var stream = new MemoryStream();

            serializer.Serialize(stream, element);

            // The stream position sits at the end after writing, so it must be rewound before the
            // reader can return the text.
            stream.Seek(0, SeekOrigin.Begin);

            var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }
    }
}
