using System;
using System.Text;
using System.Web;
using System.Security.Permissions;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using Telerik.Framework;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.ContentViewFiltering;
using System.Xml.XPath;
using Telerik.Cms.Engine.WebControls;
using Telerik.Libraries.WebControls;
using Telerik.Libraries.MediaProvider;
using Telerik.Web;
using Telerik.Cms.Web.UI;
using Telerik.Framework.Web.Design;
using System.Web.UI.SilverlightControls;

namespace Telerik.Libraries.WebControls
{
    /// <summary>
    /// A ContentView over library items. Unless the filter already names parent libraries, it shows
    /// only items from libraries whose type matches GetLibraryType. Its filter is built lazily,
    /// once, from the "#filter" marker.
    /// </summary>
    public class VideoBase : ContentView
	{
		#region Data Source Providers Only

		/// <summary>
		/// Gets and sets the name of the providers that is used for populating the data on the control.
		/// </summary>
		/// <remarks>This property is available only if current control is <see cref="CmsDataSourceMode.Filtered"/>
		/// or <see cref="CmsDataSourceMode.FilteredSelect"/></remarks>
		public override string ProviderName
		{
			get
			{
				// The getter reads the "ProviderName" ViewState entry directly, while the setter
				// goes through the base. When nothing is stored, the library manager's default
				// provider is returned.
				object providerName = this.ViewState["ProviderName"];
				if (providerName != null)
				{
					return (string)providerName;
				}

				return LibraryManager.DefaultContentProvider;
			}
			set
			{
				base.ProviderName = value;
			}
		}

		#endregion

		#region Properties
		#region ContentKeys

