/*
 * Tag browser for libraries built on the CMS TagsView and scoped to one library through ParentId.
 * Opening a tag first adds a ParentID-equals filter, and the redirect goes to LibraryItemsView
 * with the filter expression and the library ID.
 */
using System;
using System.Web.UI;

using
Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Engine.WebControls.Admin;

namespace Telerik.Libraries.WebControls.Admin
{
	public class TagsView : global::Telerik.Cms.Engine.WebControls.Admin.TagsView<LibrariesControlPanel>
	{
		public const string librariesTagsTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.TagsView.ascx";

		private string layoutTemplatePath;

		protected override string LayoutTemplateName
		{
			get { return librariesTagsTemplateName; }
		}

		[WebSysTemplate(librariesTagsTemplateName, "TagsView_Template_Desc", "/Libraries/", false, "2008-11-27")]
		public override string LayoutTemplatePath
		{
			get { return layoutTemplatePath; }
			set { layoutTemplatePath = value; }
		}

		/// <summary>
		/// The getter always returns just the current ParentId and ignores values given to the
		/// setter, which only forwards them to the base.
		/// </summary>
		public override Guid[] ParentIds
		{
			get { return new Guid[] { this.ParentId }; }
			set { base.ParentIds = value; }
		}

        protected override void OpenContent(Guid tagId)
        {
            // The filter is added before the base call so the tag's content is limited to items of
            // this library.
            this.FilterBuilder.AddFilter(new ContentFilterStatement("ParentID", this.ParentId.ToString(), ContentFilter.Condition.eq, ContentFilter.JoinType.AND));
            base.OpenContent(tagId);
        }
        

		protected override void RedirectOnOpenContent(string filterExpr)
		{
			this.NavigateHostCommand<LibraryItemsView>(filterExpr, this.ParentId.ToString(),
			                                     string.Empty);
		}
	}
}
