using System.Web;
using System.Configuration;
using System.Web.Configuration;

namespace Telerik.Libraries.MediaProvider.Configuration
{
    /// <summary>
    /// This is the ConfigurationElementCollection that contains the MediaProviderElements
    /// </summary>
    public class MediaProviderElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// The configuration system calls this to build each entry read from the providers list.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new MediaProviderElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {            
            // Elements are keyed by Name, so the name indexer below looks them up by provider
            // name.
            return((MediaProviderElement)element).Name; // the provider name is used as key
        }
        /// <summary>
        /// Gets the element with the specified name.
        /// </summary>
        /// <value></value>
        public MediaProviderElement this[string name]
        {            
            // Returns null, not an exception, when no provider has that name.
            get { return this.BaseGet(name) as MediaProviderElement; }
        }
    }
}
