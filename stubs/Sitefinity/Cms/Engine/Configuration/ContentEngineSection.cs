// Stand-in for the host CMS (Sitefinity): the telerik/cmsEngine section naming the content providers and their meta fields.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Telerik.Cms.Engine.Configuration
{
	public class ContentEngineSection : ConfigurationSection
	{
		public static ContentEngineSection Current
		{
			get { return (ContentEngineSection)ConfigurationManager.GetSection("telerik/cmsEngine") ?? new ContentEngineSection(); }
		}

		[ConfigurationProperty("defaultProvider")]
		public string DefaultProvider { get { return (string)this["defaultProvider"]; } }

		[ConfigurationProperty("providers")]
		public ProviderSettingsCollection Providers { get { return (ProviderSettingsCollection)this["providers"]; } }

		/// <summary>Meta fields, keyed "Provider.Field".</summary>
		[ConfigurationProperty("metaFields")]
		public MetaFieldCollection MetaFields { get { return (MetaFieldCollection)this["metaFields"]; } }

		public IDictionary<string, IMetaInfo> GetMetaKeys(string providerName)
		{
			Dictionary<string, IMetaInfo> keys = new Dictionary<string, IMetaInfo>();
			foreach (MetaFieldElement field in this.MetaFields)
			{
				int dot = field.Key.IndexOf('.');
				if (field.Key.Substring(0, dot) == providerName)
					keys.Add(field.Key.Substring(dot + 1), new MetaInfo(field.Key.Substring(dot + 1), field.ValueType, field.Mandatory));
			}
			return keys;
		}
	}

	public class MetaFieldElement : ConfigurationElement
	{
		[ConfigurationProperty("key", IsKey = true, IsRequired = true)]
		public string Key { get { return (string)this["key"]; } }

		[ConfigurationProperty("valueType", DefaultValue = MetaValueTypes.ShortText)]
		public MetaValueTypes ValueType { get { return (MetaValueTypes)this["valueType"]; } }

		[ConfigurationProperty("mandatory", DefaultValue = false)]
		public bool Mandatory { get { return (bool)this["mandatory"]; } }
	}

	public class MetaFieldCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement() { return new MetaFieldElement(); }
		protected override object GetElementKey(ConfigurationElement element) { return ((MetaFieldElement)element).Key; }
	}
}
