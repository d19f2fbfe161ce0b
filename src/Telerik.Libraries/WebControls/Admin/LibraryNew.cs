/*
 * Creation form for a library: it reuses LibraryEdit's setup with its own embedded layout
 * template, then shows the create button and hides the save button found under "uploadBtn".
 * Library and content managers both come from the host.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Telerik.Libraries.WebControls.Admin
{
	public class LibraryNew<THost> : LibraryEdit<THost>
		where THost : Control, ILibraryHost
	{
		#region Properties

		public const string LibraryNewTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryNew.ascx";

		[WebSysTemplate(LibraryNewTemplateName, "LibraryNew_Template_Desc", "/Libraries/", false, "2008-11-16")]
		public override string LayoutTemplatePath
		{
			get { return base.LayoutTemplatePath; }
			set { base.LayoutTemplatePath = value; }
		}

		protected override string LayoutTemplateName
		{
			get { return LibraryNewTemplateName; }
		}

        public virtual Telerik.Libraries.LibraryManager LibManager
        {
            get { return this.Host.LibManager; }
        }

        public virtual Telerik.Cms.Engine.ContentManager Manager
        {
            get { return Host.Manager; }
        }
        
		#endregion

		#region Controls

		protected virtual LinkButton CreateButton
		{
			get { return Container.GetControl<LinkButton>("createBtn", true); }
		}

		protected virtual LinkButton SaveButton
		{
			get { return Container.GetControl<LinkButton>("uploadBtn", true); }
		}
		#endregion

		protected override void InitializeControls(Control viewContainer)
		{
			// The base runs first so the visibility set below replaces whatever it sets on these
			// buttons.
			base.InitializeControls(viewContainer);

			CreateButton.Visible = true;
			SaveButton.Visible = false;
		}
	}
}
