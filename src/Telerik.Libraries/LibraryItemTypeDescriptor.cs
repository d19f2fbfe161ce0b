/*
 * Extends a component's property list with descriptors for content metadata. GetProperties copies
 * the parent's descriptors and resolves the item's library through its ParentID to get the meta
 * keys of that library's type. It then appends a ContentPropertyDescriptor for each content meta
 * key found among them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Telerik.Cms.Engine;
using Telerik.Libraries;

namespace Telerik.Libraries
{
    public class LibraryItemTypeDescriptor : CustomTypeDescriptor
    {
        private IContent instance;
        public LibraryItemTypeDescriptor(ICustomTypeDescriptor parent, IContent instance)
            : base(parent)
        {
            this.instance = instance;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection baseProperties = base.GetProperties();
            // Create a list to hold mutable property descriptors
            List<PropertyDescriptor> propertyList =
                new List<PropertyDescriptor>(baseProperties.Count);
            // Add the existing descriptors to our list
            foreach (PropertyDescriptor property in baseProperties)
            {
                propertyList.Add(property);
            }

            // Creating the dynamic PropertyDescriptors

            ContentManager contentManager = new ContentManager(instance.ProviderName);

            LibraryManager libraryManager = new LibraryManager(instance.ProviderName);
            // The library returned here is dereferenced directly, so the item's ParentID must
            // resolve to a library.
            ILibrary library = libraryManager.GetLibrary(instance.ParentID);
            string[] metaKeys = libraryManager.GetMetaKeys(library.TypeName);

            bool matched;

            // Each content meta key is matched against the library type's keys: content keys Name,
            // Author and Width with library keys Name and Width add descriptors for Name and Width
            // only.
            foreach (string metaKey in contentManager.MetaKeys.Keys)
            {
                matched = false;

                foreach (string libraryMetaKey in metaKeys)
                {
                    if (libraryMetaKey == metaKey)
                    {
                        matched = true;
                    }
                }

                if (matched) // Only add the property if it is defined inside the library type
                {
                    propertyList.Add(new ContentPropertyDescriptor(contentManager.MetaKeys[metaKey]));
                }
            }

            // The returned collection is created read-only.
            return new PropertyDescriptorCollection(propertyList.ToArray(), true);
        }
    }
}
