/*
 * Renders the admin preview of one media library item and handles replacing its file.
 * InitializeControls loads the item named in the query string into currState. It then picks one
 * preview: an embedded player for Viddler libraries, a Silverlight player for video, an image
 * preview for browser images, or a download link otherwise. It also fills a file type and size
 * summary. The three re-upload buttons all post to Button_Command, which relies on currState and
 * library having been set by InitializeControls; it validates and saves the new file, regenerates
 * a thumbnail when configured, and moves to the edit view.
 */
using System;
using System.Web;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.SilverlightControls;

using Telerik.Libraries.MediaProvider;
using Telerik.Libraries.Resources;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls.Admin;
using Telerik.Cms.Web.UI;
using Telerik.Web.UI;
using Telerik.Framework;
using System.Xml;
using System.Text;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Preview view hosted by LibraryItemsView; its layout comes from the embedded template below,
    /// and its controls are looked up by id in that template's container.
    /// </summary>
    public class LibraryItemPreview : ContentItemPreview<LibraryItemsView>
    {
        #region Constants and Fields

        ///<summary>
        /// The name of the embedded template for the ItemPreview.
        /// </summary>
        public const string LibraryItemPreviewTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryItemPreview.ascx";

        /// <summary>
        /// Library that owns the previewed item, set in InitializeControls and read again by
        /// Button_Command to check the extension of a re-uploaded file.
        /// </summary>
        private ILibrary library = null;
        /// <summary>
        /// Item being previewed; InitializeControls or the ContentItem getter fills it, and every
        /// command and URL builder in this class dereferences it.
        /// </summary>
        private IContent currState = null;

        #endregion

        /// <summary>
        /// Ties the view to the embedded template whose controls (holders, labels, uploaders) the
        /// properties below fetch by id.
        /// </summary>
        protected override string LayoutTemplateName
        {
            get { return LibraryItemPreviewTemplateName; }
        }

        [WebSysTemplate(LibraryItemPreviewTemplateName, "LibraryItemPreview_Template_Desc", "/Libraries/", false, "2008-11-27")]
        public override string LayoutTemplatePath
        {
            get { return base.LayoutTemplatePath; }
            set { base.LayoutTemplatePath = value; }
        }

        public LibraryManager LibManager
        {
            get
            {
                return Host.LibManager;
            }
        }

        private string ContentUrl
        {
            get
            {
                int port = Context.Request.Url.Port;

                StringBuilder sb = new StringBuilder();
                sb.Append(Context.Request.Url.Scheme + "://");
                sb.Append(VirtualPathUtility.RemoveTrailingSlash(Context.Request.Url.Host));
                // The port is written only when it is not the scheme's default, so a standard web
                // port never appears in the URL.
                if (!Context.Request.Url.IsDefaultPort)
                {
                    sb.Append(":");
                    sb.Append(port);
                }
                sb.Append(Context.Request.ApplicationPath);
                string url = sb.ToString();
                // The application path may be "/" or end with a slash, so the trailing slash is
                // stripped before adding "/" and the item URL with its leading "~" and "/"
                // characters trimmed.
                url = VirtualPathUtility.RemoveTrailingSlash(url);
                url += "/" + currState.Url.TrimStart('~', '/') + Telerik.Cms.Engine.ContentManager.Providers[currState.ProviderName].ContentExtension;
                return url;
            }
        }

        /// <summary>
        /// With an item loaded, the title is the value of the provider's default metadata field,
        /// not a fixed caption.
        /// </summary>
        public override string Title
        {
            get
            {
                if (ContentItem != null)
                    return ContentItem.GetMetaData(Host.LibManager.Provider.DefaultMetaField).ToString();
                else
                    return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }

        /// <summary>
        /// Loads the current state lazily from DataItemId when nothing is cached yet; once
        /// InitializeControls has set currState, that value is returned as it is.
        /// </summary>
        private IContent ContentItem
        {
            get
            {
                if (currState == null && DataItemId != Guid.Empty)
                {
                    currState = Host.LibManager.GetCurrentState(DataItemId, true);
                }
                return currState;
            }
        }

        protected virtual PlaceHolder ImageHolder
        {
            get
            {
                return Container.GetControl<PlaceHolder>("imageHolder", false);
            }
        }

        protected virtual PlaceHolder ViddlerHolder
        {
            get
            {
                return Container.GetControl<PlaceHolder>("viddlerHolder", false);
            }
        }

        protected virtual PlaceHolder VideoHolder
        {
            get
            {
                return Container.GetControl<PlaceHolder>("videoHolder", false);
            }
        }

        protected virtual PlaceHolder DocumentHolder
        {
            get
            {
                return Container.GetControl<PlaceHolder>("documentHolder", false);
            }
        }

        protected virtual ITextControl FileInfo
        {
            get
            {
                return Container.GetControl<Control>("fileInfo", false) as ITextControl;
            }
        }

        protected virtual ITextControl SizeLabel
        {
            get
            {
                return Container.GetControl<System.Web.UI.Control>("sizeLabel", false) as ITextControl;
            }
        }

        protected virtual ITextControl VideoSizeLabel
        {
            get
            {
                return Container.GetControl<System.Web.UI.Control>("videoSize", false) as ITextControl;
            }
        }

        /// <summary>
        /// The three re-upload buttons and their matching uploaders are separate per preview type,
        /// but all buttons share one handler, which checks the uploaders in a fixed order.
        /// </summary>
        protected virtual IButtonControl ReUploadButton
        {
            get
            {
                return Container.GetControl<System.Web.UI.Control>("reUploadBtn", true) as IButtonControl;
            }
        }

        protected virtual IButtonControl ImageReUploadButton
        {
            get
            {
                return Container.GetControl<System.Web.UI.Control>("image_reUploadBtn", true) as IButtonControl;
            }
        }

        protected virtual IButtonControl VideoReUploadButton
        {
            get
            {
                return Container.GetControl<System.Web.UI.Control>("video_reUploaderBtn", true) as IButtonControl;
            }
        }

        protected virtual RadUpload ReUpload
        {
            get
            {
                return Container.GetControl<RadUpload>("reUploader", true);
            }
        }

        protected virtual RadUpload VideoReUpload
        {
            get
            {
                return Container.GetControl<RadUpload>("video_reUploader", true);
            }
        }

        protected virtual RadUpload ImageReUpload
        {
            get
            {
                return Container.GetControl<RadUpload>("image_reUploader", true);
            }
        }

        protected virtual IButtonControl ThumbnailUploadButton
        {
            get
            {
                return Container.GetControl<System.Web.UI.Control>("uploadThumbBtn", true) as IButtonControl;
            }
        }

        protected virtual MessageControl MessageCtrl3
        {
            get
            {
                return Container.GetControl<MessageControl>("message3", true);
            }
        }

        protected virtual PlaceHolder InfoHolder
        {
            get
            {
                return Container.GetControl<PlaceHolder>("infoHolder", false);
            }
        }

        /// <summary>
        /// Fills the preview from the item id in the query string; if the id is empty or no item is
        /// found, it returns before the base setup, so no controls are bound.
        /// </summary>
        protected override void InitializeControls(Control viewContainer)
        {
            // A missing or malformed query string value makes the Guid constructor throw here.
            Guid itemId = new Guid(CmsHttpRequest.Current.QueryString[Host.ParameterKey]);

            if (itemId == Guid.Empty)
                return;

            // Prefers the current state and falls back to GetContent when the manager returns none
            // for this id.
            currState = LibManager.GetCurrentState(itemId, true);
            if (currState == null)
                currState = LibManager.GetContent(itemId);
            if (currState == null)
                return;

            // The base setup runs only after currState is loaded, so any read of Title or
            // ContentItem during it returns this item.
            base.InitializeControls(viewContainer);

            // The back link goes to the item list of the library that holds this item, found by
            // its ParentID.
            BackButton1.NavigateUrl = CreateHostViewCommand<LibraryItemList>(null, currState.ParentID.ToString());

            // Event handlers are attached on every initialization, because ASP.NET does not keep
            // them across postbacks.
            InfoHolder.Visible = false;
            ReUploadButton.Command += new CommandEventHandler(Button_Command);
            ImageReUploadButton.Command += new CommandEventHandler(Button_Command);
            VideoReUploadButton.Command += new CommandEventHandler(Button_Command);

            // The owning library decides the branch below; when it is null the choice rests only
            // on the MIME type and the image check.
            library = LibManager.GetLibrary(currState.ParentID);

            if (library != null && library.TypeName == "Viddler")
            {
                //Render Viddler Player
                ContentPreview.Visible = false;
                ViddlerHolder.Visible = true;
                DocumentHolder.Visible = false;

                // For Viddler items the content is an XML-serialized VideoElement, and its stored
                // Oembed markup is tried first.
                VideoElement el = XmlToObject<VideoElement>.Deserialize(currState.Content as string);
                if (el != null)
                {
                    string oembed = el.Oembed;
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, the parse cannot pull in external entities or DTDs; it
                        // only checks that the stored markup is well-formed before it is written
                        // to the page.
                        doc.XmlResolver = null;
                        doc.LoadXml(oembed);
                        ViddlerHolder.Controls.Add(new LiteralControl(oembed));
                    }
                    catch
                    {
                        // Reached when the stored Oembed does not parse; a new one is requested
                        // from the media service for the video URL.
                        Media media = new Media(library.ID, ProviderName);
                        //Get the Oembed string 
                        oembed = media.GetOembed(el.VideoUrl, Player.Simple, "437", null);
                        if (!String.IsNullOrEmpty(oembed))
                        {
                            //Assign it to the Oembed property
                            el.Oembed = oembed;
                            //Save Xml object as serialized string 
                            IContent stageContent = Manager.GetStagedContent(currState.ID);
                            // The fresh Oembed is saved into the staged version of the item, so
                            // later loads can use it without asking the service again.
                            stageContent.Content = XmlToObject<VideoElement>.Serialize(el);
                            Manager.SaveContent(stageContent);
                            ViddlerHolder.Controls.Add(new LiteralControl(oembed));
                        }
                        else
                        {
                            // An empty reply from the service shows a not-found message in place
                            // of the player.
                            ViddlerHolder.Controls.Add(new LiteralControl(Messages.ViddlerVideoNotFound));
                        }
                    }
                }
            }
            else
                if ((library != null && library.TypeName == "Video") || currState.MimeType.StartsWith("Video", true, CultureInfo.InvariantCulture))
            {
                // The video branch applies when the library type is "Video" or the MIME type
                // starts with "Video", compared without regard to case.
                if (VideoHolder != null)
                {
                    ImageHolder.Visible = false;
                    DocumentHolder.Visible = false;
                    VideoHolder.Visible = true;

                    //Render Silverlight Player
                    WebControl playerHost = VideoHolder.FindControl("playerHost") as WebControl;
                    if (playerHost != null)
                    {
                        // Long descriptions are shortened for the player, e.g. a 40-character
                        // description becomes its first 35 characters plus "...".
                        string description = currState.GetMetaData("Description") as string;
                        if (description != null)
                        {
                            description = (description.Length > 35) ? description.Substring(0, 35) + "..." : description;
                        }
                        // The player's InitParameters act as a format string: {0} is the content
                        // URL, {1} the name and {2} the description; they are filled only when the
                        // item has a Name.
                        string videoName = currState.GetMetaData("Name") as string;
                        if (videoName != null)
                        {
                            (playerHost as Silverlight).InitParameters = 
                                String.Format((playerHost as Silverlight).InitParameters, ContentUrl, videoName, description);
                        }
                    }
                }
            }
            else
                if (ImageHolder != null)
            {
                //RenderImage Preview
                if (ImagesHelper.IsBrowserImage(currState))
                {
                    // The image preview is shown when the item is a browser image; any other file
                    // falls through to the document download view.
                    ImageHolder.Visible = true;

                    System.Web.UI.WebControls.Image thumbnail = ImageHolder.FindControl("thumbnail") as System.Web.UI.WebControls.Image;
                    if (thumbnail != null)
                    {
                        // The preview image asks the handler for a copy with width=650, height=500
                        // and decreaseOnly=true, while the link below points to the untouched
                        // original.
                        thumbnail.ImageUrl = currState.UrlWithExtension + "?width=650&height=500&decreaseOnly=true";
                    }

                    HyperLink originalLink = ImageHolder.FindControl("originalLink") as HyperLink;
                    if (originalLink != null)
                    {
                        originalLink.NavigateUrl = currState.UrlWithExtension;
                        // The stored extension keeps its leading dot, which Remove(0, 1) drops, so
                        // ".png" yields the CSS class "pngnewWind".
                        originalLink.CssClass = (currState.GetMetaData("Extension")).ToString().Remove(0, 1) + "newWind";
                    }

                    ITextControl dimensionsLabel = ImageHolder.FindControl("dimensionsLabel") as ITextControl;
                    if (dimensionsLabel != null)
                    {
                        // Shows the stored Width and Height metadata as "(WxH)", e.g. "(800x600)".
                        dimensionsLabel.Text = "(" + currState.GetMetaData("Width") + "x" + currState.GetMetaData("Height") + ")";
                    }
                    DocumentHolder.Visible = false;
                }
                else
                {
                    // The extension without its dot becomes the icon class, e.g. ".pdf" gives
                    // "download-item pdf".
                    HtmlGenericControl generic = DocumentHolder.FindControl("P1") as HtmlGenericControl;
                    if (generic != null)
                    {
                        generic.Attributes["class"] = "download-item " + (currState.GetMetaData("Extension")).ToString().Remove(0, 1);
                    }
                    HyperLink downloadLink = DocumentHolder.FindControl("downloadLink") as HyperLink;
                    if (downloadLink != null)
                    {
                        downloadLink.CssClass = (currState.GetMetaData("Extension")).ToString().Remove(0, 1);
                        // The download link adds download=true to the file URL, not the plain URL
                        // used for previews.
                        downloadLink.NavigateUrl = currState.UrlWithExtension + "?download=true";
                    }
                    ImageHolder.Visible = false;
                    DocumentHolder.Visible = true;
                }
            }

            // Builds a summary such as ".pdf" with size 2048 giving "PDF " plus the FileType text,
            // then ", " and the formatted size; each part is left out when its metadata is missing
            // or zero.
            if (FileInfo != null)
            {
                string extension = (string)currState.GetMetaData("Extension");
                long size = 0;

                string result = string.Empty;

                if (!String.IsNullOrEmpty(extension))
                {
                    result = extension.Remove(0, 1).ToUpper() + " " + Messages.FileType;
                }

                object sizeElem = currState.GetMetaData("Size");
                // Size metadata may be stored as any numeric type, so it is converted to long
                // before the test against zero.
                if (sizeElem != null)
                    size = (long) Convert.ChangeType(sizeElem, typeof(long));

                if (size > 0)
                {
                    if (!String.IsNullOrEmpty(extension))
                        result += ", ";
                    result += LibraryHelper.FormatSizeString(size);
                }

                FileInfo.Text = result;
            }
        }

        /// <summary>
        /// Returns true when the library accepts the extension: any list containing ".*" or "*"
        /// accepts everything; otherwise the extension must match an entry, ignoring case. With no
        /// matching entry it returns false.
        /// </summary>
        private bool IsValidExtension(string extension, ILibrary lib, LibraryInfo lInfo)
        {
            bool validExtension = false;
            if (!lInfo.Extensions.Contains(".*") && !lInfo.Extensions.Contains("*"))
            {
                string[] extensions = LibraryHelper.ConvertExtensionsToArray(lInfo.Extensions);
                foreach (string ext in extensions)
                {
                    if (ext.Equals(extension, StringComparison.OrdinalIgnoreCase))
                    {
                        validExtension = true;
                    }
                }
            }
            else
            {
                validExtension = true;
            }
            return validExtension;
        }


        /// <summary>
        /// The edit, list and history commands point at views of the same host and pass the item's
        /// library id where the view needs it, so they need currState to be loaded.
        /// </summary>
        protected override string GetEditCommand(Guid itemId)
        {
            return CreateHostViewCommand<LibraryItemEdit>(itemId.ToString(), currState.ParentID.ToString());
        }

        protected override string GetListCommand()
        {
            return CreateHostViewCommand<LibraryItemList>(currState.ParentID.ToString());
        }

        protected override string GetHistoryCommand(Guid itemId)
        {
            return CreateHostViewCommand<LibraryItemHistory>(itemId.ToString());
        }

        /// <summary>
        /// Handles all three re-upload buttons by taking the first file from the first uploader
        /// that holds one, checked in the order general, video, image.
        /// </summary>
        protected void Button_Command(object sender, CommandEventArgs e)
        {
            UploadedFile uploadedFile = null;
            if (ReUpload.UploadedFiles.Count > 0)
            {
                uploadedFile = ReUpload.UploadedFiles[0];
            }
            else
                if (VideoReUpload != null && VideoReUpload.UploadedFiles.Count > 0)
            {
                uploadedFile = VideoReUpload.UploadedFiles[0];
            }
            else
                if (ImageReUpload != null && ImageReUpload.UploadedFiles.Count > 0)
            {
                uploadedFile = ImageReUpload.UploadedFiles[0];
            }

            // With no uploaded file, nothing is saved and the handler goes straight to the edit
            // view.
            if (uploadedFile != null)
            {
                // The library is fetched again by id so the extension rules come from its current
                // settings.
                ILibrary lib = LibManager.GetLibrary(library.ID);
                LibraryInfo lInfo = new LibraryInfo(lib);
                //Check file extenstion
                if (!IsValidExtension(uploadedFile.GetExtension(), lib, lInfo))
                {
                    // A rejected extension shows an error naming the library and its allowed
                    // extensions, and returns without saving or leaving the page.
                    MessageCtrl3.Message = string.Format(Messages.InvalidExtension, lib.Name, lInfo.Extensions);
                    MessageCtrl3.Mode = MessageMode.Error;
                    return;
                }

                // Extension, size and MIME type are copied from the upload before saving, so the
                // preview and summary match the new file.
                currState.SetMetaData("Extension", uploadedFile.GetExtension());
                currState.SetMetaData("Size", uploadedFile.ContentLength);
                currState.MimeType = uploadedFile.ContentType;
                
                // The stream is read into a byte array once because it is needed for the dimension
                // check, the saved content and the thumbnail.
                byte[] uploadedData = Telerik.Cms.Engine.Streaming.StreamHelper.ReadToEnd(uploadedFile.InputStream, true);

                if (uploadedFile.ContentType.ToLower().StartsWith("image"))
                {
                    try
                    {
                        // Width and Height are updated only for image MIME types; if decoding
                        // fails, the exception is swallowed and the old dimensions stay.
                        using (System.Drawing.Image img = System.Drawing.Image.FromStream(new MemoryStream(uploadedData)))
                        {
                            currState.SetMetaData("Width", img.Width);
                            currState.SetMetaData("Height", img.Height);
                        }
                    }
                    catch { }
                }

                currState.Content = uploadedData;
                LibManager.SaveContent(currState);

                // The item is reloaded after saving, so the thumbnail check and the final redirect
                // use the stored state.
                currState = LibManager.GetContent(currState.ID);

                // A new thumbnail is made only for browser images and only when the manager
                // generates thumbnails on upload; it uses the manager's default width and height.
                if (ImagesHelper.IsBrowserImage(currState) && LibManager.GenerateThumbsOnUpload)
                {
                    byte[] data;
                    using (System.Drawing.Image original = System.Drawing.Image.FromStream(new MemoryStream(uploadedData)))
                    using (System.Drawing.Image thumb = ImagesHelper.GenerateThumbnail(LibManager.DefaultThumbnailWidth, LibManager.DefaultThumbnailHeight, original, true, true))
                    using (MemoryStream thumbStream = new MemoryStream())
                    {
                        // The thumbnail is encoded with the uploaded file's MIME type, and its
                        // bytes are copied out before the stream is disposed.
                        ImagesHelper.SaveImageToStream(thumb, thumbStream, uploadedFile.ContentType);
                        data = thumbStream.ToArray();
                    }
                    string mimeType = currState.MimeType;
                    string extension = currState.GetMetaData("Extension").ToString();
                    string name = currState.GetMetaData("Name") as string;
                    IThumbnail savedThumb = LibManager.AddThumbnail(currState, data, mimeType, extension, name, true);
                    LibManager.SaveThumbnail(savedThumb);
                }
            }

            // Both the success path and the no-file path end on the edit view for this item and
            // its library.
            this.NavigateHostCommand<LibraryItemEdit>(currState.ID.ToString(), currState.ParentID.ToString(), string.Empty);
        }
    }
}
