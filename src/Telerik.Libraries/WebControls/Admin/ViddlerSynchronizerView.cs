using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Telerik.Cms.Web.UI;
using Telerik.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using Telerik.Libraries.MediaProvider;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms;
using Telerik.Cms.Engine;
using Telerik.Framework;
using Telerik.Libraries.MediaProvider.Configuration;
namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Lists the user's videos from Media for the current ParentId. It marks each video as synced
    /// when a content item with a matching PermaLink exists, and it saves the checked videos as
    /// content.
    /// </summary>
    public class ViddlerSynchronizerView : ViewModeControl<LibrariesControlPanel>
    {
        #region Private Fields
        /// <summary>
        /// The path to the template that will be loaded depending on the layout type.
        /// </summary>
        private string layoutTemplatePath;

        /// <summary>
        /// Enable the control to load optional fields from the web.config
        /// </summary>
        private bool loadOptional = false;

        /// <summary>
        /// The grid with the libraries 
        /// </summary>
        RadGrid videoListGrid;
        /// <summary>
        /// The search button for the libraries
        /// </summary>
        IButtonControl searchButton;
        /// <summary>
        /// The search box for searching libraries
        /// </summary>
        IEditableTextControl searchBox;

        /// <summary>
        /// The synchronize button for the videos
        /// </summary>
        IButtonControl synchronizeButton;

        /// <summary>
        /// Message label
        /// </summary>
        MessageControl msgCtrl;
        /// <summary>
        /// the item check box
        /// </summary>
        ICheckBoxControl itemCheckBox;

        ICheckBoxControl headerCheckBox;

        public const String ViddlerSynchronizerTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.ViddlerVideoSynchronizer.ascx";

        /// <summary>
        /// Gets the name of the layout template to be used if the template name is not specified.
        /// </summary>
        /// <value>The name of the layout template.</value>
        protected override string LayoutTemplateName
        {
            get { return ViddlerSynchronizerTemplateName; }
        }

        /// <summary>
        /// Gets or sets the path of the layout template that should be used. If this
        /// property is set the LayoutTemplateName property is being ignored.
        /// </summary>
        /// <value>The layout template path.</value>
        [WebSysTemplateAttribute(
           ViddlerSynchronizerTemplateName,
           "ViddlerSynchronizerView_Template_Desc",
            "/Libraries/",
           false,
           "2008-11-27"
       )]
        public override string LayoutTemplatePath
        {
            get { return this.layoutTemplatePath; }
            set { this.layoutTemplatePath = value; }
        }
        #endregion
        private bool gridLoaded = false;
        /// <summary>
        /// The layout must match SaveControlState: slot 0 holds gridLoaded.
        /// </summary>
        protected override void LoadControlState(object savedState)
        {
            object[] savedStates = (object[])savedState;
            gridLoaded = (bool)savedStates[0];
        }
        protected override object SaveControlState()
        {
            object[] savedStates = new object[1];
            savedStates[0] = gridLoaded;            
            return savedStates;
        }
        #region Protected Properties
        /// <summary>
        /// The grid is looked up once and then cached in the field.
        /// </summary>
        public RadGrid VideoListGrid
        {
            get
            {
                if (this.videoListGrid == null)
                {
                    this.videoListGrid = this.Container.GetControl<RadGrid>("grdVideoList", true);
                }
                return this.videoListGrid;
            }
        }
        /// <summary>
        /// gets the search button for the pages
        /// </summary>
        public IButtonControl SearchButton
        {
            get
            {
                if (this.searchButton == null)
                {
                    this.searchButton = this.Container.GetControl<IButtonControl>("btnSearch", false);
                }
                return this.searchButton;
            }
        }

        /// <summary>
        /// sync button for the pages
        /// </summary>
        public IButtonControl SynchronizeButton
        {
            get
            {
                if (this.synchronizeButton == null)
                {
                    this.synchronizeButton = this.Container.GetControl<IButtonControl>("btnSync", true);
                }
                return this.synchronizeButton;
            }
        }
        /// <summary>
        /// the item check box
        /// </summary>
        public ICheckBoxControl ItemCheckBox
        {
            get
            {
                if (this.itemCheckBox == null)
                {
                    this.itemCheckBox = this.Container.GetControl<ICheckBoxControl>("itemCheckBox", true);
                }
                return this.itemCheckBox;
            }
        }
        /// <summary>
        /// the header check box
        /// </summary>
        public ICheckBoxControl HeaderCheckBox
        {
            get
            {
                if (this.headerCheckBox == null)
                {
                    this.headerCheckBox = this.Container.GetControl<ICheckBoxControl>("headerCheckBox", false);
                }
                return this.headerCheckBox;
            }
        }
        /// <summary>
        /// Message label
        /// </summary>
        public MessageControl MessageControl
        {
            get
            {
                if (this.msgCtrl == null)
                {
                    this.msgCtrl = this.Container.GetControl<MessageControl>("messageCtrl", false);
                }
                return this.msgCtrl;
            }
        }
        /// <summary>
        /// The search box for the pages
        /// </summary>
        public IEditableTextControl SearchBox
        {
            get
            {
                if (this.searchBox == null)
                {
                    this.searchBox = this.Container.GetControl<IEditableTextControl>("searchWords", false);

                }
                return this.searchBox;


            }

        }

        /// <summary>
        /// Gets the library manager.
        /// </summary>
        /// <value>The library manager.</value>
        public LibraryManager Manager
        {
            get
            {
                return this.Host.LibManager;
            }
        }
        #endregion
        /// <summary>
        /// override so that we may use the provider name from the url.
        /// </summary>
        protected override string AdditionalTemplateKey
        {
            get
            {
                return Host.LibManager.Provider.Name;
            }
        }

        protected override void InitializeControls(System.Web.UI.Control viewContainer)
        {
            //initialize the control

            this.SearchButton.Command += new CommandEventHandler(this.SearchButton_Command);
            this.SynchronizeButton.Command += new CommandEventHandler(this.SynchronizeButton_Command);
            this.VideoListGrid.ItemDataBound += new GridItemEventHandler(VideoListGrid_ItemDataBound);
            VideoListGrid.NeedDataSource += new GridNeedDataSourceEventHandler(VideoListGrid_NeedDataSource);
            // Data is bound on every initialization; NeedDataSource rebinds when the grid asks for
            // data again.
            BindData();
        }

        void VideoListGrid_NeedDataSource(object source, GridNeedDataSourceEventArgs e)
        {
            BindData();
        }
        void BindData()
        {
            try
            {
                // Media is disposed as soon as GetMyVideos returns, and the returned list stays as
                // the grid's data source.
                using (Media videoMedia = new Media(ParentId, Manager.Provider.Name))
                {
                    VideoListGrid.DataSource = videoMedia.GetMyVideos(SearchBox.Text.Trim());
                }
            }
            catch(Exception ex)
            {
                MessageControl.Message = ex.Message;
                MessageControl.Mode = MessageMode.Error;
            }
        }
        #region Button commands
        /// <summary>
        /// Event for clicking the synchronize button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SynchronizeButton_Command(object sender, CommandEventArgs e)
        {
            try
            {
                //check if the item is checked
                foreach (GridItem item in VideoListGrid.Items)
                {
                    CheckBox checkBox = (CheckBox)item.FindControl("itemCheckBox");
                    if (checkBox.Checked)
                    {
                        // A fresh Media is opened and GetMyVideos is queried again for each
                        // checked row. The element is picked by DataSetIndex, so it relies on the
                        // same search text and order that filled the grid.
                        using (Media videoMedia = new Media(ParentId, Manager.Provider.Name))
                        {
                            //get the video element from the current item
                            //this is the element that has been marked to be synced
                            MediaElement element = videoMedia.GetMyVideos(SearchBox.Text.Trim())[item.DataSetIndex];
                            //get any matching content items for this video
                            //we used permalink as the filter, we must have GetMyVideos use permalink as the value of url
                            IList contentItems = GetItemList(element);
                            IContent content=null;
                            //if the video is already in the database we will 
                            //just be adding mediaelement, if it's not we'll create a new 
                            //content to add the element to
                            if (contentItems.Count > 0)
                            {
                                //get the staged content from the database
                                content = Manager.GetStagedContent(((IContent)contentItems[0]).ID);
                            }
                            else
                            {
                                //the video does not exist, create a new video to hold the media element
                                content = Manager.CreateContent("video/x-flv");
                                //make it dependant to the current category, so it will show in list
                                content.ParentID = ParentId;
                            }
                            // The element is applied to the content before saving, both for new
                            // content and for existing staged content.
                            videoMedia.SetVideo(content, element);
                            //save the content to database
                            Manager.SaveContent(content);
                            //set control message to be shown for the user
                            MessageControl.Message = "Video(s) have been synced successfully.";
                            MessageControl.Mode = MessageMode.Success;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The first exception stops the loop, and items saved before it stay saved.
                MessageControl.Message = ex.Message;
                MessageControl.Mode = MessageMode.Error;
            }
            //rebind the grid
            VideoListGrid.Rebind();
        }
        private IList GetItemList(MediaElement element)
        {
            // The range 0 to int.MaxValue returns every match. Matches are filtered by PermaLink
            // equal to the element URL and limited to ParentId.
            IList contentItems = Manager.GetContent(0, int.MaxValue, new IMetaSearchInfo[] { new MetaSearchInfo(MetaValueTypes.ShortText, "PermaLink", element.Url) }, new Guid[] { ParentId });
            return contentItems;
        }
        /// <summary>
        /// This is the search button for pages, 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchButton_Command(object sender, CommandEventArgs e)
        {
            using (Media media = new Media(ParentId, Manager.Provider.Name))
            {
                VideoListGrid.DataSource = media.GetMyVideos(SearchBox.Text.Trim());
                VideoListGrid.DataBind();
            }
        }
        #endregion
        void VideoListGrid_ItemDataBound(object sender, GridItemEventArgs e)
        {
            if (e.Item.ItemType == GridItemType.Item || e.Item.ItemType == GridItemType.AlternatingItem)
            {
                MediaElement item = (MediaElement)e.Item.DataItem;
                if (item != null)
                {
                    Image img = (Image)e.Item.FindControl("thumbVideo");
                    Label lblTitle = (Label)e.Item.FindControl("title");
                    Label lblDesc = (Label)e.Item.FindControl("description");

                    Label lblSynced = (Label)e.Item.FindControl("lblSynced");
                    Label lblNotSynced = (Label)e.Item.FindControl("lblNotSynced");
                    //hide the labels initially
                    lblNotSynced.Visible = lblSynced.Visible = false;
                    //get item list is actually checking based on permalink url
                    //so it's more accurate to check if the item exist in the database
                    IList records = GetItemList(item);
                    if(records.Count>0)
                    {                        
                        lblSynced.Visible = true;
                    }
                    else
                    {                        
                        lblNotSynced.Visible = true;
                    }
                    img.ImageUrl = item.ThumbUrl;
                    lblDesc.Text = item.Description;
                    lblTitle.Text = item.Title;
                }
            }

        }
    }
}
