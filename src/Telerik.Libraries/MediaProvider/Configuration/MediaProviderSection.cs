using System.Configuration;
using System.Web;
using System.Web.Configuration;

namespace Telerik.Libraries.MediaProvider.Configuration
{
    /// <summary>
    /// A provider configuration section for media providers used in the ImageGallery, VideoPlayer and DownloadList libraries controls
    /// </summary>
    public class MediaProviderSection : ConfigurationSection
    {
        /// <summary>
        /// Gets the current.
        /// </summary>
        /// <value>The current.</value>
        public static MediaProviderSection Current
        {
            get {
                // Null when the configuration declares no "telerik/mediaProvider" section, so
                // callers must check before reading providers.
                return (MediaProviderSection)ConfigurationManager.GetSection("telerik/mediaProvider"); 
            }
        }
        /// <summary>
        /// Gets or sets the name of the default provider.
        /// </summary>
        /// <value>The name of the default provider.</value>
        [ConfigurationProperty("defaultProvider", DefaultValue = "viddler", IsRequired = true)]
        public string DefaultProviderName
        {
            get { return (string)base["defaultProvider"]; }
            set {base["defaultProvider"] = value;}
        }
        /// <summary>
        /// Gets the default provider element.
        /// </summary>
        /// <value>The default provider element.</value>
        public MediaProviderElement DefaultProvider
        {
            // Null when no listed provider has this name, for example when defaultProvider stays
            // "viddler" and no provider is named "viddler".
            get {return Providers[DefaultProviderName];}
        }
        /// <summary>
        /// Gets the providers.
        /// </summary>
        /// <value>The providers.</value>
        [ConfigurationProperty("providers")]
        public MediaProviderElementCollection Providers
        {
            get { return base["providers"] as MediaProviderElementCollection; }
        }
    }
}
