namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// The views of the libraries control panel; the library list is the start.
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// First member, so an unassigned DisplayMode has value zero and means the library list.
        /// </summary>
        LibraryList,
        CreateLibrary,
        EditLibrary,
        ItemsList,
        ItemUpload,
        ItemEdit,
        ItemView,
        BatchEdit,
        Tags,
        Categories,
        ModulePermissions,
        Comments,
        SyncContents
    }
}
