/*
 * Loads the storage providers listed in configuration once per process and routes Init, Create,
 * Delete and GetContentByID to the default one. The static constructor does the loading before any
 * member is first used, so the static methods can rely on _provider being set. The instance
 * properties expose that same shared state.
 */
using System;
using System.Configuration;
using System.Configuration.Provider;
using System.Diagnostics;
using System.Web.Configuration;


namespace Telerik.Libraries.AmazonStorage
{
    public class StorageManager
    {
        private static StorageProvider _provider;
        private static StorageProviderCollection _providers;

        /// <summary>
        /// Reads the telerik/storageSetting section, creates each listed provider as a
        /// StorageProvider and picks the one named by defaultProvider. If no provider has that name
        /// it throws ProviderException, which the runtime reports on first use as a
        /// TypeInitializationException.
        /// </summary>
        static StorageManager()
        {
            if (_provider == null)
            {
                if (_provider == null)
                {
                    StorageSection section = (StorageSection)ConfigurationManager.GetSection(StorageSection.SectionName);
                    _providers = new StorageProviderCollection();
                    ProvidersHelper.InstantiateProviders(section.Providers, _providers, typeof(StorageProvider));
                    _provider = _providers[section.DefaultProvider];
                    if (_provider == null)
                    {
                        throw new ProviderException("Failed to load default StorageProvider");
                    }
                }
            }
        }

        public StorageProvider Provider
        {
            [DebuggerStepThrough]
            get
            {
                return _provider;
            }
        }

        public StorageProviderCollection Providers
        {
            [DebuggerStepThrough]
            get
            {
                return _providers;
            }
        }

        /// <summary>
        /// Each static method passes its arguments unchanged to the default provider.
        /// </summary>
        [DebuggerStepThrough]
        public static void Init(string libraryType)
        {
            _provider.Init(libraryType);
        }

        [DebuggerStepThrough]
        public static string Create(string libraryType, Guid libraryId, byte[] content, string contentType)
        {
            return _provider.Create(libraryType, libraryId, content, contentType);
        }

        [DebuggerStepThrough]
        public static bool Delete(string libraryType, Guid libraryId)
        {
            return _provider.Delete(libraryType, libraryId);
        }

        [DebuggerStepThrough]
        public static byte[] GetContentByID(string libraryType, Guid libraryId)
        {
            return _provider.GetContentByID(libraryType, libraryId);
        }
    }
}
