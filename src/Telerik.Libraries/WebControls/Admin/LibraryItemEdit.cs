/*
 * Edits one library item in the admin back end. The current or staged state of the item and its
 * parent library are resolved from DataItemId into shared fields. The library then picks the
 * layout template. InitializeControls shows one of three placeholders by library type name and
 * binds its controls. The save handler writes the name, metafields and tags, and rescales stored
 * image bytes when width or height changed. The re-upload handler replaces the binary, adds
 * thumbnails for images and videos, and rebuilds the controls. Both handlers rely on currState and
 * library having been filled by InitializeContentItemAndLibrary during control creation.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security;

using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls.Admin;
using Telerik.Cms.Web.UI;
using Telerik.Framework.Web;
using Telerik.Libraries.Resources;
using Telerik.Libraries.MediaProvider;
using Telerik.Security;
using Telerik.Security.Permissions;
using Telerik.Web.UI;
using Telerik.Cms.Engine.WebControls;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Represents the control that lets the user edit a library item.
    /// </summary>
    public class LibraryItemEdit : ContentItemEdit<LibraryItemsView>
    {
        /// <summary>
        /// Embedded resource name of the default template; it is returned by LayoutTemplateName and
        /// registered through the WebSysTemplate attribute on LayoutTemplatePath.
        /// </summary>
        public const string LibraryItemEditTemplateName = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryItemEdit.ascx";
        /// <summary>
        /// The item being edited. It is filled lazily by ContentItem or by
        /// InitializeContentItemAndLibrary, and replaced with a reloaded copy after a re-upload and
        /// at the end of ReuploadButton_Command.
        /// </summary>
        private IContent currState;
        /// <summary>
        /// Parent library of the item, found through currState.ParentID. Its TypeName chooses the
        /// layout branch and the saved metafield set, and its LibraryInfo supplies the template
        /// path and the allowed extensions.
        /// </summary>
        private ILibrary library;
        /// <summary>
        /// Copy of DataItemId taken when the item was resolved; it is handed to whichever tag
        /// editor is bound.
        /// </summary>
        private Guid contentId;
        /// <summary>
        /// Parent library id, used to build the three cancel links back to the item list.
        /// </summary>
        private Guid libraryId;

        /// <summary>
        /// Gets or sets the name of the web system template.
        /// </summary>
        /// <value>The name of the web system template.</value>
        protected override string LayoutTemplateName
        {
            get
            {
                return LibraryItemEditTemplateName;
            }
        }

        /// <summary>
        /// Gets or sets the layoutTemplatePath = Path should end on "/"
        /// </summary>
        /// <value>The layout template path.</value>
        [WebSysTemplate(LibraryItemEditTemplateName, "LibraryItemEdit_Template_Desc", "/Libraries/", false, "2008-11-27")]
        public override string LayoutTemplatePath
        {
            get
            {
                // The item and library are resolved on every read, so the template can depend on
                // the library type; each read costs manager lookups.
                InitializeContentItemAndLibrary();

                if (library != null)
                {
                    //use the proper template for the library type

                    LibraryInfo libinfo = new LibraryInfo(library);

                    // An empty template path in the library info, or an unresolved library, falls
                    // back to the base template path.
                    if (!string.IsNullOrEmpty(libinfo.LibraryItemEditTemplatePath))
                    {
                        return libinfo.LibraryItemEditTemplatePath;
                    }
                }
                return base.LayoutTemplatePath;
            }
            set
            {
                base.LayoutTemplatePath = value;
            }
        }

        /// <summary>
        /// Uses the value of the provider's default meta field when the item exists and that value
        /// is non-null; otherwise the base title is used.
        /// </summary>
        public override string Title
        {
            get
            {
                if (ContentItem != null)
                {
                    object val = ContentItem.GetMetaData(Host.LibManager.Provider.DefaultMetaField);
                    if (val != null)
                    {
                        return val.ToString();
                    }
                }
                return base.Title;
            }
            set
            {
                base.Title = value;
            }
        }

        /// <summary>
        /// Loads only when nothing is cached and the id is non-empty. Unlike
        /// InitializeContentItemAndLibrary, it has no fallback to staged content and leaves library
        /// unset.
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

        /// <summary>
        /// Template controls are looked up by ID in Container on each access. ItemHolder,
        /// ImageHolder and ViddlerHolder are alternative layouts, and InitializeControls leaves
        /// exactly one of them visible.
        /// </summary>
        protected virtual PlaceHolder ItemHolder
        {
            get
            {
                return Container.GetControl<PlaceHolder>("itemHolder", true);
            }
        }

        protected virtual PlaceHolder ImageHolder
        {
            get
            {
                return Container.GetControl<PlaceHolder>("imageHolder", true);
            }
        }

        protected virtual PlaceHolder ViddlerHolder
        {
            get
            {
                return Container.GetControl<PlaceHolder>("viddlerHolder", true);
            }
        }

        /// <summary>
        /// ReuploadButton_Command reads ReUpload first and uses this image uploader only when
        /// ReUpload holds no files.
        /// </summary>
        protected virtual RadUpload ImageReUpload
        {
            get
            {
                return Container.GetControl<RadUpload>("image_reUploader", true);
            }
        }

        protected virtual RadUpload VideoReUpload
        {
            get
            {
                return Container.GetControl<RadUpload>("video_reUploader", true);
            }
        }

        protected virtual RadUpload ReUpload
        {
            get
            {
                return Container.GetControl<RadUpload>("reUploader", true);
            }
        }

        /// <summary>
        /// Target for the duplicate-item and invalid-extension errors; it is looked up with false
        /// as the second argument, unlike most accessors here.
        /// </summary>
        protected virtual Telerik.Cms.Web.UI.MessageControl MessageCtrl3
        {
            get
            {
                return Container.GetControl<Telerik.Cms.Web.UI.MessageControl>("message3", false);
            }
        }

        /// <summary>
        /// Prefilled from the "Name" metadata; SaveButton_Command reads the control with ID "Name"
        /// back by key.
        /// </summary>
        protected virtual IEditableTextControl NameTextBox
        {
            get
            {
                return (IEditableTextControl)Container.GetControl<Control>("Name", true);
            }
        }

        protected virtual ContentMetaFields ItemMetaFields
        {
            get
            {
                return Container.GetControl<ContentMetaFields>("itemMetaFields", true);
            }
        }

        protected virtual ContentMetaFields ImageMetaFields
        {
            get
            {
                return Container.GetControl<ContentMetaFields>("imageMetaFields", true);
            }
        }

        /// <summary>
        /// Its template text acts as a format string whose {0} receives the modifier's user name.
        /// </summary>
        protected virtual ITextControl LockedWarning
        {
            get
            {
                return (ITextControl)Container.GetControl<Control>("lockedWarning", true);
            }
        }

        /// <summary>
        /// Both save buttons share SaveButton_Command, wired in InitializeControls.
        /// </summary>
        protected virtual IButtonControl SaveButton1
        {
            get
            {
                return (IButtonControl)Container.GetControl<Control>("saveButton1", true);
            }
        }

        protected virtual IButtonControl SaveButton2
        {
            get
            {
                return (IButtonControl)Container.GetControl<Control>("saveButton2", true);
            }
        }

        /// <summary>
        /// All three cancel links, including backButton, point to the item list of libraryId.
        /// </summary>
        protected virtual HyperLink CancelButton1
        {
            get
            {
                return Container.GetControl<HyperLink>("cancelButton1", true);
            }
        }

        protected virtual HyperLink CancelButton2
        {
            get
            {
                return Container.GetControl<HyperLink>("cancelButton2", true);
            }
        }

        protected virtual HyperLink CancelButton3
        {
            get
            {
                return Container.GetControl<HyperLink>("backButton", true);
            }
        }

        /// <summary>
        /// Receives a CSS class derived from the file extension in the generic layout.
        /// </summary>
        protected virtual System.Web.UI.HtmlControls.HtmlGenericControl FileInfoLi
        {
            get
            {
                return Container.GetControl<System.Web.UI.HtmlControls.HtmlGenericControl>("fileInfoLi", false);
            }
        }

        /// <summary>
        /// Searched breadth-first; the image layout binds this editor and the other layouts bind
        /// ItemTagEditor, and both report changes to TagEditor_Changed.
        /// </summary>
        protected virtual IContentTagEditor ImageTagEditor
        {
            get
            {
                return Container.GetControl<IContentTagEditor>("imageTagEditor", true, TraverseMethod.BreadthFirst);
            }
        }

        protected virtual IContentTagEditor ItemTagEditor
        {
            get
            {
                return Container.GetControl<IContentTagEditor>("itemTagEditor", true, TraverseMethod.BreadthFirst);
            }
        }

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        /// <param name="viewContainer">The view container.</param>
        protected override void InitializeControls(Control viewContainer)
        {
            // A missing item or library triggers resolution; if the item still cannot be found,
            // nothing is bound and no handlers are attached.
            if ((currState == null) || (library == null))
            {
                InitializeContentItemAndLibrary();
            }

            if (currState == null)
            {
                return;
            }

            // Modify permission is checked through Host.Manager here, while the permission
            // overrides below use Host.LibManager.
            bool hasModifyPermissions = Host.Manager.GetPermission(currState).CheckDemand(CrudRights.Modify);

            // Tabs are indexed 0 for preview, 1 for edit and 2 for history. Without modify rights
            // the edit tab is hidden, and a disabled item greys it out; edit stays selected
            // because this is the edit view.
            if (TabStrip != null)
            {
                RadTabStrip tabStrip = TabStrip;
                if (!hasModifyPermissions)
                {
                    tabStrip.Tabs[1].Visible = false;
                }
                if (IsDisabled(currState))
                {
                    tabStrip.Tabs[1].Enabled = false;
                }
                tabStrip.SelectedIndex = 1;
                tabStrip.AutoPostBack = true;
                tabStrip.Tabs[0].NavigateUrl = GetPreviewCommand(DataItemId);
                tabStrip.Tabs[1].NavigateUrl = GetEditCommand(DataItemId);
                tabStrip.Tabs[2].NavigateUrl = GetHistoryCommand(DataItemId);
            }

            CancelButton1.NavigateUrl = CreateHostViewCommand<LibraryItemList>(null, libraryId.ToString());
            CancelButton2.NavigateUrl = CreateHostViewCommand<LibraryItemList>(null, libraryId.ToString());
            CancelButton3.NavigateUrl = CreateHostViewCommand<LibraryItemList>(null, libraryId.ToString());

            SaveButton1.Command += SaveButton_Command;
            SaveButton2.Command += SaveButton_Command;

            (LockedWarning as WebControl).Visible = ((StagedContent)currState).Locked && !(Telerik.Security.SecurityManager.GetCurrentUserName().Equals(((StagedContent)currState).Modifier, StringComparison.OrdinalIgnoreCase));
            if ((LockedWarning as WebControl).Visible)
            {
                LockedWarning.Text = String.Format(LockedWarning.Text, ((StagedContent)currState).Modifier);
            }

            NameTextBox.Text = (String)currState.GetMetaData("Name");
            
            ITextControl fileInfo = null;

            // The library TypeName is matched exactly against "Image" and "Viddler"; every other
            // type uses the generic file layout.
            if (library.TypeName == "Image")
            {
                ViddlerHolder.Visible = false;
                ItemHolder.Visible = false;
                ImageHolder.Visible = true;

                // Optional template controls are fetched with FindControl and skipped when absent.
                System.Web.UI.WebControls.Image image = (System.Web.UI.WebControls.Image)ImageHolder.FindControl("Image1");

                if (image != null)
                {
                    image.ImageUrl = currState.ThumbnailUrl;
                }

                HyperLink fullSize = (HyperLink)ImageHolder.FindControl("fullSize");
                if (fullSize != null)
                {
                    fullSize.NavigateUrl = currState.UrlWithExtension;
                }
                ITextControl dimensionsLabel = (ITextControl)ImageHolder.FindControl("dimensionsLabel");
                if (dimensionsLabel != null)
                {
                    // Width 800 and Height 600 metadata render as "800 x 600"; missing values
                    // concatenate as empty text.
                    dimensionsLabel.Text = currState.GetMetaData("Width") + " x " + currState.GetMetaData("Height");
                }
                ITextControl sizeLabel = (ITextControl)ImageHolder.FindControl("sizeLabel");
                if (sizeLabel != null)
                {
                    sizeLabel.Text = currState.GetMetaData("Size") + " Bytes";
                }

                // InitializeControls runs each time child controls are created, so the handler is
                // attached anew on each creation.
                IButtonControl reUpload = (IButtonControl)ImageHolder.FindControl("image_reUploadBtn");
                if (reUpload != null)
                {
                    reUpload.Command += new CommandEventHandler(ReuploadButton_Command);
                }
                // Image items bind ImageMetaFields and hide ItemMetaFields, which matches the set
                // that SaveButton_Command saves for the "Image" type.
                ImageMetaFields.ContentManager = Host.LibManager;
                ImageMetaFields.ProviderName = Host.LibManager.Provider.Name;
                ImageMetaFields.Content = currState;

                ItemMetaFields.Visible = false;

                // Tag selections reach SelectedTags through TagEditor_Changed and are stored by
                // SaveButton_Command.
                ImageTagEditor.ProviderName = ProviderName;
                ImageTagEditor.ContentId = this.contentId;
                ImageTagEditor.Changed += new ContentTagEditor.ChangedEventHandler(TagEditor_Changed);
                fileInfo = (ITextControl)ImageHolder.FindControl("fileInfo");
            }
            else if (library.TypeName == "Viddler")
            {
                // Viddler items reuse the generic metafields and tag editor, but fileInfo stays
                // null, so no file summary is written.
                ItemHolder.Visible = false;
                ImageHolder.Visible = false;
                ViddlerHolder.Visible = true;
                SetItemMetaFields(currState, this.contentId);

                System.Web.UI.WebControls.Image thumb = (System.Web.UI.WebControls.Image)ViddlerHolder.FindControl("thumbImage");
                if (thumb != null)
                {
                    // For this type, Content holds XML text, which is deserialized into a
                    // VideoElement to obtain the thumbnail URL.
                    string xmlContent = (string)currState.Content;
                    VideoElement video = XmlToObject<VideoElement>.Deserialize(xmlContent);
                    if (video != null)
                    {
                        thumb.ImageUrl = video.ThumbUrl;
                    }
                }
            }
            else
            {
                // Generic files: the download link, re-upload button and file info label are
                // searched for under ImageHolder.
                ViddlerHolder.Visible = false;
                ItemHolder.Visible = true;
                ImageHolder.Visible = false;
                HyperLink downloadLink = (HyperLink)ImageHolder.FindControl("downloadLink");
                if (downloadLink != null)
                {
                    // Appends "?download=true" to the item URL, e.g.
                    // ".../report.pdf?download=true".
                    downloadLink.NavigateUrl = currState.UrlWithExtension + "?download=true";
                }

                IButtonControl reUpload = (IButtonControl)ImageHolder.FindControl("reUploadBtn");
                if (reUpload != null)
                {
                    reUpload.Command += new CommandEventHandler(ReuploadButton_Command);
                }

                SetItemMetaFields(currState, this.contentId);
                fileInfo = (ITextControl)ImageHolder.FindControl("fileInfo");
                if (FileInfoLi != null)
                {
                    // An extension ".pdf" yields the class "pdf itemExtension"; a missing
                    // extension yields " itemExtension".
                    FileInfoLi.Attributes["class"] = Convert.ToString(currState.GetMetaData("Extension")).TrimStart('.') + " itemExtension";
                }
            }
            // Builds a summary such as "PDF " + Messages.FileType + ", " + the formatted size.
            // Remove(0, 1) drops the first character, expected to be the leading dot.
            if (fileInfo != null)
            {
                string extension = (string)currState.GetMetaData("Extension");
                long size = 0;
                string fileInfoStr = string.Empty;

                if (!string.IsNullOrEmpty(extension))
                {
                    fileInfoStr = extension.Remove(0, 1).ToUpper() + " " + Messages.FileType;
                }
                object metaData = currState.GetMetaData("Size");
                if (metaData != null)
                {
                    // ChangeType accepts whatever numeric type the Size metadata was stored as,
                    // e.g. the int written by a re-upload.
                    size = (long)Convert.ChangeType(metaData, typeof(long));
                }

                // A missing or zero size leaves only the type part. The comma is added only when a
                // type part precedes the size.
                if (size > 0)
                {
                    if (!string.IsNullOrEmpty(extension))
                    {
                        fileInfoStr += ", ";
                    }
                    fileInfoStr += LibraryHelper.FormatSizeString(size);
                }
                fileInfo.Text = fileInfoStr;
            }
            SetUpFaqSection();
        }

        /// <summary>
        /// Tries the current state first and falls back to the staged content. The library is
        /// resolved only when an item was found. An empty DataItemId leaves currState, library and
        /// libraryId at their earlier values.
        /// </summary>
        private void InitializeContentItemAndLibrary()
        {
            contentId = DataItemId;
            if (contentId != Guid.Empty)
            {
                currState = Host.LibManager.GetCurrentState(contentId, true);
                if (currState == null)
                {
                    currState = Host.LibManager.GetStagedContent(contentId);
                }
                if (currState != null)
                {
                    libraryId = currState.ParentID;
                    library = Host.LibManager.GetLibrary(libraryId);
                }
            }
        }

        /// <summary>
        /// Validates if the extension passed as a parameter is valid.
        /// </summary>
        /// <param name="extension">The extension.</param>
        /// <param name="lib">The lib.</param>
        /// <param name="lInfo">Library info.</param>
        /// <returns>true if the extension is allowed by the library; otherwise false.</returns>
        private bool IsValidExtension(string extension, ILibrary lib, LibraryInfo lInfo)
        {
            // Any "*" in the library's extension string accepts every extension. Otherwise each
            // configured entry must equal the uploaded extension ignoring case, so ".JPG" matches
            // ".jpg" but "jpg" does not match ".jpg".
            bool isValid = false;
            if (lInfo.Extensions.Contains(".*") || (lInfo.Extensions.Contains("*")))
            {
                isValid = true;
            }
            else
            {
                string[] exts = LibraryHelper.ConvertExtensionsToArray(lInfo.Extensions);
                foreach (string ext in exts)
                {
                    if (ext.Equals(extension, StringComparison.OrdinalIgnoreCase))
                    {
                        isValid = true;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Used by the Viddler and generic layouts. It binds the generic metafields and tag editor
        /// to the item and hides the image metafield set.
        /// </summary>
        private void SetItemMetaFields(IContent cnt, Guid contentId)
        {
            ItemMetaFields.ContentManager = Host.LibManager;
            ItemMetaFields.ProviderName = Host.LibManager.Provider.Name;
            ItemMetaFields.Content = cnt;
            ImageMetaFields.Visible = false;

            ItemTagEditor.ProviderName = this.ProviderName;
            ItemTagEditor.ContentId = contentId;
            ItemTagEditor.Changed += new ContentTagEditor.ChangedEventHandler(TagEditor_Changed);
        }

        /// <summary>
        /// Preview and history views receive the item id; the list view is opened with ParentId as
        /// its second argument.
        /// </summary>
        protected override string GetPreviewCommand(Guid itemId)
        {
            return CreateHostViewCommand<LibraryItemPreview>(itemId.ToString());
        }

        protected override string GetListCommand()
        {
            return CreateHostViewCommand<LibraryItemList>(null, this.ParentId.ToString());
        }

        protected override string GetHistoryCommand(Guid itemId)
        {
            return CreateHostViewCommand<LibraryItemHistory>(itemId.ToString());
        }

        /// <summary>
        /// The DemandPermission variants call Demand on a LibManager permission. The
        /// CheckPermission variants return the boolean from CheckDemand instead.
        /// </summary>
        protected override void DemandPermission(int right)
        {
            ApplicationPermission permission = Host.LibManager.GetPermission(right);
            permission.Demand();
        }
        protected override void DemandPermission(int right, IContent currState)
        {
            ApplicationPermission permission = Host.LibManager.GetPermission(currState, right);
            permission.Demand();
        }

        /// <summary>
        /// The item overload builds the permission from the item and checks the requested right.
        /// The owner overload below passes the rights when building the permission and calls the
        /// parameterless CheckDemand.
        /// </summary>
        protected override bool CheckPermission(int right, IContent currState)
        {
            ApplicationPermission permission = Host.LibManager.GetPermission(currState);
            return permission.CheckDemand(right);
        }
        public override bool CheckPermission(Guid contentOwnerId, int requestRights)
        {
            ApplicationPermission permission = Host.LibManager.GetPermission(contentOwnerId, requestRights);
            return permission.CheckDemand();
        }

        protected void TagEditor_Changed(object sender, ContentTagEditor.TagEditorChangedEventArgs e)
        {
            // Remembers the editor's selection for the next save.
            SelectedTags = e.selectedTags;
        }

        protected void SaveButton_Command(object sender, CommandEventArgs e)
        {
            // Does nothing when no item was resolved.
            if (currState == null)
            {
                return;
            }

            // Width and height are captured before the metafields overwrite them, so a dimension
            // change can be detected afterwards.
            int oldWidth = 0;
            int oldHeight = 0;
            object metaData = currState.GetMetaData("Width");
            if (metaData != null)
            {
                oldWidth = Convert.ToInt32(metaData);
            }
            metaData = currState.GetMetaData("Height");
            if (metaData != null)
            {
                oldHeight = Convert.ToInt32(metaData);
            }

            // Modify rights are demanded before any cache or content is touched.
            Host.LibManager.GetPermission(currState, CrudRights.Modify).Demand();

            // Invalidates the count cache for the category value held before the save, and only
            // when the manager defines a Category key.
            if ((Host.LibManager.MetaKeys.ContainsKey("Category")) && (currState.GetMetaData("Category") != null))
            {
                Host.LibManager.InvalidateCategoryCountCache(currState.GetMetaData("Category").ToString());
            }

            //populate the metafields
            IDictionary<string,IMetaInfo> metaInfoFields = Host.LibManager.GetMetaKeys(currState);
            // Copies the text of the template control whose ID equals the key. The loop stops at
            // the first Name or Title key it meets, so at most one of the two is written per save.
            foreach (IMetaInfo item in metaInfoFields.Values)
            {
                bool isNameOrTitle = false;
                if ((item.Key == "Name") || (item.Key == "Title"))
                {
                    // The key's Mandatory flag is passed as GetControl's second argument.
                    Control control = Container.GetControl<Control>(item.Key, item.Mandatory);
                    ITextControl tc = control as ITextControl;
                    if (tc != null)
                    {
                        currState.SetMetaData(item.Key, tc.Text);
                    }
                    isNameOrTitle = true;
                }
                if (isNameOrTitle)
                {
                    break;
                }
            }

            // Saves the metafield set that InitializeControls bound for this library type.
            if (library.TypeName == "Image")
            {
                ImageMetaFields.Content = currState;
                ImageMetaFields.SaveContent();
            }
            else
            {
                ItemMetaFields.Content = currState;
                ItemMetaFields.SaveContent();
            }

            {
                //if the dimensions are changed regenerate the image
                int newWidth = 0;
                // The dimensions are read again after the metafields are saved; a missing value
                // counts as 0.
                int newHeight = 0;
                metaData = currState.GetMetaData("Width");
                if (metaData != null)
                {
                    newWidth = Convert.ToInt32(metaData);
                }
                metaData = currState.GetMetaData("Height");
                if (metaData != null)
                {
                    newHeight = Convert.ToInt32(metaData);
                }

                // if the original image is set
                if ((oldWidth > 0) && (oldHeight > 0))
                {
                    // if dimensions are changed
                    if ((oldWidth != newWidth) || (oldHeight != newHeight))
                    {
                        // generate a new image out of the original
                        try
                        {
                            // Runs only when the item had positive dimensions and at least one
                            // changed. For example, 800x600 edited to 400x300 decodes the stored
                            // bytes, resizes them and re-encodes them with the item's MIME type.
                            // Any exception in this block leaves Content and Size as they were.
                            MemoryStream sourceStream = new MemoryStream((byte[])currState.Content);
                            using (System.Drawing.Image originalImage = System.Drawing.Image.FromStream(sourceStream))
                            using (MemoryStream targetStream = new MemoryStream())
                            {
                                // resize it
                                using (System.Drawing.Image resultImage = ImagesHelper.GenerateThumbnail(newWidth, newHeight, originalImage, false, false))
                                {
                                    // reset the contents of the image
                                    ImagesHelper.SaveImageToStream(resultImage, targetStream, currState.MimeType);
                                }
                                // Content and Size are replaced by the new encoded bytes and their
                                // length.
                                currState.Content = targetStream.ToArray();
                                currState.SetMetaData("Size", targetStream.Length);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                try
                {
                    // Content is saved first, then tags, then the page navigates to the preview.
                    // An ArgumentException from these steps is shown as a duplicate-item error and
                    // keeps the user on the edit page.
                    Host.LibManager.SaveContent(currState);
                    //save tag selection
                    Host.LibManager.SaveTags(currState.ID, SelectedTags);
                    NavigateHostCommand<LibraryItemPreview>(currState.ID.ToString(), library.ID.ToString(), "Saved successfully!");
                }
                catch (ArgumentException)
                {
                    MessageCtrl3.Message = Messages.DuplicateItem;
                    MessageCtrl3.Mode = MessageMode.Error;
                }
            }
        }


        protected void ReuploadButton_Command(object sender, CommandEventArgs e)
        {
            // Takes the first file of the generic uploader, else the first file of the image
            // uploader. With no file, only the reload and rebuild at the end run.
            UploadedFile uploadedFile = null;
            if (ReUpload.UploadedFiles.Count > 0)
            {
                uploadedFile = ReUpload.UploadedFiles[0];
            }
            else if ((ImageReUpload != null) && (ImageReUpload.UploadedFiles.Count > 0))
            {
                uploadedFile = ImageReUpload.UploadedFiles[0];
            }

            if (uploadedFile != null)
            {
                // Modify rights are demanded before anything is changed.
                Host.LibManager.GetPermission(currState, CrudRights.Modify).Demand();

                LibraryInfo lInfo = new LibraryInfo(library as ILibrary);
                // A rejected extension reports the library name and its allowed list, then returns
                // before the item is altered.
                if (!IsValidExtension(uploadedFile.GetExtension(), library, lInfo))
                {
                    MessageCtrl3.Message = string.Format(Messages.InvalidExtension, library.Name, lInfo.Extensions);
                    MessageCtrl3.Mode = Telerik.Cms.Web.UI.MessageMode.Error;
                    return;
                }

                // Extension, size and MIME type are taken from the upload itself.
                currState.SetMetaData("Extension", uploadedFile.GetExtension());
                currState.SetMetaData("Size", uploadedFile.ContentLength);
                currState.MimeType = uploadedFile.ContentType;
                byte[] file = Telerik.Cms.Engine.Streaming.StreamHelper.ReadToEnd(uploadedFile.InputStream, true);
                // For image MIME types, width and height come from decoding the bytes. If decoding
                // fails, the previous values stay.
                if (uploadedFile.ContentType.ToLower().StartsWith("image"))
                {
                    try
                    {
                        using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(file)))
                        {
                            currState.SetMetaData("Width", image.Width);
                            currState.SetMetaData("Height", image.Height);
                        }
                    }
                    catch
                    {
                    }
                }

                // The item is saved and then reloaded from the manager before thumbnails are
                // attached.
                currState.Content = file;
                Host.LibManager.SaveContent(currState);
                currState = Host.LibManager.GetContent(currState.ID);
                // Browser images get a thumbnail only when GenerateThumbsOnUpload is set. The
                // thumbnail uses the manager's default dimensions and is encoded with the uploaded
                // content type. It is stored under the item's MIME type, extension and name.
                if (ImagesHelper.IsBrowserImage(currState))
                {
                    if (Host.LibManager.GenerateThumbsOnUpload)
                    {
                        byte[] thumbFile;
                        using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(file)))
                        using (System.Drawing.Image thumbImage = ImagesHelper.GenerateThumbnail(Host.LibManager.DefaultThumbnailWidth, Host.LibManager.DefaultThumbnailHeight, image, true, true))
                        using (MemoryStream thumbStream = new MemoryStream())
                        {
                            ImagesHelper.SaveImageToStream(thumbImage, thumbStream, uploadedFile.ContentType);
                            thumbFile = thumbStream.ToArray();
                        }

                        string contentType = currState.MimeType;
                        string extension = currState.GetMetaData("Extension").ToString();
                        string name = (string)currState.GetMetaData("Name");

                        IThumbnail thumbnail = Host.LibManager.AddThumbnail(currState, thumbFile, contentType, extension, name, true);
                        Host.LibManager.SaveThumbnail(thumbnail);
                    }
                }
                else if (currState.MimeType.StartsWith("video", true, CultureInfo.InvariantCulture))
                {
                    // Video thumbnails are attempted only in "Video" or "Custom" libraries; the
                    // video MIME prefix check above ignores case.
                    if ((library.TypeName == "Video") || (library.TypeName == "Custom"))
                    {
                        // Continues only if unrestricted AspNetHostingPermission is granted,
                        // before touching the file system or loading an interop type.
                        bool hasUnmanagedPermission = System.Security.SecurityManager.IsGranted(new System.Web.AspNetHostingPermission(System.Security.Permissions.PermissionState.Unrestricted));
                        if (hasUnmanagedPermission)
                        {
                            // Temporary file names are the item id with hyphens removed, plus
                            // ".video" for the data and ".jpg" for the image read back as the
                            // thumbnail.
                            string tempPath = AppDomain.CurrentDomain.BaseDirectory + @"App_Data\Temp\";
                            string guidStr = currState.ID.ToString().Replace("-", string.Empty);

                            string videoFullFilePath = tempPath + guidStr + ".video";
                            string thumbFullFilePath = tempPath + guidStr + ".jpg";

                            try
                            {
                                if (!Directory.Exists(tempPath))
                                    Directory.CreateDirectory(tempPath);

                                using (FileStream fStreamWrite = new FileStream(videoFullFilePath, FileMode.OpenOrCreate, FileAccess.Write))
                                {
                                    // The video bytes are fully written and the writer closed
                                    // before the media object is pointed at the file.
                                    BinaryWriter bwWrite = new BinaryWriter(fStreamWrite);
                                    bwWrite.Write(file);
                                    bwWrite.Close();

                                    // Creates DexterLib.MediaDetClass from the Interop.DexterLib
                                    // assembly by reflection, then sets Filename and CurrentStream
                                    // 0. It invokes WriteBitmapBits with 0, 640, 480 and the
                                    // thumbnail path, which the next block reads.
                                    Type type = Type.GetType("DexterLib.MediaDetClass, Interop.DexterLib");
                                    object mediaDet = Activator.CreateInstance(type);

                                    System.Reflection.PropertyInfo fileNameProp = type.GetProperty("Filename");
                                    fileNameProp.SetValue(mediaDet, videoFullFilePath, null);

                                    System.Reflection.PropertyInfo filetypeProp = type.GetProperty("CurrentStream");
                                    filetypeProp.SetValue(mediaDet, 0, null);

                                    System.Reflection.MethodInfo methodTestInfo = type.GetMethod("WriteBitmapBits");

                                    object[] aobjMethodParams;
                                    aobjMethodParams = new object[] { 0, 640, 480, thumbFullFilePath };
                                    methodTestInfo.Invoke(mediaDet, aobjMethodParams);

                                    fStreamWrite.Close();
                                }

                                // The written file is stored as an "image/jpeg" thumbnail named
                                // after the item. The item is then reloaded and saved again.
                                using (FileStream fStream = new FileStream(thumbFullFilePath, FileMode.Open, FileAccess.Read))
                                {
                                    BinaryReader bwRead = new BinaryReader(fStream);
                                    byte[] fileBytes = new byte[fStream.Length];
                                    bwRead.Read(fileBytes, 0, fileBytes.Length);
                                    bwRead.Close();

                                    IThumbnail thumb = Host.LibManager.AddThumbnail(currState, fileBytes, "image/jpeg", ".jpg", currState.GetMetaData("Name").ToString(), true);
                                    Host.LibManager.SaveThumbnail(thumb);
                                    currState = Host.LibManager.GetContent(currState.ID);
                                    Host.LibManager.SaveContent(currState);

                                    fStream.Close();
                                }
                            }
                            catch (Exception)
                            {
                            }
                            finally
                            {
                                // The finally block deletes both temporary files whether or not
                                // the steps above succeeded; any failure before it just skips the
                                // thumbnail.
                                if (File.Exists(videoFullFilePath))
                                {
                                    // Delete the temporary files
                                    File.Delete(videoFullFilePath);
                                }
                                if (File.Exists(thumbFullFilePath))
                                {
                                    // Delete the temporary files
                                    File.Delete(thumbFullFilePath);
                                }
                            }
                        }
                    }
                }
            }

            // Reloads the item and rebuilds the child controls, so InitializeControls runs again
            // against the new data.
            currState = Host.LibManager.GetCurrentState(currState.ID);
            RecreateChildControls();
        }
    }
}
