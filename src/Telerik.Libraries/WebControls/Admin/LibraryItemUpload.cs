/*
 * Runs a back-end screen that uploads files into a chosen library, either as individual files or
 * as zip archives that are unpacked entry by entry. InitializeControls takes the library id from
 * the query string, fills the library drop-down, applies the library's limits to the upload
 * control and wires the buttons to Button_Command. On Upload, UploadFiles checks and stores each
 * file and writes one outcome code per file into FilesToUpload, which control state carries to a
 * later Undo or Proceed postback. ShowErrors groups failures into repeaters; with none, the
 * control raises its upload-finished event and navigates to an edit view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.Streaming;
using Telerik.Cms.Web.UI;
using Telerik.Framework.Web;
using Telerik.Security.Permissions;
using Telerik.Web.UI;
using Telerik.Zip;
using Messages = Telerik.Libraries.Resources.Messages;
using ListItem = System.Web.UI.WebControls.ListItem;
using Telerik.Personalization;

namespace Telerik.Libraries.WebControls.Admin
{
	/// <summary>
	/// The host type supplies the LibraryManager used for every lookup, permission check, upload
	/// and delete in this control.
	/// </summary>
	public class LibraryItemUpload<THost> : ViewModeControl<THost>
			where THost : Control, ILibraryHost
	{
		#region Constants

		/// <summary>
		/// Embedded resource name of the default layout template; LayoutTemplateName returns it and
		/// the attribute on LayoutTemplatePath repeats it.
		/// </summary>
		public const string LIBRARY_ITEM_UPLOAD_TEMPLATE_NAME = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryItemUpload.ascx";

		#endregion

		#region Fields

		/// <summary>
		/// Cached result of GetLibrary for SelectedLibraryID; the SelectedLibrary getter reloads it
		/// when the stored ID no longer matches.
		/// </summary>
		private ILibrary selectedLibrary;
		/// <summary>
		/// Outcome per processed file: failures are keyed by file name or archive path, successes
		/// by the new item's id string with the value "uploadedSuccessfully". It travels through
		/// control state so Undo and Proceed can see the previous upload's results.
		/// </summary>
		private Dictionary<string, string> filesToUpload;
		/// <summary>
		/// Id of the most recently stored item; UploadFiles tests it against Guid.Empty and
		/// navigates to its edit view when only one outcome exists.
		/// </summary>
		private Guid itemId;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the path to the layout template that is used in design mode.
		/// </summary>
		[WebSysTemplate(LIBRARY_ITEM_UPLOAD_TEMPLATE_NAME, "LibraryItemUpload_Template_Desc", "/Libraries/", false, "2008-11-16")]
		public override string LayoutTemplatePath
		{
			get
			{
				return base.LayoutTemplatePath;
			}
			set
			{
				base.LayoutTemplatePath = value;
			}
		}

		protected override string LayoutTemplateName
		{
			get
			{
				return LIBRARY_ITEM_UPLOAD_TEMPLATE_NAME;
			}
		}

		public LibraryManager LibManager
		{
			get
			{
				return this.Host.LibManager;
			}
		}

		/// <summary>
		/// Compares the cached library's ID with SelectedLibraryID, so changing the drop-down
		/// selection forces a fresh GetLibrary call on the next read.
		/// </summary>
		private ILibrary SelectedLibrary
		{
			get
			{
				if (this.selectedLibrary == null || this.selectedLibrary.ID != this.SelectedLibraryID)
				{
					this.selectedLibrary = this.LibManager.GetLibrary(this.SelectedLibraryID);
				}
				return this.selectedLibrary;
			}
		}

		/// <summary>
		/// Kept in ViewState under "LibraryID" so it survives postbacks; Guid.Empty means no
		/// library, the same value the drop-down's placeholder item carries.
		/// </summary>
		public Guid SelectedLibraryID
		{
			get
			{
				object libraryID = this.ViewState["LibraryID"];
				if (libraryID != null)
				{
					return (Guid)libraryID;
				}
				return Guid.Empty;
			}
			set
			{
				this.ViewState["LibraryID"] = value;
			}
		}

		/// <summary>
		/// Created on first read; LoadControlState may already have replaced the field with the
		/// dictionary saved on the previous request.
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

		protected virtual RadUpload FilesUpload
		{
			get
			{
				return this.Container.GetControl<RadUpload>("filesUpload", true);
			}
		}

		protected virtual RadUpload ArchiveUpload
		{
			get { return this.Container.GetControl<RadUpload>("archiveUpload", false); }
		}

		protected virtual ListControl LibraryList
		{
			get
			{
				return this.Container.GetControl<ListControl>("libraryList", true);
			}
		}

		protected virtual RadProgressManager ProgressManager
		{
			get { return this.Container.GetControl<RadProgressManager>("RadProgressManager1", false); }
		}

		protected virtual RadProgressArea ProgressArea
		{
			get { return this.Container.GetControl<RadProgressArea>("progressArea", false); }
		}

		protected virtual Control UploadZipCommand
		{
			get { return this.Container.GetControl<Control>("uploadZipCommand", false); }
		}

		protected virtual PlaceHolder UploadInfo
		{
			get { return this.Container.GetControl<PlaceHolder>("uploadInfo", false); }
		}

		protected virtual ITextControl MaxFileSize2
		{
			get { return this.Container.GetControl<Control>("maxFileSize2", false) as ITextControl; }
		}

		protected virtual ITextControl AllowedExt
		{
			get { return this.Container.GetControl<Control>("allowedExt", false) as ITextControl; }
		}

		protected virtual PlaceHolder UploadInfoZip
		{
			get { return this.Container.GetControl<PlaceHolder>("uploadInfoZip", false); }
		}

		protected virtual ITextControl MaxFileSize2Zip
		{
			get { return this.Container.GetControl<Control>("maxFileSize2Zip", false) as ITextControl; }
		}

		protected virtual ITextControl AllowedExtZip
		{
			get { return this.Container.GetControl<Control>("allowedExtZip", false) as ITextControl; }
		}

		protected virtual HtmlGenericControl FaqSection
		{
			get { return this.Container.GetControl<HtmlGenericControl>("faqDiv", false); }
		}

		protected virtual HtmlGenericControl WorkAreaSection
		{
			get { return this.Container.GetControl<HtmlGenericControl>("divWorkArea", false); }
		}

		protected virtual HyperLink CreateLibraryButton
		{
			get
			{
				return this.Container.GetControl<HyperLink>("createLibraryButton", true);
			}
		}

		protected virtual IButtonControl UploadButton
		{
			get
			{
				IButtonControl uploadButton =
						this.Container.GetControl<Control>("uploadButton", true) as IButtonControl;
				// Every read of this property passes the button to MonitorChanges.BypassButtons
				// before returning it.
				MonitorChanges.BypassButtons(uploadButton);
				return uploadButton;
			}
		}

		protected virtual HyperLink CancelButton1
		{
			get { return this.Container.GetControl<HyperLink>("cancelButton1", true); }
		}
		protected virtual HyperLink CancelButton2
		{
			get { return this.Container.GetControl<HyperLink>("cancelButton2", true); }
		}
		protected virtual HyperLink CancelButton3
		{
			get { return this.Container.GetControl<HyperLink>("cancelButton3", true); }
		}

		protected virtual IButtonControl UndoUpload
		{
			get
			{
				return this.Container.GetControl<Control>("undoUpload", false) as IButtonControl;
			}
		}

		protected virtual IButtonControl ProceedAnyway
		{
			get
			{
				return this.Container.GetControl<Control>("proceedBtn", false) as IButtonControl;
			}
		}

		/// <summary>
		/// Its Value picks the branch in UploadFiles: "uploadSingle" processes archives,
		/// "uploadMultiple" processes individual files, and any other value stores nothing.
		/// </summary>
		protected virtual HiddenField UploadMode
		{
			get { return this.Container.GetControl<HiddenField>("serverInfo", true); }
		}

		protected virtual Repeater NotBrowseableImages
		{
			get { return this.Container.GetControl<Repeater>("notBrowseableImages", false); }
		}

		protected virtual Repeater UnknownReason
		{
			get { return this.Container.GetControl<Repeater>("unknownReason", false); }
		}

		protected virtual Repeater InvalidExtension
		{
			get { return this.Container.GetControl<Repeater>("invalidExtension", false); }
		}

		protected virtual Repeater MaxFilesPerLibrary
		{
			get { return this.Container.GetControl<Repeater>("maxFilesPerLibrary", false); }
		}

		protected virtual Repeater MaxLibrarySize
		{
			get { return this.Container.GetControl<Repeater>("maxLibrarySize", false); }
		}

		protected virtual Repeater MaxFileSize
		{
			get { return this.Container.GetControl<Repeater>("maxFileSize", false); }
		}

		protected virtual Panel RepeatersDiv
		{
			get { return this.Container.GetControl<Panel>("repeatersDiv", false); }
		}

		protected override string AdditionalTemplateKey
		{
			get
			{
				// The template key is the library manager's provider name.
				return this.Host.LibManager.Provider.Name;
			}
		}

		#endregion

		#region Methods

		protected override void InitializeControls(Control viewContainer)
		{
			bool isMediumTrust = false;
			// Without unrestricted AspNetHostingPermission the httpRuntime section is not read and
			// httpRuntimeSection stays null, which is why each later use of it sits behind
			// !isMediumTrust. The progress controls and the zip command are also hidden in that
			// case.
			if (!SecurityManager.IsGranted(new AspNetHostingPermission(PermissionState.Unrestricted)))
			{
				isMediumTrust = true;
			}

			HttpRuntimeSection httpRuntimeSection = null;
			if (!isMediumTrust)
			{
				httpRuntimeSection = (HttpRuntimeSection)WebConfigurationManager.GetSection("system.web/httpRuntime");
			}
			else
			{
				if (this.ProgressManager != null)
				{
					this.ProgressManager.Visible = false;
				}

				if (this.ProgressArea != null)
				{
					this.ProgressArea.Visible = false;
				}

				if (this.UploadZipCommand != null)
				{
					this.UploadZipCommand.Visible = false;
				}
			}

			// A malformed id here makes the Guid constructor throw FormatException.
			if (!string.IsNullOrEmpty(HttpContext.Current.Request.QueryString[ParentIdKey]))
			{
				this.SelectedLibraryID = new Guid(HttpContext.Current.Request.QueryString[ParentIdKey]);
			}

			// SelectedLibraryID must be set before these calls: the list preselects it, the upload
			// settings read its limits and the cancel links point to its item list.
			this.PopulateLibraryList();
			this.ChangeRadUploadSettings();
			this.SetCommandNamesAndEvents();

			if (this.UploadInfo != null)
			{
				if (this.SelectedLibrary != null)
				{
					this.UploadInfo.Visible = true;
					if (!isMediumTrust && this.MaxFileSize2 != null)
					{
						// The displayed limit is the smaller of the library's MaxFileSize and the
						// request length limit. Example: a 1 MB library limit under a 4 MB request
						// limit shows 1 MB; a library limit of 0, meaning none, or of 10 MB shows
						// the 4 MB request limit.
						if (this.SelectedLibrary.MaxFileSize != 0 && this.SelectedLibrary.MaxFileSize < LibraryHelper.ConvertKBtoBytes(httpRuntimeSection.MaxRequestLength))
						{
							this.MaxFileSize2.Text = LibraryHelper.FormatSizeString(this.SelectedLibrary.MaxFileSize);
						}
						else
						{
							this.MaxFileSize2.Text = LibraryHelper.FormatSizeString(LibraryHelper.ConvertKBtoBytes(httpRuntimeSection.MaxRequestLength));
						}
					}

					if (this.AllowedExt != null)
					{
						this.AllowedExt.Text = new LibraryInfo(this.SelectedLibrary).Extensions;
					}
				}
				else
				{
					this.UploadInfo.Visible = false;
				}
			}

			if (this.UploadInfoZip != null)
			{
				if (this.SelectedLibrary != null)
				{
					this.UploadInfoZip.Visible = true;
					if (!isMediumTrust && this.MaxFileSize2Zip != null)
					{
						if (this.SelectedLibrary.MaxFileSize != 0 && this.SelectedLibrary.MaxFileSize < LibraryHelper.ConvertKBtoBytes(httpRuntimeSection.MaxRequestLength))
						{
							this.MaxFileSize2Zip.Text = LibraryHelper.FormatSizeString(this.SelectedLibrary.MaxFileSize);
						}
						else
						{
							this.MaxFileSize2Zip.Text = LibraryHelper.FormatSizeString(LibraryHelper.ConvertKBtoBytes(httpRuntimeSection.MaxRequestLength));
						}
					}

					if (this.AllowedExtZip != null)
					{
						// The zip panel lists the archive control's own allowed extensions rather
						// than the library's.
						this.AllowedExtZip.Text = LibraryHelper.ConvertExtensionsToString(this.ArchiveUpload.AllowedFileExtensions);
					}
				}
				else
				{
					this.UploadInfoZip.Visible = false;
				}
			}

			// Progress indicators are configured only when the area was not hidden for reduced
			// trust.
			if (this.ProgressArea != null && this.ProgressArea.Visible)
			{
				this.ProgressArea.ProgressIndicators = ProgressIndicators.CurrentFileName | ProgressIndicators.TotalProgressBar | ProgressIndicators.TotalProgressPercent;
			}

			if (this.FaqSection != null)
			{
				// The global "showFaq" setting defaults to true when nothing is stored.
				bool showFaq = PersonalizationManager.DefaultInstance.GetGlobalValue<bool>("showFaq", true);
				this.FaqSection.Visible = showFaq;

				// With no FAQ and no localization column, the work area gets "noInfoColumn"; the
				// Contains check stops the class being appended again when the controls are
				// rebuilt.
				if (!showFaq && !this.LibManager.Provider.AllowLocalization && this.WorkAreaSection != null)
				{
					string cssClasses = this.WorkAreaSection.Attributes["class"];
					if (string.IsNullOrEmpty(cssClasses))
					{
						cssClasses = string.Empty;
					}
					if (!cssClasses.Contains("noInfoColumn"))
					{
						cssClasses += " noInfoColumn";
					}

					this.WorkAreaSection.Attributes["class"] = cssClasses;
				}
			}
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			if (this.Page != null)
			{
				// Registering for control state makes ASP.NET call LoadControlState and
				// SaveControlState even when ViewState is disabled, which keeps FilesToUpload
				// available to the Undo and Proceed postbacks.
				this.Page.RegisterRequiresControlState(this);
			}
		}

		protected override void LoadControlState(object savedState)
		{
			if (savedState != null)
			{
				// The layout must match SaveControlState: index 0 is the base state, index 1 is
				// the outcome dictionary. A null savedState leaves filesToUpload untouched.
				object[] states = (object[])savedState;
				base.LoadControlState(states[0]);

				this.filesToUpload = (Dictionary<string, string>)states[1];
			}
		}

		protected override object SaveControlState()
		{
			// Saves the field, not the property, so a request that never touched FilesToUpload
			// stores null and the getter creates a fresh dictionary after the next load.
			return new object[] { base.SaveControlState(), filesToUpload };
		}

		/// <summary>
		/// Adds a placeholder item with Guid.Empty, then each library. A group header is added
		/// whenever TypeName differs from the previous library's, so libraries of types A, A, B
		/// produce groups A and B. The cast requires the template's list to be an
		/// OptgroupDropDownList.
		/// </summary>
		protected void PopulateLibraryList()
		{
			this.LibraryList.Items.Add(new ListItem("Select a library", Guid.Empty.ToString()));

			IList libraries = this.LibManager.GetAllLibraries("TypeName");
			string lastType = string.Empty;
			foreach (ILibrary library in libraries)
			{
				if (library.TypeName != lastType)
				{
					((OptgroupDropDownList)this.LibraryList).AddGroup(library.TypeName);
				}

				lastType = library.TypeName;

				ListItem item = new ListItem(library.Name, library.ID.ToString());
				this.LibraryList.Items.Add(item);
			}

			if (this.SelectedLibraryID != Guid.Empty)
			{
				this.LibraryList.SelectedValue = this.SelectedLibraryID.ToString();
			}
		}


		/// <summary>
		/// Examines the SelectedLibraryID in order to obtain library settings and determine maximum allowed file length for uploading
		/// </summary>
		protected void ChangeRadUploadSettings()
		{
			// Reads the library again by id. A MaxFileSize of 0 leaves the control's own limit
			// unchanged, and MaxFiles becomes the number of file inputs allowed.
			ILibrary library = this.LibManager.GetLibrary(this.SelectedLibraryID);

			if (library != null)
			{
				if (library.MaxFileSize > 0)
				{
					this.FilesUpload.MaxFileSize = (int)library.MaxFileSize;
				}

				string extensions = new LibraryInfo(library).Extensions;

				string[] allowedExtensions = new string[0];
				// A wildcard extension setting of ".*" or "*" assigns an empty array instead of a
				// parsed list.
				if (extensions != ".*" && extensions != "*")
				{
					allowedExtensions = LibraryHelper.ConvertExtensionsToArray(extensions);
				}

				this.FilesUpload.AllowedFileExtensions = allowedExtensions;
				this.FilesUpload.MaxFileInputsCount = library.MaxFiles;
			}

			// Five file inputs are shown whether or not a library is selected.
			this.FilesUpload.InitialFileInputsCount = 5;
		}

		#region Misc

		private void SetCommandNamesAndEvents()
		{
			this.LibraryList.AutoPostBack = true;
			this.LibraryList.SelectedIndexChanged += LibraryList_SelectedIndexChanged;
			this.CreateLibraryButton.NavigateUrl = this.CreateRootViewCommand(typeof(LibrariesControlPanel), typeof(LibrariesView), typeof(LibraryEdit<LibrariesView>));
			// The create-library link is disabled, not hidden, when the current user fails the
			// Create permission check.
			if (!((ApplicationPermission)this.LibManager.GetPermission(CrudRights.Create)).CheckDemand())
			{
				this.CreateLibraryButton.Enabled = false;
			}

			this.UploadButton.CommandName = "Upload";
			this.UploadButton.Command += new CommandEventHandler(this.Button_Command);

			// With a library selected, all cancel links return to that library's item list;
			// otherwise they return to the list of libraries.
			if (this.SelectedLibrary != null)
			{
				this.CancelButton1.NavigateUrl = this.CreateHostViewCommand<LibraryItemList>(null, this.SelectedLibraryID.ToString());
				this.CancelButton2.NavigateUrl = this.CreateHostViewCommand<LibraryItemList>(null, this.SelectedLibraryID.ToString());
				if (this.CancelButton3 != null)
				{
					this.CancelButton3.NavigateUrl = this.CreateHostViewCommand<LibraryItemList>(null, this.SelectedLibraryID.ToString());
				}
			}
			else
			{
				this.CancelButton1.NavigateUrl = this.CreateRootViewCommand(null, string.Empty, typeof(LibrariesControlPanel), typeof(LibrariesView), typeof(LibraryList<LibrariesView>));
				this.CancelButton2.NavigateUrl = this.CreateRootViewCommand(null, string.Empty, typeof(LibrariesControlPanel), typeof(LibrariesView), typeof(LibraryList<LibrariesView>));
				if (this.CancelButton3 != null)
				{
					this.CancelButton3.NavigateUrl = this.CreateRootViewCommand(null, string.Empty, typeof(LibrariesControlPanel), typeof(LibrariesView), typeof(LibraryList<LibrariesView>));
				}
			}

			// Upload, UndoUpload and Proceed share Button_Command, which dispatches on the
			// CommandName set here.
			if (this.UndoUpload != null)
			{
				this.UndoUpload.CommandName = "UndoUpload";
				this.UndoUpload.Command += new CommandEventHandler(this.Button_Command);
			}

			if (this.ProceedAnyway != null)
			{
				this.ProceedAnyway.CommandName = "Proceed";
				this.ProceedAnyway.Command += new CommandEventHandler(this.Button_Command);
			}
		}

		private void UploadFiles(ILibrary library)
		{
			((ApplicationPermission)this.LibManager.GetPermission(CrudRights.Create)).Demand();
			this.FilesToUpload.Clear();

			// Resets the shared progress counters that the loops below update for the progress
			// area.
			RadProgressContext progress = RadProgressContext.Current;
			progress["PrimaryTotal"] = "0";
			progress["PrimaryValue"] = "0";
			progress["PrimaryPercent"] = "0";

			// Needs a library and at least one uploaded or rejected file in either upload control;
			// otherwise it shows an error and stops.
			if (library == null || (this.FilesUpload.UploadedFiles.Count == 0 && this.FilesUpload.InvalidFiles.Count == 0 && this.ArchiveUpload.UploadedFiles.Count == 0 && this.ArchiveUpload.InvalidFiles.Count == 0))
			{
				this.ShowMessage(Messages.SelectLibraryAndFiles, MessageMode.Error);
				return;
			}

			// processing - uploaded archives and stream them to contnet items
			if (this.UploadMode.Value == "uploadSingle")
			{
				// Each archive is opened from the request stream, and GetFiles(true) returns all
				// of its file entries.
				foreach (UploadedFile uploadedFile in this.ArchiveUpload.UploadedFiles)
				{
					progress["CurrentOperationText"] = Messages.UnarchivingZip;

					ZipManager zm = new ZipManager();
					IZipArchive zip = zm.GetZipArchive(uploadedFile.InputStream);
					IAbstractFile[] allFiles = zip.GetFiles(true);

					long size = 0;
					// Sums the entries' uncompressed sizes and abandons the whole upload once the
					// running total passes MaxSize, before any entry of that archive is stored.
					// Example: MaxSize 10 MB with entries of 4, 4 and 3 MB fails on the third. The
					// library's existing Size is not counted here.
					if (library.MaxSize > 0)
					{
						foreach (IAbstractFile file in allFiles)
						{
							size += file.Size;
							if (size > library.MaxSize)
							{
								this.ShowMessage(Messages.ZipRealSizeTooBig, MessageMode.Error);
								return;
							}
						}
					}

					progress["CurrentOperationText"] = Messages.ProcesingFiles;

					// The counter starts at -1 so the first entry is 0. For 3 entries the value
					// goes 1, 2, 3 and the percent goes 0 (left unset), 33, 66, truncated by the
					// int cast.
					int counter = -1;
					foreach (IAbstractFile f in allFiles)
					{
						counter++;
						double currentProgress = 100.0 / allFiles.Length;

						progress["PrimaryTotal"] = allFiles.Length.ToString();
						if (counter != 0)
						{
							progress["PrimaryPercent"] = ((int)(counter * currentProgress)).ToString();
						}

						progress["PrimaryValue"] = (counter + 1).ToString();

						string itemExtension = string.Empty;
						string itemName;
						// This archive-relative path is the outcome key for every failure of this
						// entry.
						string fullPath = f.FullName.Substring((f.RootFolder.FullName.Length) - 1); //virtual path
						// The split uses the last dot: "photo.tar.gz" gives name "photo.tar" and
						// extension ".gz"; a name with no dot keeps an empty extension.
						if (f.Name.LastIndexOf(".") != -1)
						{
							itemExtension = f.Name.Substring(f.Name.LastIndexOf('.'));
							itemName = f.Name.Remove(f.Name.LastIndexOf("."));
						}
						else
							itemName = f.Name;


						LibraryInfo libraryInfo = new LibraryInfo(library);
						// Checks run in a fixed order and only the first failure is recorded: file
						// size, library total size, item count, then extension. Limits of 0 are
						// skipped.
						if (library.MaxFileSize > 0 && f.Size > library.MaxFileSize)
						{
							this.FilesToUpload[fullPath] = "maxFileSizeReached";
						}
						else if (library.MaxSize > 0 && f.Size + library.Size > library.MaxSize)
						{
							this.FilesToUpload[fullPath] = "maxLibrarySizeReached";
						}
						else if (library.MaxFiles > 0 && library.ItemsCount + 1 > library.MaxFiles)
						{
							this.FilesToUpload[fullPath] = "maxFilesPerLibraryReached";
						}
						else
						{
							// Unlike the invalid-files loop below, archive entries are matched
							// case-insensitively, so ".JPG" passes a ".jpg" rule.
							if (!libraryInfo.Extensions.Contains(".*") && !libraryInfo.Extensions.Contains("*"))
							{
								bool found = false;
								foreach (string ext in LibraryHelper.ConvertExtensionsToArray(libraryInfo.Extensions))
								{
									if (ext.Equals(itemExtension, StringComparison.OrdinalIgnoreCase))
									{
										found = true;
									}
								}

								if (!found)
								{
									this.FilesToUpload[fullPath] = "invalidExtension";
									continue;
								}
							}

							using (Stream fileStream = f.OpenRead())
							{
								byte[] readBytes = null;
								//we need to read the uploaded stream, so the Stream can be used
								if (this.LibManager.StreamingProvider == null)
								{
									readBytes = StreamHelper.ReadToEnd(fileStream, true);
								}

								try
								{
									// Upload and crreateContent
									if (readBytes != null)
									{
										this.itemId = this.LibManager.UploadFile(readBytes, itemName, itemExtension, MimeMapper.GetMimeMapping(f.Name), f.Size, this.SelectedLibrary).ID;
									}
									else
									{
										this.itemId = this.LibManager.UploadFile(fileStream, itemName, itemExtension, MimeMapper.GetMimeMapping(f.Name), this.SelectedLibrary).ID;
									}
									uploadedFileIDs.Add(this.itemId.ToString());
								}
								catch (ArgumentException)
								{
									this.FilesToUpload[fullPath] = "notABrowserImage";
									continue;
								}

								catch (Exception ex)
								{
									this.FilesToUpload[fullPath] = ex.GetType().Name + ": " + ex.Message;
									continue;
								}

								if (this.itemId != Guid.Empty)
								{
									// Success entries are keyed by the new item id so that
									// OnUploadFinished and UndoUpload can parse the key back into
									// a Guid.
									this.FilesToUpload.Add(this.itemId.ToString(), "uploadedSuccessfully");
								}
								else
								{
									this.FilesToUpload[fullPath] = "Unknown";
								}
							}
						}
					}
				}

				// Files the archive control rejected: a non-.zip name aborts the whole upload with
				// an error, while a rejected .zip is reported as too large.
				foreach (UploadedFile uploadedFile in this.ArchiveUpload.InvalidFiles)
				{
					if (!uploadedFile.GetExtension().Equals(".zip", StringComparison.OrdinalIgnoreCase))
					{
						this.ShowMessage(Messages.NoZipFile, MessageMode.Error);
						return;
					}
					this.FilesToUpload[uploadedFile.FileName] = "maxFileSizeReached";
				}
			}
			else if (this.UploadMode.Value == "uploadMultiple")
			{
				// Per-file size and extension limits were put on FilesUpload by
				// ChangeRadUploadSettings, so files that broke them arrive in InvalidFiles and are
				// handled after this loop.
				progress["CurrentOperationText"] = Messages.ProcesingFiles;

				int counter = -1;
				foreach (UploadedFile uploadedFile in this.FilesUpload.UploadedFiles)
				{
					counter++;
					double currentProgress = 100.0 / this.FilesUpload.UploadedFiles.Count;

					progress["PrimaryTotal"] = this.FilesUpload.UploadedFiles.Count.ToString();
					if (counter != 0)
					{
						progress["PrimaryPercent"] = ((int)(counter * currentProgress)).ToString();
					}

					progress["PrimaryValue"] = (counter + 1).ToString();

					// The size check adds this file to the library's current Size. Example:
					// MaxSize 100 MB, Size 95 MB and a 6 MB file give 101 MB, which is over the
					// limit.
					if (library.MaxSize > 0 && (uploadedFile.ContentLength + library.Size > library.MaxSize))
					{
						this.FilesToUpload[uploadedFile.FileName] = "maxLibrarySizeReached";
					}
					else if (library.MaxFiles > 0 && library.ItemsCount + 1 > library.MaxFiles)
					{
						this.FilesToUpload[uploadedFile.FileName] = "maxFilesPerLibraryReached";
					}
					else
					{
						// Bytes are buffered when there is no streaming provider or when the
						// library's type name equals the literal in the condition; otherwise the
						// request stream is passed directly.
						byte[] readBytes = null;
						//we need to read the uploaded stream, so the Stream can be used
						if (this.LibManager.StreamingProvider == null || this.selectedLibrary.TypeName == "Viddler")
						{
							readBytes = StreamHelper.ReadToEnd(uploadedFile.InputStream, true);
						}

						// Upload and create Content
						try
						{
							if (readBytes != null)
							{
								this.itemId = this.LibManager.UploadFile(readBytes, uploadedFile.GetNameWithoutExtension(), uploadedFile.GetExtension(), uploadedFile.ContentType, uploadedFile.ContentLength, this.SelectedLibrary).ID;
							}
							else
							{
								this.itemId = this.LibManager.UploadFile(uploadedFile.InputStream, uploadedFile.GetNameWithoutExtension(), uploadedFile.GetExtension(), uploadedFile.ContentType, this.SelectedLibrary).ID;
							}
							uploadedFileIDs.Add(this.itemId.ToString());
						}
						catch (ArgumentException)
						{
							this.FilesToUpload[uploadedFile.FileName] = "notABrowserImage";
							continue;
						}
						catch (Exception ex)
						{
							this.FilesToUpload[uploadedFile.FileName] = ex.GetType().Name + ": " + ex.Message;
							continue;
						}

						if (this.itemId != Guid.Empty)
						{
							this.FilesToUpload.Add(this.itemId.ToString(), "uploadedSuccessfully");
						}
						else
						{
							this.FilesToUpload[uploadedFile.GetName()] = "Unknown";
						}
					}
				}

				// A rejected file over MaxFileSize is recorded as too large. Otherwise, if its
				// extension is missing from the list it is marked invalid, by exact and
				// case-sensitive comparison; if the extension is found, nothing is recorded. With
				// a wildcard library the literal code written falls to the unknown group in
				// ShowErrors.
				foreach (UploadedFile uploadedFile in this.FilesUpload.InvalidFiles)
				{
					LibraryInfo libraryInfo = new LibraryInfo(library);
					if (this.FilesUpload.MaxFileSize > 0 && uploadedFile.ContentLength > this.FilesUpload.MaxFileSize)
					{
						this.FilesToUpload[uploadedFile.FileName] = "maxFileSizeReached";
					}
					else if (!libraryInfo.Extensions.Contains(".*") && !libraryInfo.Extensions.Contains("*"))
					{
						bool found = false;
						foreach (string ext in LibraryHelper.ConvertExtensionsToArray(libraryInfo.Extensions))
						{
							if (ext == uploadedFile.GetExtension())
							{
								found = true;
							}
						}

						if (!found)
						{
							this.FilesToUpload[uploadedFile.FileName] = "invalidExtension";
						}
					}
					else
					{
						// Invalid Files
						this.FilesToUpload[uploadedFile.FileName] = "Uknown";
					}
				}
			}

			// On success the event is raised first. With more than one outcome entry, the ids go
			// into a one-day cookie and the batch edit view opens; with one entry, the edit view
			// opens for itemId.
			if (!this.ShowErrors())
			{
				//Saving state info - numbers of all items successfully inserted.
				this.OnUploadFinished(new LibrarySelectedEventArgs(this.SelectedLibraryID));
				//If more than one file is uploaded - redirect to the batch edit view;
				if (FilesToUpload.Count > 1)
				{
					StringBuilder cookieValue = new StringBuilder();
					foreach (string id in uploadedFileIDs)
					{
						cookieValue.Append(id + ",");
					}
					// Drops the trailing comma, so "a,b," becomes "a,b".
					cookieValue.Remove(cookieValue.Length - 1, 1);

					HttpCookie newCookie = new HttpCookie("SitefinityLibUploadedItems", cookieValue.ToString());
					newCookie.Expires = DateTime.Now.AddDays(1);
					HttpContext.Current.Response.Cookies.Add(newCookie);

					this.NavigateHostCommand<LibraryItemBatchEdit<LibraryItemsView>>(null, library.ID.ToString(), "");
				}
				else
				{
					this.NavigateHostCommand<LibraryItemEdit>(this.itemId.ToString(), library.ID.ToString(), "");
				}
			}
			else
			{
				this.ShowMessage(Messages.ExistingUploadErrors, MessageMode.Error);
			}
		}

		private void ShowMessage(string message, MessageMode mode)
		{
			// When the template has no "message" control, the message is dropped.
			MessageControl messageControl = this.Container.GetControl<MessageControl>("message", false);
			if (messageControl != null)
			{
				messageControl.Message = message;
				messageControl.Mode = mode;
			}
		}

		private bool ShowErrors()
		{
			bool hasErrors = false;

			// Grouping needs all five of these repeaters. If any is missing, nothing is grouped
			// and the method returns false, so UploadFiles goes on as if every file succeeded.
			if (this.MaxFileSize != null && this.MaxLibrarySize != null && this.MaxFilesPerLibrary != null && this.InvalidExtension != null && this.UnknownReason != null)
			{
				List<KeyValuePair<string, string>> maxFileSize = new List<KeyValuePair<string, string>>();
				List<KeyValuePair<string, string>> maxLibrarySize = new List<KeyValuePair<string, string>>();
				List<KeyValuePair<string, string>> maxFilesPerLibrary = new List<KeyValuePair<string, string>>();
				List<KeyValuePair<string, string>> invalidExt = new List<KeyValuePair<string, string>>();
				List<KeyValuePair<string, string>> unknownReason = new List<KeyValuePair<string, string>>();
				List<KeyValuePair<string, string>> notABrowserImage = new List<KeyValuePair<string, string>>();

				foreach (KeyValuePair<string, string> pair in this.FilesToUpload)
				{
					if (pair.Value != "uploadedSuccessfully")
					{
						hasErrors = true;
						// Known codes are sorted into their own lists and continue the loop;
						// anything else, such as exception text or "Unknown", falls through to
						// unknownReason.
						switch (pair.Value)
						{
							case "maxFileSizeReached":
								maxFileSize.Add(pair);
								continue;
							case "maxLibrarySizeReached":
								maxLibrarySize.Add(pair);
								continue;
							case "maxFilesPerLibraryReached":
								maxFilesPerLibrary.Add(pair);
								continue;
							case "invalidExtension":
								invalidExt.Add(pair);
								continue;
							case "notABrowserImage":
								notABrowserImage.Add(pair);
								continue;
						}

						if (!pair.Value.Equals("uploadedSuccessfully"))
						{
							unknownReason.Add(pair);
						}
					}
				}


				// The panel is only ever made visible here; each repeater with no entries is
				// hidden below.
				if (this.RepeatersDiv != null && maxFileSize.Count + maxLibrarySize.Count + maxFilesPerLibrary.Count + invalidExt.Count + unknownReason.Count + notABrowserImage.Count > 0)
				{
					this.RepeatersDiv.Visible = true;
				}


				if (maxFileSize.Count > 0)
				{
					this.MaxFileSize.DataSource = maxFileSize;
					this.MaxFileSize.DataBind();
				}
				else
				{
					this.MaxFileSize.Visible = false;
				}

				if (maxLibrarySize.Count > 0)
				{
					this.MaxLibrarySize.DataSource = maxLibrarySize;
					this.MaxLibrarySize.DataBind();
				}
				else
				{
					this.MaxLibrarySize.Visible = false;
				}

				if (maxFilesPerLibrary.Count > 0)
				{
					this.MaxFilesPerLibrary.DataSource = maxFilesPerLibrary;
					this.MaxFilesPerLibrary.DataBind();
				}
				else
				{
					this.MaxFilesPerLibrary.Visible = false;
				}

				if (invalidExt.Count > 0)
				{
					this.InvalidExtension.DataSource = invalidExt;
					this.InvalidExtension.DataBind();
				}
				else
				{
					this.InvalidExtension.Visible = false;
				}

				if (unknownReason.Count > 0)
				{
					this.UnknownReason.DataSource = unknownReason;
					this.UnknownReason.DataBind();
				}
				else
				{
					this.UnknownReason.Visible = false;
				}

				if (notABrowserImage.Count > 0)
				{
					this.NotBrowseableImages.DataSource = notABrowserImage;
					this.NotBrowseableImages.DataBind();
				}
				else
				{
					this.NotBrowseableImages.Visible = false;
				}
			}

			return hasErrors;
		}
		#endregion
		#endregion

		#region Events

		/// <summary>
		/// Key for the upload-finished handler in the control's Events list; because it is static,
		/// every instance uses the same key.
		/// </summary>
		public static object EventUploadFinishedKey = new object();

		/// <summary>
		/// When the arguments carry no items, the list is rebuilt from the success entries in
		/// FilesToUpload. After UndoUpload removes those entries, this gives an empty list.
		/// </summary>
		private void OnUploadFinished(LibrarySelectedEventArgs e)
		{
			LibrarySelectedEventArgs args = null;

			if (e.UploadedItems == null || e.UploadedItems.Count == 0)
			{
				List<Guid> items = new List<Guid>();
				foreach (KeyValuePair<string, string> pair in this.FilesToUpload)
				{
					if (pair.Value == "uploadedSuccessfully")
					{
						items.Add(new Guid(pair.Key));
					}
				}

				args = new LibrarySelectedEventArgs(e.LibraryID, items);
			}
			else
			{
				args = e;
			}

			EventHandler<LibrarySelectedEventArgs> uploadFinishedEvent = (EventHandler<LibrarySelectedEventArgs>)this.Events[LibraryItemUpload<THost>.EventUploadFinishedKey];
			if (uploadFinishedEvent != null)
			{
				uploadFinishedEvent(this, args);
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Stores the new id, rebuilds the template so the labels and links follow the new library,
		/// then applies its upload limits again.
		/// </summary>
		private void LibraryList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SelectedLibraryID = new Guid(this.LibraryList.SelectedItem.Value);
			this.RecreateChildControls();

			this.ChangeRadUploadSettings();
		}

		private void Button_Command(object sender, CommandEventArgs e)
		{
			// The library is fetched afresh for each command; Proceed and UndoUpload read its ID
			// to navigate back to its item list.
			ILibrary library = this.LibManager.GetLibrary(this.SelectedLibraryID);

			switch (e.CommandName)
			{
				case "Upload":
					this.UploadFiles(library);
					break;
				case "Proceed":
					// Proceed keeps what was stored, reports it through the event and returns to
					// the list with the upload-failed message.
					this.OnUploadFinished(new LibrarySelectedEventArgs(this.SelectedLibraryID));
					this.NavigateHostCommand<LibraryItemList>(null, library.ID.ToString(), Messages.UploadFailed);
					break;
				case "UndoUpload":
					// Deletes every stored item, then removes those keys in a second loop, because
					// changing a Dictionary during foreach throws InvalidOperationException.
					List<string> successfullyAdded = new List<string>();
					foreach (KeyValuePair<string, string> pair in this.FilesToUpload)
					{
						if (pair.Value == "uploadedSuccessfully")
						{
							this.LibManager.DeleteContent(new Guid(pair.Key));
							successfullyAdded.Add(pair.Key);
						}
					}
					foreach (string key in successfullyAdded)
					{
						this.FilesToUpload.Remove(key);
					}
					this.OnUploadFinished(new LibrarySelectedEventArgs(this.SelectedLibraryID, new List<Guid>(0)));
					this.NavigateHostCommand<LibraryItemList>(null, library.ID.ToString(), Messages.UploadFailed);
					break;
			}
		}
		#endregion

		/// <summary>
		/// Item ids in upload order for the batch-edit cookie. This list is not in control state,
		/// so it holds only ids stored during the current request.
		/// </summary>
		private List<string> uploadedFileIDs = new List<string>();
	}
}
