using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.SilverlightControls;
using System.Web.UI.WebControls;

using Telerik.Framework;
using Telerik.Framework.Web;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Web.UI;

namespace Telerik.Libraries.WebControls
{
	/// <summary>
	/// Renders one library item through a template. It chooses the image, Viddler, video or
	/// document placeholder from the item and its library.
	/// </summary>
	public class ItemView : GenericContent
	{
		#region Template
		protected class DefaultTemplate : ITemplate
		{
			public void InstantiateIn(Control container)
			{
			}
		}
		#endregion
		private LibraryManager manager;

		/// <summary>
		/// Gets or sets the data item the control is bound to.
		/// </summary>
		/// <value>The data item.</value>
		public IContent DataItem
		{
			// Each read creates a manager and loads the item again, and nothing is cached. The
			// staged version is used in design mode, in CMS edit or preview mode, or when
			// UseStagedVersion is set.
			get
			{
				if (ContentID != Guid.Empty)
				{
					IContent item;
					LibraryManager libManager = new LibraryManager(this.ProviderName);
					string cmsPageMode = Context.Items["cmspagemode"] as string;
					if (this.UseStagedVersion || DesignMode || cmsPageMode == "edit" || cmsPageMode == "preview")
					{
						item = libManager.GetCurrentState(this.ContentID, true);
					}
					else
					{
						item = libManager.GetContent(this.ContentID);
					}
					return item;
				}
				return null;
			}
		}

		#region ItemView Template
		private ITemplate itemTemplate;

		/// <summary>
		/// Gets or sets the item template.
		/// </summary>
		/// <value>The item template.</value>
		public string ItemTemplatePath
		{
			get
			{
				string s = (string)this.ViewState["ItemTemplatePath"];
				if (s == null)
					return "~/Sitefinity/ControlTemplates/Libraries/ItemView.ascx";

				return s;
			}
			set
			{
				this.ViewState["ItemTemplatePath"] = value;
			}
		}

		private ItemViewContainer container;

		/// <summary>
		/// Gets the item template.
		/// </summary>
		/// <value>The item template.</value>
		public ITemplate ItemTemplate
		{
			get
			{
				if (itemTemplate == null)
				{
					itemTemplate = ControlUtils.GetTemplate<DefaultTemplate>(ItemTemplatePath);
				}

				return itemTemplate;
			}
		}
		#endregion

		private LibraryManager Manager
		{
			get
			{
				if (this.manager == null)
				{
					this.manager = new LibraryManager(this.ProviderName);
				}
				return manager;
			}
		}

