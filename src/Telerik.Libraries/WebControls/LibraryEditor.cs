/*
 * Provides an ASP.NET composite control that creates a new media library or edits an existing one,
 * chosen by whether LibraryId names a library. CreateChildControls instantiates the template into
 * a LibraryEditorContainer and fills its inputs from the library or from defaults. It wires the
 * expiration and last-modified inputs to ValueControl_CheckedChanged, which writes each changed
 * value into a library object during postback event handling. The create and upload buttons then
 * run a permission demand and SaveLibrary, which copies the remaining inputs into the same object,
 * persists it through the manager and raises Saved. ProviderName must be set before LibraryId or
 * any other member that reaches the manager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Telerik.Libraries.Resources;

using Telerik.Libraries;
using Telerik.Libraries.Configuration;

using Telerik.Framework.Web;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.Configuration;
using Telerik.Cms.Web.UI;
using Telerik.Caching;

using Telerik.Libraries.MediaProvider;


namespace Telerik.Libraries.WebControls
{
    /// <summary>
    /// Represents the custom control for editing libraries.
    /// </summary>
    public class LibraryEditor : CompositeControl
    {
        #region Fields

   
        /// <summary>
        /// Backing delegates for the Saved and Cancel events; OnSaved and OnCancel invoke them only
        /// when at least one handler is attached.
        /// </summary>
        private CommandEventHandler savedHandler;
        private CommandEventHandler cancelHandler;

        /// <summary>
        /// Assigned in CreateChildControls; every member that reads it depends on the child
        /// controls having been created first.
        /// </summary>
        private LibraryEditorContainer container;
        /// <summary>
        /// Cached manager, reused by the Manager property until ProviderName no longer matches its
        /// provider's name.
        /// </summary>
        LibraryManager lManager;

   
        private ITemplate controlTemplate;

        /// <summary>
        /// Held only in a field, not in view state, so the host must set LibraryId again on every
        /// request before child controls are built.
        /// </summary>
        Guid libraryId;
        ILibrary library;
           
        /// <summary>
        /// Round-tripped through control state by SaveControlState and LoadControlState as the
        /// second element of the state array.
        /// </summary>
        Dictionary<string, string> selectedExtensions;

        /// <summary>
        /// Built in CreateChildControls in the same order as the items of the library type list, so
        /// a list index is also an index into this collection.
        /// </summary>
        List<LibraryInfo> libraryInfoCollection;

        #endregion

        #region Properties

        /// <summary>
        /// Stored in view state so it survives postbacks; returns null until set, and in that case
        /// the Manager property throws.
        /// </summary>
        public string ProviderName
        {
            get
            {
                object o = ViewState["ProviderName"];
                return (o == null) ? null : (string)o;
            }
            set { ViewState["ProviderName"] = value; }
        }

        /// <summary>
        /// Setting a new value loads the library through the manager right away, so ProviderName
        /// must already be set; Guid.Empty clears the library and puts the editor in create mode.
        /// </summary>
        public Guid LibraryId
        {
            get
            {
                return libraryId;
            }
            set
            {
                // Assigning the current value again skips the reload, so the library is not
                // fetched twice for the same id.
                if (value != libraryId)
                {
                    libraryId = value;
                    if (libraryId != Guid.Empty)
                        library = Manager.GetLibrary(LibraryId);
                    else
                        library = null;
                }
            }
        }

        /// <summary>
        /// The unsaved library used in create mode, kept so that change handlers and SaveLibrary in
        /// the same request work on one object.
        /// </summary>
        ILibrary newLibrary;

        /// <summary>
        /// A null value means the editor is creating a new library; most branches in this control
        /// test it.
        /// </summary>
        private ILibrary Library
        {
            get { return library; }
        }

        #endregion

        private LibraryManager Manager
        {
            get
            {
                // Fails with ArgumentException before any data access when no provider is named.
                if (ProviderName==null)
                    throw new ArgumentException(Messages.ProviderNull);

                // Recreates the manager when the provider name has changed since the last call, so
                // a cached manager is never used for the wrong provider.
                if (lManager == null || lManager.Provider.Name != ProviderName)
                    lManager = new LibraryManager(ProviderName);

                return lManager;
            }
        }

        #region public properties

        /// <summary>
        /// Gets or sets the path to the control template used to render this control.
        /// </summary>
        /// <value>The control template path.</value>
        public string ControlTemplatePath
        {
            get
            {
                // Falls back to the built-in template path when none has been stored in view
                // state.
                object val = ViewState["ControlTemplatePath"];
                if (val == null)
                    return "~/Sitefinity/Admin/ControlTemplates/Libraries/LibraryEditor.ascx";
                return (string)val;
            }
            set { ViewState["ControlTemplatePath"] = value; }
        }

        /// <summary>
        /// Gets or sets the control template used to render this control.
        /// </summary>
        /// <value>The control template.</value>
        public ITemplate ControlTemplate
        {
            get
            {
                // Loads the template from ControlTemplatePath on first use, passing
                // DefaultTemplate as the type argument; an assigned template replaces it.
                if (controlTemplate == null)
                    controlTemplate = ControlUtils.GetTemplate<DefaultTemplate>(ControlTemplatePath);
                return controlTemplate;
            }
            set { controlTemplate = value; }
        }    
        
        #endregion
        #region TEMPLATE

        /// <summary>
        /// Represents a default implementation of a template.
        /// </summary>
        private class DefaultTemplate : ITemplate
        {
            /// <summary>
            /// Adds no controls, so any lookup against a container filled only by this template
            /// finds nothing.
            /// </summary>
            public void InstantiateIn(Control container)
            {
                
            }
        }

        /// <summary>
        /// Gets the repeater container used by this control binding.
        /// </summary>
        protected class LibraryEditorContainer : GenericContainer<LibraryEditor>
        {
            /// <summary>
            /// Wraps the template's controls; every accessor below finds its control by id inside
            /// this container and caches it in the matching field.
            /// </summary>
            public LibraryEditorContainer(LibraryEditor owner)
                : base(owner)
            {
            }

            /// <summary>
            /// Each field starts null and is filled on first access of its property, so repeated
            /// accesses do not search the control tree again.
            /// </summary>
            IButtonControl resetToDefault;
            ICheckBoxControl enableLastModification;
            ICheckBoxControl enableExpirationDate;

            RadioButton expiresAfter;
            RadioButton expiresOn;

            RadioButton expiresImmediately;
            IEditableTextControl expirationInSeconds;
            ListControl daysList;

            Telerik.Web.UI.RadDateTimePicker expiresOnTimer;

            IEditableTextControl name;
            IEditableTextControl fileSize;
            IEditableTextControl maxFiles;
            IEditableTextControl maxSize;

            IButtonControl createBtn;
            IButtonControl uploadBtn;

            RadioButtonList libraryType;

            CacheSettingsControl cacheSettings;

            MessageControl message;

            /// <summary>
            /// Indicates whether the optional controls are loaded.
            /// </summary>
            bool optionalLoaded;

            HtmlGenericControl faqSection;

            IEditableTextControl username;
            IEditableTextControl password;

            Panel viddlerPlaceHolder;

            public IEditableTextControl NameBox
            {
                get 
                {
                    if (name == null)
                        name = (IEditableTextControl)FindControl(typeof(IEditableTextControl), "libraryName", true);

                    return name;
                }
            }

            public IEditableTextControl MaxFilesBox
            {
                get
                {
                    if (maxFiles == null)
                        maxFiles = (IEditableTextControl)FindControl(typeof(IEditableTextControl), "maxFiles", true);

                    return maxFiles;
                }
            }

            public IEditableTextControl MaxFileSizeBox
            {
                get
                {
                    if (fileSize == null)
                        fileSize = (IEditableTextControl)FindControl(typeof(IEditableTextControl), "maxFileSize", true);

                    return fileSize;
                }
            }

            public IEditableTextControl LibrarySizeBox
            {
                get
                {
                    if (maxSize == null)
                        maxSize = (IEditableTextControl)FindControl(typeof(IEditableTextControl), "librarySize", true);

                    return maxSize;
                }
            }

            public IButtonControl CreateBtn
            {
                get
                {
                    if (createBtn == null)
                        createBtn = (IButtonControl)FindControl(typeof(IButtonControl), "createBtn", true);

                    return createBtn;
                }
            }

            public IButtonControl UploadBtn
            {
                get
                {
                    if (uploadBtn == null)
                        uploadBtn = (IButtonControl)FindControl(typeof(IButtonControl), "uploadBtn", true);
 
                    return uploadBtn;
                }
            }

            public RadioButtonList LibraryType
            {
                get
                {
                    if (libraryType == null)
                        libraryType = FindRequiredControl<RadioButtonList>("libraryType");

                    return libraryType;
                }
            }

            /// <summary>
            /// Gets the message label.
            /// </summary>
            public MessageControl Message
            {
                get
                {
                    // Searches again while optionalLoaded is false and may return null when the
                    // template has no control with id message.
                    if (!optionalLoaded)
                        message = FindOptionalControl<MessageControl>("message");
                    
                    return message;
                }
            }

            /// <summary>
            /// Gets the FAQ section, or null if none exists.
            /// </summary>
            public HtmlGenericControl FaqSection
            {
                get
                {
                    // The result is cached only when found, so a template without divFaq is
                    // searched again on each access.
                    if (faqSection == null)
                        faqSection = FindOptionalControl<HtmlGenericControl>("divFaq");

                    return faqSection;
                }
            }

            public ICheckBoxControl LastModificationEnabled
            {
                get
                {
                    if (enableLastModification == null)
                        enableLastModification = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "enableLastModification", true);

                    return enableLastModification;
                }
            }

            public ICheckBoxControl ContentExpirationEnabled
            {
                get
                {
                    if (enableExpirationDate == null)
                        enableExpirationDate = (ICheckBoxControl)FindControl(typeof(ICheckBoxControl), "enableExpirationDate", true);

                    return enableExpirationDate;
                }
            }

            public RadioButton ExpiresAfter
            {
                get
                {
                    if (expiresAfter == null)
                        expiresAfter = FindRequiredControl<RadioButton>("expiresAfter");

                    return expiresAfter;
                }
            }

            public RadioButton ExpiresOn
            {
                get
                {
                    if (expiresOn == null)
                        expiresOn = FindRequiredControl<RadioButton>("expiresOn");
                    return expiresOn;
                }
            }

            public RadioButton ExpiresImmediately
            {
                get
                {
                    if (expiresImmediately == null)
                        expiresImmediately = FindRequiredControl<RadioButton>("expiresImmediately");

                    return expiresImmediately;
                }
            }

            public IEditableTextControl ExpirationInSeconds
            {
                get
                {
                    if (expirationInSeconds == null)
                        expirationInSeconds = (IEditableTextControl)FindControl(typeof(IEditableTextControl), "expirationInSeconds", true);

                    return expirationInSeconds;
                }
            }

            public ListControl DaysList
            {
                get
                {
                    if (daysList == null)
                        daysList = FindRequiredControl<ListControl>("daysList");

                    return daysList;
                }
            }
            
            public Telerik.Web.UI.RadDateTimePicker ExpiresOnTimer
            {
                get
                {
                    if (expiresOnTimer == null)
                        expiresOnTimer = FindRequiredControl<Telerik.Web.UI.RadDateTimePicker>("expiresOnTimer");

                    return expiresOnTimer;
                }
            }

            public IButtonControl ResetToDefaults
            {
                get
                {
                    if (resetToDefault == null)
                        resetToDefault = (IButtonControl)FindControl(typeof(IButtonControl), "resetToDefault", true);
                    return resetToDefault;
                }
            }

            /// <summary>
            /// Gets the cache settings control.
            /// </summary>
            public CacheSettingsControl CacheSettings
            {
                get
                {
                    if (cacheSettings == null)
                        cacheSettings = (CacheSettingsControl)FindControl(typeof(CacheSettingsControl), "cacheSettings", false);

                    return cacheSettings;
                }
            }

            public IEditableTextControl Username
            {
                get
                {
                    // Username, Password and ViddlerPlaceHolder are used only when the library
                    // type is Viddler, to show and store its credentials.
                    if (username == null)
                        username = (IEditableTextControl)FindControl(typeof(IEditableTextControl),"txtUsername", true);

                    return username;
                }
            }

            public IEditableTextControl Password
            {
                get
                {
                    if (password == null)
                        password = (IEditableTextControl)FindControl(typeof(IEditableTextControl), "txtPassword", true);

                    return password;
                }
            }

            public Panel ViddlerPlaceHolder 
            {
                get
                {
                    if (viddlerPlaceHolder == null)
                        viddlerPlaceHolder = (Panel)FindControl(typeof(Panel), "viddlerPlaceHolder", true);

                    return viddlerPlaceHolder;
                }
            }
        }
        #endregion
        #region public

        public string SelectedLibrary
        {
            get
            {
                // Builds the child controls first so the type list and libraryInfoCollection exist
                // and share the same order.
                EnsureChildControls();
                // Maps the selected radio item to its LibraryInfo by position; a SelectedIndex of
                // -1 makes the list indexer throw ArgumentOutOfRangeException.
                return libraryInfoCollection[container.LibraryType.SelectedIndex].Name;
            }
        }
        #endregion

        /// <summary>
        /// RenderBeginTag and RenderEndTag write nothing, so only the template's markup is
        /// rendered, with no wrapping element.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            //Prevent <TAG>
        }
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            //Prevent </TAG>
        }

        protected override void CreateChildControls()
        {
            // The container must exist and the template must be instantiated into it before any
            // accessor runs, since each accessor searches the container.
            container = new LibraryEditorContainer(this);

            ControlTemplate.InstantiateIn(container);
            if (Library != null)
            {
                // Limits are stored in bytes and shown as MB for the library and KB per file; a
                // value of 0 leaves its box empty, which SaveLibrary reads back as 0.
                if (Library.MaxSize > 0)
                    container.LibrarySizeBox.Text = LibraryHelper.GetSizeInMB(Library.MaxSize).ToString();
                if (Library.MaxFileSize > 0)
                    container.MaxFileSizeBox.Text = LibraryHelper.GetSizeInKB(Library.MaxFileSize).ToString();
                if (Library.MaxFiles > 0)
                    container.MaxFilesBox.Text = Library.MaxFiles.ToString();

                container.NameBox.Text = Library.Name;

                // A null setting means the library follows the configured default, so the checkbox
                // shows that default and not a stored value.
                if (Library.LastModifiedDateEnabled != null)
                    container.LastModificationEnabled.Checked = Library.LastModifiedDateEnabled.Value;
                else
                {
                    // Show default status
                    this.SetDefaultUseModificationDate();
                }

                // A default expiration is shown through a fresh Expiration instance, not through
                // the library's own object.
                if (!Library.Expiration.IsDefault)
                    SetExpiration(Library.Expiration);
                else
                    SetExpiration(new Expiration());

                // The reset button is shown and wired only when the library has non-default
                // expiration settings.
                if (!Library.Expiration.IsDefault)
                {
                    ((Control)container.ResetToDefaults).Visible = true;
                    container.ResetToDefaults.Command += new CommandEventHandler(ResetToDefaults_Command);
                }

                if (container.CacheSettings != null)
                    container.CacheSettings.SetCacheSettings(Manager.Provider.Cache, Library.RequireCaching, Library.CacheSettings);

                // Both buttons carry the Save command in edit mode; button_Command uses this name
                // to choose the Modify permission.
                container.CreateBtn.CommandName = "Save";
                container.UploadBtn.CommandName = "Save";

                // For the Viddler type, stored credentials are loaded into the username and
                // password boxes and the hidden credential panel is shown through its inline
                // style.
                if (Library.TypeName == "Viddler")
                {
                    VideoCredential credential = new Telerik.Libraries.MediaProvider.Media(Library.ID, ProviderName).GetStoredCredential();

                    if (credential != null)
                    {
                        container.Username.Text = credential.Username;
                        container.Password.Text = credential.Password;
                    }

                    container.ViddlerPlaceHolder.Attributes["style"] = "display:block;";

                }
            }
            else
            {
                // In create mode both buttons carry CreateNew, which button_Command maps to the
                // Create permission.
                container.CreateBtn.CommandName = "CreateNew";
                container.UploadBtn.CommandName = "CreateNew";


                // Optional placeholders collected from the template; the back and cancel links
                // inside them both raise the Cancel event through LibraryEditor_Command.
                Dictionary<string, Control> optional = container.FindControls<PlaceHolder>();
                if (optional != null && optional.Count > 0)
                {
                    PlaceHolder ph = (PlaceHolder)optional["backToLibraries"];
                    if (ph != null)
                    {
                        ph.Visible = true;

                        Control button = ph.FindControl("backToAllLibraries");
                        if (button != null && button is LinkButton)
                            (button as LinkButton).Command += new CommandEventHandler(LibraryEditor_Command);
                    }

                    ph = (PlaceHolder)optional["cancelHolder"];
                    if (ph != null)
                    {
                        ph.Visible = true;

                        Control button = ph.FindControl("cancelBtn");
                        if (button != null && button is LinkButton)
                            (button as LinkButton).Command += new CommandEventHandler(LibraryEditor_Command);
                    }
                }
                
                // A new library starts with a fresh Expiration and the configured last-modified
                // default.
                SetExpiration(new Expiration());

                SetDefaultUseModificationDate();

                if (container.CacheSettings != null)
                    container.CacheSettings.SetCacheSettings(Manager.Provider.Cache, false, null);
            }

            // Handlers are attached in both modes on every build of the child controls; change
            // handlers fire during postback event handling, before the button command that saves.
            container.CreateBtn.Command += new CommandEventHandler(button_Command);
            container.UploadBtn.Command += new CommandEventHandler(button_Command);
            container.LastModificationEnabled.CheckedChanged += new EventHandler(ValueControl_CheckedChanged);
            container.ContentExpirationEnabled.CheckedChanged += new EventHandler(ValueControl_CheckedChanged);
            container.ExpiresAfter.CheckedChanged += new EventHandler(ValueControl_CheckedChanged);
            container.ExpirationInSeconds.TextChanged += new EventHandler(ValueControl_CheckedChanged);
            container.DaysList.SelectedIndexChanged += new EventHandler(ValueControl_CheckedChanged);
            container.ExpiresImmediately.CheckedChanged += new EventHandler(ValueControl_CheckedChanged);
            container.ExpiresOn.CheckedChanged += new EventHandler(ValueControl_CheckedChanged);
            // The date picker raises its own event type, so it goes through an adapter that calls
            // the shared change handler with the picker as sender.
            container.ExpiresOnTimer.SelectedDateChanged += new Telerik.Web.UI.Calendar.SelectedDateChangedEventHandler(ExpiresOnTimer_SelectedDateChanged);
            
            // fill libraryType table
            libraryInfoCollection = new List<LibraryInfo>();
            // Each configured library type becomes a radio item whose text holds an HTML span
            // listing allowed extensions; "*" and ".*" show the all-types message.
            foreach (LibraryInfoElement li in Telerik.Libraries.Configuration.ConfigHelper.Handler.LibraryInfoElements)
            {
                LibraryInfo libraryInfo = new LibraryInfo(li);
                libraryInfoCollection.Add(libraryInfo);
               
                if (libraryInfo.Extensions == "*" || libraryInfo.Extensions == ".*")
                    container.LibraryType.Items.Add(new ListItem(libraryInfo.Title+" <span>("+Messages.Allowed+" "+Messages.AllTypes+")</span>", libraryInfo.Name));
                else
                    container.LibraryType.Items.Add(new ListItem(libraryInfo.Title+" <span>("+Messages.Allowed+" "+libraryInfo.Extensions+")</span>", libraryInfo.Name));

                // Selects the item matching an existing library's type; if none matches, no item
                // is selected.
                if (Library!=null && Library.TypeName==li.Name)
                    this.SetSelectedListItemByValue(container.LibraryType, li.Name);
            }

            // A new library defaults to the first configured type.
            if (Library == null)
                container.LibraryType.SelectedIndex = 0;

            // Edit mode shows only the upload button and create mode only the create button; both
            // are wired to the same handler.
            if (this.Library != null)
            {
                (container.CreateBtn as WebControl).Visible = false;
                (container.UploadBtn as WebControl).Visible = true;
            }
            else
            {
                (container.CreateBtn as WebControl).Visible = true;
                (container.UploadBtn as WebControl).Visible = false;
            }

            if (container.FaqSection != null)
                container.FaqSection.Visible = Telerik.Personalization.PersonalizationManager.DefaultInstance.GetGlobalValue("showFaq", true);            

            // The container is added last, after its controls have been filled and wired.
            this.Controls.Add(container);
        }

        /// <summary>
        /// Shows an expiration in the inputs: the enable checkbox always follows Enabled, while the
        /// option radios and values are set only when expiration is enabled.
        /// </summary>
        private void SetExpiration(Expiration expiration)
        {
            container.ContentExpirationEnabled.Checked = expiration.Enabled;
            if (container.ContentExpirationEnabled.Checked)
            {
                switch (expiration.Option)
                {

                    case ExpirationOptions.ExpiresImmediately:
                        container.ExpiresImmediately.Checked = true;
                        break;
                    case ExpirationOptions.ExpiresAfter:
                        container.ExpiresAfter.Checked = true;
                        int temp_days = 0;
                        // Splits a number of seconds into a count and a unit name; for example
                        // 7200 gives 2 and "hours", and the unit name must match a value in the
                        // days list.
                        string expires = GetExpiresTime((int)expiration.Value, out temp_days);
                        container.ExpirationInSeconds.Text = temp_days.ToString();
                        container.DaysList.SelectedValue = expires;
                        break;
                    case ExpirationOptions.ExpiresOn:
                        container.ExpiresOn.Checked = true;

                        // For this option the expiration value must hold a DateTime, or the cast
                        // throws.
                        container.ExpiresOnTimer.SelectedDate = (DateTime)expiration.Value;
                        break;
                }
            }
        }

        private void SetDefaultUseModificationDate()
        {
            // The configured browser cache setting supplies the default whenever a library has no
            // stored value.
            container.LastModificationEnabled.Checked = Telerik.Libraries.Configuration.ConfigHelper.Handler.BrowserCacheSettings.LastModifiedDateEnabled;
        }

        /// <summary>
        /// Puts the expiration back to its default and clears the stored last-modified flag so the
        /// configured default applies, then saves at once.
        /// </summary>
        private void ResetToDefaults_Command(object sender, CommandEventArgs e)
        {
            if (Library != null)
            {
                this.Library.Expiration.SetDefault();
                this.Library.LastModifiedDateEnabled = null;
                Manager.SaveLibrary(Library);
            }

            // Marks the child controls for rebuilding, so the next EnsureChildControls or render
            // shows the reset values and hides the reset button.
            ChildControlsCreated = false;
        }

        private void ExpiresOnTimer_SelectedDateChanged(object sender, Telerik.Web.UI.Calendar.SelectedDateChangedEventArgs e)
        {
            // Passes the picker as sender so the shared handler takes its ExpiresOn branch.
            ValueControl_CheckedChanged(container.ExpiresOnTimer, new EventArgs());
        }

        /// <summary>
        /// Works out which input raised the event by comparing the sender with the container's
        /// controls, writes that one setting into the library, and returns; nothing is persisted
        /// until SaveLibrary runs.
        /// </summary>
        private void ValueControl_CheckedChanged(object sender, EventArgs e)
        {
            ILibrary library = null;

            if (this.Library!=null)
                library = this.Library;
            else
                library = GetNewlyLibrary();
            
            if (sender == container.LastModificationEnabled)
            {
                library.LastModifiedDateEnabled = container.LastModificationEnabled.Checked;
                return;
            }
            
            if (sender == container.ContentExpirationEnabled)
            {
                library.Expiration.Enabled = container.ContentExpirationEnabled.Checked;
                return;
            }

            if (sender == container.ExpiresOn || sender == container.ExpiresOnTimer)
            {
                library.Expiration.Option = ExpirationOptions.ExpiresOn;
                library.Expiration.Value = container.ExpiresOnTimer.SelectedDate;
                return;
            }

            if (sender == container.ExpiresImmediately)
            {
                library.Expiration.Option = ExpirationOptions.ExpiresImmediately;
                // Immediate expiration carries no duration, so the value is set to 0.
                library.Expiration.Value = 0;
                return;
            }

            // The text box, the unit list and the radio all lead to the same step: read the count
            // and unit together and store the total in seconds.
            if (sender == container.ExpiresAfter || sender == container.ExpirationInSeconds || sender == container.DaysList)
            {
                library.Expiration.Option = ExpirationOptions.ExpiresAfter;

                int days = 0;

                try
                {
                    // The box holds a count in the selected unit, not seconds; for example 3 with
                    // "hours" becomes 3 * 60 * 60 = 10800.
                    days = int.Parse(container.ExpirationInSeconds.Text);

                    // An unknown unit leaves the count unchanged, so it is stored as seconds.
                    switch (container.DaysList.SelectedValue)
                    {
                        case "minutes":
                            days *= 60;
                            break;

                        case "hours":
                            days = days * 60 * 60;
                            break;

                        case "days":
                            days = days * 60 * 60 * 24;
                            break;
                    }

                    library.Expiration.Value = days;
                }
                catch
                {
                    // Empty, non-numeric or out-of-range text makes int.Parse throw, and the
                    // duration is stored as 0.
                    library.Expiration.Value = 0;
                }
            }
        }

        /// <summary>
        /// Picks the largest unit that divides the seconds exactly, but only when the seconds are
        /// strictly more than one such unit; otherwise the result is in minutes.
        /// </summary>
        private string GetExpiresTime(int timeInSeconds, out int value)
        {
            // Exactly one day, 86400 seconds, fails the "greater than" test and becomes 24 hours;
            // 172800 becomes 2 days.
            if (timeInSeconds > 60 * 60 * 24 && timeInSeconds % (60 * 60 * 24) == 0)
            {
                value = timeInSeconds / (60 * 60 * 24);
                return "days";
            }
            else if (timeInSeconds > 60 * 60 && timeInSeconds % (60 * 60) == 0)
            {
                value = timeInSeconds / (60 * 60);
                return "hours";
            }
            // The minutes case uses integer division, so 90 seconds gives 1 minute and 30 seconds
            // gives 0.
            value = timeInSeconds / 60;
            return "minutes";
        }


        private ILibrary GetNewlyLibrary()
        {
            // Created once per control instance, and stored only in a field, so it does not
            // survive a postback; it is persisted only by SaveLibrary.
            if (this.newLibrary == null)
                this.newLibrary = Manager.CreateLibrary();

            return this.newLibrary;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Init"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Registration is required for the page to call LoadControlState and SaveControlState
            // on this control.
            Page.RegisterRequiresControlState(this);
        }

        protected override void LoadControlState(object savedState)
        {
            if (savedState != null)
            {
                // The array layout, base state first and extensions second, must match
                // SaveControlState.
                object[] objects = (object[])savedState;
                base.LoadControlState(objects[0]);
                this.selectedExtensions = (Dictionary<string, string>)objects[1];
            }
        }

        protected override object SaveControlState()
        {
            return new object[] { base.SaveControlState(), this.selectedExtensions };
        }


        private void SetSelectedListItemByValue(ListControl list, string value)
        {
            // Clearing first leaves at most one item selected; a value with no matching item
            // leaves nothing selected.
            list.ClearSelection();
            ListItem li = list.Items.FindByValue(value);
            if (li != null)
                li.Selected = true;
        }


        /// <summary>
        /// Copies the form into the library object that the change handlers may already have
        /// edited, saves it, and raises Saved with the command name and the library ID.
        /// </summary>
        private void SaveLibrary(string commandName)
        {
            ILibrary library = null;

            if (this.Library == null)
                library = GetNewlyLibrary();
            else
                library = this.Library;

            library.Name = container.NameBox.Text;
            // The type comes from the selected radio item through SelectedLibrary.
            library.TypeName = this.SelectedLibrary;

            string inputVal = null;
            int intValue;

            // An empty box stores 0; text that does not parse leaves the library's current value
            // unchanged.
            if (String.IsNullOrEmpty(container.MaxFilesBox.Text))
            {
                library.MaxFiles = 0;
            }
            else
            {
                inputVal = container.MaxFilesBox.Text;
                if (int.TryParse(inputVal, out intValue))
                    library.MaxFiles = intValue;
            }

            double doubleValue;

            if (String.IsNullOrEmpty(container.MaxFileSizeBox.Text))
            {
                library.MaxFileSize = 0;
            }
            else
            {
                inputVal = container.MaxFileSizeBox.Text;
                // File size is entered in KB and library size in MB, and both are converted to
                // bytes; double.TryParse reads the text with the current culture's number format.
                if (double.TryParse(inputVal, out doubleValue))
                    library.MaxFileSize = LibraryHelper.ConvertKBtoBytes(doubleValue);
            }

            if (String.IsNullOrEmpty(container.LibrarySizeBox.Text))
            {
                library.MaxSize = 0;
            }
            else
            {
                inputVal = container.LibrarySizeBox.Text;
                if (double.TryParse(inputVal, out doubleValue))
                    library.MaxSize = LibraryHelper.ConvertMBtoBytes(doubleValue);
            }

            // Caching is updated only when the template contains the cache settings control;
            // otherwise the library's caching values are left as they are.
            if (container.CacheSettings != null)
            {
                Telerik.Caching.ICacheSettings cacheSettings;

                // Cache settings are copied only when caching is required; when it is not, the
                // stored settings are left unchanged.
                if (container.CacheSettings.GetRequireCaching(out cacheSettings))
                {
                    library.RequireCaching = true;
                    library.CacheSettings = cacheSettings;
                }
                else
                    library.RequireCaching = false;
            }

            // save settings
            try
            {
                Manager.SaveLibrary(library);
            }
            catch (ArgumentException)
            {
                // An ArgumentException from the save is reported as a duplicate library, and Saved
                // is not raised.
                container.Message.Message = Messages.DuplicateLibrary;
                container.Message.Mode = MessageMode.Error;
                return;
            }

            // The library ID passed here becomes the command argument that OnSaved casts to Guid.
            this.OnSaved(new CommandEventArgs(commandName, library.ID));
        }


        private void button_Command(object sender, CommandEventArgs e)
        {
            // Both buttons route here, and the command name set in CreateChildControls decides
            // which permission is demanded before the save; any other command name does nothing.
            switch (e.CommandName)
            {
                case "CreateNew":
                    Manager.GetPermission(Telerik.Security.Permissions.CrudRights.Create).Demand();
                    this.SaveLibrary(e.CommandName);
                    break;
                case "Save":
                    Manager.GetPermission(Telerik.Security.Permissions.CrudRights.Modify).Demand();
                    this.SaveLibrary(e.CommandName);
                    break;
            }
        }

        /// <summary>
        /// Handles the Command event of the LibraryEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.CommandEventArgs"/> instance containing the event data.</param>
        private void LibraryEditor_Command(object sender, CommandEventArgs e)
        {
            // The back and cancel links in create mode both lead here, so subscribers cannot tell
            // them apart except through the event arguments.
            this.OnCancel(e);
        }

        /// <summary>
        /// Raises the <see cref="E:Saved"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected void OnSaved(CommandEventArgs e)
        {

            // For the Viddler type, the trimmed username and password are stored against the saved
            // library's ID before subscribers are notified.
            if (this.SelectedLibrary == "Viddler")
            {
                Telerik.Libraries.MediaProvider.Media provider = new Telerik.Libraries.MediaProvider.Media((Guid)e.CommandArgument, this.ProviderName);
                provider.CreateCredential(container.Username.Text.Trim(), container.Password.Text.Trim());
            }

            if (savedHandler != null)
                savedHandler(this, e);
        }

        /// <summary>
        /// Raises the <see cref="E:Cancel"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected void OnCancel(CommandEventArgs e)
        {
            // Raised only from the create-mode back and cancel links; nothing is saved on this
            // path.
            if (this.cancelHandler != null)
                this.cancelHandler(this, e);
        }

        #region events

        /// <summary>
        /// Fired after the library is saved successfully in data storage.
        /// </summary>
        public event CommandEventHandler Saved
        {
            // Explicit accessors keep the handlers in the private fields that OnSaved and OnCancel
            // invoke.
            add { savedHandler += value; }
            remove { savedHandler -= value; }
        }

        /// <summary>
        /// Fired when the user cancels editing the library.
        /// </summary>
        public event CommandEventHandler Cancel
        {
            add { cancelHandler += value; }
            remove { cancelHandler -= value; }
        }
        #endregion
    }
}
