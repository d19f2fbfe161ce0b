/*
 * Permissions screen for libraries built on the CMS PermissionsView for LibrariesControlPanel. It
 * chooses between two embedded templates depending on whether the host's content provider allows
 * workflow, and keeps LayoutTemplatePath in its own private field instead of the base property.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Engine.WebControls.Admin;

namespace Telerik.Libraries.WebControls.Admin
{
	public class PermissionsView : global::Telerik.Cms.Engine.WebControls.Admin.PermissionsView<LibrariesControlPanel>
	{
		#region Properties


		public const string LIBRARIES_PERMISSIONS_TEMPLATE_NAME = "Telerik.Libraries.Resources.ControlTemplates.Backend.PermissionsView.ascx";
		public const string LIBRARIES_PERMISSIONS_WITH_WORKFLOW_TEMPLATE_NAME = "Telerik.Libraries.Resources.ControlTemplates.Backend.PermissionsViewWorkflow.ascx";

		private string layoutTemplatePath;

		[WebSysTemplate(LIBRARIES_PERMISSIONS_TEMPLATE_NAME, "PermissionsView_Template_Desc", "/Libraries/", false, "2008-7-18")]
		public override string LayoutTemplatePath
		{
			get { return layoutTemplatePath; }
			set { layoutTemplatePath = value; }
		}

        /// <summary>
        /// Evaluated on every read, so the chosen template follows the provider's AllowWorkflow
        /// value at that moment.
        /// </summary>
        protected override string LayoutTemplateName
		{
			get 
			{
                if (this.Host.Manager.Provider.AllowWorkflow)
				{
					return LIBRARIES_PERMISSIONS_WITH_WORKFLOW_TEMPLATE_NAME;
				}
				else
				{
					return LIBRARIES_PERMISSIONS_TEMPLATE_NAME;
				}
			}
		}
		#endregion
	}
}
