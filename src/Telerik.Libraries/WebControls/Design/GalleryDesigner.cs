/*
 * Design-time editor for an ImageGallery control, built on LibraryDesigner with the image library
 * type. InitializeComponent supplies a GalleryDesignerContainer and takes the designed control as
 * the ImageGallery to edit, and CreateDesignerControls loads the gallery-specific settings into
 * the template's controls and subscribes the base change handlers so edits flow back. Both list
 * and single-item options are enabled before the base call, so the base binds paging, the parent
 * selector and all eight title, author, upload date and tags checkboxes.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Framework.Web.Design;
using System.Web.UI.HtmlControls;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.WebControls;
using Telerik.Libraries.Resources;
using Telerik.Framework.Web;
using Telerik.Security;
using Telerik.Framework;

namespace Telerik.Libraries.WebControls.Design
{
    [Obsolete("GalleryDesigner is no more in use. Instead, use ImageGalleryDesigner.")]
	public class GalleryDesigner : LibraryDesigner
	{
        #region Construction

        /// <summary>
        /// LibraryType.Image makes the base set the parent selector's target to "Image".
        /// </summary>
        public GalleryDesigner()
            : base(LibraryType.Image)
		{ }

        /// <summary>
        /// Replaces the base initializer without calling it; DesignedControl is cast directly and
        /// must be an ImageGallery.
        /// </summary>
        protected override void InitializeComponent()
        {
            ItemContainer = new GalleryDesignerContainer(this);
            Component = (ImageGallery)DesignedControl;
            ItemTemplate.InstantiateIn(ItemContainer);
        }
        #endregion

        #region WebControl events

        protected override void CreateDesignerControls()
        {
            // Both flags must be set before base.CreateDesignerControls, which reads them.
            EnableListMode = true;
            EnableSingleMode = true;


            GalleryDesignerContainer container = ItemContainer as GalleryDesignerContainer;
            ImageGallery ctrl = Component as ImageGallery;

            container.AllowLinksToPrevNextItem.CheckedChanged += new EventHandler(Chk_CheckedChanged);
            container.AllowLinksToPrevNextItem.Checked = ctrl.AllowLinksToPrevNextItem;

            container.GalleryTemplateMode.SelectedIndexChanged += new EventHandler(Ddl_SelectedIndexChanged);
            // The selected value is the member name of ImageGallery.GalleryViewMode, so the list
            // items must use those names as values.
            container.GalleryTemplateMode.SelectedValue = Enum.GetName(typeof(ImageGallery.GalleryViewMode), ctrl.GalleryTemplateMode);

            container.ThumbnailMaxSize.TextChanged += new EventHandler(Txt_TextChanged);
            // ThumbnailMaxSize is shown as its ToString text; edits go back through
            // Txt_TextChanged.
            container.ThumbnailMaxSize.Text = ctrl.ThumbnailMaxSize.ToString();

            base.CreateDesignerControls();
        }
        #endregion

        #region Designer Templates

		[WebSysTemplate( 
			layoutTemplateName,
			 "GalleryDesigner_LayoutTemplate_Desc", 
			 "/Libraries/", 
			 false, 
			 "2008-02-05"
 		)]
        public override string LayoutTemplatePath
        {
            get { return base.LayoutTemplatePath; }
            set { base.LayoutTemplatePath = value; }
        }

        /// <summary>
        /// Gets the name of the embedded layout template.
        /// </summary>
        protected override string LayoutTemplateName
        {
            get { return layoutTemplateName; }
        }

        protected class DefaultGalleryDesignerTemplate : LibraryDesigner.DefaultLibraryDesignerTemplate
            { }
        #endregion

        #region Library Container
        /// <summary>
        /// Each property calls GetControl with its control's ID on every access.
        /// </summary>
        protected class GalleryDesignerContainer : LibraryDesignerContainer
        {
            #region Construction
            public GalleryDesignerContainer(GalleryDesigner owner)
                : base(owner)
            { }
            #endregion

            #region Properties
            public ListControl GalleryTemplateMode
            {
                get { return GetControl<ListControl>("GalleryTemplateMode", true); }
            }

            public IEditableTextControl ThumbnailMaxSize
            {
                get { return GetControl<IEditableTextControl>("ThumbnailMaxSize", true); }
            }

            public ICheckBoxControl AllowLinksToPrevNextItem
            {
                get { return GetControl<ICheckBoxControl>("AllowLinksToPrevNextItem", true); }
            }
            #endregion

            #region Private fields & constants
            private ListControl galleryTemplateMode;
            private IEditableTextControl thumbnailMaxSize;
            private ICheckBoxControl allowLinksToNextAndPrev;
            #endregion
        }
        #endregion
        #region Private fields & constants
        private const string layoutTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.GalleryControlDesigner.ascx";      
		#endregion
    }
}
