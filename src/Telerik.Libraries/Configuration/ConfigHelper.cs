namespace Telerik.Libraries.Configuration
{
	using System.Configuration;

	/// <summary>
	/// Gives the module's configuration, the section <c>telerik/libraries</c>.
	/// </summary>
	public static class ConfigHelper
	{
		/// <summary>The name of the module's configuration section.</summary>
		public const string SectionName = "telerik/libraries";

		/// <summary>Gets the module's configuration section, or null when the configuration has none.</summary>
		public static LibrariesSection Handler
		{
			get
			{
				return (LibrariesSection)ConfigurationManager.GetSection(SectionName);
			}
		}
	}
}