		/// <summary>
		/// When overridden in a derived class, creates the child controls. Note to developers: To ensure that the derived class implementation is invoked in all cases, call CreateChildControls on the base class in the derived class implementation.
		/// </summary>
		protected override void CreateChildControls()
		{
			container = new ItemViewContainer(this);
			this.ItemTemplate.InstantiateIn(container);
			// With no content ID, the template is instantiated but the container is never added,
			// so nothing renders.
			if (this.DataItem == null)
				return;
			ILibrary library = Manager.GetLibrary(this.DataItem.ParentID);

			// Branch order matters. Browser images win over library type, and the Viddler check
			// comes before the generic video check.
			if (ImagesHelper.IsBrowserImage(this.DataItem) && container.ImagePlaceHolder != null)
			{
				//image

				container.ImagePlaceHolder.Visible = true;
				container.DocumentPlaceHolder.Visible = false;

				Image thumbnail = (Image)container.ImagePlaceHolder.FindControl("thumbnail");

				// The thumbnail URL is the item's thumbnail URL followed by the provider's
				// thumbnail extension.
				thumbnail.ImageUrl = this.DataItem.ThumbnailUrl + Manager.Provider.ThumbnailExtension;

				ITextControl dimensionsLabel = (ITextControl)container.ImagePlaceHolder.FindControl("dimensionsLabel");
				if (dimensionsLabel != null)
				{
					long width = 0;
					long height = 0;

					object widthObj = this.DataItem.GetMetaData("Width");
					if (widthObj != null)
						width = (long)widthObj;

					object heightObj = this.DataItem.GetMetaData("Height");
					if (heightObj != null)
						height = (long)heightObj;

					// Renders as "(800 x 600)" for an 800 by 600 image. The label is hidden when
					// either dimension is missing or zero.
					if (width > 0 && height > 0)
					{
						dimensionsLabel.Text = "(" + width.ToString() + " x " + height.ToString() + ")";
					}
					else
					{
						//dimensionsLabel is label that renders a span so if hidden nothing will be rendered
						((Control)dimensionsLabel).Visible = false;
					}
				}
			}
			else if (library != null && library.TypeName == "Viddler")
			{
				//viddler video
				container.ViddlerPlaceHolder.Visible = true;
				container.DocumentPlaceHolder.Visible = false;

				Literal vidPlayer = container.ViddlerPlaceHolder.FindControl("vidPlayer") as Literal;

				MediaProvider.VideoElement videoElement = Telerik.Libraries.MediaProvider.XmlToObject<Telerik.Libraries.MediaProvider.VideoElement>.Deserialize((string)this.DataItem.Content);
				if (videoElement != null)
				{
					// When the stored element has no embed markup, it is fetched and shown, and
					// the staged copy of the item is saved.
					if (string.IsNullOrEmpty(videoElement.Oembed))
					{
						//populate oembed as does the Viddler video content control
						MediaProvider.Media media = new Telerik.Libraries.MediaProvider.Media(library.ID, this.ProviderName);
						string oembed = media.GetOembed(videoElement.VideoUrl, Telerik.Libraries.MediaProvider.Player.Simple, "437", null);

						if (!string.IsNullOrEmpty(oembed))
						{
							vidPlayer.Text = oembed;
							//save changes
							IContent draft = Manager.GetStagedContent(this.DataItem.ID);
							draft.Content = Telerik.Libraries.MediaProvider.XmlToObject<Telerik.Libraries.MediaProvider.VideoElement>.Serialize(videoElement);
							Manager.SaveContent(draft);
						}
						else
						{
							vidPlayer.Text = Telerik.Libraries.Resources.Messages.ViddlerVideoNotFound;
						}
					}
					else
					{
						vidPlayer.Text = videoElement.Oembed;
					}
				}
			}
			else if ((library != null && library.TypeName == "Video")
				|| this.DataItem.MimeType.StartsWith("Video", true, CultureInfo.InvariantCulture))
			{
				//video
				if (container.VideoPlaceHolder != null)
				{
					container.VideoPlaceHolder.Visible = true;
					container.DocumentPlaceHolder.Visible = false;

					Silverlight videoPlayer = (Silverlight)container.VideoPlaceHolder.FindControl("playerHost");
					if (videoPlayer != null)
					{
						string Description = (string)this.DataItem.GetMetaData("Description");
						// Longer descriptions are cut to 35 characters plus "...": a 50-character
						// description becomes 38 characters.
						Description = (Description != null && Description.Length > 35) ? Description.Substring(0, 35) + "..." : Description;
						string name = (string)this.DataItem.GetMetaData("Name");
						// The template's InitParameters acts as a format string: {0} is the
						// content URL, {1} is the name, {2} is the description.
						videoPlayer.InitParameters = string.Format(videoPlayer.InitParameters, this.ContentUrl, name, Description);
					}
				}
			}
			else if (container.DocumentPlaceHolder != null)
			{
				//document
				if (container.ImagePlaceHolder != null)
					container.ImagePlaceHolder.Visible = false;
				container.DocumentPlaceHolder.Visible = true;

				ITextControl fileInfo = (ITextControl)container.DocumentPlaceHolder.FindControl("fileInfo");
				if (fileInfo != null)
				{
					string extension = (string)this.DataItem.GetMetaData("Extension");
					long size = 0;

					string text = String.Empty;
					if (!String.IsNullOrEmpty(extension))
					{
						// ".pdf" yields "PDF" followed by the file type label. The size is
						// appended after a comma when positive.
						text = extension.Remove(0, 1).ToUpper() + " " + Telerik.Libraries.Resources.Messages.FileType;
					}

					object sizeObj = this.DataItem.GetMetaData("Size");
					if (sizeObj != null)
					{
						size = (long)sizeObj;
					}
					if (size > 0)
					{
						if (!String.IsNullOrEmpty(extension))
						{
							text += ", ";
						}
						text += LibraryHelper.FormatSizeString(size);
					}
					fileInfo.Text = text;
				}
			}

			Controls.Add(container);
			// Binds after the container is added, so template binding expressions see the
			// populated controls.
			this.DataBind();
		}

