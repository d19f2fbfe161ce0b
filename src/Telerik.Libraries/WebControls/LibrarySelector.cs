/*
 * Lets a user tick library folders in a repeater and reports when the ticked set changes on
 * postback. CreateChildControls picks the content provider from the hosting gallery, download list
 * or video control, then hooks item binding, where each checkbox gets its library ID in a ParentID
 * attribute and is ticked if that ID is in Value. Registering for postback in OnPreRender makes
 * ASP.NET call LoadPostData, which compares the ticked IDs with those recorded at binding and,
 * when they differ, leads to the Changed event.
 */
using System;
using System.Collections.Generic;

using System.Web.UI;
using System.Web.UI.WebControls;

using Telerik.Cms;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls;

namespace Telerik.Libraries.WebControls
{
    public class LibrarySelector : BaseGuidSelector, IPostBackDataHandler
    {
        #region Private members

        /// <summary>
        /// Library type given to the second constructor; the parameterless constructor leaves it at
        /// its default value.
        /// </summary>
        LibraryType libraryType;

        #endregion

        #region Events

        public event ChangedEventHandler Changed;


        /// <summary>
        /// Re-raised for every repeater item after the checkbox setup, including header, footer and
        /// other item types.
        /// </summary>
        public event EventHandler<RepeaterItemEventArgs> ItemDataBound;

        #endregion


        #region Constructors

        public LibrarySelector()
            : base()
        {
        }

        public LibrarySelector(LibraryType libraryType)
        {
            this.libraryType = libraryType;
        }
        
        #endregion


        #region Overrides

        protected override void CreateChildControls()
        {
            // The provider follows the hosting control when it is a download list, image gallery
            // or video; other hosts keep the current ProviderName.
            if (this.TypeContainer != null)
            {
                if (this.TypeContainer is DownloadList)
                {
                    this.ProviderName = (this.TypeContainer as DownloadList).ProviderName;
                }
                else if (this.TypeContainer is ImageGallery)
                {
                    this.ProviderName = (this.TypeContainer as ImageGallery).ProviderName;
                }
                else if (this.TypeContainer is Video)
                {
                    this.ProviderName = (this.TypeContainer as Video).ProviderName;
                }
            }

            if (string.IsNullOrEmpty(this.ProviderName))
                this.ProviderName = LibraryManager.DefaultContentProvider;

            // The manager is replaced only when missing or bound to another provider, so a
            // matching manager is reused.
            if (this.Manager == null || (this.Manager as LibraryManager).Provider.Name != this.ProviderName)
            {
                this.Manager = new LibraryManager(this.ProviderName);
            }

            base.CreateChildControls();
            // Hooked after the base call, so the repeater must exist by then.
            this.Container.RepeaterControl.ItemDataBound += new RepeaterItemEventHandler(this.RepeaterControl_ItemDataBound);
        }

        protected override Guid GetItemId(object item)
        {
            // Data items are expected to be ILibrary; a null item yields Guid.Empty.
            if (item != null)
                return (item as ILibrary).ID;
            return Guid.Empty;
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Registering on every request makes ASP.NET call LoadPostData on the next postback
            // even if no form field matches this control.
            this.Page.RegisterRequiresPostBack(this);
            base.OnPreRender(e);
        }

        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
            {
                this.Changed(this, e);
            }
        }

        protected virtual void OnItemDataBound(RepeaterItemEventArgs e)
        {
            if (this.ItemDataBound != null)
            {
                this.ItemDataBound(this, e);
            }
        }

        #endregion


        #region IPostBackDataHandler

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            List<Guid> postedIds = new List<Guid>();
			// Collects the IDs of ticked checkboxes; a checkbox without a ParentID attribute is
			// ignored, and a missing checkbox throws.
			if (this.Container.RepeaterControl != null)
			{
				foreach (RepeaterItem item in this.Container.RepeaterControl.Items)
				{
					if (item.ItemType == ListItemType.Item ||
						item.ItemType == ListItemType.AlternatingItem)
					{
						CheckBox selectedCheckbox = (CheckBox) item.FindControl("selectedCheckbox");

						if (selectedCheckbox == null)
							throw new Exception(string.Format(Resources.Messages.CannotFindControl, "selectedCheckbox", "repeater ItemTemplate"));

						if (selectedCheckbox.Attributes["ParentID"] != null)
						{
							Guid parnetGroupId = new Guid(selectedCheckbox.Attributes["ParentID"]);
							if (selectedCheckbox.Checked == true)
							{
								postedIds.Add(parnetGroupId);
							}
						}

					}
				}
			}

            // With nothing ticked, a change is reported only if libraries were selected at binding
            // time.
            if (postedIds == null || postedIds.Count == 0)
                return selectedIds != null && selectedIds.Count > 0;


            // Reports a change if the sets differ either way: selected {A, B} and posted {A} pass
            // the first loop, but the second finds B missing and returns true; order and
            // duplicates do not matter.
            foreach (Guid postedId in postedIds)
                if (!selectedIds.Contains(postedId))
                {
                    return true;
                }

            foreach (Guid actualId in selectedIds)
                if (!postedIds.Contains(actualId))
                {
                    return true;
                }

            return false;
        }

        public void RaisePostDataChangedEvent()
        {
            this.OnChanged(EventArgs.Empty);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// IDs selected when the repeater was bound, copied from Value; LoadPostData compares the
        /// posted ticks against it.
        /// </summary>
        List<Guid> selectedIds;

        private void RepeaterControl_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                CheckBox selectedCheckbox = (CheckBox)e.Item.FindControl("selectedCheckbox");

                if (selectedCheckbox == null)
                    throw new Exception(string.Format(Resources.Messages.CannotFindControl, "selectedCheckbox", "repeater ItemTemplate"));


                Guid itemId = this.GetItemId(e.Item.DataItem);

				// The ParentID attribute is what LoadPostData reads to map each tick back to a
				// library ID.
				selectedCheckbox.Attributes.Add("ParentID", itemId.ToString());

                // The list is rebuilt from Value for each bound item, and the checkbox is ticked
                // when its ID is among them.
                this.selectedIds = new List<Guid>(this.Value);
					selectedCheckbox.Checked = this.selectedIds.Contains(itemId);
            }

            this.OnItemDataBound(e);
        }
        #endregion
	}
}
