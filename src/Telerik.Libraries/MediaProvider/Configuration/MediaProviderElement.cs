using System;
using System.Configuration;
using System.Web.Configuration;
using System.Web;
namespace Telerik.Libraries.MediaProvider.Configuration
{
    /// <summary>
    /// Media lib web.config settings for read
    /// </summary>
    public class MediaProviderElement : ConfigurationElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MediaProviderElement"/> class.
        /// </summary>
        public MediaProviderElement()
        { }
        /// <summary>
        /// Gets or sets the API key.
        /// </summary>
        /// <value>The API key.</value>
        [ConfigurationProperty("apiKey", DefaultValue = "", IsRequired = true)]
        public string ApiKey
        {
            get {
                // IsRequired makes the configuration system reject an element without this
                // attribute, so the "" default is only seen on elements built in code.
                return (string)base["apiKey"];
            }
            set {base["apiKey"] = value;}
        }
        /// <summary>
        /// Gets or sets the base url.
        /// </summary>
        /// <value>The base URL.</value>
        [ConfigurationProperty("baseUrl", DefaultValue = "", IsRequired = true)]
        public string BaseUrl
        {
            get { return (string)base["baseUrl"]; }
            set {base["baseUrl"]  = value;}
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [ConfigurationProperty("name", DefaultValue = "", IsRequired = true)]
        public string Name
        {
            // The collection keys its elements by this value, so each provider needs its own name.
            get { return (string)base["name"]; }
            set { base["name"] = value; }
        }                
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [ConfigurationProperty("type", DefaultValue = "", IsRequired = true)]
        public string Type
        {
            get { return (string)base["type"]; }
            set { base["type"] = value; }
        }
    }
}
