/*
 * Holds the configured storage providers and accepts only StorageProvider instances, so the cast
 * in the typed indexer cannot fail.
 */
using System;
using System.Configuration.Provider;
using System.Diagnostics;


namespace Telerik.Libraries.AmazonStorage
{
    public class StorageProviderCollection : ProviderCollection
    {
        /// <summary>
        /// An unknown name gives null, which StorageManager treats as a missing default.
        /// </summary>
        public StorageProvider this[string name]
        {
            [DebuggerStepThrough]
            get
            {
                return (StorageProvider)base[name];
            }
        }

        /// <summary>
        /// Rejects null with ArgumentNullException and any other provider type with
        /// ArgumentException.
        /// </summary>
        [DebuggerStepThrough]
        public override void Add(ProviderBase provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            if (!(provider is StorageProvider))
            {
                throw new ArgumentException("Invalid provider type", "provider");
            }
            base.Add(provider);
        }
    }
}
