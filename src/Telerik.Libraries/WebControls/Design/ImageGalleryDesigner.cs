/*
 * Connects an ImageGallery designer template's gallery selector and presentation-mode setting
 * controls to the component being designed. CreateChildControls builds the base controls, stores
 * the component cast to ImageGallery, then wires the selector and the setting controls. The cached
 * gallery field must be set before SetGalleryProperties reads it. A selector change turns the
 * chosen gallery IDs into a ParentID filter on the component, or clears ParentIDs when all items
 * are selected. Edits to the thumbnail size box or the previous/next links checkbox go to
 * UpdateProperty with the component, and then the property-changed event is raised.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls.Design;
using Telerik.Cms.Engine.ContentViewFiltering;

namespace Telerik.Libraries.WebControls.Design
{
    /// <summary>
    /// A designer for the image gallery control. 
    /// Lets you select the gallery to show and set the thumbnail size and the links to the previous and next item.
    /// </summary>    
    public class ImageGalleryDesigner : ContentViewDesignerBase
    {

        private const string ImageGalleryDesignerTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.ImageGalleryControlDesigner.ascx";

        private ImageGallery gallery;

        /// <summary>
        /// Gets or sets the path of the layout template that should be used. If this
        /// property is set the LayoutTemplateName property is being ignored.
        /// </summary>
        /// <value>The layout template path.</value>
        [WebSysTemplateAttribute(
           ImageGalleryDesignerTemplateName,
           "ImageGalleryDesigner_Desc",
           "/Libraries",
           false,
           "2009-03-07"
        )]
        public override string DesignerTemplatePath
        {
            get
            {
                return base.DesignerTemplatePath;
            }
            set
            {
                base.DesignerTemplatePath = value;
            }
        }

        public override string DesignerTemplateName
        {
            get { return ImageGalleryDesigner.ImageGalleryDesignerTemplateName; }
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // The cast throws an InvalidCastException if the component is not an ImageGallery; the
            // stored reference supplies initial values to the setting controls.
            gallery = (ImageGallery)(this.Component);
            SetGallerySelector();
            // Must run after the gallery field is assigned, because it reads ThumbnailMaxSize and
            // AllowLinksToPrevNextItem from it.
            SetGalleryProperties();
        }

        protected virtual void SetGallerySelector()
        {
            ContentFilterBuilder filterLogic = new ContentFilterBuilder(Component);

            GallerySelector selector = ItemContainer.FindCustomSelector<GallerySelector>("GuidSelector");
            // The template may lack a GallerySelector, in which case gallery selection is simply
            // not wired.
            if (selector != null)
            {
                // Seeds the selector with the parent IDs already present in the component's
                // filter, so a reopened designer shows the earlier choice.
                selector.SelectedValues = new List<Guid>(filterLogic.ParseParentsFilter());

                selector.ProviderName = Component.ProviderName;
                selector.Changed += new EventHandler(Selector_Changed);
            }
        }

        protected virtual void SetGalleryProperties()
        {
            // Each presentation mode has its own settings container, so the lookups and handler
            // hookups repeat for every mode that has the matching controls.
            foreach (var modeType in ItemContainer.ContentViewPresentationModes.Modes)
            {
            
				// extract the match property
				PresentationModeSettings propertiesSettings = modeType.ModeSettingsControl;				
                // Searched recursively because the text box can sit anywhere inside the mode's
                // settings container; a missing control or one of another type yields null and is
                // skipped.
                IEditableTextControl txt = FindControlRecursive(propertiesSettings.Container, "ThumbnailMaxSize") as IEditableTextControl;
				if (txt != null)
				{														             
                    txt.TextChanged += new EventHandler(this.Txt_TextChanged);
                    txt.Text = gallery.ThumbnailMaxSize.ToString();
				}
              
                ICheckBoxControl chk = FindControlRecursive(propertiesSettings.Container, "AllowLinksToPrevNextItem") as ICheckBoxControl;
                if (chk != null)
                {
                    chk.CheckedChanged += new EventHandler(this.Chk_CheckedChanged);
                    chk.Checked = gallery.AllowLinksToPrevNextItem;
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order search that checks the container itself before its children and
        /// returns the first match. If B and C each contain an "X", the one under B is returned
        /// when B comes first; null means no match in the whole subtree.
        /// </summary>
        private Control FindControlRecursive(Control container, string id)
        {
            if (container.ID == id)
                return container;

            foreach (Control c in container.Controls)
            {
                Control control = FindControlRecursive(c, id);
                if (control != null)
                    return control;
            }
            return null;

        }

        /// <summary>
        /// Handles when the Gallery selection has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        protected void Selector_Changed(object sender, EventArgs e)
        {
            GallerySelector uiGallerySelector = (GallerySelector)sender;

            ContentFilterBuilder filterLogic = new ContentFilterBuilder(Component);

            string SelectedGallery = filterLogic.GenerateCommaDelimitedString<Guid>(uiGallerySelector.SelectedValues);
            // The same statement is passed to RemoveFilter when all items are selected and to
            // AddFilter otherwise.
            ContentFilterStatement filter = new ContentFilterStatement("ParentID", SelectedGallery, ContentFilter.Condition.IsEqualTo, ContentFilter.JoinType.And);

            if (uiGallerySelector.SelectAllItems)
            {
                filterLogic.RemoveFilter(filter);
                // Resets ParentIDs to an empty array, so no gallery IDs stay on the component.
                Component.ParentIDs = new Guid[0];
            }
            else
            {
                // With select-all off and nothing chosen, the existing filter is left unchanged.
                if (!string.IsNullOrEmpty(SelectedGallery))
                    filterLogic.AddFilter(filter);
            }
        }

		protected void Txt_TextChanged(object sender, EventArgs e)
		{
			// The sender is the edited control; UpdateProperty receives it together with the
			// component before listeners are notified.
			this.UpdateProperty(sender, this.Component);
			this.OnPropertyChanged(EventArgs.Empty);
		}

        protected void Chk_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateProperty(sender, this.Component);
            this.OnPropertyChanged(EventArgs.Empty);
        }
    }
}
