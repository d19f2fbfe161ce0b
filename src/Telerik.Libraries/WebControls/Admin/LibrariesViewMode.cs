namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Enum which shows which view mode is chosen.
    /// </summary>
    public enum LibrariesViewMode
    {
        /// <summary>
        /// First member, so Boxes is the default value of this enum.
        /// </summary>
        Boxes,
        List
    }
}
