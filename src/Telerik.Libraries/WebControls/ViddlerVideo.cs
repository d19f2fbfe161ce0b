using System;
using System.Xml;
using System.Web;
using System.Security.Permissions;
using System.Xml.XPath;
using System.Web.UI;
using System.Web.UI.WebControls;

using Telerik.Framework;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.ContentViewFiltering;
using Telerik.Cms.Engine.WebControls;
using Telerik.Libraries.WebControls;
using Telerik.Libraries.MediaProvider;
using Telerik.Libraries.Resources;
using Telerik.Web;
using Telerik.Cms.Web.UI;
using Telerik.Framework.Web.Design;

namespace Telerik.Libraries.WebControls
{
	/// <summary>
	/// This class is used as a dependency content control in the Telerik CMS.
	/// It fetches the content that it displays from the CMS data source, then 
	/// it renders it on a list or offers individual items on their own page.
	/// </summary>
    [ToolboxData("<{0}:ViddlerVideo runat=\"server\"></{0}:ViddlerVideo>")]
    [ControlDesigner("Telerik.Libraries.WebControls.Design.ViddlerVideoDesigner, Telerik.Libraries")]
	public class ViddlerVideo : VideoBase, IEmptyControl
	{
		/// <summary>
		/// Embedded templates, used by the Template*Name properties when no name is set.
		/// </summary>
		private const string ListTemplateName
			= "Telerik.Libraries.Resources.ControlTemplates.Frontend.ListViddlerVideoMaster.ascx";

		private const string DetailsTemplateName
			= "Telerik.Libraries.Resources.ControlTemplates.Frontend.ListViddlerVideoDetails.ascx";

		#region Properties

		private string itemListTemplateName;
		private string singleItemTemplateName;

