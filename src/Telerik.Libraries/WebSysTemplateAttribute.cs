namespace Telerik.Libraries
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Names the embedded template that a template path property falls back to, for the host's template editor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
	internal sealed class WebSysTemplateAttribute : Attribute
	{
		/// <param name="name">The template's embedded resource name.</param>
		/// <param name="descriptionKey">The Messages key of the template's description.</param>
		/// <param name="folder">The folder the template is listed under.</param>
		/// <param name="isFrontend">Whether the template is shown on public pages.</param>
		/// <param name="date">When the template last changed.</param>
		public WebSysTemplateAttribute(string name, string descriptionKey, string folder, bool isFrontend, string date)
		{
			this.Name = name;
			this.DescriptionKey = descriptionKey;
			this.Folder = folder;
			this.IsFrontend = isFrontend;
			this.Date = date;
		}

		public string Name { get; private set; }

		public string DescriptionKey { get; private set; }

		public string Folder { get; private set; }

		public bool IsFrontend { get; private set; }

		public string Date { get; private set; }
	}

	/// <summary>
	/// A description read from the module's Messages by its key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class WebSysDescriptionAttribute : DescriptionAttribute
	{
		public WebSysDescriptionAttribute(string key)
			: base(key)
		{
		}

		public override string Description
		{
			get { return Resources.Messages.ResourceManager.GetString(this.DescriptionValue) ?? this.DescriptionValue; }
		}
	}
}