		/// <summary>
		/// Gets or sets the query string key with which the id of the item to display is passed.
		/// If this key is not present in the query string the first content item is being displayed.
		/// </summary>
		[Category("QueryString Keys")]
		public override string ContentItemKey
		{
			get
			{
				object result = ViewState["ContentItemKey"];
				// A null entry, whether stored or absent, gives the default key "VideoItem".
				if (result == null)
					return "VideoItem";
				return (string)result;
			}

			set
			{
				ViewState["ContentItemKey"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the query string key with which the provider in which contains the content to display is passed.
		/// </summary>
		[Category("QueryString Keys")]
		public override string ContentProviderKey
		{
			get
			{
				object result = ViewState["ContentProviderKey"];
				if (result == null)
					return "VideoProv";
				return (string)result;
			}
			set
			{
				ViewState["ContentProviderKey"] = value;
			}
		}
		#endregion

		/// <summary>
		/// "#filter" marks a filter that has not been built yet, and EnsureFilter replaces it. The
		/// field travels in control state, so a postback restores the built value instead of
		/// building it again.
		/// </summary>
		private string filterExpression = "#filter";

		/// <summary>
		/// Gets or sets the filter expression of the control.
		/// </summary>
		/// <remarks>This property is obsolete. Please use <see cref="FilterExpressions"/>.
		/// </remarks>
		public override string FilterExpression
		{
			get
			{
				// Reading builds the filter first. Setting any other value beforehand therefore
				// stops the legacy and publication-date filters from being built, and setting
				// "#filter" makes the next read build them.
				EnsureFilter();
				return this.filterExpression;
			}
			set
			{
				this.filterExpression = value;
			}
		}

		#endregion

		#region Overrides
		#region LoadControlState
		/// <summary>
		/// Loads control state information saved in the <see cref="M:System.Web.UI.Control.SaveControlState"/> method.
		/// </summary>
		/// <param name="savedState">An object that represents the control state to restore. The object must have been saved by the <see cref="M:System.Web.UI.Control.SaveControlState"/> method.</param>
		protected override void LoadControlState(object savedState)
		{
			// With no saved state the field keeps "#filter", and the filter is built anew.
			if (savedState != null)
			{
				// Slot 0 holds the base state and slot 1 the filter expression. SaveControlState
				// writes the same layout.
				object[] myState = (object[])savedState;
				base.LoadControlState(myState[0]);
				this.filterExpression = (string)myState[1];
			}
		}
		#endregion

		#region SaveControlState
		/// <summary>
		/// Saves any server control state changes that have occurred since the time the page was last posted back to the server.
		/// </summary>
		/// <returns>
		/// Returns the server control's current state. If there is no state associated with the control, this method returns null.
		/// </returns>
		protected override object SaveControlState()
		{
			object[] myState = new object[2];
			myState[0] = base.SaveControlState();
			myState[1] = this.filterExpression;

			return myState;
		}
		#endregion

		#region Create Child Controls
		/// <summary>
		/// Creates the child controls.
		/// </summary>
		protected override void CreateChildControls()
		{
			// EnsureFilter must run before the base because it sets ChildControlsCreated to false.
			// If it ran afterwards, the children would be created a second time.
			EnsureFilter();
			base.CreateChildControls();
		}
		#endregion
		#endregion

		#region Private Methods
		/// <summary>
		/// Sets the meta data for a single item: the Silverlight player "playerHost" gets the item's address, name and description.
		/// </summary>
		/// <param name="itemContainer"></param>
		/// <param name="contentItem"></param>
		protected virtual void SetSingleItemMetadata(Control itemContainer, IContent contentItem)
		{
			Silverlight videoPlayer = this.FindContentViewControl("playerHost", itemContainer) as Silverlight;
			if (videoPlayer != null)
			{
				// The template's InitParameters serves as a format string: {0} gets the absolute
				// content URL, {1} the Name and {2} the Description. For example,
				// "url={0},title={1}" becomes "url=<content URL>,title=<Name>". Any other brace in
				// it throws FormatException. Once filled, no placeholders are left for a second
				// call.
				videoPlayer.InitParameters = string.Format(videoPlayer.InitParameters, GetContentUrl(contentItem), contentItem.GetMetaData("Name"), contentItem.GetMetaData("Description"));
			}
		}

		/// <summary>
		/// Sets the meta data for a list of items
		/// </summary>
		/// <param name="itemContainer"></param>
		/// <param name="contentItem"></param>
		protected virtual void SetListMetadata(Control itemContainer, IContent contentItem)
		{
		}

		/// <summary>
		/// Sets the Author's name as MetaData on the control in its template.
		/// </summary>
		/// <param name="itemContainer">The item container.</param>
		/// <param name="contentItem">The content item for the current item.</param>
		protected override void SetItemMetadata(Control itemContainer, IContent contentItem)
		{
			base.SetItemMetadata(itemContainer, contentItem);

			ITextControl uploadDateControl = this.FindContentViewControl("UploadDate", itemContainer) as ITextControl;
			ITextControl authorControl = this.FindContentViewControl("Author", itemContainer) as ITextControl;
			ITextControl descriptionControl = this.FindContentViewControl("Description", itemContainer) as ITextControl;
			ITextControl authorWrapControl = this.FindContentViewControl("AuthorWrap", itemContainer) as ITextControl;

			// This is a direct cast, so a control named "title" that is not a Literal throws. The
			// lookups above return null instead.
			Literal titleLabel = (Literal)FindContentViewControl("title", itemContainer);

			if (authorControl != null)
			{
				// Author must be a string. A null or empty author hides the control rather than
				// leaving the template's text.
				string author = (string)contentItem.GetMetaData("Author");

				if (!string.IsNullOrEmpty(author))
				{
					authorControl.Text = author;
				}
				else
				{
					((Control)authorControl).Visible = false;
				}
			}

			if (uploadDateControl != null)
			{
				DateTime publishDate;
				// Publication_Date, when set, must be a DateTime; without it the creation date is
				// used. Either one is printed in the current culture's default format.
				if (contentItem.GetMetaData("Publication_Date") != null)
				{
					publishDate = (DateTime)contentItem.GetMetaData("Publication_Date");
				}
				else
				{
					publishDate = contentItem.DateCreated;
				}
				uploadDateControl.Text = publishDate.ToString();
			}

			if (titleLabel != null)
			{
				titleLabel.Text = (string)contentItem.GetMetaData("Name");
			}

			if (descriptionControl != null)
			{
				// Same rule as Author: a null or empty description hides the control.
				string description = (string)contentItem.GetMetaData("Description");

				if (string.IsNullOrEmpty(description))
				{
					((Control)descriptionControl).Visible = false;
				}
				else
				{
					descriptionControl.Text = description;
				}
			}

			// In List or SinglePreferListIfSet mode with no item id, list metadata is applied. Any
			// item id gives single-item metadata. In other modes with no item id, neither is
			// applied.
			if ((this.BehaviorMode == BehaviorModes.List
				|| this.BehaviorMode == BehaviorModes.SinglePreferListIfSet) && this.itemId == Guid.Empty)
			{
				SetListMetadata(itemContainer, contentItem);
			}
			else if (this.itemId != Guid.Empty)
			{
				SetSingleItemMetadata(itemContainer, contentItem);
			}
		}

		/// <summary>
		/// Gets the library type.
		/// </summary>
		/// <returns></returns>
		virtual protected string GetLibraryType()
		{
			// Derived controls return their library type here. GetDataSoruce uses it to choose the
			// parent libraries when the filter names none.
			return string.Empty;
		}

		/// <summary>
		/// Gets the default name of the data provider.
		/// </summary>
		/// <returns></returns>
		protected override string GetDefaultContentProvider()
		{
			return LibraryManager.DefaultContentProvider;
		}

		/// <summary>
		/// Creates the data source for corresponding <see cref="P:BehaviorMode"/> 
		/// using <see cref="P:ContentFilter"/> and  <see cref="P:Sortings"/> properties
		/// </summary>
		/// <returns>
		/// Returns the fetched content items as IList.
		/// </returns>
		protected override IList CreateDataSource()
		{
			// This is the unpaged path. An empty result shows the "noItem" panel.
			IList list = GetDataSoruce(GetContentStartIndex(), GetPageSize(), false);
			ShowMessage(list);
			return list;
		}

		/// <summary>
		/// Creates the data source overload for the corresponding <see cref="P:BehaviorMode"/> 
		/// using <see cref="P:ContentFilter"/>, <see cref="P:Sortings"/> and will call the 
		/// <see cref="M:SelectAllContent(int startIndex, int itemsPerPage, bool retrieveTotalCount)"/> overload method
		/// where explicit <see cref="T:startIndex"/> and <see cref="T:itemsPerPage"/> parameters can be set.
		/// </summary>
		/// <param name="startIndex">The start index.</param>
		/// <param name="itemsPerPage">The items per page.</param>
		/// <returns></returns>
		protected override IList CreateDataSource(int startIndex, int itemsPerPage)
		{
			IList list = GetDataSoruce(startIndex, itemsPerPage, true);
			ShowMessage(list);
			return list;
		}

		/// <summary>
		/// Gets the URL of the single item page for the given content item.
		/// </summary>
		/// <returns>
		/// Returns the item URL, resolved by the language service when one is available.
		/// </returns>
		protected override string GetItemUrl(Telerik.Cms.Engine.IContent contentItem, string singleItemUrl)
		{
			// Example: base URL "~/Lib/<id>.sflb?p=1" on page "/videos.aspx" gives
			// "/videos/Lib/<id>.aspx?p=1". The query is saved first because cutting at the first
			// '.' drops it.
			string url = base.GetItemUrl(contentItem, singleItemUrl, false);
			string queryString = string.Empty;

			int index = url.IndexOf('?');
			if (index != -1)
			{
				queryString = url.Substring(index, (url.Length - index));
			}

			index = url.IndexOf('.');
			if (index != -1)
			{
				url = url.Substring(0, index) + ".aspx";
			}

			// An empty singleItemUrl places the item under the current page's path.
			string sUrl = singleItemUrl;
			if (string.IsNullOrEmpty(sUrl) && CmsContext.CurrentUrl != null)
				sUrl = CmsContext.CurrentUrl.Path;

			// Drops the page's extension, or failing that its query, so the item path can be
			// appended beneath the page.
			int i = sUrl.LastIndexOf('.');
			if (i != -1)
			{
				sUrl = sUrl.Substring(0, i);
			}
			else
			{
				//it does not contain extension, but it may contain query string
				i = sUrl.IndexOf('?');
				if (i != -1)
					sUrl = sUrl.Substring(0, i);
			}

			// TrimStart turns "~/Lib/..." into "/Lib/...". Removing the page's trailing slash
			// keeps the join from producing "//".
			sUrl = VirtualPathUtility.RemoveTrailingSlash(sUrl) + url.TrimStart('~') + queryString;

			// Without a language service, the URL is returned as built.
			IUrlService langService = UrlServices.GetLanguageService();
			if (langService != null)
			{
				sUrl = langService.ResolveLanguageUrl(sUrl);
			}

			return sUrl;
		}

		/// <summary>
		/// Gets the IDs of the libraries whose TypeName match the parameter
		/// </summary>
		/// <param name="typeName">Name of the type.</param>
		/// <param name="isEquial">if set to <c>true</c> then libraries of a TypeName equal to passed parameter are retrieved. If set to <c>false</c> libraries not of that type are returned.</param>
		/// <returns></returns>
		protected Guid[] GetParentIDsByTypeName(string typeName, bool isEquial)
		{
			// Entries that are not ILibrary are skipped. If no library matches, the result is an
			// empty array.
			List<Guid> result = new List<Guid>();
			//--Load All Libraries of TypeName
			LibraryManager manager = new LibraryManager(ProviderName);
			IList list = manager.GetAllLibraries(typeName, isEquial);

			//--Filter by ParentID
			IEnumerator listEnum = list.GetEnumerator();
			while (listEnum.MoveNext())
			{
				ILibrary libItem = listEnum.Current as ILibrary;
				if (libItem != null)
				{
					result.Add(libItem.ID);
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// Indicates whether this <see cref="VideoBase"/> control renders the contents of its libraries.
		/// </summary>
		/// <remarks>
		/// If the property is set to true then the <see cref="T:LibraryModueleAclProperty"/> is used instead of the <see cref="T:CmsModuleAclProperty"/>.
		/// </remarks>
		protected override bool LibraryContent
		{
			get { return true; }
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Gets the absolute URL for the this SF 3.7 instance.
		/// </summary>
		/// <returns>Returns the absolute URL for the this SF 3.7 instance e.g http://localhost:1080/Sitefinity."</returns>
		protected string GetAbsoluteUrl()
		{
			int portNumber = this.Context.Request.Url.Port;
			StringBuilder result = new StringBuilder();
			result.Append(this.Context.Request.Url.Scheme + "://");
			result.Append(VirtualPathUtility.RemoveTrailingSlash(this.Context.Request.Url.Host));
			if (!this.Context.Request.Url.IsDefaultPort)
			{
				result.Append(":");
				result.Append(portNumber);
			}
			result.Append(this.Context.Request.ApplicationPath);

			string siteUrl = result.ToString();
			siteUrl = VirtualPathUtility.RemoveTrailingSlash(siteUrl);

			return siteUrl;
		}

		private void EnsureFilter()
		{
			if (this.filterExpression == "#filter")
			{
				// The marker is cleared before building. Reads of FilterExpression made during the
				// build then find no marker and do not reenter EnsureFilter.
				this.filterExpression = string.Empty;

				this.BuildFilterFromLegacyProperties();

				SetPublicationExpirationFilter();

				base.BuildFilterFromLegacyProperties();
				// Children created before the filter existed are marked for re-creation.
				base.ChildControlsCreated = false;
			}
		}

		/// <summary>
		/// Adds a range on the provider's publication date field. With CurrentDate D, it keeps
		/// items dated after D up to D plus one day. Otherwise, with DateFrom F, it keeps items
		/// dated after F up to F plus one month, capped at now. With neither, it keeps only items
		/// dated before now. CurrentDate takes precedence over DateFrom.
		/// </summary>
		public void SetPublicationExpirationFilter()
		{
			//--Build Expires filter on front-end
			ContentFilterBuilder authorBuilder = new ContentFilterBuilder(this);

			string dateField = LibraryManager.ContentSettings[this.ProviderNameImpl].PublicationDateField;
			if (this.CurrentDate != null)
			{
				DateTime compareDate = this.CurrentDate.Value.AddDays(1);
				authorBuilder.AddFilter(new MetaSearchInfo(MetaValueTypes.DateTime, dateField, CurrentDate.Value, SearchCondition.GreaterThan));
				authorBuilder.AddFilter(new MetaSearchInfo(MetaValueTypes.DateTime, dateField, compareDate, SearchCondition.LessThanEqual));
			}
			else if (this.DateFrom != null)
			{
				DateTime dateTo = this.DateFrom.Value.AddMonths(1);
				// The cap keeps items with a future publication date out of the month range.
				if (dateTo > DateTime.Now)
				{
					dateTo = DateTime.Now;
				}

				authorBuilder.AddFilter(new MetaSearchInfo(MetaValueTypes.DateTime, dateField, DateFrom.Value, SearchCondition.GreaterThan));
				authorBuilder.AddFilter(new MetaSearchInfo(MetaValueTypes.DateTime, dateField, dateTo, SearchCondition.LessThanEqual));
			}
			else
			{
				authorBuilder.AddFilter(new MetaSearchInfo(MetaValueTypes.DateTime, dateField, "#now", SearchCondition.LessThan));
			}
		}

		/// <summary>
		/// Shows the message.
		/// </summary>
		/// <param name="list">The list.</param>
		private void ShowMessage(IList list)
		{
			// The panel is shown only for an empty result with a list container. The lookup casts
			// straight to Panel, so a "noItem" control of another type throws.
			if (list.Count == 0 && ListContainer != null)
			{
				Panel noItem = (Panel)FindControlFromThisContainter("noItem");
				if (noItem != null)
					noItem.Visible = true;
			}
		}

		/// <summary>
		/// Gets the content URL.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <returns>Returns the content URL.</returns>
		private string GetContentUrl(IContent content)
		{
			string siteUrl = GetAbsoluteUrl();
			siteUrl = siteUrl + "/" + content.UrlWithExtension.TrimStart('~', '/');

			return siteUrl;
		}

		/// <summary>
		/// Finds the control from this container by its ID.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns>Returns the found control.</returns>
		private Control FindControlFromThisContainter(string id)
		{
			// Searches only the direct children of the list container's first control, not deeper.
			// The list container must have at least one child, or the indexer throws.
			Control container = ListContainer.Controls[0];
			Control control = null;

			if (container != null)
			{
				foreach (Control item in container.Controls)
				{
					if (item.ID == id)
					{
						control = item;
						break;
					}
				}
			}

			return control;
		}

		private IList GetDataSoruce(int startIndex, int itemsPerPage, bool callOverload)
		{
			ContentFilterBuilder builder = GetFilterBuilder();

			//well we have no api support for filtering of parent by values as three library types reside in the same table user provider strings
			//--Build TypeName filter for parent ID's
			Guid[] parentIDs = builder.ParseParentsFilter();
			// When the filter already names parent libraries, it is used unchanged. Otherwise the
			// query is limited to libraries of GetLibraryType.
			if (parentIDs.Length == 0)
			{
				Guid[] ids = GetParentIDsByTypeName(GetLibraryType(), true); // get parents with type name equal to the library type
				StringBuilder sb = new StringBuilder();
				foreach (Guid id in ids)
				{
					// Builds "id1, id2, " and the trailing ", " is removed below, so two ids give
					// "id1, id2". A length of 2 or less means no id was added. With no library of
					// this type there can be no items, so an empty list is returned without a
					// query.
					sb.AppendFormat("{0}, ", id);
				}
				//remove last comma in representation
				if (sb.Length > 2)
				{
					sb.Remove(sb.Length - 2, 2);
					builder.AddFilter(new ContentFilterStatement("ParentID", sb.ToString(), ContentFilter.Condition.IsIn, ContentFilter.JoinType.And));
					// callOverload selects the base's paged overload, which keeps the caller's
					// start index and page size.
					if (callOverload)
						return base.CreateDataSource(startIndex, itemsPerPage);
					else
						return base.CreateDataSource();
				}
				else//if no parents there's no videos therefore empty list
					return new List<object>();
			}
			else
			{
				if (callOverload)
					return base.CreateDataSource(startIndex, itemsPerPage);
				else
					return base.CreateDataSource();
			}
		}

		#endregion
	}
}
