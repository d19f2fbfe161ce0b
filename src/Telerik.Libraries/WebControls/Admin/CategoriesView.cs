using System;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Web.UI.Backend;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.ContentViewFiltering;

namespace Telerik.Libraries.WebControls.Admin
{
	/// <summary>
	/// User control for Libraries Categories.
	/// </summary>
	public class CategoriesView : Telerik.Cms.Engine.WebControls.Admin.CategoriesView<LibrariesControlPanel>
	{
		/// <summary>
		/// Kept const because the WebSysTemplate attribute below needs a compile-time constant, and
		/// LayoutTemplateName returns the same value.
		/// </summary>
		public const string librariesCategoriesTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.CategoriesView.ascx";

		private string layoutTemplatePath;

		/// <summary>
		/// Gets the name of the layout template.
		/// </summary>
		/// <value>The name of the layout template.</value>
		protected override string LayoutTemplateName
		{
			get
			{
				return librariesCategoriesTemplateName;
			}
		}

		/// <summary>
		/// Gets or sets the layout template path.
		/// </summary>
		/// <value>The layout template path.</value>
		[WebSysTemplate(librariesCategoriesTemplateName, "CategoriesView_Template_Desc", "/Libraries/", false, "2008-11-27")]
		public override string LayoutTemplatePath
		{
			get
			{
				return layoutTemplatePath;
			}
			set
			{
				layoutTemplatePath = value;
			}
		}

		public override System.Guid[] ParentIDs
		{
			get
			{
				// Always a single element, the current ParentId, whatever was last assigned
				// through the setter.
				return new System.Guid[] { ParentId };
			}
			set
			{
				base.ParentIDs = value;
			}
		}

		/// <summary>
		/// Opens the category content.
		/// </summary>
		/// <param name="categoryId">The category id.</param>
		protected override void OpenContent(System.Guid categoryId)
		{
			// Added before the base call so the opened content is limited to items whose ParentID
			// equals this view's ParentId.
			FilterBuilder.AddFilter(new ContentFilterStatement("ParentID", ParentId.ToString(), ContentFilter.Condition.Equal, ContentFilter.JoinType.And));

			base.OpenContent(categoryId);
		}

		protected override void RedirectOnOpenContent(string filterExpr)
		{
			base.NavigateHostCommand<LibraryItemsView>(filterExpr, ParentId.ToString(), string.Empty);
		}
	}
}
