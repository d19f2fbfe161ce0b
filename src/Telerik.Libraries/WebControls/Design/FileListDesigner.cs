/*
 * Design-time editor for a DownloadList control, built on LibraryDesigner with the file library
 * type. InitializeComponent replaces the base container with a FileListDesignerContainer, takes
 * the designed control as the DownloadList to edit, and instantiates the layout template into the
 * container. CreateDesignerControls then loads the display mode and four checkboxes from the
 * DownloadList and subscribes the base change handlers, which write edits back to it. It turns
 * list-mode options on and single-item options off, then calls the base method last so that the
 * paging, parent selector and list-mode controls are bound as well.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Framework.Web.Design;
using Telerik.Libraries.Resources;
using System.Web.UI.HtmlControls;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.WebControls;
using Telerik.Security;
using Telerik.Framework;

namespace Telerik.Libraries.WebControls.Design
{
    [Obsolete("FileListDesigner is no more in use. Instead, use DownloadListDesigner.")]
	public class FileListDesigner : LibraryDesigner
	{
        #region Construction

        /// <summary>
        /// LibraryType.Files makes the base set the parent selector's target to "File".
        /// </summary>
        public FileListDesigner()
            : base(LibraryType.Files)
		{
		}

        /// <summary>
        /// Overrides the base initializer without calling it, so the container and component
        /// assignment here take the place of the base's; DesignedControl is cast directly and must
        /// be a DownloadList.
        /// </summary>
        protected override void InitializeComponent()
        {
            ItemContainer = new FileListDesignerContainer( this );
            Component = (DownloadList)DesignedControl;
            ItemTemplate.InstantiateIn( ItemContainer );
        }

        #endregion

        #region CreateChildControls

        protected override void CreateDesignerControls()
        {
            // These flags are read by base.CreateDesignerControls, so they must be set before the
            // base call at the end of this method.
            EnableListMode = true;
            EnableSingleMode = false;

            // The as-casts rely on InitializeComponent having stored a FileListDesignerContainer
            // and a DownloadList.
            FileListDesignerContainer container = ItemContainer as FileListDesignerContainer;
            DownloadList ctrl = Component as DownloadList;

            container.Mode.SelectedIndexChanged += new EventHandler( Ddl_SelectedIndexChanged );
            // Enum.GetName turns ctrl.Mode into its member name, so the template's list items must
            // use DownloadListDisplayMode member names as their values.
            container.Mode.SelectedValue = Enum.GetName( typeof( DownloadListDisplayMode ), ctrl.Mode );

            // Chk_CheckedChanged in the base also forces ItemsPerPage to 0 whenever paging is off,
            // whichever checkbox changed.
            container.EnableFileSize.CheckedChanged += new EventHandler( Chk_CheckedChanged );
            container.EnableFileSize.Checked = ctrl.EnableFileSize;

            container.EnableFileDesc.CheckedChanged += new EventHandler( Chk_CheckedChanged );
            container.EnableFileDesc.Checked = ctrl.EnableFileDesc;

            container.EnableFileExtension.CheckedChanged += new EventHandler( Chk_CheckedChanged );
            container.EnableFileExtension.Checked = ctrl.EnableFileExtension;

            container.EnableFileDownloadLink.CheckedChanged += new EventHandler( Chk_CheckedChanged );
            container.EnableFileDownloadLink.Checked = ctrl.EnableFileDownloadLink;
            
			// Runs last: the base prepares the manager, paging controls, parent selector and the
			// list-mode checkboxes enabled above.
			base.CreateDesignerControls();
        }

        #endregion

        #region ItemContainer
        /// <summary>
        /// Each property looks up its control by ID on first access and caches it in the matching
        /// field.
        /// </summary>
        protected class FileListDesignerContainer : LibraryDesignerContainer
        {
            #region Construction
            public FileListDesignerContainer(FileListDesigner owner)
                : base(owner)
            { }
            #endregion

            #region Properties
            public ListControl Mode
            {
                get
                {
                    if (mode == null)
                        mode = (ListControl)FindControl(typeof(ListControl), "Mode", true);
                    return mode;
                }
            }

            public ICheckBoxControl EnableFileSize
            {
                get
                {
                    if (enableFileSize == null)
                        enableFileSize = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableFileSize", true);
                    return enableFileSize;
                }
            }

            public ICheckBoxControl EnableFileDesc
            {
                get
                {
                    if (enableFileDesc == null)
                        enableFileDesc = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableFileDesc", true);
                    return enableFileDesc;
                }
            }

            public ICheckBoxControl EnableFileExtension
            {
                get
                {
                    if (enableFileExtension == null)
                        enableFileExtension = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableFileExtension", true);
                    return enableFileExtension;
                }
            }

            public ICheckBoxControl EnableFileDownloadLink
            {
                get
                {
                    if (enableFileDownloadLink == null)
                        enableFileDownloadLink = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "EnableFileDownloadLink", true);
                    return enableFileDownloadLink;
                }
            }

            #endregion

            #region Private fields & constants
            /// <summary>
            /// These fields stay null until their property is first read.
            /// </summary>
            private ListControl mode;
            private ICheckBoxControl enableFileSize;
            private ICheckBoxControl enableFileDesc;
            private ICheckBoxControl enableFileExtension;
            private ICheckBoxControl enableFileDownloadLink;
            #endregion
        }
        #endregion

        #region Designer Templates

		/// <summary>
		/// Redeclared only to carry this class's WebSysTemplate attribute; get and set go straight
		/// to the base.
		/// </summary>
		[WebSysTemplate(
			layoutTemplateName,
			 "FileListDesigner_LayoutTemplate_Desc",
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
            // Resource name the base ItemTemplate falls back to when loading the layout.
            get { return layoutTemplateName; }
        }

        /// <summary>
        /// Adds nothing to the base template, which instantiates no controls.
        /// </summary>
        protected class DefaultFileListDesignerTemplate : LibraryDesigner.DefaultLibraryDesignerTemplate
            { }
        #endregion

		#region Private fields & constants
		private const string layoutTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.FileListControlDesigner.ascx";
		#endregion
    }
}
