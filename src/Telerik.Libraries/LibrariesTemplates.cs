namespace Telerik.Libraries
{
    /// <summary>
    /// The names of the module's embedded templates.
    /// </summary>
    public static class LibrariesTemplates
    {
        /// <summary>
        /// The backend templates.
        /// </summary>
        public static class Backend
        {
            public const string LibraryControlDesigner = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryControlDesigner.ascx";
        }
    }
}
