/*
 * Shared base for library views built on ContentView. SetItemMetadata decides per item whether
 * list or single-item metadata is filled, from DisplayMode, the current item ID and the
 * SingleModeSupported hook that subclasses override. GetItemUrl builds an item's link either from
 * provider and item query parameters or from the item's rewritten URL. When a separate single-item
 * page is given, it also adds a ReturnURL back to the listing. GetParentIDsByTypeName turns an
 * empty parent list into all matching library IDs from the provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Engine.WebControls;
using Telerik.Framework.Web;
using Telerik.Libraries.Resources;
using Telerik.Web;

namespace Telerik.Libraries.WebControls
{
    /// <summary>
    /// Represents a base control for Gallery and DownloadList.
    /// </summary>
    public class LibraryViewBase : ContentView
    {
        /// <summary>
        /// Backing fields of the obsolete Enable* properties; their initial values match the
        /// DefaultValue attributes.
        /// </summary>
        private bool enableTitleInList = true;
        private bool enableAuthorInList = false;
        private bool enableUploadDateInList = false;
        private bool enableTagsInList = false;
        private bool enableTitleInSingleItem = true;
        private bool enableAuthorInSingleItem = true;
        private bool enableUploadDateInSingleItem = true;
        private bool enableTagsInSingleItem = false;

        /// <summary>
        /// Gets or sets the maximum number of items on a page in list mode.
        /// </summary>
        [DefaultValue(30)]
        [Category("Paging")]
        public override int ItemsPerPage
        {
            get
            {
                // Stored in view state; while unset the count reads as 10.
                object o = ViewState["ItemsPerPage"];
                if (o != null)
                {
                    return (int)o;
                }

                return 10;
            }

            set
            {
                ViewState["ItemsPerPage"] = value;
            }
        }

        [WebSysDescriptionAttribute("LibraryViewBase_EnableTitleInList_Description")]
        [Category("General Library Settings")]
        [Browsable(false)]
        [Obsolete("EnableTitleInList property is no more in use.")]
        [DefaultValue(true)]
        public bool EnableTitleInList
        {
            get
            {
                return this.enableTitleInList;
            }

            set
            {
                this.enableTitleInList = value;
            }
        }

        [WebSysDescriptionAttribute("LibraryViewBase_EnableAuthorInList_Description")]
        [Category("General Library Settings")]
        [Browsable(false)]
        [Obsolete("EnableAuthorInList property is no more in use.")]
        [DefaultValue(false)]
        public bool EnableAuthorInList
        {
            get
            {
                return this.enableAuthorInList;
            }

            set
            {
                this.enableAuthorInList = value;
            }
        }

        [Browsable(false)]
        [Category("General Library Settings")]
        [DefaultValue(false)]
        [WebSysDescriptionAttribute("LibraryViewBase_EnableUploadDateInList_Description")]
        [Obsolete("EnableUploadDateInList property is no more in use.")]
        public bool EnableUploadDateInList
        {
            get
            {
                return this.enableUploadDateInList;
            }

            set
            {
                this.enableUploadDateInList = value;
            }
        }

        [Category("General Library Settings")]
        [WebSysDescriptionAttribute("LibraryViewBase_EnableTagsInList_Description")]
        [Browsable(false)]
        [DefaultValue(false)]
        [Obsolete("EnableTagsInList property is no more in use.")]
        public bool EnableTagsInList
        {
            get
            {
                return this.enableTagsInList;
            }

            set
            {
                this.enableTagsInList = value;
            }
        }

        [WebSysDescriptionAttribute("LibraryViewBase_EnableTitleInSingleItem_Description")]
        [Category("General Library Settings")]
        [Browsable(false)]
        [Obsolete("EnableTitleInSingleItem property is no more in use.")]
        [DefaultValue(true)]
        public bool EnableTitleInSingleItem
        {
            get
            {
                return this.enableTitleInSingleItem;
            }

            set
            {
                this.enableTitleInSingleItem = value;
            }
        }

        [Category("General Library Settings")]
        [DefaultValue(true)]
        [WebSysDescriptionAttribute("LibraryViewBase_EnableAuthorInSingleItem_Description")]
        [Browsable(false)]
        [Obsolete("EnableAuthorInSingleItem property is no more in use.")]
        public bool EnableAuthorInSingleItem
        {
            get
            {
                return this.enableAuthorInSingleItem;
            }

            set
            {
                this.enableAuthorInSingleItem = value;
            }
        }

        [Category("General Library Settings")]
        [WebSysDescriptionAttribute("LibraryViewBase_EnableUploadDateInSingleItem_Description")]
        [Browsable(false)]
        [Obsolete("EnableUploadDateInSingleItem property is no more in use.")]
        [DefaultValue(true)]
        public bool EnableUploadDateInSingleItem
        {
            get
            {
                return this.enableUploadDateInSingleItem;
            }

            set
            {
                this.enableUploadDateInSingleItem = value;
            }
        }

        [Category("General Library Settings")]
        [Browsable(false)]
        [Obsolete("EnableTagsInSingleItem property is no more in use.")]
        [WebSysDescriptionAttribute("LibraryViewBase_EnableTagsInSingleItem_Description")]
        [DefaultValue(false)]
        public bool EnableTagsInSingleItem
        {
            get
            {
                return this.enableTagsInSingleItem;
            }

            set
            {
                this.enableTagsInSingleItem = value;
            }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }

        protected override string GetDefaultContentProvider()
        {
            // Supplies the library manager's default provider as this view's default content
            // provider.
            return LibraryManager.DefaultContentProvider;
        }

        protected override void SetItemMetadata(Control itemContainer, IContent contentItem)
        {
            base.SetItemMetadata(itemContainer, contentItem);

            // List mode, or Auto mode without a selected item, fills list metadata. Otherwise a
            // selected item gets single-item metadata when the subclass supports it, and list
            // metadata when it does not. The only case that sets nothing is a mode other than List
            // or Auto, with no selected item, in a subclass that supports single mode.
            if (this.DisplayMode == DisplayModes.List || (this.DisplayMode == DisplayModes.Auto && this.itemId == Guid.Empty))
            {
                this.SetListMetadata(itemContainer, contentItem);
                return;
            }

            if (this.itemId != Guid.Empty && this.SingleModeSupported)
            {
                this.SetSingleItemMetadata(itemContainer, contentItem);
                return;
            }

            if (!this.SingleModeSupported)
            {
                this.SetListMetadata(itemContainer, contentItem);
            }
        }

        protected override string GetItemUrl(IContent contentItem, string singleItemUrl)
        {
            // Delimiter and ReturnURL stay empty when the item opens on the current page. They are
            // filled only when a single-item URL is given or no current URL exists, so the link
            // can lead back to the listing.
            string PARAM_DELIMETER = string.Empty;
            string RETURN_PARAM = string.Empty;
            string path = singleItemUrl;

            if (string.IsNullOrEmpty(path) && CmsContext.CurrentUrl != null)
            {
                path = CmsContext.CurrentUrl.Path;
            }
            else
            {
                PARAM_DELIMETER = "&";

                // target single item URL created 
                // set ReturnURL parameter
                if (string.IsNullOrEmpty(Context.Request.QueryString["ReturnURL"]))
                {
                    // An existing ReturnURL in the request is forwarded, so a chain of pages still
                    // returns to the first listing; otherwise this request's raw URL is used. Both
                    // are URL-encoded.
                    RETURN_PARAM = "ReturnURL=" + Context.Server.UrlEncode(Context.Request.RawUrl);
                }
                else
                {
                    RETURN_PARAM = "ReturnURL=" + Context.Server.UrlEncode(Context.Request.QueryString["ReturnURL"]);
                }
            }

            // Check if url rewriting is disabled or URL rewriter filters are applicable to the item.
            if (string.IsNullOrEmpty(contentItem.Url))
            {
                // QueryString parameters
                int indexOfQueryStr = path.IndexOf('?');
                // Without a rewritten URL the item is addressed by query string: any existing
                // query is dropped and the provider and item keys are appended. With
                // DownloadList's keys, /docs.aspx?page=2 becomes
                // /docs.aspx?DLProv=<provider>&DLItem=<id>, followed by &ReturnURL=... when a
                // single-item page is used.
                if (indexOfQueryStr != -1)
                {
                    path = path.Substring(0, indexOfQueryStr);
                }

                path = path + "?" + this.ContentProviderKey + "=" + ((IContent)contentItem).ProviderName + "&" + this.ContentItemKey + "=" + ((IContent)contentItem).ID + PARAM_DELIMETER + RETURN_PARAM; ;
            }
            else
            {
                string query;

                query = contentItem.UrlWithExtension;

                // When the provider's URL format has query parameters, they follow a ?, so a
                // pending ReturnURL is joined with &; otherwise the delimiter becomes ? because
                // the rewritten URL has no query yet.
                if (this.Manager.Provider.UrlFormatQueryStringIndex != -1)
                {
                    query += "?" + ContentUrlRewriterService.FormatURL(contentItem, this.Manager.Provider, ContentUrlRewriterService.FormatOptions.UrlFormatParameters);
                }
                else if (PARAM_DELIMETER.Length > 0)
                {
                    PARAM_DELIMETER = "?";
                }

                // A query not starting with ~ is joined to the current page: the path is cut at
                // its last dot, or failing that at its ?, and prefixed without a trailing slash.
                // Path /files/list.aspx with query /report.pdf gives /files/list/report.pdf.
                if (!query.StartsWith("~"))
                {
                    int indexOfLastDot = path.LastIndexOf('.');

                    if (indexOfLastDot != -1)
                    {
                        path = path.Substring(0, indexOfLastDot);
                    }
                    else
                    {
                        int indexOfLastQuestionMark = path.IndexOf('?');
                        if (indexOfLastQuestionMark != -1)
                        {
                            path = path.Substring(0, indexOfLastQuestionMark);
                        }
                    }

                    query = VirtualPathUtility.RemoveTrailingSlash(path) + query;
                }

                path = query + PARAM_DELIMETER + RETURN_PARAM;
            }

            // In query-string persistence mode one more pair is appended, joined with & when the
            // path already has a ? and with ? otherwise.
            if (this.ContentItemKeyPersistance == Telerik.Cms.Engine.WebControls.ContentBasic.ItemKeyPersistanceMode.QueryString)
            {
                string ampersand = path.IndexOf('?') > -1 ? "&" : "?";
                path = path + ampersand + this.ProviderNameImpl + "=" + this.ContentItemKey;
            }

            return path;
        }

        /// <summary>
        /// Fills the title from Name metadata, the author from Author metadata and the upload date
        /// from DateCreated, formatted with the current culture. Controls are looked up in the item
        /// container and skipped when missing or not text controls.
        /// </summary>
        protected virtual void SetListMetadata(Control itemContainer, IContent contentItem)
        {
            ITextControl title = itemContainer.FindControl("Title") as ITextControl;
            ITextControl author = itemContainer.FindControl("Author") as ITextControl;
            ITextControl uploadDate = itemContainer.FindControl("UploadDate") as ITextControl;

            if (title != null)
            {
                title.Text = contentItem.GetMetaData("Name") as string;
            }

            if (author != null)
            {
                author.Text = contentItem.GetMetaData("Author") as string;
            }

            if (uploadDate != null)
            {
                uploadDate.Text = contentItem.DateCreated.ToString();
            }
        }

        protected virtual void SetSingleItemMetadata(Control itemContainer, IContent contentItem)
        {
            // Same fields as SetListMetadata, but the controls are located through
            // FindContentViewControl instead of the container's FindControl.
            ITextControl title = FindContentViewControl("Title", itemContainer) as ITextControl;
            ITextControl author = FindContentViewControl("Author", itemContainer) as ITextControl;
            ITextControl uploadDate = FindContentViewControl("UploadDate", itemContainer) as ITextControl;

            if (title != null)
            {
                title.Text = contentItem.GetMetaData("Name") as string;
            }

            if (author != null)
            {
                author.Text = contentItem.GetMetaData("Author") as string;
            }

            if (uploadDate != null)
            {
                uploadDate.Text = contentItem.DateCreated.ToString();
            }
        }

        protected virtual Guid[] GetParentIDsByTypeName(Guid[] parentIDs, string typeName, bool isEquial)
        {
            // Only the first element is checked. An empty array, or one starting with Guid.Empty,
            // is replaced by every library the provider returns for the type name and equality
            // flag; any other array is returned unchanged.
            if (parentIDs.Length == 0 || parentIDs[0] == Guid.Empty)
            {
                List<Guid> myIds = new List<Guid>();
                IList parentLibs = null;

                // Manager.Provider must implement ILibraryProvider or the cast throws
                // InvalidCastException; returned entries that are not ILibrary are skipped.
                parentLibs = ((ILibraryProvider)this.Manager.Provider).GetAllLibraries(typeName, isEquial);
                IEnumerator coll = parentLibs.GetEnumerator();
                while (coll.MoveNext())
                {
                    ILibrary parentLib = coll.Current as ILibrary;
                    if (parentLib != null)
                    {
                        myIds.Add(parentLib.ID);
                    }
                }
                return myIds.ToArray();
            }
            else
            {
                return parentIDs;
            }
        }
    }
}
