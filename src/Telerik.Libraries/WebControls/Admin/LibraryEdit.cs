using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Provider;
using System.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.Configuration;
using Telerik.Caching;
using Telerik.Cms.Web.UI;
using Telerik.Libraries.Configuration;
using Telerik.Libraries.Resources;
using Telerik.Personalization;
using Telerik.Security;
using Telerik.Security.Permissions;
using Telerik.Web.UI;
using Telerik.Web.UI.Calendar;
using Telerik.Libraries.MediaProvider;

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// An editing user interface for embedded libraries. Create a library in the selected <see cref="LibraryType" />.
    /// </summary>
    /// <remarks>
    /// Inherits <see cref="ViewModeControl{THost}" />, and makes use of <see cref="CacheSettingsControl" />,
    /// and <see cref="MessageControl" />.
    /// </remarks>
    /// <seealso cref="Telerik.Cms.Web.UI.ViewModeControl&lt;THost&gt;" />
    /// <seealso cref="Telerik.Cms.Web.UI.CacheSettingsControl" />
    /// <seealso cref="Telerik.Cms.Web.UI.MessageControl" />
    public class LibraryEdit<THost> : ViewModeControl<THost> where THost : Control, ILibraryHost
    {
        /// <summary>
        ///     The name of the front-end template that is used by this type by default.
        /// </summary>
        public const String LIBRARY_EDIT_TEMPLATE_NAME = "Telerik.Libraries.Resources.ControlTemplates.Backend.LibraryEdit.ascx";

        /// <summary>
        ///     Gets or sets the path to the layout template used to render this control's user interface.
        /// </summary>
        /// <value>The layout template.</value>
        [WebSysTemplate(
            LIBRARY_EDIT_TEMPLATE_NAME,
            "LibraryEdit_Template_Desc",
            "/Libraries/",
            false,
            "2008-11-16")]
        public override String LayoutTemplatePath
        {
            // Only forwards to the base property so the template attribute can be attached to it.
            get => base.LayoutTemplatePath;
            set => base.LayoutTemplatePath = value;
        }

        /// <summary>
        ///     Gets the name of the embedded template that is used if a
        ///     template has not been specified by calling the <see cref="LayoutTemplatePath" />.
        /// </summary>
        /// <value></value>
        protected override String LayoutTemplateName
        {
            get { return LIBRARY_EDIT_TEMPLATE_NAME; }
        }

        /// <summary>
        /// Gets the library manager instance.
        /// </summary>
        /// <value>The library manager.</value>
        public virtual LibraryManager LibManager
        {
            get
            {
                return Host.LibManager;
            }
        }

        public virtual Telerik.Cms.Engine.ContentManager Manager
        {
            get
            {
                return this.Host.Manager;
            }
        }

        /// <summary>
        /// Setting LibraryId loads the matching library. Guid.Empty clears it, and setting the same
        /// id again does not reload it.
        /// </summary>
        private System.Guid libraryId;

        /// <summary>
        ///    Gets or sets the id of the library.
        /// </summary>
        /// <value>The library id.</value>
        public System.Guid LibraryId
        {
            get { return libraryId; }
            set
            {
                    // The comparison stops a second fetch when InitializeControls and Title both
                    // assign ParentId during one request.
                    if (value != libraryId)
                    {
                        libraryId = value;
                        if (libraryId != System.Guid.Empty)
                            library = this.LibManager.GetLibrary(LibraryId);
                        else
                            this.library = null;
                    }
            }
        }


       

        // A reference to the library that is being edited.
        private ILibrary library;

        private ILibrary Library
        {
            get { return library; }
            set { library = value; }
        }

        /// <summary>
        /// Unsaved library created on demand by GetNewLibrary. In create mode it holds the
        /// expiration and modification-date changes until SaveLibrary stores it.
        /// </summary>
        private ILibrary newLibrary;

        /// <summary>
        ///     Gets the type name of the selected library.
        /// </summary>
        /// <value>The name of the selected library.</value>
        public System.String SelectedLibrary
        {
            get
            {
                EnsureChildControls();
                // The index lines up with libraryInfoCollection only because both lists are filled
                // in the same loop, in the same order. That loop runs in InitializeControls, so
                // child controls must exist first.
                return this.libraryInfoCollection[this.LibraryType.SelectedIndex].Name;
            }
           
        }

        /// <summary>
        ///     Gets the title of the control.
        /// </summary>
        /// <value>The title.</value>
        /// <returns>
        ///     A <see cref="String" /> value that represents the title of the control.
        /// </returns>
        public override String Title
        {
            get
            {
                if (ParentId != Guid.Empty)
                {
                    // Reading the title loads the edited library as a side effect.
                    this.LibraryId = ParentId;
                    return Library.Name;
                }

                return base.Title;
            }
            set { base.Title = value; }
        }

        #region Controls
        /// <summary>
        /// Provides optional control containers wrapping a link to Libraries
        /// </summary>
        protected virtual HyperLink BackToAllLibrariesLink
        {
            get
            {
                return Container.GetControl<HyperLink>("backToAllLibraries", true);
            }
        }

        /// <summary>
        /// Gets the optional control container wrapping a link to all libraries grid
        /// </summary>
        /// 
        protected virtual PlaceHolder BackToLibraries
        {
            get
            {

                return Container.GetControl<PlaceHolder>("backToLibraries", true);
            }
        }

        /// <summary>
        /// Gets the button that saves a new library in the database.
        /// </summary>
        /// <value>The create button.</value>
        protected virtual LinkButton CreateButton
        {
            get { return (LinkButton)Container.GetControl("createBtn", true); }
        }

        /// <summary>
        /// Gets the button that saves the values for an existing library.
        /// </summary>
        /// <value>The save button.</value>
        protected virtual LinkButton SaveButton
        {
            get { return (LinkButton)Container.GetControl("uploadBtn", true); }
        }

        /// <summary>
        /// Gets a control that allows setting whether to have an expiration on content in a media folder.
        /// </summary>
        /// <value>The content expiration enabled check box.</value>
        protected virtual ICheckBoxControl ContentExpirationEnabled
        {
            get
            {
                // The template control must implement ICheckBoxControl, or this cast throws
                // InvalidCastException. The same holds for the other interface-typed controls
                // below.
                return (ICheckBoxControl)(object)
                    Container.GetControl<Control>("enableExpirationDate", true);
            }
        }

        /// <summary>
        /// Gets a radio button that allows setting to have immediate expiration on content in a media folder.
        /// </summary>
        /// <value>The "Expire immediately" radio button control.</value>
        protected virtual RadioButton ExpiresImmediately
        {
            get
            {
                return (RadioButton)Container.GetControl(
                                        "expiresImmediately",
                                        true);
            }
        }

        /// <summary>
        /// Gets a radio button that allows setting to have expiration on content in a media folder
        /// to a later time.
        /// </summary>
        /// <value>The "Expire after" radio button control.</value>
        protected virtual RadioButton ExpiresAfter
        {
            get
            {
                return Container.GetControl<RadioButton>("expiresAfter", true);
            }
        }

        /// <summary>
        /// Gets a radio button that allows setting to have expiration on content in a media folder to a specific
        /// date and time.
        /// </summary>
        /// <value>The "Expire on" radio button control.</value>
        protected virtual RadioButton ExpiresOn
        {
            get
            {
                return Container.GetControl<RadioButton>("expiresOn", true);
            }
        }

        /// <summary>
        /// Gets a box for entering the amount of time that a user has to enter when setting expiration
        /// to some time later than the present.
        /// </summary>
        /// <value>The expiration amount.</value>
        protected virtual IEditableTextControl ExpirationInSeconds
        {
            get
            {
                return (IEditableTextControl)(object)
                    Container.GetControl<Control>("expirationInSeconds", true);
            }
        }

        /// <summary>
        /// Gets a drop-down list for chosing within which time the expiration should be set, "minutes," "hours",
        /// or "days."
        /// </summary>
        /// <value>The days list.</value>
        protected virtual ListControl DaysList
        {
            get
            {
                return Container.GetControl<ListControl>("daysList", true);
            }
        }

        /// <summary>
        /// Gets a web control for choosing a date and time for expiration.
        /// </summary>
        /// <value>The expires on timer control.</value>
        protected virtual RadDateTimePicker ExpiresOnTimer
        {
            get
            {
                return Container.GetControl<RadDateTimePicker>("expiresOnTimer", true);
            }
        }

        protected virtual ICheckBoxControl LastModificationEnabled
        {
            get
            {
                return (ICheckBoxControl)(object)
                    Container.GetControl<Control>("enableLastModification", true);
            }
        }

        /// <summary>
        /// Gets a <see cref="CacheSettingsControl" /> that represents some UI for the cache settings related to this
        /// library item.
        /// </summary>
        /// <value>The cache settings control.</value>
        protected virtual CacheSettingsControl CacheSettings
        {
            get
            {
                return (CacheSettingsControl)Container.GetControl
                                                  ("cacheSettings",
                                                   true);
            }
        }

        /// <summary>
        /// Gets the control container wrapping the Cancel button and link.
        /// </summary>
        /// <value>The cancel holder.</value>
        protected virtual PlaceHolder CancelHolder
        {
            get { return Container.GetControl<PlaceHolder>("cancelHolder", true); }
        }

        /// <summary>
        /// Gets the cancel hyperlink.
        /// </summary>
        /// <value>The cancel button.</value>
        protected virtual HyperLink CancelButton
        {
            get { return Container.GetControl<HyperLink>("cancelBtn", true); }
        }

        /// <summary>
        /// Gets a list of the allowed types of embedded library 
        /// </summary>
        /// <value>The embedded library type.</value>
        protected virtual RadioButtonList LibraryType
        {
            get { return Container.GetControl<RadioButtonList>("libraryType", true); }
        }

       
        /// <summary>
        /// Gets the control container wrapping the FAQ section.
        /// </summary>
        /// <value>The FAQ section.</value>
        protected virtual HtmlGenericControl FaqSection
        {
            // Callers check this for null, so a template may omit the FAQ section.
            get { return (HtmlGenericControl)Container.GetControl("divFaq", false); }
        }

        /// <summary>
        /// Gets the control container wrapping the WorkAreaSection.
        /// </summary>
        /// <value>The work area section.</value>
        protected virtual HtmlGenericControl WorkAreaSection
        {
            get { return Container.GetControl<HtmlGenericControl>("divWorkArea", true); }
        }

        /// <summary>
        /// Gets an edit box for enterring a library name.
        /// </summary>
        /// <value>The library name box.</value>
        protected virtual IEditableTextControl NameBox
        {
            get
            {
                return (IEditableTextControl)(object)
                    Container.GetControl<Control>("libraryName", true);
            }
        }

        /// <summary>
        /// Gets an edit box for entering the maximum number of files for the library.
        /// </summary>
        /// <value>The max files box.</value>
        protected virtual IEditableTextControl MaxFilesBox
        {
            get
            {
                return (IEditableTextControl)(object)
                    Container.GetControl<Control>("maxFiles", true);
            }
        }

        /// <summary>
        /// Gets an edit box for entering a maximum file size limit.
        /// </summary>
        /// <value>The max file size box.</value>
        protected virtual IEditableTextControl MaxFileSizeBox
        {
            get
            {
                return (IEditableTextControl)(object)
                    Container.GetControl<Control>("maxFileSize", true);
            }
        }

        /// <summary>
        /// Gets an edit box for entering a limit for the overall library size.
        /// </summary>
        /// <value>The library size box.</value>
        protected virtual IEditableTextControl LibrarySizeBox
        {
            get
            {
                return (IEditableTextControl)(object)
                    Container.GetControl<Control>("librarySize", true);
            }
        }

        /// <summary>
        /// Gets a special control for showing messages.
        /// </summary>
        /// <value>The message.</value>
        protected virtual MessageControl Message
        {
            // Callers check this for null, so a template may omit the message control.
            get { return Container.GetControl<MessageControl>("message", false); }
        }

        /// <summary>
        /// Gets a text box for entering a Viddler username.
        /// </summary>
        protected virtual IEditableTextControl Username
        {
            get
            {
                return (IEditableTextControl)(object)
                    Container.GetControl<Control>("txtUsername", true);
            }
        }

        /// <summary>
        /// Gets a text box for entering a Viddler password.
        /// </summary>
        protected virtual IEditableTextControl Password
        {
            get
            {
                return (IEditableTextControl)(object)
                    Container.GetControl<Control>("txtPassword", true);
            }
        }

        /// <summary>
        /// Gets a button for resetting the library expiration to the defaults in the Cms Engine configuration.
        /// </summary>
        protected virtual IButtonControl ResetToDefaults
        {
            get
            {
                return (IButtonControl)(object)
                    Container.GetControl<Control>("resetToDefault", true);
            }
        }

        /// <summary>
        /// Gets a container with Viddler-specific controls for adding an account.
        /// </summary>
        protected virtual Panel ViddlerPlaceHolder
        {
            get
            {
                return
                    Container.GetControl<Panel>("viddlerPlaceHolder", true);
            }
        }

        #endregion

        /// <summary>
        /// Gets a key element that is used in merging the embedded template selected or given through properties such as
        /// LayoutTemplateName,
        /// LayoutTemplatePath, or LayoutTemplateID. Here it is the name of the library provider.
        /// </summary>
        /// <value>The additional template key.</value>
        protected override String AdditionalTemplateKey
        {
            get
            {
                return this.Host.LibManager.Provider.Name;
            }
        }

        /// <summary>
        /// Initializes this control's embedded controls. Overriden to set event handlers
        /// of templated controls to sub-methods of this control.
        /// </summary>
        /// <param name="viewContainer">A ControlContainer instance.</param>
        protected override void InitializeControls(Control viewContainer)
        {
            base.InitializeControls(viewContainer);

            // A non-empty ParentId puts the form into edit mode for that library. An empty one
            // means a new library is being created.
            if (this.ParentId != Guid.Empty)
                LibraryId = ParentId;

           
            // Provisional button state. The final visibility is set again after the type list is
            // filled.
            CreateButton.Visible = false;
            SaveButton.Visible = true;

           
            // Both buttons share one handler. The CommandName assigned below chooses between
            // creating and saving.
            CreateButton.Command += new CommandEventHandler(this.Button_Command);
            SaveButton.Command += new CommandEventHandler(this.Button_Command);


            if (Library != null)
            {
                // Limits are stored in bytes and shown in MB or KB. A zero limit leaves its box
                // empty, and SaveLibrary turns an empty box back into zero.
                if (Library.MaxSize > 0)
                    LibrarySizeBox.Text = LibraryHelper.GetSizeInMB(Library.MaxSize).ToString();

                if (Library.MaxFileSize > 0)
                    MaxFileSizeBox.Text = LibraryHelper.GetSizeInKB(Library.MaxFileSize).ToString();

                if (Library.MaxFiles > 0)
                    MaxFilesBox.Text = this.Library.MaxFiles.ToString();

                NameBox.Text = this.Library.Name;

                // Null means the library has no setting of its own, so the configured
                // browser-cache default is shown.
                if (this.Library.LastModifiedDateEnabled != null)
                    LastModificationEnabled.Checked = this.Library.LastModifiedDateEnabled.Value;
                else SetDefaultUseModificationDate();

                // A default expiration is rendered from a new Expiration, so the form looks the
                // same as for a new library.
                if (!Library.Expiration.IsDefault)
                    SetExpiration(Library.Expiration);
                else SetExpiration(new Expiration());

                // Reset is offered only when the library has its own expiration. It restores the
                // defaults and clears the modification-date setting.
                if (!Library.Expiration.IsDefault)
                {
                    // expiration is not default -> show Reset To Default link
                    ((Control)(object)ResetToDefaults).Visible = true;
                    ResetToDefaults.CommandName = "Reset";
                    ResetToDefaults.Command += new CommandEventHandler(this.Button_Command);
                }

                if (this.CacheSettings != null)
                {
                    this.CacheSettings.SetCacheSettings(
                        this.LibManager.Provider.Cache,
                        Library.RequireCaching,
                        Library.CacheSettings);
                }

                CreateButton.CommandName = "Save";
                SaveButton.CommandName = "Save";


                // For Viddler libraries the stored account is filled in and the account panel is
                // shown through an inline style.
                if (this.Library.TypeName == "Viddler")
                {
                    VideoCredential vc = new Media(Library.ID, LibManager.Provider.Name).GetStoredCredential();
                    if (vc != null)
                    {
                        Username.Text = vc.Username;
                        Password.Text = vc.Password;
                    }

                    ViddlerPlaceHolder.Attributes["style"] = "display:block;";
                }
            } // END: if (Library != null)
            else
            {
                // Create mode. The back and cancel links to the library list are shown only here.
                CreateButton.CommandName = "CreateNew";
                SaveButton.CommandName = "CreateNew";

                BackToLibraries.Visible = true;
                BackToAllLibrariesLink.NavigateUrl = CreateRootViewCommand
                    (new
                     Type[]
                         {
                             typeof (LibrariesControlPanel),
                             typeof (LibrariesView),
                             typeof (LibraryList<LibrariesView>)
                         });

                CancelHolder.Visible = true;
                CancelButton.NavigateUrl = this.CreateHostViewCommand<LibraryList<LibrariesView>>();

                SetExpiration(new Expiration());
                SetDefaultUseModificationDate();

                // A new library starts without required caching and without its own cache
                // settings.
                if (this.CacheSettings != null)
                {
                    this.CacheSettings.SetCacheSettings(
                        this.LibManager.Provider.Cache,
                        false,
                        null);
                }
            }

            // Every expiration or modification-date change is written into the library object as
            // soon as it happens. That object is the loaded library or the pending new one, and
            // SaveLibrary persists these values with the others.
            LastModificationEnabled.CheckedChanged += new EventHandler(this.ValueControl_CheckedChanged);
            ContentExpirationEnabled.CheckedChanged += new EventHandler(this.ValueControl_CheckedChanged);
            ExpiresAfter.CheckedChanged += new EventHandler(this.ValueControl_CheckedChanged);
            ExpirationInSeconds.TextChanged += new EventHandler(this.ValueControl_CheckedChanged);
            DaysList.SelectedIndexChanged += new EventHandler(this.ValueControl_CheckedChanged);
            ExpiresImmediately.CheckedChanged += new EventHandler(this.ValueControl_CheckedChanged);
            ExpiresOn.CheckedChanged += new EventHandler(this.ValueControl_CheckedChanged);
            ExpiresOnTimer.SelectedDateChanged += new SelectedDateChangedEventHandler(
                this.ExpiresOnTimer_SelectedDateChanged);

            // The collection is rebuilt on every initialization. SelectedLibrary relies on its
            // order matching LibraryType's items.
            this.libraryInfoCollection = new List<LibraryInfo>();
            foreach (LibraryInfoElement currRecord in ConfigHelper.Handler.LibraryInfoElements)
            {
                LibraryInfo libInfo = new LibraryInfo(currRecord);
                libraryInfoCollection.Add(libInfo);


                // Both "*" and ".*" mean that all file types are allowed.
                if (libInfo.Extensions == "*" || libInfo.Extensions == ".*")
                    LibraryType.Items.Add
                            (new
                             ListItem(
                                 libInfo.Title + " <span>(" + Messages.Allowed + " " + Messages.AllTypes + ")</span>",
                                 libInfo.Name));
                else
                    LibraryType.Items.Add
                            (new
                             ListItem(
                                 libInfo.Title + " <span>(" + Messages.Allowed + " " + libInfo.Extensions + ")</span>",
                                 libInfo.Name));

                // Preselects the library's stored type.
                if (Library != null && Library.TypeName == currRecord.Name)
                    SetSelectedListItemByValue(LibraryType, currRecord.Name);
            }

            // A new library starts with the first configured type selected.
            if (Library == null)
                LibraryType.SelectedIndex = 0;

            if (Library != null)
            {
                CreateButton.Visible = false;
                SaveButton.Visible = true;
            }
            else
            {
                CreateButton.Visible = true;
                SaveButton.Visible = false;
            }

            if (this.FaqSection != null)
            {
                this.FaqSection.Visible = PersonalizationManager.DefaultInstance.GetGlobalValue<Boolean>(
                    "showFaq", true);               
            }

            // Besides the visibility, this also narrows the work area when the FAQ column is
            // hidden.
            this.SetUpFaqSection();
        }

        private List<LibraryInfo> libraryInfoCollection;
        private void SetSelectedListItemByValue(ListControl list, string value)
        {
            // The old choice is cleared first. A value with no matching item leaves nothing
            // selected.
            list.ClearSelection();
            ListItem currentItem = list.Items.FindByValue(value);

            if (currentItem != null)
                currentItem.Selected = true;
        }


        /// <summary>
        /// Method that takes an Expiration instance and updates the expiration settings in the user interface.
        /// </summary>
        /// <param name="expiration">The expiration </param>
        private void SetExpiration(Expiration expiration)
        {
            // Only the enabled flag is always written. When expiration is disabled, the radio
            // buttons and inputs keep whatever state they had.
            this.ContentExpirationEnabled.Checked = expiration.Enabled;
            if (this.ContentExpirationEnabled.Checked)
            {
                switch (expiration.Option)
                {
                    case ExpirationOptions.Immediately:
                        this.ExpiresImmediately.Checked = true;
                        break;

                    case ExpirationOptions.ExpiresAfter:
                        this.ExpiresAfter.Checked = true;
                        int value = 0;
                        // The stored value is in seconds and is shown in the largest unit that
                        // divides it evenly.
                        String time = GetExpiresTime((int)expiration.Value, out value);
                        this.ExpirationInSeconds.Text = value.ToString();
                        this.DaysList.SelectedValue = time;
                        break;

                    case ExpirationOptions.When:
                        this.ExpiresOn.Checked = true;
                        this.ExpiresOnTimer.SelectedDate = (DateTime)expiration.Value;
                        break;
                }
            }
        }

        /// <summary>
        ///     Gets the expires time.
        /// </summary>
        /// <param name="timeInSeconds">The time in seconds.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private String GetExpiresTime(Int32 timeInSeconds, out Int32 value)
        {
            // Used only above one whole day and only for a whole number of days, so 172800 gives 2
            // days. Exactly 86400 falls through to hours and gives 24 hours.
            if (timeInSeconds > 24 * 3600 && timeInSeconds % (24 * 3600) == 0)
            {
                value = Convert.ToInt32(timeInSeconds / (24 * 3600));
                return "days";
            }

            // Used only above one hour and only for whole hours, so 3600 falls through to 60
            // minutes and 5400 gives 90 minutes.
            if (timeInSeconds > 3600 && timeInSeconds % 3600 == 0)
            {
                value = Convert.ToInt32(timeInSeconds / 3600);
                return "hours";
            }

            // Integer division drops leftover seconds, so 90 seconds is shown as 1 minute.
            value = Convert.ToInt32(timeInSeconds / 60);
            return "minutes";
        }

        /// <summary>
        ///     Sets the default use modification date.
        /// </summary>
        private void SetDefaultUseModificationDate()
        {
            LastModificationEnabled.Checked = ConfigHelper.Handler.BrowserCacheSettings.LastModifiedDateEnabled;
        }

        private ILibrary GetNewLibrary()
        {
            // Cached so that the expiration handlers and SaveLibrary all work on one unsaved
            // instance. Otherwise settings changed before the first save would go to a different
            // object.
            if (this.newLibrary == null)
                this.newLibrary = this.LibManager.CreateLibrary();

            return this.newLibrary;
        }

        /// <summary>
        ///     Handles saving the updated values for a library, or creates a new one from the input,
        ///     according to the command name.
        /// </summary>
        /// <param name="commandName">Name of the command. Either "CreateNew" or "Save".</param>
        private void SaveLibrary(String commandName)
        {
            // In create mode this picks up the pending instance, together with any expiration
            // changes already made to it.
            if (Library == null)
            {
                Library = GetNewLibrary();
            }

            Library.Name = this.NameBox.Text;            
            // The type comes from the radio list through SelectedLibrary's index.
            Library.TypeName = this.SelectedLibrary;

            String toParse = null;
            int n;
            // An empty box stores zero. Text that does not parse leaves the library's current
            // value unchanged.
            if (String.IsNullOrEmpty(MaxFilesBox.Text))
            {
                Library.MaxFiles = 0;
            }
            else
            {
                toParse = MaxFilesBox.Text;
                if (Int32.TryParse(toParse, out n))
                    Library.MaxFiles = n;
            }

            double m;
            if (String.IsNullOrEmpty(MaxFileSizeBox.Text))
            {
                Library.MaxFileSize = 0;
            }
            else
            {
                toParse = MaxFileSizeBox.Text;
                // The size is entered in KB and stored in bytes. Parsing uses the current culture,
                // so the decimal separator follows it.
                if (Double.TryParse(toParse, out m))
                    Library.MaxFileSize = LibraryHelper.ConvertKBtoBytes(m);
            }

            if (String.IsNullOrEmpty(LibrarySizeBox.Text))
            {
                Library.MaxSize = 0;
            }
            else
            {
                toParse = LibrarySizeBox.Text;
                // The size is entered in MB and stored in bytes. Unparsable text leaves the
                // current value unchanged.
                if (Double.TryParse(toParse, out m))
                    Library.MaxSize = LibraryHelper.ConvertMBtoBytes(m);
            }

            ICacheSettings cacheSettings;
            // Without a cache settings control, the library's caching fields are left as they
            // were.
            if (this.CacheSettings != null)
            {
                // When caching is not required, only the flag is cleared and the stored cache
                // settings stay on the library.
                if (this.CacheSettings.GetRequireCaching(out cacheSettings))
                {
                    Library.RequireCaching = true;
                    Library.CacheSettings = cacheSettings;
                }
                else
                {
                    Library.RequireCaching = false;
                }
            }

            // An ArgumentException from the save is shown as the duplicate-library message, and
            // the user stays on the form without the Saved event firing.
            try
            {
                LibManager.SaveLibrary(Library);
            }
            catch (ArgumentException)
            {
                if (Message != null)
                {
                    Message.Message = Messages.DuplicateLibrary;
                    Message.Mode = MessageMode.Error;
                }
                return;
            }

            // Runs before navigation. For Viddler libraries it stores the credentials under the
            // saved library's ID.
            OnSaved(new CommandEventArgs(commandName, Library.ID));
            this.NavigateRootViewCommand(null, Library.ID.ToString(), typeof (LibrariesControlPanel),
                  typeof (LibraryItemsView), typeof (LibraryItemList));
        }

        /// <summary>
        ///     Performs settings up the control according to the current data values provided by the resource provider.
        /// </summary>
        private void SetUpFaqSection()
        {
            if (this.FaqSection != null)
            {
                bool isFaqVisible = PersonalizationManager.DefaultInstance.GetGlobalValue<Boolean>(
                   "showFaq", true);

                this.FaqSection.Visible = isFaqVisible;
                // The info column is dropped from the layout only when the FAQ is hidden and
                // localization is off. The class is appended only if it is not already present.
                if (!isFaqVisible && !this.Manager.Provider.AllowLocalization)
                {
                    if (this.WorkAreaSection != null)
                    {
                        String savedClasses = this.WorkAreaSection.Attributes["class"];

                        if (String.IsNullOrEmpty(savedClasses))
                            savedClasses = String.Empty;

                        if (!savedClasses.Contains("noInfoColumn"))
                            savedClasses += " noInfoColumn";

                        this.WorkAreaSection.Attributes["class"] = savedClasses;
                    }
                }
            }
        }

        /// <summary>
        ///     Raises the <see cref="E:Saved" /> event.
        /// </summary>
        /// <param name="e">The <see cref="CommandEventArgs" /> instance containing the event data.</param>
        protected void OnSaved(CommandEventArgs e)
        {
            // Credentials are taken from the boxes, trimmed, whenever the selected type is
            // Viddler.
            if (this.SelectedLibrary == "Viddler")
            {
                new Media((Guid)e.CommandArgument, LibManager.Provider.Name).CreateCredential(
                Username.Text.Trim(), Password.Text.Trim());
            }

            if (this.Saved != null)
            {
                this.Saved(this, e);
            }
        }

        /// <summary>
        ///     Raises the <see cref="E:Cancel" /> event.
        /// </summary>
        /// <param name="e">The <see cref="CommandEventArgs" /> instance containing the event data.</param>
        protected void OnCancel(CommandEventArgs e)
        {
            if (this.Cancel != null)
            {
                this.Cancel(this, e);
            }
        }

        /// <summary>
        /// Occurs when the item has been saved.
        /// </summary>
        public event CommandEventHandler Saved;

        /// <summary>
        /// Occurs when the cancel button is clicked.
        /// </summary>
        public event CommandEventHandler Cancel;

        #region Event Handlers

        /// <summary>
        ///     Handles clicking any of the action buttons. Depending on the <see cref="CommandEventArgs.CommandName" />
        ///     of the sent argument, it either creates a new library, saves an existing one for editing,
        ///     resets it to default or cancels editing, discarding all changes.
        /// </summary>
        /// <param name="sender">The send object.</param>
        /// <param name="e">The button's command event args.</param>
        protected void Button_Command(Object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "CreateNew":
                    // Demand throws when permission is denied. Creating needs the Create right,
                    // with no exception for owners.
                    this.LibManager.GetPermission(CrudRights.Create).Demand();
                    this.SaveLibrary(e.CommandName);
                    break;

                case "Save":
                    // Saving needs the Modify right or ownership of the library, with owner names
                    // compared case-insensitively.
                    if (this.LibManager.GetPermission(CrudRights.Modify).CheckDemand() || this.Library.Owner.Equals(
                        Telerik.Security.SecurityManager.GetCurrentUserName(), StringComparison.OrdinalIgnoreCase))
                    {
                        this.SaveLibrary(e.CommandName);
                    }
                    else
                    {
                        throw new SecurityException(Messages.PermDenied);
                    }
                    break;

                case "Cancel":
                    this.OnCancel(e);
                    break;

                case "Reset":
                    // Reset restores the default expiration and modification-date setting and
                    // saves at once, ignoring the other form values.
                    if (this.Library != null)
                    {
                        if (!this.LibManager.GetPermission(CrudRights.Modify).CheckDemand() && !this.Library.Owner.Equals(
                            Telerik.Security.SecurityManager.GetCurrentUserName(), StringComparison.OrdinalIgnoreCase))
                        {
                            throw new SecurityException(Messages.PermDenied);
                        }
                        this.Library.Expiration.SetDefault();
                        this.Library.LastModifiedDateEnabled = null;
                        this.LibManager.SaveLibrary(this.Library);
                    }
                    // Controls are rebuilt so the form shows the restored defaults.
                    this.ChildControlsCreated = false;
                    break;
            }
        }

        /// <summary>
        /// Sets the expiration value in the UI if the sender is the date picker.
        /// </summary>
        /// <param name="sender">The send object.</param>
        /// <param name="e">The current selected date event args.</param>
        protected void ExpiresOnTimer_SelectedDateChanged(
            Object sender, SelectedDateChangedEventArgs e)
        {
            // Routed through the shared handler with the picker as sender. The handler maps that
            // sender to the When option.
            this.ValueControl_CheckedChanged(ExpiresOnTimer, new EventArgs());
        }

        /// <summary>
        /// Handles change in the values of the checkboxes and radio buttons.
        /// </summary>
        /// <param name="sender">The control the event is fired from.</param>
        /// <param name="e">Command event args.</param>
        protected void ValueControl_CheckedChanged(Object sender, EventArgs e)
        {
            // The change is written straight into the library object. Nothing is stored until
            // SaveLibrary or Reset saves it.
            ILibrary lib = null;
            if (this.Library != null)
                lib = this.Library;
            else
                lib = GetNewLibrary();

            if (sender == LastModificationEnabled)
            {
                lib.LastModifiedDateEnabled = LastModificationEnabled.Checked;
            }
            else if (sender == ContentExpirationEnabled)
            {
                lib.Expiration.Enabled = ContentExpirationEnabled.Checked;
            }
            else if (sender == ExpiresOn || sender == ExpiresOnTimer)
            {
                // A fixed date is stored as a DateTime value, not as seconds.
                lib.Expiration.Option = ExpirationOptions.When;
                lib.Expiration.Value = ExpiresOnTimer.SelectedDate;
            }
            else if (sender == ExpiresImmediately)
            {
                lib.Expiration.Option = ExpirationOptions.Immediately;
                lib.Expiration.Value = 0;
            }
            else if (sender == ExpiresAfter || sender == ExpirationInSeconds || sender == DaysList)
            {
                lib.Expiration.Option = ExpirationOptions.ExpiresAfter;

                int value = 0;
                try
                {
                    // The text is a count in the unit chosen in DaysList, converted to seconds: 2
                    // hours gives 7200 and 3 days gives 259200. An unknown unit keeps the number
                    // as seconds.
                    value = Int32.Parse(this.ExpirationInSeconds.Text);
                    switch (this.DaysList.SelectedValue)
                    {
                        case "minutes":
                            value = value * 60;
                            break;
                        case "hours":
                            value = value * 60 * 60;
                            break;
                        case "days":
                            value = value * 60 * 60 * 24;                            
                            break;
                    }

                    lib.Expiration.Value = value;
                }
                catch
                {
                    // Empty or non-numeric text stores zero seconds instead of failing the
                    // postback.
                    lib.Expiration.Value = 0;
                }
            }
        }
        #endregion
    }
}
