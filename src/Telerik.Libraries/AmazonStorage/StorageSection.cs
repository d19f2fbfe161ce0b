/*
 * Maps the telerik/storageSetting configuration section to a list of providers and the name of the
 * default one, which StorageManager reads at startup.
 */
using System.Configuration;
using System.Diagnostics;


namespace Telerik.Libraries.AmazonStorage
{
    public class StorageSection : ConfigurationSection
    {
        internal const string SectionName = "telerik/storageSetting";

        private const string _providers = "providers";
        private const string _defaultProvider = "defaultProvider";
        [ConfigurationProperty(_providers)]
        public ProviderSettingsCollection Providers
        {
            [DebuggerStepThrough]
            get
            {
                return (ProviderSettingsCollection)base[_providers];
            }
        }

        /// <summary>
        /// When the attribute is absent the value is "Amazon". The validator rejects an empty name,
        /// so StorageManager never looks up an empty key.
        /// </summary>
        [ConfigurationProperty(_defaultProvider, DefaultValue = "Amazon")]
        [StringValidator(MinLength = 1)]
        public string DefaultProvider
        {
            [DebuggerStepThrough]
            get
            {
                return (string)base[_defaultProvider];
            }
            [DebuggerStepThrough]
            set
            {
                base[_defaultProvider] = value;
            }
        }

    }
}
