/*
 * Defines the operations that StorageManager forwards: preparing storage for a library type, then
 * creating, deleting or reading content keyed by library type and id.
 */
using System;
using System.Configuration.Provider;


namespace Telerik.Libraries.AmazonStorage
{
    public abstract class StorageProvider : ProviderBase
    {
        public abstract void Init(string libraryType);

        public abstract string Create(string libraryType, Guid libraryId, byte[] content, string contentType);

        public abstract bool Delete(string libraryType, Guid libraryId);

        public abstract byte[] GetContentByID(string libraryType, Guid libraryId);
    }
}
