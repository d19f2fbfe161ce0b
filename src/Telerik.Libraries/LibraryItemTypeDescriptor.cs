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
            PropertyDescriptorCollection base_ret = base.GetProperties();
            // Create a list to hold mutable property descriptors
            List<PropertyDescriptor> propertyList =
                new List<PropertyDescriptor>(base_ret.Count);
            // Add the existing descriptors to our list
            foreach (PropertyDescriptor property in base_ret)
            {
                propertyList.Add(property);
            }

            // Creating the dynamic PropertyDescriptors

            ContentManager contentManager = new ContentManager(instance.ProviderName);

            LibraryManager libraryManager = new LibraryManager(instance.ProviderName);
            ILibrary library = libraryManager.GetLibrary(instance.ParentID);
            string[] metaKeys = libraryManager.GetMetaKeys(library.TypeName);

            bool matched;

            foreach (string s in contentManager.MetaKeys.Keys)
            {
                matched = false;

                foreach (string l in metaKeys)
                {
                    if (l == s)
                    {
                        matched = true;
                    }
                }

                if (matched) // Only add the property if it is defined inside the library type
                {
                    propertyList.Add(new ContentPropertyDescriptor(contentManager.MetaKeys[s]));
                }
            }

            return new PropertyDescriptorCollection(propertyList.ToArray(), true);
        }
    }
}
