/*
 * Defines the XML form of the stored video account login: a credentials root holding unqualified
 * username and password elements, which Media writes into a library content item and reads back.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


namespace Telerik.Libraries.MediaProvider
{
    [Serializable]
    [XmlRoot(ElementName = "credentials", Namespace = "", IsNullable = false)]
    public class VideoCredential
    {
        /// <summary>
        /// Both values start as empty strings, so XML that lacks an element deserializes to ""
        /// rather than null.
        /// </summary>
        private string username = string.Empty;

        [XmlElement(ElementName = "username", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        private string password = string.Empty;

        [XmlElement(ElementName = "password", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
    }

}
