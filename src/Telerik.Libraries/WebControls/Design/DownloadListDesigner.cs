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
    /// Lets you add links to selected downloadable files from the Sitefinity Libraries. 
    /// When clicked the file will be downloaded. The control lets you specify URL The control renders a UL tag with nested LI tags.
    /// </summary>    
    public class DownloadListDesigner : ContentViewDesignerBase
    {

        /// <summary>
        /// Embedded resource name of the designer template. It is used both by the attribute below
        /// and by DesignerTemplateName.
        /// </summary>
        private const string DownloadListDesignerTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.DownloadListControlDesigner.ascx";

        /// <summary>
        /// Gets or sets the path of the layout template that should be used. If this
        /// property is set the LayoutTemplateName property is being ignored.
        /// </summary>
        /// <value>The layout template path.</value>
        [WebSysTemplateAttribute(
           DownloadListDesignerTemplateName,
           "DownloadListDesigner_Desc",
           "/Libraries",
           false,
           "2009-03-10"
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
            get { return DownloadListDesigner.DownloadListDesignerTemplateName; }
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            // Must run after base.CreateChildControls, which builds ItemContainer.
            SetDownloadListSelector();
        }

        private void SetDownloadListSelector()
        {
            ContentFilterBuilder filterLogic = new ContentFilterBuilder(Component);

            // The selector is optional. If the template has no "GuidSelector", nothing is wired
            // and the ParentID filter is never edited here.
            DownloadListSelector selector = ItemContainer.FindCustomSelector<DownloadListSelector>("GuidSelector");
            if (selector != null)
            {
                // Preselects the items already named in the component's ParentID filter.
                selector.SelectedValues = new List<Guid>(filterLogic.ParseParentsFilter());

                selector.ProviderName = Component.ProviderName;
                selector.Changed += new EventHandler(Selector_Changed);
            }
        }

        /// <summary>
        /// Handles when the Category selection has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        protected void Selector_Changed(object sender, EventArgs e)
        {
            DownloadListSelector uiCategoriesSelector = (DownloadListSelector)sender;

            ContentFilterBuilder filterLogic = new ContentFilterBuilder(Component);

            string SelectedPages = filterLogic.GenerateCommaDelimitedString<Guid>(uiCategoriesSelector.SelectedValues);
            // Two selected items g1 and g2 give the statement ParentID IsEqualTo "g1,g2".
            ContentFilterStatement filter = new ContentFilterStatement("ParentID", SelectedPages, ContentFilter.Condition.IsEqualTo, ContentFilter.JoinType.And);

            // "All items" removes the ParentID restriction entirely and resets ParentIDs to an
            // empty array.
            if (uiCategoriesSelector.SelectAllItems)
            {
                filterLogic.RemoveFilter(filter);
                Component.ParentIDs = new Guid[0];
            }
            else
            {
                // An empty selection without "all items" leaves the existing filter as it was.
                if (!string.IsNullOrEmpty(SelectedPages))
                    filterLogic.AddFilter(filter);
            }
        }
    }
}