		/// <summary>
		/// Gets or sets the path of the template containing the master page of the list item.
		/// </summary>
		/// <value>The template path.</value>
		[WebSysTemplate(ListTemplateName, "ViddlerVideo_ListTemplate_Desc", "/Libraries/", true, "2009-02-19")]
		public override string ItemListTemplatePath
		{
			get
			{
				object templatePath = this.ViewState["ItemListTemplatePath"];
				if (templatePath != null)
					return (string)templatePath;

				return null;
			}
			set
			{
				this.ViewState["ItemListTemplatePath"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the path of the template containing the master page of the detail item.
		/// </summary>
		/// <value></value>
		[WebSysTemplate(DetailsTemplateName, "ViddlerVideo_SingleTemplate_Desc", "/Libraries/", true, "2009-02-19")]
		public override string SingleItemTemplatePath
		{
			get
			{
				object templatePath = this.ViewState["SingleItemTemplatePath"];
				if (templatePath != null)
					return (string)templatePath;

				return null;
			}
			set
			{
				this.ViewState["SingleItemTemplatePath"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the embedded viewer for the control (for example My.Namespace.Templates.Template.ascx"). 
		/// </summary>
		/// <value></value>
		/// <remarks>
		/// This template is used only in the case when the details view is rendered where there is no Template folder.
		/// </remarks>
		public override string SingleItemTemplateName
		{
			get
			{
				// Null or empty falls back to the embedded details template, so assigning ""
				// restores the default.
				if (string.IsNullOrEmpty(this.singleItemTemplateName))
					singleItemTemplateName = DetailsTemplateName;

				return singleItemTemplateName;
			}
			set
			{
				singleItemTemplateName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the embedded viewer for the control (for example My.Namespace.Templates.Template.ascx"). 
		/// </summary>
		/// <value>The embedded viewer.</value>
		/// <remarks>
		/// This template is used only in the case when the list is rendered where there is no Template folder.
		/// </remarks>
		public override string ItemListTemplateName
		{
			get
			{
				if (string.IsNullOrEmpty(itemListTemplateName))
					itemListTemplateName = ListTemplateName;

				return itemListTemplateName;
			}
			set
			{
				this.itemListTemplateName = value;
			}
		}
		#endregion

		/// <summary>
		/// Sets the meta data for a single item
		/// </summary>
		/// <param name="itemContainer"></param>
		/// <param name="contentItem"></param>
		protected override void SetSingleItemMetadata(Control itemContainer, IContent contentItem)
		{
			// Only items whose parent library has TypeName "Viddler" get a player. Others render
			// nothing from here.
			ILibrary library = ((ILibraryProvider)this.Manager.Provider).GetLibrary(contentItem.ParentID);
			if (library != null && library.TypeName == "Viddler")
			{
				PlaceHolder viddlerPlaceHolder = (PlaceHolder)FindContentViewControl("viddlerPlaceHolder", itemContainer);
				if (viddlerPlaceHolder != null)
				{
					VideoElement _videoElement = Telerik.Libraries.MediaProvider.XmlToObject<VideoElement>.Deserialize((string)contentItem.Content);
					if (_videoElement != null)
					{
						Panel content = (Panel)FindContentViewControl("content", itemContainer);
						TextBox embedTextBox = (TextBox)FindContentViewControl("EmbedHtml", itemContainer);
						TextBox permaLink = (TextBox)FindContentViewControl("PermaLink", itemContainer);
						// Player width is 437 px unless the "content" panel declares a positive
						// width.
						int width = 437;
						if (content.Width.Value > 0)
							width = (int)content.Width.Value;
						string playerType = content.Attributes["PlayerType"];

						string oembed = _videoElement.Oembed;

						ITextControl viewsCountControl = this.FindContentViewControl("ViewCount", itemContainer) as ITextControl;
						if (viewsCountControl != null)
						{
							viewsCountControl.Text = Convert.ToString(_videoElement.ViewCount);
						}
						Media media = new Media(library.ID, this.ProviderName);

						try
						{
							// A null XmlResolver stops external DTDs or entities being fetched.
							// Loading the stored oembed acts as a parse check: malformed markup
							// sends control to the catch branch, which fetches fresh embed code.
							XmlDocument doc = new XmlDocument();
							doc.XmlResolver = null;
							doc.LoadXml(oembed);

							//create embed HTML
							if (embedTextBox != null)
								embedTextBox.Text = oembed;

							if (permaLink != null)
								permaLink.Text = _videoElement.VideoUrl;
							// Embed code is refetched and stored when the width differs, or when a
							// player type is set and differs case-insensitively from the stored
							// one. Later requests with the same settings reuse the saved markup.
							if ((_videoElement.Width != width)
								|| (!string.IsNullOrEmpty(playerType) && string.Compare(_videoElement.PlayerType, playerType, StringComparison.OrdinalIgnoreCase) != 0))
							{
								//get embeded object for desired width
								oembed = media.GetOembed(_videoElement.VideoUrl, GetPlayer(playerType), width.ToString(), null);

								_videoElement.Oembed = oembed;
								_videoElement.PlayerType = playerType;
								_videoElement.Width = width;

								if (embedTextBox != null)
									embedTextBox.Text = oembed;
								//Save changes
								this.SaveChanges(contentItem, _videoElement);
							}
							content.Controls.Add(new LiteralControl(oembed));
						}
						catch
						{
							// The fallback requests the Simple player at the same width. An empty
							// result shows the not-found message and saves nothing.
							oembed = media.GetOembed(_videoElement.VideoUrl, Telerik.Libraries.MediaProvider.Player.Simple, width.ToString(), null);
							if (string.IsNullOrEmpty(oembed))
							{
								oembed = Telerik.Libraries.Resources.Messages.ViddlerVideoNotFound;
							}
							else
							{
								_videoElement.Oembed = oembed;
								if (embedTextBox != null)
									embedTextBox.Text = oembed;
								//Save changes
								this.SaveChanges(contentItem, _videoElement);
							}
							content.Controls.Add(new LiteralControl(oembed));
						}
					}
				}

			}
		}

		/// <summary>
		/// Gets the library type.
		/// </summary>
		/// <returns></returns>
		override protected string GetLibraryType()
		{
			return "Viddler";
		}

		/// <summary>
		/// Sets the meta data for a list of items
		/// </summary>
		/// <param name="itemContainer"></param>
		/// <param name="contentItem"></param>
		protected override void SetListMetadata(Control itemContainer, IContent contentItem)
		{
			Image videoImage = (Image)this.FindContentViewControl("img", itemContainer);
			Label videoLength = (Label)this.FindContentViewControl("videoLength", itemContainer);

			if ((contentItem.Content is string))
			{
				VideoElement _videoElement = Telerik.Libraries.MediaProvider.XmlToObject<VideoElement>.Deserialize((string)contentItem.Content);
				if (_videoElement != null && videoImage != null)
				{
					videoImage.ImageUrl = _videoElement.ThumbUrl;
				}
				if (videoLength != null && _videoElement != null)
				{
					int secondsLen = _videoElement.LengthInSeconds;
					int minutesLen = secondsLen / 60; //round down, 3min 40sec gives 3
					videoLength.Text = minutesLen.ToString();
				}
			}
		}

		/// <summary>
		/// IsDirty is cleared before serializing, so the saved XML carries false. The write goes to
		/// the staged copy loaded by ID, not to contentItem.
		/// </summary>
		private void SaveChanges(IContent contentItem, VideoElement videoElement)
		{
			videoElement.IsDirty = false;
			IContent item = this.Manager.GetStagedContent(contentItem.ID);
			item.Content = Telerik.Libraries.MediaProvider.XmlToObject<VideoElement>.Serialize(videoElement); ;
			this.Manager.SaveContent(item);
		}

		private static Player GetPlayer(string playerType)
		{
			Player player = Player.Simple;
			if (!string.IsNullOrEmpty(playerType))
			{
				try
				{
					// Capitalizes only the first letter so the name matches the enum member
					// casing, for example "sIMPLE" becomes "Simple". Any parse failure keeps
					// Simple.
					playerType = playerType.Substring(0, 1).ToUpper() + playerType.Substring(1, playerType.Length - 1).ToLower();
					player = (Player)Enum.Parse(typeof(Player), playerType);
				}
				catch { }//simple will be used
			}
			return player;
		}

		#region IEmptyControl Members

		/// <summary>
		/// Gets a value indicating whether this instance is empty.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
		/// </value>
		public bool IsEmpty
		{
			get
			{
				// The control is empty when the content count is zero or less.
				return this.SelectContentCount() <= 0;
			}
		}

		/// <summary>
		/// Sets the empty control default message.
		/// </summary>
		/// <returns></returns>
		public string SetEmptyControlDefaultMessage()
		{
			return Messages.NoViddlerVideo;
		}

		#endregion
	}
}
