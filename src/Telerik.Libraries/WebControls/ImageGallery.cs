/*
 * Renders library images as a gallery in one of five presentation modes and builds the links each
 * image needs. CreateChildControls maps the selected presentation mode to an internal view mode,
 * behavior mode and paging before the base view runs. The metadata overrides then read that view
 * mode to fill each list or single-item container with image URLs, thumbnails, titles and
 * tooltips. Both data source overloads first restrict a query that has no parent filter to image
 * folders. GetItemUrl builds query-string detail links carrying provider, item, page, tag or
 * category keys, and parent IDs travel across postbacks in control state.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

using Telerik.Cms;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls;

using Telerik.Framework.Web;
using Telerik.Framework.Web.Design;

using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Web.UI;

using Telerik.Web;

namespace Telerik.Libraries.WebControls
{
    /// <summary>
    /// Implements IEmptyControl so a caller can ask whether the gallery has any items and which
    /// message to show when it has none; the designer is named by a type string in the
    /// Telerik.Libraries assembly.
    /// </summary>
    [ControlDesignerAttribute("Telerik.Libraries.WebControls.Design.ImageGalleryDesigner, Telerik.Libraries")]
    public class ImageGallery : LibraryViewBase, IEmptyControl
    {
        #region Private members

        /// <summary>
        /// Backing fields for the template resource names; they stay null until a getter fills them
        /// with the default or a setter assigns one.
        /// </summary>
        private string itemListTemplateName;
        private string singleItemTemplateName;
        /// <summary>
        /// Embedded resource names of the frontend user-control templates, one for each gallery
        /// layout; the list-view and list-view item names serve as the defaults of the two
        /// template-name properties.
        /// </summary>
        private const string SimpleModeTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Frontend.GallerySimpleList.ascx";
        private const string SimpleOnePerPageModeTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Frontend.GalleryOnePerPageList.ascx";
        private const string ListDetailsModeTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Frontend.GalleryListView.ascx";
        private const string LightboxModeTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Frontend.GalleryLightboxList.ascx";
        private const string DetailsModeTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Frontend.GalleryListViewItem.ascx";

        #endregion

        /// <summary>
        /// Resolves the list template resource name lazily: a null or empty value, whether never
        /// set or set to empty, is replaced by the list-details template name and stored, so reads
        /// never return null or empty.
        /// </summary>
        public override string ItemListTemplateName 
        {
            get
            {
                if (string.IsNullOrEmpty(this.itemListTemplateName))
                    this.itemListTemplateName = ListDetailsModeTemplateName;
                return this.itemListTemplateName;
            }
            set { this.itemListTemplateName = value; }
        }

        #region Public properties

        /// <summary>
        /// Gets or sets the user control that will be loaded in the ItemListContainer
        /// </summary>
        [DefaultValue("")]
        [WebSysTemplate("Telerik.Libraries.Resources.ControlTemplates.Frontend.GalleryListView.ascx", "ImageGallery_ListViewTemplate_Desc", "/Libraries/", true, "2008-02-19")]
        [Category("Template Paths")]
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [WebSysDescription("Gallery_ListViewTemplatePath_Description")]
        public override string ItemListTemplatePath
        {
            // Getter and setter defer to the base class unchanged; only the attributes above
            // differ from the base member.
            get
            {
                return base.ItemListTemplatePath;
            }
            set
            {
                base.ItemListTemplatePath = value;
            }
        }

        /// <summary>
        /// Gets or sets the user control that will be loaded in the SingleContainer
        /// </summary>
        public override string SingleItemTemplateName
        {
            // Same lazy default as the list name: a null or empty single-item name is replaced by
            // the list-view item template name and kept in the field.
            get
            {
                if (string.IsNullOrEmpty(this.singleItemTemplateName))
                    this.singleItemTemplateName = DetailsModeTemplateName;
                return this.singleItemTemplateName;
            }
            set
            {
                this.singleItemTemplateName = value;
            }
        }

        /// <summary>
        /// Like ItemListTemplatePath, this override defers entirely to the base property and
        /// differs only by its attributes.
        /// </summary>
        [DefaultValue("")]
        [WebSysTemplate("Telerik.Libraries.Resources.ControlTemplates.Frontend.GalleryListViewItem.ascx", "ImageGallery_ListViewItemTemplate_Desc", "/Libraries/", true, "2008-02-19")]
        [Category("Template Paths")]
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [WebSysDescription("Gallery_ListViewItemTemplatePath_Description")]
        public override string SingleItemTemplatePath
        {
            get
            {
                return base.SingleItemTemplatePath;
            }
            set
            {
                base.SingleItemTemplatePath = value;
            }
        }

        /// <summary>
        /// Cached list template; null means it has not been loaded yet or was reset through the
        /// setter.
        /// </summary>
        private ITemplate itemListTemplate;

        /// <summary>
        /// Gets the default list template
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ImageGallery))]
        [DefaultValue(typeof(ITemplate), "")]
        [Description("ItemListTemplateDescription")]
        [Browsable(false)]
        public override ITemplate ItemListTemplate
        {
            get
            {
                // Loads the template once and caches it: the path, the resolved name, both
                // assembly infos and this control's type go to ControlUtils.GetTemplate with a key
                // such as ItemListTemplate|P for a provider named P. Changing the path or name
                // after the first read does not change what this getter returns unless the
                // template is set back to null.
                if (this.itemListTemplate == null)
                {
                    this.itemListTemplate = ControlUtils.GetTemplate(
                        this.ItemListTemplatePath,
                        this.ItemListTemplateName,
                        this.AssemblyInfo,
                        this.LocalizationAssemblyInfo,
                        this.GetType(),
                        "ItemListTemplate" + "|" + this.ProviderName);
                }
                return this.itemListTemplate;
            }
            set
            {
                this.itemListTemplate = value;
            }
        }

        /// <summary>
        /// Cached single-item template, filled on the first read of SingleItemTemplate.
        /// </summary>
        private ITemplate singleItemTemplate;
        /// <summary>
        /// Gets the default single template.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ImageGallery))]
        [DefaultValue(typeof(ITemplate), "")]
        [Description("Gets or sets the layout template for displaying single content item.")]
        [Browsable(false)]
        public override ITemplate SingleItemTemplate
        {
            get
            {
                // Lazy load mirroring ItemListTemplate, with a key of
                // SingleItemTemplate|<provider> that differs from the list template's key.
                if (this.singleItemTemplate == null)
                {
                    this.singleItemTemplate = ControlUtils.GetTemplate(
                        this.SingleItemTemplatePath,
                        this.SingleItemTemplateName,
                        this.AssemblyInfo,
                        this.LocalizationAssemblyInfo,
                        this.GetType(),
                        "SingleItemTemplate" + "|" + this.ProviderName);
                }
                return this.singleItemTemplate;
            }
            set
            {
                this.singleItemTemplate = value;
            }
        }

        /// <summary>
        /// Largest thumbnail width and height in pixels for the link-based layouts; SetListMetadata
        /// adds resize parameters only when this is above zero.
        /// </summary>
        [Category("ImageGallery MISC")]
        [WebSysDescription("Gallery_ThumbnailMaxSize_Description")]
        [DefaultValue(150)]
        public int ThumbnailMaxSize
        {
            get
            {
                object val = this.ViewState["ThumbMaxSize"];

                // A missing entry, or one that is not a boxed int, falls back to 150, matching the
                // DefaultValue attribute.
                if (val as int? == null)
                {
                    val = 150;
                }

                return (int)val;
            }
            set
            {
                this.ViewState["ThumbMaxSize"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the key name that is used to pass the tagID in the query string. 
        /// The default value is "GalleryTagID"
        /// </summary>
        [DefaultValue(null)]
        [WebSysDescription("Gallery_TagItemKey_Desc")]
        public override string TagItemKey
        {
            // GetItemUrl appends this key with TagID when the view runs in taxonomy filter mode.
            get
            {
                object val = this.ViewState["TagKey"];
                if (val == null)
                {
                    return "GalleryTagID";
                }
                else
                {
                    return (string)val;
                }

            }
            set
            {
                this.ViewState["TagKey"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the key name that is passed between pages to get the specific item ID from query string. 
        /// The default value is "GalleryItem"
        /// </summary>
        public override string ContentItemKey
        {
            // Query-string key for the item ID in links built by GetItemUrl; in session
            // persistence mode it is also the value written after the provider-name parameter, and
            // in cookie mode the value of the item-key cookie.
            get
            {
                object val = this.ViewState["ContentItemKey"];
                if (val == null)
                {
                    return "GalleryItem";
                }
                else
                {
                    return (string)val;
                }
            }
            set
            {
                this.ViewState["ContentItemKey"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the key name that is used to pass the query string parameter while chaging the content 
        /// provider. The default value is "GalleryProv"
        /// </summary>
        public override string ContentProviderKey
        {
            // GetItemUrl writes contentItem.ProviderName under this key in every detail link.
            get
            {
                object val = this.ViewState["ContentProviderKey"];
                if (val == null)
                {
                    return "GalleryProv";
                }
                else
                {
                    return (string)val;
                }
            }
            set
            {
                this.ViewState["ContentProviderKey"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the templates sample for the presentation mode of the content view.
        /// The default value is ListDetails.
        /// </summary>
        [DefaultValue(GalleryViewMode.ListDetails)]
        [WebSysDescription("Gallery_GalleryTemplateMode_Description")]
        [Browsable(false)]
        [Category("ImageGallery MISC")]
        public GalleryViewMode GalleryTemplateMode
        {
            // The mode lives in a plain field rather than view state, so it does not survive
            // postbacks by itself; CreateChildControls overwrites it from the selected
            // presentation mode when the ID is recognised.
            get
            {
                return galleryViewMode;
            }
            set
            {
                galleryViewMode = value;
                // Choosing Lightbox also switches the behavior mode to the embedded lightbox;
                // other values leave the behavior mode as it was.
                if (galleryViewMode == GalleryViewMode.Lightbox)
                    this.BehaviorMode = BehaviorModes.EmbededLightBox;
            }
        }

        #region Depricated properties

        /// <summary>
        /// Backing field for GalleryTemplateMode, starting at ListDetails; SetListMetadata switches
        /// on it.
        /// </summary>
        private GalleryViewMode galleryViewMode = GalleryViewMode.ListDetails;

        /// <summary>
        /// Gets or sets the user control that the control will use as a list template 
        /// if ViewMode is set to GallerySimpleList
        /// </summary>
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [Category("Template Paths")]
        [WebSysDescription("Gallery_SimpleListTemplatePath_Description")]
        [Obsolete("SimpleListTemplatePath property is no more in use.")]
        [Browsable(false)]
        [DefaultValue("")]
        public string SimpleListTemplatePath
        {
            // Each of these obsolete getters returns null, not an empty string, when nothing was
            // stored, even though the DefaultValue attribute is empty.
            get
            {
                object val = this.ViewState["SimpleListTemplatePath"];
                if (val != null)
                {
                    return (string)val;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                this.ViewState["SimpleListTemplatePath"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the user control that the control will use as a list template 
        /// if ViewMode is set to GalleryOnePerPageList
        /// </summary>
        [DefaultValue("")]
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [WebSysDescription("Gallery_OnePerPageTemplatePath_Description")]
        [Obsolete("OnePerPageTemplatePath property is no more in use.")]
        [Browsable(false)]
        [Category("Template Paths")]
        public string OnePerPageTemplatePath
        {
            get
            {
                object val = this.ViewState["OnePerPageTemplatePath"];

                if (val != null)
                {
                    return (string)val;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                this.ViewState["OnePerPageTemplatePath"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the user control that the control will use as a item template 
        /// if ViewMode is set to GalleryListDetails
        /// </summary>
        [DefaultValue("")]
        [Category("Template Paths")]
        [WebSysDescription("Gallery_ListViewItemTemplatePath_Description")]
        [Obsolete("ListViewItemTemplatePath property is no more in use.")]
        [Browsable(false)]
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        public string ListViewItemTemplatePath
        {
            get
            {
                object val = this.ViewState["ListViewItemTemplatePath"];
                if (val != null)
                {
                    return (string)val;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                this.ViewState["ListViewItemTemplatePath"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the user control that the control will use as a list template 
        /// if ViewMode is set to GalleryListDetails
        /// </summary>
        [DefaultValue("")]
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [WebSysDescription("Gallery_ListViewTemplatePath_Description")]
        [Obsolete("ListViewTemplatePath property is no more in use.")]
        [Category("Template Paths")]
        [Browsable(false)]
        public string ListViewTemplatePath
        {
            get
            {
                object val = this.ViewState["ListViewTemplatePath"];
                if (val != null)
                {
                    return (string)val;
                }
                else
                {
                    return null;
                }

            }
            set
            {
                this.ViewState["ListViewTemplatePath"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the user control that the control will use as a list template 
        /// if ViewMode is set to Lightbox
        /// </summary>
        [WebEditor("Telerik.FileManager.UrlWebEditor, Telerik.FileManager")]
        [Category("Template Paths")]
        [Obsolete("LightBoxListTemplatePath property is no more in use.")]
        [Browsable(false)]
        [WebSysDescription("Gallery_LightBoxListTemplatePath_Description")]
        [DefaultValue("")]
        public string LightBoxListTemplatePath
        {
            get
            {
                // The view-state key spells Lightbox with a lowercase b, unlike the property name,
                // so state stored directly must use this exact key.
                object val = this.ViewState["LightboxListTemplatePath"];
                if (val != null)
                {
                    return (string)val;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                this.ViewState["LightboxListTemplatePath"] = value;
            }
        }

        #endregion

        #endregion


        #region Overrides

        /// <summary>
        /// Registration makes ASP.NET call SaveControlState and LoadControlState, which carry
        /// parentIDs; the null check lets initialization proceed when the control has no page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (this.Page != null)
                this.Page.RegisterRequiresControlState(this);
        }

        protected override void CreateChildControls()
        {
            // Maps the selected presentation mode ID to the view mode and its link behavior; an
            // unknown ID leaves both unchanged, so the ListDetails default or an earlier
            // GalleryTemplateMode setting stays in effect.
            switch (this.SelectedPresentationMode.ID)
            {
                case "ListDetails":
                    this.galleryViewMode = GalleryViewMode.ListDetails;
                    this.BehaviorMode = BehaviorModes.Redirect;
                    break;
                // Same pairing as the GalleryTemplateMode setter: Lightbox goes with
                // EmbededLightBox.
                case "Lightbox":
                    this.galleryViewMode = GalleryViewMode.Lightbox;
                    this.BehaviorMode = BehaviorModes.EmbededLightBox;
                    break;
                // One image per page is forced by turning paging on with a page size of 1,
                // whatever page size was configured.
                case "SimpleOnePerPage":
                    this.galleryViewMode = GalleryViewMode.SimpleOnePerPage;
                    this.AllowPaging = true;
                    this.ItemsPerPage = 1;
                    break;
                // Simple and BigImageAndList change only the view mode and keep the current
                // behavior and paging.
                case "Simple":
                    this.galleryViewMode = GalleryViewMode.Simple;
                    break;
                case "BigImageAndList":
                    this.galleryViewMode = GalleryViewMode.BigImageAndList;
                    break;
            }

            // Runs after the mapping so the base control builds its children with the chosen view
            // mode, behavior and paging already set.
            base.CreateChildControls();
        }

        /// <summary>
        /// Parent IDs kept across postbacks in control state, which ASP.NET persists even when view
        /// state is turned off.
        /// </summary>
        private Guid[] parentIDs;

        protected override void LoadControlState(object savedState)
        {
            if (savedState != null)
            {
                // The saved state is the one-element array from SaveControlState; its first slot
                // holds the parent ID array, which may itself be null.
                object[] myState = (object[])savedState;
                this.parentIDs = (Guid[])myState[0];
            }
        }

        /// <summary>
        /// Returns a one-element array even when parentIDs is null, matching the layout
        /// LoadControlState reads.
        /// </summary>
        protected override object SaveControlState()
        {
            object[] myState = new object[1];
            myState[0] = this.parentIDs;
            return myState;
        }

        #region List and single item display

        /// <summary>
        /// Fills one list item container according to the view mode after the base class has set
        /// its own metadata; controls that the template lacks are skipped without an error.
        /// </summary>
        protected override void SetListMetadata(Control itemContainer, IContent contentItem)
        {
            base.SetListMetadata(itemContainer, contentItem);

            switch (this.galleryViewMode)
            {
                case GalleryViewMode.Simple:
                case GalleryViewMode.SimpleOnePerPage:
                    // Simple layouts show the full image: the Img control's URL comes from the
                    // base class item URL, not the query-string link built by this class's
                    // GetItemUrl override, and its alt text from the AlternateText metadata.
                    Image img = itemContainer.FindControl("Img") as Image;
                    if (img != null)
                    {
                        img.ImageUrl = base.GetItemUrl(contentItem, null);
                        img.AlternateText = contentItem.GetMetaData("AlternateText") as string;
                    }
                    break;

                case GalleryViewMode.ListDetails:                    
                case GalleryViewMode.Lightbox:
                case GalleryViewMode.BigImageAndList:
                    {
                        HyperLink hyperLink = itemContainer.FindControl("DownloadLink") as HyperLink;
                        
                        if (hyperLink != null)
                        {
                            // Cookie persistence is added to the thumbnail link for ListDetails
                            // and BigImageAndList, but not for Lightbox.
                            if (galleryViewMode != GalleryViewMode.Lightbox)
                            {
                                AddPersistenceToLink(hyperLink);
                            }
                            // Thumbnail URL is the item URL plus the provider's thumbnail
                            // extension; with ThumbnailMaxSize 150 the query becomes
                            // ?width=150&height=150&decreaseOnly=true&proportional=true, while a
                            // size of 0 or less leaves the plain thumbnail URL.
                            string imgUrl = contentItem.Url + this.Manager.Provider.ThumbnailExtension;

                            if (this.ThumbnailMaxSize > 0)
                            {
                                imgUrl += "?width=" + this.ThumbnailMaxSize.ToString() + "&height=" +
                                   this.ThumbnailMaxSize + "&decreaseOnly=true&proportional=true";
                            }
                            // ResolveUrl turns an application-relative ~ path into a client URL;
                            // the link shows the thumbnail as its image and the alternate text as
                            // its text.
                            hyperLink.ImageUrl = ResolveUrl(imgUrl);
                            hyperLink.Text = contentItem.GetMetaData("AlternateText") as string;

                            if (galleryViewMode == GalleryViewMode.ListDetails)
                            {
                                // ListDetails links go to the detail page through this class's
                                // GetItemUrl, which adds provider, item, return URL and paging or
                                // filter keys to SingleItemUrl.
                                hyperLink.NavigateUrl = GetItemUrl(contentItem, SingleItemUrl);

                                HyperLink nameHyperLink = itemContainer.FindControl("Title") as HyperLink;
                                if (nameHyperLink != null)
                                {
                                    // The title link reuses the thumbnail link's target and
                                    // receives the same cookie persistence.
                                    nameHyperLink.NavigateUrl = hyperLink.NavigateUrl;
                                    nameHyperLink.Text = contentItem.GetMetaData("Name") as string;
                                    AddPersistenceToLink(nameHyperLink);
                                }
                            }
                            else if (galleryViewMode == GalleryViewMode.Lightbox ||
                                    galleryViewMode == GalleryViewMode.BigImageAndList)
                            {
                                // Lightbox and BigImageAndList point at the base class item URL
                                // instead of a detail page; their title link mirrors it without
                                // cookie persistence, and the item name becomes the thumbnail's
                                // tooltip.
                                hyperLink.NavigateUrl = base.GetItemUrl(contentItem, null);
                                HyperLink nameHyperLink = itemContainer.FindControl("Title") as HyperLink;
                                if (nameHyperLink != null)
                                {
                                    nameHyperLink.NavigateUrl = hyperLink.NavigateUrl;
                                    nameHyperLink.Text = contentItem.GetMetaData("Name") as string;
                                }
                                hyperLink.ToolTip = contentItem.GetMetaData("Name") as string;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets the full-size image of the single-item view; itemContainer must be a
        /// GenericContainer, and the Img control is searched for breadth first.
        /// </summary>
        protected override void SetSingleItemMetadata(Control itemContainer, IContent contentItem)
        {
            base.SetSingleItemMetadata(itemContainer, contentItem);

            Image img = (itemContainer as Telerik.Cms.Web.UI.GenericContainer).GetControl<Image>("Img", true, TraverseMethod.BreadthFirst);
            if (img != null)
            {
                img.ImageUrl = base.GetItemUrl(contentItem, null);
                img.AlternateText = contentItem.GetMetaData("AlternateText") as string;
            }
        }

        /// <summary>
        /// Only binds the tag list of the single container and does not call the base
        /// implementation; with no Tags repeater nothing is done.
        /// </summary>
        protected override void SetSingleItemContent(IContent item)
        {           
            Repeater rep = this.SingleContainer.Tags;
            if (rep != null)
            {
                this.SetItemTags(rep, item);
            }
        }


        /// <summary>
        /// Example: singleItemUrl /detail.aspx?a=1, key GalleryProv, provider P, key GalleryItem
        /// and item g give /detail.aspx?GalleryProv=P&amp;GalleryItem=g&amp;ReturnURL=&lt;encoded
        /// current raw URL&gt;, before any page, tag, category, language or session parts are
        /// added.
        /// </summary>
        protected override string GetItemUrl(IContent contentItem, string singleItemUrl)
        {
            string aditionalQueryKey = string.Empty;
            string aditionalQueryValue = string.Empty;

            string url = singleItemUrl;

            // Without a target page the current page path is used and no return URL is added; a
            // given target page also gets a ReturnURL parameter with the URL-encoded raw URL of
            // the current request.
            if (string.IsNullOrEmpty(url) && CmsContext.CurrentUrl != null)
                url = CmsContext.CurrentUrl.Path;
            else
            {
                aditionalQueryKey = "&";
                aditionalQueryValue = "ReturnURL=" + this.Context.Server.UrlEncode(this.Context.Request.RawUrl);
            }

            // Any existing query string is dropped, so parameters already on the target URL are
            // not kept.
            int queryIndex = url.IndexOf('?');

            if (queryIndex != -1)
                url = url.Substring(0, queryIndex);

            url += "?" + this.ContentProviderKey + "=" + contentItem.ProviderName + "&" +
                   this.ContentItemKey + "=" + contentItem.ID + aditionalQueryKey + aditionalQueryValue;

            // After the step above the URL already contains a ?, so later parameters are joined
            // with &.
            aditionalQueryKey = url.IndexOf("?") > -1 ? "&" : "?";
                        
            // When previous/next links are allowed, the current page number is passed under
            // PageKey.
            if (AllowLinksToPrevNextItem)
            {
                url += aditionalQueryKey + PageKey + "=" + CurrentPage;
            }

            // At most one filter key is added: the tag ID in taxonomy filter mode or the category
            // ID in category filter mode, none otherwise.
            if (this.displayModeImpl == ContentView.DisplayModes.TaxonomyFilter)
            {
                url += aditionalQueryKey + TagItemKey + "=" + TagID;
            }
            else if (this.displayModeImpl == ContentView.DisplayModes.CategoryFilter)
            {
                url += aditionalQueryKey + CategoryKey + "=" + CategoryID;
            }

            // When a language URL service is available it may rewrite the URL before the session
            // parameter is appended.
            IUrlService urlService = UrlServices.GetLanguageService();
            if (urlService != null)
            {
                url = urlService.ResolveLanguageUrl(url);
            }

            // In session persistence mode the provider-name key is appended with ContentItemKey as
            // its value, joined with ? or & depending on whether a query already exists.
            if (this.ContentItemKeyPersistance == ItemKeyPersistanceMode.SessionVariable)
            {
                string urlConcat = url.IndexOf('?') > -1 ? "&" : "?";
                url += urlConcat + this.ProviderNameImpl + "=" + this.ContentItemKey;
            }

            return url;
        }

        /// <summary>
        /// Both overloads add the image-folder filter before the base class queries data, so paged
        /// and unpaged lists are restricted the same way.
        /// </summary>
        protected override System.Collections.IList CreateDataSource()
        {
            AddTemporaryParentTypeFilter();
            return base.CreateDataSource();
        }

        protected override System.Collections.IList CreateDataSource(int startIndex, int itemsPerPage)
        {
            AddTemporaryParentTypeFilter();
            return base.CreateDataSource(startIndex, itemsPerPage);
        }
        #endregion
        #endregion


        #region Private methods
        /// <summary>
        /// Restricts the query to items whose parent is an Image-type folder, but only when
        /// ParseParentsFilter returns an empty array; an existing parent filter is left as it is.
        /// </summary>
        private void AddTemporaryParentTypeFilter()
        {
            ContentFilterBuilder filterBuilder = this.GetFilterBuilder();

            if (filterBuilder.ParseParentsFilter().Length == 0)
            {
                Guid[] imageFolders = this.GetParentIDsByTypeName(new Guid[0], "Image", true);

                System.Text.StringBuilder foldersIds = new System.Text.StringBuilder();
                // Builds a comma-separated ID list: for folders g1 and g2 the text is "g1, g2, "
                // and trimming the final two characters gives "g1, g2".
                foreach (Guid folderId in imageFolders)
                {
                    foldersIds.AppendFormat("{0}, ", folderId);
                }
                // With no image folders the builder stays empty and no filter is added, so the
                // query is not restricted.
                if (foldersIds.Length > 2)
                {
                    foldersIds.Remove(foldersIds.Length - 2, 2);
                    // ParentID In <list> keeps only items whose ParentID is one of the listed
                    // folders.
                    filterBuilder.AddFilter(new ContentFilterStatement("ParentID", foldersIds.ToString(), ContentFilter.Condition.In));
                }
            }
        }

        /// <summary>
        /// Adds onclick script that writes cookies when the link is clicked, one for each
        /// persistence setting that uses cookies.
        /// </summary>
        private void AddPersistenceToLink(HyperLink ctrl)
        {
            if (this.ContentItemKeyPersistance == ItemKeyPersistanceMode.Cookie)
            {
                // The item-key cookie is named by ProviderNameImpl, holds ContentItemKey, has path
                // / and expires one minute after the page was rendered, converted to UTC.
                string insertCookieCommand =
                    string.Format("document.cookie = '{0}={1};expires={2};path=/';",
                    this.ProviderNameImpl, this.ContentItemKey, (DateTime.Now.AddMinutes(1)).ToUniversalTime());

                ctrl.Attributes["onclick"] = insertCookieCommand;
            }
            // The return-URL cookie stores the URL-encoded raw URL of the current request,
            // JavaScript-string encoded so it fits inside the single-quoted script.
            if (this.ReturnUrlPersistance == ItemKeyPersistanceMode.Cookie)
            {
                string insertCookieCommand =
                    string.Format("document.cookie = '{0}={1};expires={2};path=/'",
                    "ReturnUrl", System.Web.HttpUtility.JavaScriptStringEncode(this.Context.Server.UrlEncode(this.Context.Request.RawUrl)), (DateTime.Now.AddMinutes(1)).ToUniversalTime());

                // += appends to any item-key command set above, so one handler can write both
                // cookies; the first command ends with a semicolon that keeps the two statements
                // apart.
                ctrl.Attributes["onclick"] += insertCookieCommand;
            }
        }
        #endregion


        #region IEmptyControl Members

        public bool IsEmpty
        {
            get 
            {
                // Empty means the content count is zero or less; a count is run each time IsEmpty
                // is read.
                return this.SelectContentCount() <= 0;
            }
        }

        /// <summary>
        /// Message shown for an empty gallery, from the localized resources.
        /// </summary>
        public string SetEmptyControlDefaultMessage()
        {
            return Resources.Messages.NoImagesInGallery;
        }

        #endregion

        /// <summary>
        /// Layout choices; the member names match the presentation mode IDs handled in
        /// CreateChildControls, and the explicit numbers fix each member's stored value.
        /// </summary>
        public enum GalleryViewMode
        {
            Simple = 0,
            SimpleOnePerPage = 1,
            ListDetails = 2,
            Lightbox = 3,
            BigImageAndList = 4
        }
    }
}
