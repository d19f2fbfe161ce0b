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
    /// A designer control for Libraries Video
    /// </summary>
    public class ViddlerVideoDesigner : ContentViewDesignerBase
    {
        /// <summary>
        /// Provide the usercontrol that will serve as designer
        /// </summary>
        private const string VideoDesignerTemplate = "Telerik.Libraries.Resources.ControlTemplates.Backend.ViddlerVideoControlDesigner.ascx";
        /// <summary>
        /// Gets or sets the path of the template to be used for user contorl designer
        /// </summary>
        [WebSysTemplate(
          VideoDesignerTemplate,
          "ViddlerVideoDesigner_Template_Desc",
          "/Libraries/",
          false,
          "2009-02-11"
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
        /// <summary>
        /// Gets the designer template namme.
        /// </summary>
        /// <value>The name of the designer template.</value>
        public override string DesignerTemplateName
        {
            get { return VideoDesignerTemplate; }
        }
        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // Runs after the base call has built the designer's child controls, because the
            // selector is looked up inside ItemContainer.
            SetVideoSelector();
        }

        /// <summary>
        /// Sets the video selector.
        /// </summary>
        private void SetVideoSelector()
        {
            ContentFilterBuilder filterLogic = new ContentFilterBuilder(Component);

            Selectors.ViddlerVideoSelector videoSelector = ItemContainer.FindCustomSelector<Selectors.ViddlerVideoSelector>("GuidSelector");
            if (videoSelector != null)
            {
                //get the parent id for the component
                videoSelector.SelectedValues = new List<Guid>(filterLogic.ParseParentsFilter());
                //get the provider's name for this component, in case there is more than one provider in use for libraries;
                videoSelector.ProviderName = Component.ProviderName;
                //hook the event for changing the video in case the user will change it
                videoSelector.Changed += new EventHandler(videoSelector_Changed);
            }

        }

        /// <summary>
        /// Handles the Changed event of the videoSelector change.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void videoSelector_Changed(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to a
            // ViddlerVideoSelector.
            Selectors.ViddlerVideoSelector videoSelector = (Selectors.ViddlerVideoSelector)sender;
            //get the content filter builder for the current component
            ContentFilterBuilder filterLogic = new ContentFilterBuilder(Component);
            //get the parentid for the component, this would be since the component is already created 
            string selectedVideo = filterLogic.GenerateCommaDelimitedString<Guid>(videoSelector.SelectedValues);
            //make a content filter statement for this, as the processor for the component
            //will look for the ParentID parameter.
            ContentFilterStatement filter = new ContentFilterStatement("ParentID", selectedVideo, ContentFilter.Condition.IsEqualTo, ContentFilter.JoinType.And);
            if (videoSelector.SelectAllItems)
            {
                filterLogic.RemoveFilter(filter);
                Component.ParentIDs = new Guid[0];
            }
            else
            {
                if (!string.IsNullOrEmpty(selectedVideo))
                    filterLogic.AddFilter(filter);

            }
        }
    }
}
