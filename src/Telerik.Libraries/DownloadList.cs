/*
 * Renders library files as a download list on top of LibraryViewBase. Every data source request
 * first runs AddTemporaryParentTypeFilter. When no parent filter is set, that method restricts the
 * query to the library IDs looked up for the type name Image. Each bound item goes through
 * SetListMetadata, which fills the title, author, description, extension, size and link controls
 * found in the item template. Because SingleModeSupported is false, the base routing sends every
 * item there. Tag listings keep only the tag's published content that is also in the filtered data
 * source. Query string keys default to DL-prefixed names kept in view state, and parentIDs travels
 * in control state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Web.UI;
using Telerik.Framework.Web;
using Telerik.Framework.Web.Design;
using Telerik.Libraries.Configuration;
using Telerik.Libraries.Resources;
using Telerik.Libraries.WebControls;
using Telerik.Web;

namespace Telerik.Libraries
{
    /// <summary>
    /// Represents web control to display list of files.
    /// </summary>
    [ControlDesigner("Telerik.Libraries.WebControls.Design.DownloadListDesigner, Telerik.Libraries")]
    [ToolboxData("<{0}:DownloadList runat=\"server\"></{0}:DownloadList>")]
    [System.ComponentModel.ToolboxItem(typeof(DownloadListToolboxItem))]
    public class DownloadList : LibraryViewBase
    {
        /// <summary>
        /// Embedded resource names of the two frontend templates; ItemListTemplateName falls back
        /// to the list-mode one.
        /// </summary>
        private const string ListModeTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Frontend.DownloadList.ascx";
        private const string TableModeTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Frontend.DownloadListTableMode.ascx";
        /// <summary>
        /// Backing field for ItemListTemplateName; null or empty means the list-mode resource is
        /// used.
        /// </summary>
        private string itemListTemplateName;
        private DownloadListDisplayMode mode;
        /// <summary>
        /// Parent library IDs persisted through SaveControlState and LoadControlState, so they
        /// survive postbacks independently of view state.
        /// </summary>
        private Guid[] parentIDs;
        /// <summary>
        /// Backing fields for the obsolete Enable* flags; enableFileSize is declared further down
        /// with a default of true.
        /// </summary>
        private bool enableFileDesc = false;
        private bool enableFileExtension = false;
        private bool enableFileDownloadLink = false;
        private ITemplate itemListTemplate;

        /// <summary>
        /// The display mode is pinned to list: the getter passes through to the base, but the
        /// setter discards the assigned value and always stores DisplayModes.List.
        /// </summary>
        public override DisplayModes DisplayMode
        {
            get
            {
                return base.DisplayMode;
            }

            set
            {
                base.DisplayMode = DisplayModes.List;
            }
        }

        /// <summary>
        /// Overridden only to attach the designer attributes, the URL editor and the list-mode
        /// system template entry; storage stays in the base.
        /// </summary>
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [WebSysTemplateAttribute(DownloadList.ListModeTemplateName, "DownloadList_ListTemplate_Desc", "/Libraries/", true, "2008-02-19")]
        [DefaultValue("")]
        [Category("TemplatePaths")]
        public override string ItemListTemplatePath
        {
            get
            {
                return base.ItemListTemplatePath;
            }

            set
            {
                base.ItemListTemplatePath = value;
            }
        }

        public override string ItemListTemplateName
        {
            get
            {

                // Falls back lazily to the embedded list-mode template when no name is assigned;
                // assigning null or an empty string makes the next read store the fallback again.
                if (string.IsNullOrEmpty(this.itemListTemplateName))
                {
                    this.itemListTemplateName = DownloadList.ListModeTemplateName;
                }

                return this.itemListTemplateName;
            }

            set
            {
                this.itemListTemplateName = value;
            }
        }

        /// <summary>
        /// Gets or sets the template of an item that is displayed in the list.
        /// </summary>
        [DefaultValue(typeof(ITemplate), "")]
        [TemplateContainer(typeof(ImageGallery))]
        [Browsable(false)]
        [Description("ItemListTemplateDescription")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public override ITemplate ItemListTemplate
        {
            get
            {
                // The template is built once and cached in the field; the key passed to
                // ControlUtils.GetTemplate joins "ItemListTemplate" and the provider name with a
                // bar, e.g. ItemListTemplate|Docs for a provider named Docs. Assigning null forces
                // a reload on the next read.
                if (this.itemListTemplate == null)
                {
                    this.itemListTemplate = ControlUtils.GetTemplate(this.ItemListTemplatePath, this.ItemListTemplateName, this.AssemblyInfo, this.LocalizationAssemblyInfo, this.GetType(), "ItemListTemplate" + "|" + this.ProviderName);
                }

                return this.itemListTemplate;
            }

            set
            {
                this.itemListTemplate = value;
            }
        }

        /// <summary>
        /// Query string key for the tag ID, kept in view state; while unset, or after null is
        /// assigned, it reads as DLTagID. ContentItemKey and ContentProviderKey below follow the
        /// same pattern with DLItem and DLProv.
        /// </summary>
        [WebSysDescriptionAttribute("DownloadList_TagItemKey_Desc")]
        [Category("Behavior")]
        [DefaultValue(null)]
        public override string TagItemKey
        {
            get
            {
                object o = this.ViewState["TagKey"];
                if (o == null)
                {
                    return "DLTagID";
                }
                else
                {
                    return (string)o;
                }
            }

            set
            {
                this.ViewState["TagKey"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the query string key that sets the item id.
        /// </summary>
        public override string ContentItemKey
        {
            get
            {
                object o = this.ViewState["ContentItemKey"];
                if (o == null)
                {
                    return "DLItem";
                }

                return (string)o;
            }

            set
            {
                this.ViewState["ContentItemKey"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the query string key that sets the provider name.
        /// </summary>
        public override string ContentProviderKey
        {
            get
            {
                object o = this.ViewState["ContentProviderKey"];
                if (o == null)
                {
                    return "DLProv";
                }

                return (string)o;
            }

            set
            {
                this.ViewState["ContentProviderKey"] = value;
            }
        }

        [Obsolete("Mode property is no more in use.")]
        [Browsable(false)]
        public DownloadListDisplayMode Mode
        {
            get
            {
                return this.mode;
            }

            set
            {
                this.mode = value;
            }
        }

        [Category("TemplatePaths")]
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [DefaultValue("")]
        [Browsable(false)]
        [Obsolete("TableModeTemplatePath property is no more in use.")]
        public string TableModeTemplatePath
        {
            get
            {
                object o = this.ViewState["TableModeTemplatePath"];
                if (o != null)
                {
                    return (string)o;
                }

                return null;
            }

            set
            {
                this.ViewState["TableModeTemplatePath"] = value;
            }
        }

        [Category("TemplatePaths")]
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [DefaultValue("")]
        [Browsable(false)]
        [Obsolete("ListModeTemplatePath property is no more in use.")]
        public string ListModeTemplatePath
        {
            get
            {
                object o = this.ViewState["ListModeTemplatePath"];
                if (o != null)
                {
                    return (string)o;
                }

                return null;
            }

            set
            {
                this.ViewState["ListModeTemplatePath"] = value;
            }
        }

        /// <summary>
        /// SetListMetadata fills description, extension, size and links whenever the matching
        /// controls exist, without reading these obsolete flags.
        /// </summary>
        [WebSysDescriptionAttribute("DownloadList_EnableFileSize_Description")]
        [Category("Download List Settings")]
        [Browsable(false)]
        [Obsolete("EnableFileSize property is no more in use.")]
        [DefaultValue(true)]
        public bool EnableFileSize
        {
            get
            {
                return this.enableFileSize;
            }

            set
            {
                this.enableFileSize = value;
            }
        }

        [Category("Download List Settings")]
        [WebSysDescriptionAttribute("DownloadList_EnableFileDesc_Description")]
        [Browsable(false)]
        [Obsolete("EnableFileDesc property is no more in use.")]
        [DefaultValue(false)]
        public bool EnableFileDesc
        {
            get
            {
                return this.enableFileDesc;
            }

            set
            {
                this.enableFileDesc = value;
            }
        }

        [WebSysDescriptionAttribute("DownloadList_EnableFileExtension_Description")]
        [Category("Download List Settings")]
        [Browsable(false)]
        [Obsolete("EnableFileExtension property is no more in use.")]
        [DefaultValue(false)]
        public bool EnableFileExtension
        {
            get
            {
                return this.enableFileExtension;
            }

            set
            {
                this.enableFileExtension = value;
            }
        }

        [WebSysDescriptionAttribute("DownloadList_EnableFileDownloadLink_Description")]
        [Category("Download List Settings")]
        [Browsable(false)]
        [Obsolete("EnableFileDownloadLink property is no more in use.")]
        [DefaultValue(false)]
        public bool EnableFileDownloadLink
        {
            get
            {
                return this.enableFileDownloadLink;
            }

            set
            {
                this.enableFileDownloadLink = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Registration needs a page; without it SaveControlState and LoadControlState are
            // never called and parentIDs would not survive a postback.
            if (this.Page != null)
            {
                this.Page.RegisterRequiresControlState(this);
            }
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps a repeated call from leaving the previous child controls next
            // to the rebuilt ones.
            this.Controls.Clear();
            base.CreateChildControls();
        }

        protected override void LoadControlState(object savedState)
        {
            // Null arrives when nothing was saved; otherwise slot 0 holds the Guid array written
            // by SaveControlState, which may itself be null.
            if (savedState != null)
            {
                object[] state = (object[])savedState;

                this.parentIDs = (Guid[])state[0];
            }
        }

        protected override object SaveControlState()
        {
            // Slot order must match LoadControlState, which reads parentIDs from index 0.
            return new object[] { this.parentIDs };
        }

        protected override IList CreateDataSourceByTag(Guid tagID)
        {
            // An empty tag ID is rejected with ArgumentNullException before any data is loaded.
            if (tagID == Guid.Empty)
            {
                throw new ArgumentNullException("tagID");
            }

            // Loads the data source with start index 0 and 0 items per page, after the temporary
            // parent filter is applied; the result is used below only as a membership set.
            IList items = CreateDataSource(0, 0);

            ITag parentTag = this.Manager.GetTag(tagID);
            IList taggedItems = parentTag.TaggedContent;
            List<IContent> temp = new List<IContent>();

            IContent image;
            foreach (ITaggedContent item in taggedItems)
            {
                image = this.Manager.GetContent(item.ContentID);
                // When the provider defines a Publication_Date meta key, only items dated at or
                // before the current local time are kept; otherwise every tagged item passes. An
                // item dated tomorrow is skipped today and appears once that date is reached.
                if (this.Manager.MetaKeys.ContainsKey("Publication_Date"))
                {
                    if ((DateTime)image.GetMetaData("Publication_Date") <= DateTime.Now)
                    {
                        temp.Add(image);
                    }
                }
                else
                {
                    temp.Add(image);
                }
            }

            List<IContent> filtered = new List<IContent>();

            // Keeps only tagged items also present in the filtered data source, in the tag's
            // order, so a tag cannot bring in items outside the parent filter.
            foreach (IContent item in temp)
            {
                if (items.Contains(item))
                {
                    filtered.Add(item);
                }
            }

            return filtered;
        }

        protected override void SetListMetadata(Control itemContainer, IContent contentItem)
        {
            base.SetListMetadata(itemContainer, contentItem);
            // The base has already filled title, author and upload date; ShowHideWrappers runs
            // before the remaining fields so a subclass can toggle wrappers first. Each control is
            // looked up by ID and skipped when absent or of another type.
            this.ShowHideWrappers(itemContainer);

            HyperLink downloadLink = itemContainer.FindControl("DownloadLink") as HyperLink;

            ITextControl desc = itemContainer.FindControl("Description") as ITextControl;
            ITextControl extension = itemContainer.FindControl("Extension") as ITextControl;
            ITextControl size = itemContainer.FindControl("Size") as ITextControl;
            HyperLink fileDownloadLink = itemContainer.FindControl("FileDownloadLink") as HyperLink;

            if (desc != null)
            {
                desc.Text = contentItem.GetMetaData("Description") as string;
            }

            if (extension != null)
            {
                extension.Text = contentItem.GetMetaData("Extension") as string;
            }

            if (size != null)
            {
                // Size metadata is converted to text and parsed back as a long; if parsing fails,
                // including when the metadata is missing, l stays 0 and FormatSizeString receives
                // 0. A stored 2048 is parsed to 2048 and passed on for formatting.
                size.Text = Convert.ToString(contentItem.GetMetaData("Size"));

                long l;
                long.TryParse(size.Text, out l);
                size.Text = LibraryHelper.FormatSizeString(l);
            }

            string extensionText = ContentManager.Providers[contentItem.ProviderName].ContentExtension;

            if (downloadLink != null)
            {
                // MIME types starting with video, compared case-insensitively with the invariant
                // culture (so video/mp4 matches), get ?download=true appended; other files link
                // straight to their URL.
                if (contentItem.MimeType.StartsWith("Video", true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    downloadLink.NavigateUrl = this.ResolveUrl(string.Format("{0}?download=true", contentItem.UrlWithExtension));
                }
                else
                {
                    downloadLink.NavigateUrl = this.ResolveUrl(contentItem.UrlWithExtension);
                }
            }

            if (fileDownloadLink != null)
            {
                // FileDownloadLink carries the download flag whatever the MIME type.
                fileDownloadLink.NavigateUrl = this.ResolveUrl(string.Format("{0}?download=true", contentItem.UrlWithExtension));
            }
        }

        protected override void SetItemHeaderContent(Control itemContainer, IContent contentItem)
        {
            // no header content for download list
        }

        protected override IList CreateDataSource()
        {
            // Both overloads apply the temporary parent filter before delegating, so every data
            // source, including the one in CreateDataSourceByTag, is restricted the same way.
            this.AddTemporaryParentTypeFilter();
            return base.CreateDataSource();
        }

        protected override IList CreateDataSource(int startIndex, int itemsPerPage)
        {
            this.AddTemporaryParentTypeFilter();
            return base.CreateDataSource(startIndex, itemsPerPage);
        }

        /// <summary>
        /// Returning false makes LibraryViewBase.SetItemMetadata route every item to
        /// SetListMetadata, whatever the display mode or item ID.
        /// </summary>
        protected override bool SingleModeSupported
        {
            get
            {
                return false;
            }
        }

        private void AddTemporaryParentTypeFilter()
        {
            ContentFilterBuilder filterBuilder = this.GetFilterBuilder();

            // Runs only when the filter builder has no parents filter, so no second one is added
            // once a parents filter exists.
            if (filterBuilder.ParseParentsFilter().Length == 0)
            {
                // An empty input array makes GetParentIDsByTypeName ask the provider for libraries
                // matching type name Image with the equality flag false.
                Guid[] parents = this.GetParentIDsByTypeName(new Guid[0], "Image", false);
                StringBuilder builder = new StringBuilder();

                foreach (Guid parent in parents)
                {
                    // IDs are joined as "id1, id2, " and the last two characters, the trailing
                    // comma and space, are removed. With no libraries the builder stays empty and
                    // no filter is added, leaving the query unrestricted.
                    builder.AppendFormat("{0}, ", parent);
                }

                if (builder.Length > 2)
                {
                    builder.Remove(builder.Length - 2, 2);

                    // The joined list becomes a ParentID In condition, combined with And with the
                    // other filters.
                    filterBuilder.AddFilter(new ContentFilterStatement("ParentID", builder.ToString(), ContentFilter.Condition.In, ContentFilter.JoinType.And));
                }
            }
        }
        /// <summary>
        /// Backing field of the obsolete EnableFileSize property, true by default.
        /// </summary>
        private bool enableFileSize = true;

        /// <summary>
        /// Shows/hides size, download link and extension.
        /// </summary>
        /// <param name="itemContainer">The holder of the controls.</param>
        protected virtual void ShowHideWrappers(Control itemContainer)
        {

        }
    }
}