		/// <summary>
		/// Gets the content URL.
		/// </summary>
		/// <value>The content URL.</value>
		private string ContentUrl
		{
			get
			{
				string videoUrl;
				// String content is used as the URL as is. Otherwise an absolute URL is built from
				// the current request and the item's path.
				if (this.DataItem.Content is string)
				{
					videoUrl = (string)this.DataItem.Content;
				}
				else
				{
					int portNumber = Context.Request.Url.Port;
					StringBuilder result = new StringBuilder();

					result.Append(Context.Request.Url.Scheme + "://");
					result.Append(VirtualPathUtility.RemoveTrailingSlash(Context.Request.Url.Host));
					// The port is appended only when it is not the scheme's default, for example
					// 8080 but not 80 for http.
					if (!Context.Request.Url.IsDefaultPort)
					{
						result.Append(":");
						result.Append(portNumber);
					}
					result.Append(Context.Request.ApplicationPath);

					videoUrl = result.ToString();
					videoUrl = VirtualPathUtility.RemoveTrailingSlash(videoUrl);

					videoUrl = videoUrl + "/" + this.DataItem.UrlWithExtension.TrimStart('~', '/');
				}
				return videoUrl;
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Web.UI.Control.PreRender"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.EventArgs"/> object that contains the event data.</param>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			//script for xhtml compliant external links
			if (!Page.ClientScript.IsClientScriptBlockRegistered(GetType(), "compliantLinks"))
			{
				// Registered once per page under a type-scoped key. Links with rel="external" get
				// target "_blank" on load.
				Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "compliantLinks", @"
if (window.attachEvent)
{
   window.attachEvent('onload', compliantLinks);
}
else if (window.addEventListener)
{
   window.addEventListener('load', compliantLinks, false);
}

function compliantLinks()
{
 /* xhtml compliant external links workaround script */
 if (!document.getElementsByTagName) return;
 var externalLinks = document.getElementsByTagName('a');
 for (var i=0; i<externalLinks.length; i++)
 {
 var externalLink = externalLinks[i];
 if (externalLink.getAttribute('href') && externalLink.getAttribute('rel') == 'external')
 {
 externalLink.target = '_blank';
 }
 }
}
", true);
			}
		}

		/// <summary>
		/// Writes the XHTML content of the server control to the specified <see cref="T:System.Web.UI.HtmlTextWriter"/> object, for tracing purposes.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Web.UI.HtmlTextWriter"/> object that represents the output stream to which to write XHTML content.</param>
		protected override void Render(HtmlTextWriter writer)
		{
			// Renders only the children, with no wrapper tag of its own.
			this.RenderChildren(writer);
		}

		/// <summary>
		/// Represents the generated container control of the parent <see cref="ItemView"/>. It exposes all 
		/// child controls as properties as well as the <see cref="LibraryDataSourceView.DataItem"/> of the current item.
		/// </summary>
		/// <remarks>
		/// If you want to customize the contents of a <see cref="ItemView"/>, you can use the <see cref="ItemView.ItemTemplate"/> property. 
		/// It allows you to provide an <see cref="ITemplate"/> that will be instantiated to create the contents of the control. 
		/// By providing different templates you can change the presentation of the control. In the item template you can use the 
		/// ItemViewContainer properties to directly access the contained controls. For example, the ItemViewContainer has a ImagePlaceHolder 
		/// property which exposes the control that contains all image types. Once you get that control you can use the FindControl method 
		/// to access the contained controls and perform any custom formatting.
		/// </remarks>
		/// <seealso cref="ItemView"/>
		/// <seealso cref="Telerik.Cms.Engine.WebControls.NamedContentText"/>
		/// <seealso cref="Telerik.Cms.Engine.WebControls.ContentAttribute"/>
		protected class ItemViewContainer : GenericContainer<ItemView>
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="ItemViewContainer"/> class.
			/// </summary>
			/// <param name="owner">The owner.</param>
			public ItemViewContainer(ItemView owner)
				: base(owner)
			{
			}

			private bool optionalControlsLoaded;

			/// <summary>
			/// Gets the data item.
			/// </summary>
			/// <value>The data item.</value>
			public IContent DataItem
			{
				get
				{
					return Owner.DataItem;
				}
			}

			private PlaceHolder documentPlaceHolder;

			/// <summary>
			/// Gets the document PlaceHolder control.
			/// </summary>
			/// <value>The document place holder.</value>
			public PlaceHolder DocumentPlaceHolder
			{
				get
				{
					LoadOptionalControls();
					return documentPlaceHolder;
				}
			}

			private PlaceHolder viddlerPlaceHolder;

			/// <summary>
			/// Gets the viddler place holder.
			/// </summary>
			/// <value>The viddler place holder.</value>
			public PlaceHolder ViddlerPlaceHolder
			{
				get
				{
					LoadOptionalControls();
					return viddlerPlaceHolder;
				}
			}

			private PlaceHolder videoPlaceHolder;

			/// <summary>
			/// Get the Video Place Holder control
			/// </summary>
			/// <value>The video place holder.</value>
			public PlaceHolder VideoPlaceHolder
			{
				get
				{
					LoadOptionalControls();
					return videoPlaceHolder;
				}
			}

			private PlaceHolder imagePlaceHolder;

			/// <summary>
			/// Gets the image PlaceHolder control.
			/// </summary>
			/// <value>The image place holder.</value>
			public PlaceHolder ImagePlaceHolder
			{
				get
				{
					LoadOptionalControls();
					return imagePlaceHolder;
				}
			}

			/// <summary>
			/// Finds the optional place holders once the template has been instantiated.
			/// </summary>
			private void LoadOptionalControls()
			{
				// Runs the lookups once. Placeholders the template lacks stay null.
				if (!this.optionalControlsLoaded)
				{
					this.documentPlaceHolder = base.FindOptionalControl<PlaceHolder>("documentPlaceHolder");
					this.imagePlaceHolder = base.FindOptionalControl<PlaceHolder>("imagePlaceHolder");
					this.viddlerPlaceHolder = base.FindOptionalControl<PlaceHolder>("viddlerPlaceHolder");
					this.videoPlaceHolder = base.FindOptionalControl<PlaceHolder>("videoPlaceHolder");
					this.optionalControlsLoaded = true;
				}
			}
		}
	}
}
