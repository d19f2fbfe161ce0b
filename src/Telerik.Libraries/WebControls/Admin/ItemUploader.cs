/*
 * Lets an admin pick a content library and upload either loose files or zip archives into it,
 * recording a per-file outcome and reporting the failures. CreateChildControls builds the
 * templated container, fills the library drop-down, applies the selected library's limits to the
 * upload controls and wires the buttons to Button_Command. The Upload command runs UploadFiles,
 * which writes each file's status into the FilesToUpload dictionary. That dictionary is kept in
 * control state across postbacks. ShowErrors binds the failures into repeaters, and UploadFinished
 * is raised with the IDs of the items stored, while UndoUpload deletes those items before
 * finishing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Cms.Web.UI;
using Telerik.Framework.Web;
using Telerik.Security.Permissions;
using Telerik.Web.UI;
using Telerik.Zip;
using Telerik.Personalization;
using System.Web.Configuration;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Host pages subscribe to Create, Cancel and UploadFinished to react to the user's choice; the
    /// control itself only uploads, reports and deletes items.
    /// </summary>
    public class ItemUploader : CompositeControl
    {
        /// <summary>
        /// Cached manager; the Manager property replaces it whenever ProviderName no longer matches
        /// the cached provider's name.
        /// </summary>
        private LibraryManager manager;
        private ITemplate template;
        private ItemUploadContainer container;
        /// <summary>
        /// Maps a key to a status string. Successful uploads are keyed by the new item's ID string
        /// and failures by the file name or archive-relative path. Persisted through
        /// SaveControlState and LoadControlState.
        /// </summary>
        private Dictionary<string, string> filesToUpload;
        /// <summary>
        /// Cache behind SelectedLibrary, refreshed when SelectedLibraryID changes.
        /// </summary>
        private ILibrary selectedLibrary;

        /// <summary>
        /// Kept in view state; returns null when never set, and Manager then refuses to build a
        /// manager.
        /// </summary>
        public virtual string ProviderName
        {
            get
            {
                object value = this.ViewState["ProviderName"];
                if (value == null)
                {
                    return null;
                }
                return (string)value;
            }
            set
            {
                this.ViewState["ProviderName"] = value;
            }
        }

        /// <summary>
        /// Throws ArgumentException when ProviderName is null. Otherwise it reuses the cached
        /// manager unless the provider name changed since it was created, in which case a new
        /// LibraryManager is built for the new name.
        /// </summary>
        public virtual LibraryManager Manager
        {
            get
            {
                if (this.ProviderName == null)
                {
                    throw new ArgumentException(Libraries.Resources.Messages.ProviderNull);
                }
                if ((this.manager == null) || (this.manager.Provider.Name != this.ProviderName))
                {
                    this.manager = new LibraryManager(this.ProviderName);
                }
                return this.manager;
            }
        }

        /// <summary>
        /// Path of the user control that supplies the layout; the fixed path is used when nothing
        /// was stored in view state.
        /// </summary>
        public string ControlTemplatePath
        {
            get
            {
                object value = this.ViewState["ControlTemplatePath"];
                if (value == null)
                {
                    return "~/Sitefinity/Admin/ControlTemplates/Libraries/ItemUploader.ascx";
                }
                return (string)value;
            }
            set
            {
                this.ViewState["ControlTemplatePath"] = value;
            }
        }

        /// <summary>
        /// Guid.Empty means no library is selected, which matches the value of the "Select a
        /// library" placeholder item added by PopulateLibraryList.
        /// </summary>
        public Guid SelectedLibraryID
        {
            get
            {
                object value = this.ViewState["LibraryID"];
                if (value != null)
                {
                    return (Guid)value;
                }
                return Guid.Empty;
            }
            set
            {
                this.ViewState["LibraryID"] = value;
            }
        }

        /// <summary>
        /// Reloads through Manager whenever the cached library's ID differs from SelectedLibraryID;
        /// callers treat a null result as no library selected.
        /// </summary>
        private ILibrary SelectedLibrary
        {
            get
            {
                if ((this.selectedLibrary == null) || (this.selectedLibrary.ID != this.SelectedLibraryID))
                {
                    this.selectedLibrary = this.Manager.GetLibrary(this.SelectedLibraryID);
                }
                return this.selectedLibrary;
            }
        }

        /// <summary>
        /// Created lazily because control state can restore a null dictionary.
        /// </summary>
        private Dictionary<string, string> FilesToUpload
        {
            get
            {
                if (this.filesToUpload == null)
                {
                    this.filesToUpload = new Dictionary<string, string>();
                }
                return this.filesToUpload;
            }
        }

        /// <summary>
        /// Both tag overrides are empty, so the control emits no wrapper element of its own and
        /// only the template's markup is rendered.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer){}

        public override void RenderEndTag(HtmlTextWriter writer){}

        /// <summary>
        /// Registering for control state is what makes ASP.NET call LoadControlState and
        /// SaveControlState; without it the upload results in filesToUpload would be lost on the
        /// next postback.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.Page != null)
            {
                this.Page.RegisterRequiresControlState(this);
            }
        }

        /// <summary>
        /// Expects the two-slot array written by SaveControlState: slot 0 is the base state and
        /// slot 1 is the dictionary. The order must match between the two methods. A null state
        /// leaves the field untouched.
        /// </summary>
        protected override void LoadControlState(object savedState)
        {
            if (savedState != null)
            {
                object[] state = (object[])savedState;
                base.LoadControlState(state[0]);
                this.filesToUpload = (Dictionary<string, string>)state[1];
            }
        }

        protected override object SaveControlState()
        {
                // Saves the field rather than the property, so a dictionary never touched this
                // request is stored as null and recreated lazily after loading.
                return new object[] { base.SaveControlState(), filesToUpload };  
        }       

        /// <summary>
        /// Rebuilds the whole UI on every call. Steps: detect the trust level, instantiate the
        /// template, hide reflection-based parts under medium trust, fill the list, apply upload
        /// limits, wire events, fill the size/extension info, set the progress area and FAQ, then
        /// add the container.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();

            // Medium trust is assumed whenever unrestricted AspNetHostingPermission is not
            // granted.
            bool isInMediumTrust = false;
            if (!SecurityManager.IsGranted(new AspNetHostingPermission(PermissionState.Unrestricted)))
            {
                isInMediumTrust = true;
            }

            // Stays null under medium trust; every later read of it sits behind a !isInMediumTrust
            // check.
            HttpRuntimeSection httpruntimeSection = null;

            this.container = new ItemUploadContainer(this);
            // DefaultTemplate, whose InstantiateIn adds nothing, is the type argument given
            // alongside the template path.
            this.template = ControlUtils.GetTemplate<DefaultTemplate>(this.ControlTemplatePath);
            this.template.InstantiateIn(this.container);

            if (!isInMediumTrust)
            {
                // maxRequestLength in this section is expressed in kilobytes, which is why it is
                // later passed through ConvertKBtoBytes.
                httpruntimeSection = (HttpRuntimeSection)WebConfigurationManager.GetSection("system.web/httpRuntime");
            }
            else
            {
                //Disable features that use reflection
                if (this.container.ProgressManager != null) this.container.ProgressManager.Visible = false;
                if (this.container.ProgressArea != null) this.container.ProgressArea.Visible = false;
                if (this.container.UploadZipCommand != null) this.container.UploadZipCommand.Visible = false;
            }

            // PopulateLibraryList must run first: it reaches the Manager property, which sets the
            // manager field that SetCommandNamesAndEvents and the FAQ block read directly.
            this.PopulateLibraryList();
            this.ChangeRadUploadSettings();
            this.SetCommandNamesAndEvents();

            if (this.container.UploadInfo != null)
            {
                if (this.SelectedLibrary != null)
                {
                    this.container.UploadInfo.Visible = true;

                    if (!isInMediumTrust)
                        if (this.container.MaxFileSize2 != null)
                        {
                            // Shows the smaller of the two limits. A library limit of 2,000,000
                            // bytes against 4096 KB converted to bytes shows the library limit. A
                            // library limit of 0 means unlimited, so the request limit is shown
                            // instead.
                            if (this.SelectedLibrary.MaxFileSize != 0
                                && this.SelectedLibrary.MaxFileSize < LibraryHelper.ConvertKBtoBytes(httpruntimeSection.MaxRequestLength))
                            {
                                this.container.MaxFileSize2.Text = LibraryHelper.FormatSizeString(this.SelectedLibrary.MaxFileSize);
                            }
                            else
                            {
                                this.container.MaxFileSize2.Text = LibraryHelper.FormatSizeString(LibraryHelper.ConvertKBtoBytes(httpruntimeSection.MaxRequestLength));
                            }
                        }

                    // Lists the library's own allowed extensions, the same string that
                    // ChangeRadUploadSettings turns into the upload control's filter.
                    if (this.container.AllowedExt != null)
                        this.container.AllowedExt.Text = new LibraryInfo(this.SelectedLibrary).Extensions;
                }
                else
                {
                    this.container.UploadInfo.Visible = false;
                }
            }

            // Same display for the archive upload panel. Its allowed extensions come from
            // ArchiveUpload's own AllowedFileExtensions, not from the library.
            if (this.container.UploadInfoZip != null)
            {
                if (this.SelectedLibrary != null)
                {
                    this.container.UploadInfoZip.Visible = true;

                    if (!isInMediumTrust)
                        if (this.container.MaxFileSize2Zip != null)
                        {
                            if (this.SelectedLibrary.MaxFileSize != 0
                                && this.SelectedLibrary.MaxFileSize < LibraryHelper.ConvertKBtoBytes(httpruntimeSection.MaxRequestLength))
                            {
                                this.container.MaxFileSize2Zip.Text = LibraryHelper.FormatSizeString(this.SelectedLibrary.MaxFileSize);
                            }
                            else
                            {
                                this.container.MaxFileSize2Zip.Text = LibraryHelper.FormatSizeString(LibraryHelper.ConvertKBtoBytes(httpruntimeSection.MaxRequestLength));
                            }
                        }                
                
                    if (this.container.AllowedExtZip != null)
                        this.container.AllowedExtZip.Text = LibraryHelper.ConvertExtensionsToString(this.container.ArchiveUpload.AllowedFileExtensions);
                }
                else
                {
                    this.container.UploadInfoZip.Visible = false;
                }
            }

            // Only total progress and the current file name are shown; UploadFiles feeds these
            // values through RadProgressContext.
            if (container.ProgressArea != null)
                container.ProgressArea.ProgressIndicators =
                    ProgressIndicators.TotalProgressBar |
                    ProgressIndicators.TotalProgressPercent |
                    ProgressIndicators.CurrentFileName;

            // The FAQ column is visible unless the global personalization value "showFaq" is
            // false; it defaults to true.
            if (this.container.FaqSection != null)
            {
                PersonalizationManager manager = PersonalizationManager.DefaultInstance;

                bool showFaq = manager.GetGlobalValue<bool>("showFaq", true);
                this.container.FaqSection.Visible = showFaq;

                // With no FAQ and no localization column, the work area gets the "noInfoColumn"
                // class. The Contains check keeps repeated rebuilds from appending it twice:
                // "content" becomes "content noInfoColumn", and an empty class becomes "
                // noInfoColumn".
                if (!showFaq && !this.manager.Provider.AllowLocalization && this.container.WorkAreaSection != null)
                {
                    string classes = this.container.WorkAreaSection.Attributes["class"];
                    if (string.IsNullOrEmpty(classes)) classes = string.Empty;
                    if (!classes.Contains("noInfoColumn")) classes += " noInfoColumn";
                    this.container.WorkAreaSection.Attributes["class"] = classes;
                }
            }

            // The container joins the control tree only after it has been fully configured.
            this.Controls.Add(this.container);
        }

        /// <summary>
        /// Every button reaches Button_Command and is told apart by its CommandName; only
        /// UndoUpload and ProceedAnyway get handlers of their own.
        /// </summary>
        private void SetCommandNamesAndEvents()
        {
            // AutoPostBack makes a change of library post back at once, so
            // LibraryList_SelectedIndexChanged can rebuild the UI for the new library.
            this.container.LibraryList.AutoPostBack = true;
            this.container.LibraryList.SelectedIndexChanged += new EventHandler(LibraryList_SelectedIndexChanged);

            this.container.CreateLibraryButton.CommandName = "CreateLib";
            this.container.CreateLibraryButton.Command += new CommandEventHandler(this.Button_Command);
            // Users without Create permission see a disabled button; Button_Command still demands
            // the permission again when the command arrives.
            if (!((ApplicationPermission)this.manager.GetPermission(CrudRights.Create)).CheckDemand())
            {
                ((WebControl)this.container.CreateLibraryButton).Enabled = false;
            }

            this.container.UploadButton.CommandName = "Upload";
            this.container.UploadButton.Command += new CommandEventHandler(this.Button_Command);

            // Both required cancel buttons, and the optional third one, share the "Cancel" command
            // name.
            this.container.CancelButton1.CommandName = "Cancel";
            this.container.CancelButton1.Command += new CommandEventHandler(this.Button_Command);

            this.container.CancelButton2.CommandName = "Cancel";
            this.container.CancelButton2.Command += new CommandEventHandler(this.Button_Command);
            
            if (this.container.CancelButton3 != null)
            {
                this.container.CancelButton3.CommandName = "Cancel";
                this.container.CancelButton3.Command += new CommandEventHandler(this.Button_Command);
            }

            // Optional buttons are null when the template lacks them, so they are only wired when
            // present.
            if (this.container.UndoUpload != null)
                this.container.UndoUpload.Command += new CommandEventHandler(this.UndoUpload_Command);
            if (this.container.ProceedAnyway != null)
                this.container.ProceedAnyway.Command += new CommandEventHandler(this.ProceedAnyway_Command);
        }

        /// <summary>
        /// Copies the selected library's limits onto the loose-file upload control. The library is
        /// fetched directly here rather than through the SelectedLibrary cache.
        /// </summary>
        private void ChangeRadUploadSettings()
        {
            ILibrary selLibrary = this.Manager.GetLibrary(this.SelectedLibraryID);

            if (selLibrary != null)
            {
                // A size of 0 or less means unlimited, so the control's existing MaxFileSize is
                // left as is.
                if (selLibrary.MaxFileSize > 0)
                {
                    container.FilesUpload.MaxFileSize = (int)selLibrary.MaxFileSize;
                }

                string extensions = new LibraryInfo(selLibrary).Extensions;

                string[] allowedExts = new string[0];
                // A wildcard in either form, ".*" or "*", leaves the allowed list empty; any other
                // string is split by ConvertExtensionsToArray.
                if (!extensions.Equals(".*") && !extensions.Equals("*"))
                {
                    allowedExts = LibraryHelper.ConvertExtensionsToArray(extensions);
                }

                container.FilesUpload.AllowedFileExtensions = allowedExts;
                container.FilesUpload.MaxFileInputsCount = selLibrary.MaxFiles;
            }
            // Five file inputs are shown initially whether or not a library is selected.
            container.FilesUpload.InitialFileInputsCount = 5;
        }

        /// <summary>
        /// Fills the drop-down with a placeholder item whose value is Guid.Empty, then one item per
        /// library.
        /// </summary>
        private void PopulateLibraryList()
        {
            ListItemCollection items = this.container.LibraryList.Items;
            items.Add(new ListItem("Select a library", Guid.Empty.ToString()));
            // Grouping below depends on this list arriving ordered by the "TypeName" argument.
            System.Collections.IList libraries = this.Manager.GetAllLibraries("TypeName");
            string lastTypeName = string.Empty;
            foreach (ILibrary library in libraries)
            {
                // A group header is added whenever the type name changes from the previous
                // library. For types A, A, B this gives header A, two items, header B, one item.
                // The cast requires the template's list to be an OptgroupDropDownList.
                if (library.TypeName != lastTypeName)
                {
                    ((OptgroupDropDownList)this.container.LibraryList).AddGroup(library.TypeName);
                }
                lastTypeName = library.TypeName;
                ListItem item = new ListItem(library.Name, library.ID.ToString());
                this.container.LibraryList.Items.Add(item);
            }
            // Restores the selection after a rebuild; the stored ID has to be one of the item
            // values just added.
            if (this.SelectedLibraryID != Guid.Empty)
            {
                this.container.LibraryList.SelectedValue = this.SelectedLibraryID.ToString();
            }
        }

        /// <summary>
        /// Sorts the non-success entries of FilesToUpload into one list per status and binds each
        /// list to its repeater. Repeaters with no entries are hidden. Returns true when any entry
        /// is not "uploadedSuccessfully", including status strings the switch does not know.
        /// </summary>
        private bool ShowErrors()
        {
            bool hasErrors = false;
            // Runs only when the five repeaters named here exist in the template; otherwise the
            // method returns false without scanning the results.
            if ((((this.container.MaxFileSize != null) && (this.container.MaxLibrarySize != null)) && ((this.container.MaxFilesPerLibrary != null) && (this.container.InvalidExtension != null))) && (this.container.UnknownReason != null))
            {
                List<string> sourceMaxFileSize = new List<string>();
                List<string> sourceMaxLibrarySize = new List<string>();
                List<string> sourceMaxFilesPerLibrary = new List<string>();
                List<string> sourceInvalidExtension = new List<string>();
                List<string> sourceUnknownReason = new List<string>();
                List<string> sourceNotBrowseableImages = new List<string>();
                foreach (KeyValuePair<string, string> pair in this.FilesToUpload)
                {
                    if (pair.Value != "uploadedSuccessfully")
                    {
                        hasErrors = true;
                        switch (pair.Value)
                        {
                            case "maxFileSizeReached":
                                sourceMaxFileSize.Add(pair.Key);
                                break;

                            case "maxLibrarySizeReached":
                                sourceMaxLibrarySize.Add(pair.Key);
                                break;

                            case "maxFilesPerLibraryReached":
                                sourceMaxFilesPerLibrary.Add(pair.Key);
                                break;

                            case "invalidExtension":
                                sourceInvalidExtension.Add(pair.Key);
                                break;

                            case "unknownReason":
                                sourceUnknownReason.Add(pair.Key);
                                break;

                            case "notABrowserImage":
                                sourceNotBrowseableImages.Add(pair.Key);
                                break;
                        }
                    }
                }
                
                // The failure panel appears only when at least one known failure list has entries.
                if (this.container.RepeatersDiv != null && 
                    (sourceMaxFileSize.Count + sourceMaxLibrarySize.Count + sourceMaxFilesPerLibrary.Count + 
                    sourceInvalidExtension.Count + sourceUnknownReason.Count + sourceNotBrowseableImages.Count) > 0)
                    this.container.RepeatersDiv.Visible = true;

                if (sourceMaxFileSize.Count > 0)
                {
                    this.container.MaxFileSize.DataSource = sourceMaxFileSize;
                    this.container.MaxFileSize.DataBind();
                }
                else
                {
                    this.container.MaxFileSize.Visible = false;
                }

                if (sourceMaxLibrarySize.Count > 0)
                {
                    this.container.MaxLibrarySize.DataSource = sourceMaxLibrarySize;
                    this.container.MaxLibrarySize.DataBind();
                }
                else
                {
                    this.container.MaxLibrarySize.Visible = false;
                }

                if (sourceMaxFilesPerLibrary.Count > 0)
                {
                    this.container.MaxFilesPerLibrary.DataSource = sourceMaxFilesPerLibrary;
                    this.container.MaxFilesPerLibrary.DataBind();
                }
                else
                {
                    this.container.MaxFilesPerLibrary.Visible = false;
                }

                if (sourceInvalidExtension.Count > 0)
                {
                    this.container.InvalidExtension.DataSource = sourceInvalidExtension;
                    this.container.InvalidExtension.DataBind();
                }
                else
                {
                    this.container.InvalidExtension.Visible = false;
                }

                if (sourceUnknownReason.Count > 0)
                {
                    this.container.UnknownReason.DataSource = sourceUnknownReason;
                    this.container.UnknownReason.DataBind();
                }
                else
                {
                    this.container.UnknownReason.Visible = false;
                }

                if (sourceNotBrowseableImages.Count > 0)
                {
                    this.container.NotBrowseableImages.DataSource = sourceNotBrowseableImages;
                    this.container.NotBrowseableImages.DataBind();
                }
                else
                {
                    this.container.NotBrowseableImages.Visible = false;
                }
            }
            return hasErrors;
        }

        /// <summary>
        /// Validates and stores the posted files into library, then either raises UploadFinished or
        /// shows the error summary. Demand throws when the user lacks Create permission, so nothing
        /// is processed in that case.
        /// </summary>
        private void UploadFiles(ILibrary library)
        {
            ((ApplicationPermission)this.Manager.GetPermission(CrudRights.Create)).Demand();
            // Resets the shared progress values read by the progress area before any file is
            // handled.
            RadProgressContext current = RadProgressContext.Current;
            current["PrimaryTotal"] = "0";
            current["PrimaryValue"] = "0";
            current["PrimaryPercent"] = "0";

            // Rejected files count as input too, so a post containing only invalid files still
            // proceeds and gets them classified.
            if ((library == null) ||
                (((this.container.FilesUpload.UploadedFiles.Count == 0) &&
                (this.container.FilesUpload.InvalidFiles.Count == 0)) &&
                ((this.container.ArchiveUpload.UploadedFiles.Count == 0) &&
                (this.container.ArchiveUpload.InvalidFiles.Count == 0))))
            {
                this.container.ShowMessage(Libraries.Resources.Messages.SelectLibraryAndFiles, MessageMode.Error);
            }
            else
            {
                // The hidden field with ID "serverInfo" carries the mode. "uploadSingle" processes
                // archives and "uploadMultiple" processes loose files. Any other value skips both
                // branches and goes straight to ShowErrors.
                if (this.container.UploadMode.Value == "uploadSingle")
                {
                    // Each uploaded archive is opened from its input stream and its entries are
                    // listed before anything is stored.
                    foreach (Telerik.Web.UI.UploadedFile file in this.container.ArchiveUpload.UploadedFiles)
                    {
                        current["CurrentOperationText"] = Libraries.Resources.Messages.UnarchivingZip;
                        ZipManager manager = new ZipManager();
                        IZipArchive root = manager.GetZipArchive(file.InputStream);
                        IAbstractFile[] files = root.GetFiles(true, new object[0]);
                        long totalSize = 0L;
                        // Pre-check of the archive's uncompressed total against MaxSize alone,
                        // without the library's current size. With MaxSize 10 MB and entries of 4,
                        // 4 and 3 MB, the running total reaches 11 MB at the third entry. The
                        // whole upload then stops with a message, before ShowErrors runs.
                        if (library.MaxSize > 0L)
                        {
                            foreach (IAbstractFile archivedFile in files)
                            {
                                totalSize += archivedFile.Size;
                                if (totalSize > library.MaxSize)
                                {
                                    this.container.ShowMessage(Libraries.Resources.Messages.ZipRealSizeTooBig, MessageMode.Error);
                                    return;
                                }
                            }
                        }
                        current["CurrentOperationText"] = Libraries.Resources.Messages.ProcesingFiles;
                        int index = -1;
                        foreach (IAbstractFile archivedFile in files)
                        {
                            // Progress step is 100 divided by the entry count. The first entry
                            // leaves PrimaryPercent at "0". For index 3 of 8 entries, the step is
                            // 12.5 and 3 × 12.5 = 37.5 is truncated to 37. PrimaryValue is
                            // 1-based.
                            double primaryPercent;
                            index++;
                            primaryPercent = (double)100 / ((double)files.Length);
                            current["PrimaryTotal"] = files.Length.ToString();
                            if (index != 0)
                            {
                                primaryPercent = (int)(index * primaryPercent);
                                current["PrimaryPercent"] = primaryPercent.ToString();
                            }
                            current["PrimaryValue"] = (index + 1).ToString();

                            string extension = string.Empty;
                            // Path inside the archive, made by cutting off the root folder's full
                            // name except its last character; it is the key used for this entry's
                            // failure status.
                            string relativeName = archivedFile.FullName.Substring(archivedFile.RootFolder.FullName.Length - 1);
                            string name;
                            // Splits at the last dot, so "photo.v2.jpg" gives name "photo.v2" and
                            // extension ".jpg"; a name without a dot gets an empty extension.
                            if (archivedFile.Name.LastIndexOf(".") != -1)
                            {
                                extension = archivedFile.Name.Substring(archivedFile.Name.LastIndexOf('.'));
                                name = archivedFile.Name.Remove(archivedFile.Name.LastIndexOf("."));
                            }
                            else
                            {
                                name = archivedFile.Name;
                            }

                            LibraryInfo libraryInfo = new LibraryInfo(library);
                            // Limits are tested in order: per-file size, then library total
                            // (current size plus this file), then item count. The first limit hit
                            // decides the status, and the extension check runs only when none is
                            // hit.
                            if ((library.MaxFileSize > 0L) && (archivedFile.Size > library.MaxFileSize))
                            {
                                this.FilesToUpload[relativeName] = "maxFileSizeReached";
                            }
                            else if ((library.MaxSize > 0L) && ((archivedFile.Size + library.Size) > library.MaxSize))
                            {
                                this.FilesToUpload[relativeName] = "maxLibrarySizeReached";
                            }
                            else if ((library.MaxFiles > 0) && ((library.ItemsCount + 1) > library.MaxFiles))
                            {
                                this.FilesToUpload[relativeName] = "maxFilesPerLibraryReached";
                            }
                            else
                            {
                                // A wildcard in either form skips the extension check; otherwise
                                // the comparison ignores case, so ".JPG" matches ".jpg".
                                if (!libraryInfo.Extensions.Contains(".*") && !libraryInfo.Extensions.Contains("*"))
                                {
                                    bool found = false;
                                    foreach (string ext in LibraryHelper.ConvertExtensionsToArray(libraryInfo.Extensions))
                                    {
                                        if (ext.Equals(extension, StringComparison.OrdinalIgnoreCase))
                                        {
                                            found = true;
                                        }
                                    }

                                    if (!found)
                                    {
                                        this.FilesToUpload[relativeName] = "invalidExtension";
                                        // Skips the upload for this entry; its status is already
                                        // recorded.
                                        continue; // skip to the next file
                                    }
                                }

                                // The entry stream is opened per file and disposed after its
                                // upload attempt, including when continue leaves the block.
                                using (System.IO.Stream fileStream = archivedFile.OpenRead())
                                {
                                    byte[] buffer = null;

                                    // Without a streaming provider the whole entry is read into
                                    // memory and the byte-array overload is used; otherwise the
                                    // stream itself is passed.
                                    if (this.Manager.StreamingProvider == null)
                                    {
                                        // we need to read the buffer in order to guess the mime type and for the non-streaming support
                                        buffer = Telerik.Cms.Engine.Streaming.StreamHelper.ReadToEnd(fileStream, false);
                                    }

                                    Guid id;
                                    try
                                    {
                                        // Stores into SelectedLibrary, which resolves the same
                                        // SelectedLibraryID that Button_Command used to fetch
                                        // library.
                                        if (buffer != null)
                                            id = this.Manager.UploadFile(buffer, name, extension, Telerik.Framework.Web.MimeMapper.GetMimeMapping(archivedFile.Name), archivedFile.Size, this.SelectedLibrary).ID;
                                        else
                                            id = this.Manager.UploadFile(fileStream, name, extension, Telerik.Framework.Web.MimeMapper.GetMimeMapping(archivedFile.Name), this.SelectedLibrary).ID;
                                    }
                                    catch (ArgumentException)
                                    {
                                        // An ArgumentException from the manager is recorded as
                                        // "notABrowserImage", and any other exception as
                                        // "unknownReason"; either way processing continues with
                                        // the next entry.
                                        FilesToUpload[relativeName] = "notABrowserImage";
                                        continue;
                                    }
                                    catch (Exception)
                                    {
                                        FilesToUpload[relativeName] = "unknownReason";
                                        continue;
                                    }
                                    // An empty ID counts as a failure. A success is keyed by the
                                    // new ID string, which UndoUpload_Command and OnUploadFinished
                                    // later parse back into a Guid.
                                    if (id != Guid.Empty)
                                    {
                                        FilesToUpload.Add(id.ToString(), "uploadedSuccessfully");
                                    }
                                    else
                                    {
                                        FilesToUpload[relativeName] = "unknownReason";
                                    }
                                }
                            }
                        }
                    }
                    // Any rejected archive without a .zip extension stops the method with a
                    // message. Items already stored from valid archives stay stored and stay
                    // recorded in FilesToUpload.
                    foreach (Telerik.Web.UI.UploadedFile file in this.container.ArchiveUpload.InvalidFiles)
                    {
                        if (!file.GetExtension().Equals(".zip", StringComparison.OrdinalIgnoreCase))
                        {
                            this.container.ShowMessage(Libraries.Resources.Messages.NoZipFile, MessageMode.Error);
                            return;
                        }
                    }
                }
                else if (this.container.UploadMode.Value == "uploadMultiple")
                {
                    // Same progress arithmetic as the archive branch, based on the count of
                    // accepted loose files.
                    current["CurrentOperationText"] = Libraries.Resources.Messages.ProcesingFiles;
                    int index = -1;
                    foreach (Telerik.Web.UI.UploadedFile file in this.container.FilesUpload.UploadedFiles)
                    {
                        double primaryPercent;
                        index++;
                        primaryPercent = (double)100 / ((double)this.container.FilesUpload.UploadedFiles.Count);
                        current["PrimaryTotal"] = this.container.FilesUpload.UploadedFiles.Count.ToString();
                        if (index != 0)
                        {
                            primaryPercent = (int)(index * primaryPercent);
                            current["PrimaryPercent"] = primaryPercent.ToString();
                        }
                        current["PrimaryValue"] = (index + 1).ToString();

                        // Accepted loose files are checked only against library size and item
                        // count; size and extension problems are classified in the InvalidFiles
                        // loop below.
                        if ((library.MaxSize > 0L) && ((file.ContentLength + library.Size) > library.MaxSize))
                        {
                            this.FilesToUpload[file.FileName] = "maxLibrarySizeReached";
                        }
                        else if ((library.MaxFiles > 0) && ((library.ItemsCount + 1) > library.MaxFiles))
                        {
                            this.FilesToUpload[file.FileName] = "maxFilesPerLibraryReached";
                        }
                        else
                        {
                            // Same buffering choice as the archive branch: a byte buffer only when
                            // the manager has no streaming provider.
                            byte[] buffer = null;

                            if (this.Manager.StreamingProvider == null)
                            {
                                // we need to read the buffer in order to guess the mime type and for the non-streaming support
                                buffer = Telerik.Cms.Engine.Streaming.StreamHelper.ReadToEnd(file.InputStream, false);
                            }

                            Guid id;
                            try
                            {
                                if (buffer != null)
                                    id = this.Manager.UploadFile(buffer, file.GetNameWithoutExtension(), file.GetExtension(), file.ContentType, file.ContentLength, this.SelectedLibrary).ID;
                                else
                                    id = this.Manager.UploadFile(file.InputStream, file.GetNameWithoutExtension(), file.GetExtension(), file.ContentType, this.SelectedLibrary).ID;
                            }
                            catch (ArgumentException)
                            {
                                FilesToUpload[file.FileName] = "notABrowserImage";
                                continue;
                            }
                            catch (Exception)
                            {
                                FilesToUpload[file.FileName] = "unknownReason";
                                continue;
                            }

                            if (id != Guid.Empty)
                            {
                                FilesToUpload.Add(id.ToString(), "uploadedSuccessfully");
                            }
                            else
                            {
                                FilesToUpload[file.GetName()] = "unknownReason";
                            }
                        }
                    }
                    // Classifies files the upload control rejected. A file over MaxFileSize gets
                    // "maxFileSizeReached". If the library restricts extensions and the file's
                    // extension is not listed, it gets "invalidExtension". If the library uses a
                    // wildcard, it gets "unknownReason". For a library allowing ".jpg,.png", a
                    // small "a.gif" gets "invalidExtension".
                    foreach (Telerik.Web.UI.UploadedFile file in this.container.FilesUpload.InvalidFiles)
                    {
                        LibraryInfo libraryInfo = new LibraryInfo(library);

                        if ((container.FilesUpload.MaxFileSize > 0) && (file.ContentLength > container.FilesUpload.MaxFileSize))
                        {
                            FilesToUpload[file.FileName] = "maxFileSizeReached";
                        }
                        else if (!libraryInfo.Extensions.Contains(".*") && !libraryInfo.Extensions.Contains("*"))
                        {
                            bool found = false;
                            foreach (string ext in LibraryHelper.ConvertExtensionsToArray(libraryInfo.Extensions))
                            {
                                // Exact string equality, unlike the case-insensitive comparison
                                // used for archive entries.
                                if (ext == file.GetExtension())
                                {
                                    found = true;
                                }
                            }

                            if (!found)
                            {
                                FilesToUpload[file.FileName] = "invalidExtension";
                            }
                        }
                        else
                        {
                            FilesToUpload[file.FileName] = "unknownReason";
                        }
                    }
                }

                // With no failures the upload finishes at once. Otherwise the error summary stays
                // on screen, where the ProceedAnyway and UndoUpload buttons let the user decide.
                if (!this.ShowErrors())
                {
                    this.OnUploadFinished(new LibrarySelectedEventArgs(this.SelectedLibraryID));
                }
                else
                {
                    this.container.ShowMessage(Libraries.Resources.Messages.ExistingUploadErrors, MessageMode.Error);
                }
            }
        }

        /// <summary>
        /// Dispatches on CommandName; unknown names and a null name do nothing. The library is
        /// fetched for every command although only Upload uses it.
        /// </summary>
        private void Button_Command(object sender, CommandEventArgs e)
        {
            ILibrary library = this.Manager.GetLibrary(this.SelectedLibraryID);
            string commandName = e.CommandName;
            if (commandName != null)
            {
                if (!(commandName == "Upload"))
                {
                    if (commandName == "CreateLib")
                    {
                        ((ApplicationPermission)this.Manager.GetPermission(CrudRights.Create)).Demand();
                        this.OnCreate(new EventArgs());
                    }
                    else if (commandName == "Cancel")
                    {
                        this.OnCancel(new EventArgs());
                    }
                }
                else
                {
                    this.UploadFiles(library);
                }
            }
        }

        /// <summary>
        /// Finishes with whatever was stored successfully, ignoring the failures listed in
        /// FilesToUpload.
        /// </summary>
        private void ProceedAnyway_Command(object sender, CommandEventArgs e)
        {
            this.OnUploadFinished(new LibrarySelectedEventArgs(this.SelectedLibraryID));
        }

        /// <summary>
        /// Deletes every successfully stored item and drops its entry. Keys are collected first
        /// because removing from a Dictionary while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        private void UndoUpload_Command(object sender, CommandEventArgs e)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, string> pair in this.FilesToUpload)
            {
                if (pair.Value == "uploadedSuccessfully")
                {
                    this.Manager.DeleteContent(new Guid(pair.Key));
                    list.Add(pair.Key);
                }
            }
            foreach (string itemId in list)
            {
                this.FilesToUpload.Remove(itemId);
            }
            // An empty list makes OnUploadFinished rebuild the IDs from FilesToUpload, which now
            // holds no successes, so handlers receive no item IDs. Failure entries remain in the
            // dictionary.
            this.OnUploadFinished(new LibrarySelectedEventArgs(this.SelectedLibraryID, new List<Guid>(0)));
        }

        /// <summary>
        /// Every item value comes from Guid.ToString, including the placeholder, so the Guid
        /// constructor can parse it.
        /// </summary>
        private void LibraryList_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SelectedLibraryID = new Guid(this.container.LibraryList.SelectedItem.Value);
            // Rebuilding lets CreateChildControls refill the list and info panels for the new
            // library; the upload limits are then applied once more.
            this.RecreateChildControls();
            this.ChangeRadUploadSettings();
        }

        /// <summary>
        /// Raises Create through the Events list entry registered under EventCreateLibKey, if any
        /// handler is attached.
        /// </summary>
        private void OnCreate(EventArgs e)
        {
            EventHandler<EventArgs> handler = (EventHandler<EventArgs>)this.Events[EventCreateLibKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnCancel(EventArgs e)
        {
            EventHandler<EventArgs> handler = (EventHandler<EventArgs>)this.Events[EventCancelKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// When the caller supplies no item IDs, every key marked "uploadedSuccessfully" is parsed
        /// as a Guid. For a dictionary holding one success and an "a.gif" failure, this gives a
        /// one-item list. Supplied IDs are passed through unchanged.
        /// </summary>
        private void OnUploadFinished(LibrarySelectedEventArgs e)
        {
            LibrarySelectedEventArgs args;

            if (e.UploadedItems == null || e.UploadedItems.Count == 0)
            {
                List<Guid> itemsIds = new List<Guid>();
                foreach (KeyValuePair<string, string> pair in this.FilesToUpload)
                {
                    if (pair.Value == "uploadedSuccessfully")
                    {
                        itemsIds.Add(new Guid(pair.Key));
                    }
                }
                args = new LibrarySelectedEventArgs(e.LibraryID, itemsIds);
            }
            else
            {
                args = e;
            }

            EventHandler<LibrarySelectedEventArgs> handler = (EventHandler<LibrarySelectedEventArgs>)this.Events[EventUploadFinishedKey];
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Raised by the create-library button after the Create permission demand succeeds.
        /// </summary>
        [Category("Action")]
        public event EventHandler<EventArgs> Create
        {
            add
            {
                this.Events.AddHandler(EventCreateLibKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventCreateLibKey, value);
            }
        }

        /// <summary>
        /// Raised by any of the cancel buttons.
        /// </summary>
        [Category("Action")]
        public event EventHandler<EventArgs> Cancel
        {
            add
            {
                this.Events.AddHandler(EventCancelKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventCancelKey, value);
            }
        }

        /// <summary>
        /// Raised after an upload with no failures, after ProceedAnyway, and after UndoUpload; its
        /// arguments carry the library ID and the stored item IDs.
        /// </summary>
        [Category("Action")]
        public event EventHandler<LibrarySelectedEventArgs> UploadFinished
        {
            add
            {
                this.Events.AddHandler(EventUploadFinishedKey, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventUploadFinishedKey, value);
            }
        }

        #region Classes

        /// <summary>
        /// The object instances serve as keys into the control's EventHandlerList; only their
        /// identity matters.
        /// </summary>
        public static object EventCreateLibKey = new object();
        public static object EventCancelKey = new object();
        public static object EventUploadFinishedKey = new object();

        #region DefaultTemplate

        /// <summary>
        /// Template that adds no controls.
        /// </summary>
        private class DefaultTemplate : ITemplate
        {
            public void InstantiateIn(Control container) {}
        }

        #endregion

        #region ItemUploadContainer

        /// <summary>
        /// Typed access to the controls inside the instantiated template. Required controls are
        /// found through FindRequiredControl and cached per property. Optional ones are all looked
        /// up together by LoadOptional on first access to any optional property, and return null
        /// when the template lacks them.
        /// </summary>
        private class ItemUploadContainer : GenericContainer<ItemUploader>
        {
            #region ...

            public ItemUploadContainer(ItemUploader owner) : base(owner) { }

            public ListControl LibraryList
            {
                get
                {
                    if (libraryList == null)
                    {
                        // FindRequiredControl is used for controls the uploader cannot work
                        // without; the result is cached after the first lookup.
                        libraryList = this.FindRequiredControl<ListControl>("libraryList");
                    }
                    return libraryList;
                }           
            }

            public IButtonControl CreateLibraryButton
            {
                get
                {
                    if (createLibraryButton == null)
                    {
                        createLibraryButton = (IButtonControl)this.FindRequiredControl<Control>("createLibraryButton");
                    }
                    return createLibraryButton;
                }
            }

            public RadUpload FilesUpload
            {
                get
                {
                    if (filesUpload == null)
                    {
                        filesUpload = this.FindRequiredControl<RadUpload>("filesUpload");
                    }
                    return filesUpload;
                }
            }

            public RadUpload ArchiveUpload
            {
                get
                {
                    this.LoadOptional();
                    return this.archiveUpload;
                }
            }

            public IButtonControl CancelButton1
            {
                get
                {
                    if (cancelButton1 == null)
                    {
                        cancelButton1 = (IButtonControl)this.FindRequiredControl<Control>("cancelButton1");
                        // Registered with MonitorChanges.BypassButtons once, when the button is
                        // first found.
                        MonitorChanges.BypassButtons(cancelButton1);
                    }
                    return cancelButton1;
                }
            }

            public IButtonControl CancelButton2
            {
                get
                {
                    if (cancelButton2 == null)
                    {
                        cancelButton2 = (IButtonControl)this.FindRequiredControl<Control>("cancelButton2");
                        MonitorChanges.BypassButtons(cancelButton2);
                    }
                    return cancelButton2;
                }
            }

            public IButtonControl CancelButton3
            {
                get
                {
                    this.LoadOptional();
                    return this.cancelButton3;
                }
            }

            public IButtonControl UploadButton
            {
                get
                {
                    if (uploadButton == null)
                    {
                        uploadButton = (IButtonControl)this.FindRequiredControl<Control>("uploadButton");
                        MonitorChanges.BypassButtons(uploadButton);
                    }
                    return uploadButton;
                }
            }

            /// <summary>
            /// Reads the hidden field with ID "serverInfo"; UploadFiles uses its value to pick
            /// between archive and loose-file processing.
            /// </summary>
            public HiddenField UploadMode
            {
                get
                {
                    if (uploadMode == null)
                    {
                        uploadMode = this.FindRequiredControl<HiddenField>("serverInfo");
                    }
                    return uploadMode;
                }
            }

            public Repeater MaxFileSize
            {
                get
                {
                    this.LoadOptional();
                    return this.maxFileSize;
                }
            }

            public Repeater MaxLibrarySize
            {
                get
                {
                    this.LoadOptional();
                    return this.maxLibrarySize;
                }
            }

            public Repeater MaxFilesPerLibrary
            {
                get
                {
                    this.LoadOptional();
                    return this.maxFilesPerLibrary;
                }
            }

            public Repeater InvalidExtension
            {
                get
                {
                    this.LoadOptional();
                    return this.invalidExtension;
                }
            }

            public Repeater UnknownReason
            {
                get
                {
                    this.LoadOptional();
                    return this.unknownReason;
                }
            }

            public Repeater NotBrowseableImages
            {
                get
                {
                    this.LoadOptional();
                    return this.notBrowseableImages;
                }
            }

            public IButtonControl UndoUpload
            {
                get
                {
                    this.LoadOptional();
                    return this.undoUpload;
                }
            }

            public IButtonControl ProceedAnyway
            {
                get
                {
                    this.LoadOptional();
                    return this.proceedAnyway;
                }
            }

            public Panel RepeatersDiv
            {
                get
                {
                    this.LoadOptional();
                    return this.repeatersDiv;
                }
            }

            public PlaceHolder UploadInfo
            {
                get
                {
                    this.LoadOptional();
                    return this.uploadInfo;
                }
            }

            public PlaceHolder UploadInfoZip
            {
                get
                {
                    this.LoadOptional();
                    return this.uploadInfoZip;
                }
            }

            public ITextControl MaxFileSize2
            {
                get
                {
                    this.LoadOptional();
                    return this.maxFileSize2;
                }
            }

            public ITextControl AllowedExt
            {
                get
                {
                    this.LoadOptional();
                    return this.allowedExt;
                }
            }

            public ITextControl MaxFileSize2Zip
            {
                get
                {
                    this.LoadOptional();
                    return this.maxFileSizeZip;
                }
            }

            public ITextControl AllowedExtZip
            {
                get
                {
                    this.LoadOptional();
                    return this.allowedExtZip;
                }
            }

            public RadProgressArea ProgressArea
            {
                get
                {
                    this.LoadOptional();
                    return progressArea;
                }
            }

            public RadProgressManager ProgressManager
            {
                get
                {
                    this.LoadOptional();
                    return progressManager;
                }
            }

            public Control UploadZipCommand
            {
                get
                {
                    this.LoadOptional();
                    return uploadZipCommand;
                }
            }

            /// <summary>
            /// A missing FAQ section stays null, so each access repeats the optional lookup.
            /// </summary>
            public HtmlGenericControl FaqSection
            {
                get
                {
                    if (faqSection == null)
                    {
                        faqSection = this.FindOptionalControl<HtmlGenericControl>("divFaq");
                    }
                    return faqSection;
                }
            }

            public HtmlGenericControl WorkAreaSection
            {
                get
                {
                    if (workAreaSection == null)
                    {
                        workAreaSection = this.FindOptionalControl<HtmlGenericControl>("divWorkArea");
                    }
                    return workAreaSection;
                }
            }

            /// <summary>
            /// Performs every optional lookup in one pass and then sets the flag, so later accesses
            /// never search again and controls not found stay null. Interface-typed members use
            /// FindControl with the type, ID and a false flag.
            /// </summary>
            private void LoadOptional()
            {
                if (!this.optionalLoaded)
                {
                    this.archiveUpload = this.FindOptionalControl<RadUpload>("archiveUpload");
                    this.maxFileSize = this.FindOptionalControl<Repeater>("maxFileSize");
                    this.maxLibrarySize = this.FindOptionalControl<Repeater>("maxLibrarySize");
                    this.maxFilesPerLibrary = this.FindOptionalControl<Repeater>("maxFilesPerLibrary");
                    this.invalidExtension = this.FindOptionalControl<Repeater>("invalidExtension");
                    this.unknownReason = this.FindOptionalControl<Repeater>("unknownReason");
                    this.notBrowseableImages = this.FindOptionalControl<Repeater>("notBrowseableImages");
                    this.proceedAnyway = (IButtonControl)this.FindControl(typeof(IButtonControl), "proceedBtn", false);
                    MonitorChanges.BypassButtons(proceedAnyway);
                    this.undoUpload = (IButtonControl)this.FindControl(typeof(IButtonControl), "undoUpload", false);
                    MonitorChanges.BypassButtons(undoUpload);
                    this.repeatersDiv = this.FindOptionalControl<Panel>("repeatersDiv");
                    this.uploadInfo = this.FindOptionalControl<PlaceHolder>("uploadInfo");
                    this.uploadInfoZip = this.FindOptionalControl<PlaceHolder>("uploadInfoZip");
                    this.allowedExt = (ITextControl)this.FindControl(typeof(ITextControl), "allowedExt", false);
                    this.maxFileSize2 = (ITextControl)this.FindControl(typeof(ITextControl), "maxFileSize2", false);
                    this.allowedExtZip = (ITextControl)this.FindControl(typeof(ITextControl), "allowedExtZip", false);
                    this.maxFileSizeZip = (ITextControl)this.FindControl(typeof(ITextControl), "maxFileSize2Zip", false);
                    this.progressArea = this.FindOptionalControl<RadProgressArea>("progressArea");
                    this.progressManager = this.FindOptionalControl<RadProgressManager>("RadProgressManager1");
                    this.cancelButton3 = (IButtonControl)this.FindControl(typeof(IButtonControl), "cancelButton3", false);
                    this.uploadZipCommand = this.FindOptionalControl<Control>("uploadZipCommand");
                    this.optionalLoaded = true;
                }
            }

            /// <summary>
            /// Set by LoadOptional once all optional controls have been looked up.
            /// </summary>
            private bool optionalLoaded;
            private PlaceHolder uploadInfoZip;
            private PlaceHolder uploadInfo;
            private ITextControl allowedExt;
            private ITextControl maxFileSize2;
            private ITextControl allowedExtZip;
            private ITextControl maxFileSizeZip;
            private HiddenField uploadMode;
            private RadUpload archiveUpload;
            private ListControl libraryList;
            private IButtonControl createLibraryButton;
            private RadUpload filesUpload;
            private IButtonControl cancelButton1;
            private IButtonControl cancelButton2;
            private IButtonControl cancelButton3;
            private IButtonControl uploadButton;
            private Repeater maxFileSize;
            private Repeater maxLibrarySize;
            private Repeater maxFilesPerLibrary;
            private Repeater invalidExtension;
            private Repeater unknownReason;
            private Repeater notBrowseableImages;
            private IButtonControl proceedAnyway;
            private IButtonControl undoUpload;
            private Panel repeatersDiv;
            private RadProgressArea progressArea;
            private RadProgressManager progressManager;
            private Control uploadZipCommand;
            private HtmlGenericControl faqSection;
            private HtmlGenericControl workAreaSection;

            #endregion
        }

        #endregion

        #endregion
    }
}
