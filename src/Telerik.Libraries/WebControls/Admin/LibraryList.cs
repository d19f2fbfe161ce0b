/*
 * Builds an admin listing of media libraries for one content provider. It loads a user-control
 * template into a nested container and wires the template's buttons, tab strip, pagers, provider
 * list, repeater and grid to handlers. Those handlers demand CRUD rights and re-raise user actions
 * as this control's events. An ObjectDataSource backed by the current LibraryManager feeds both
 * the repeater and the grid, with paging computed from the 1-based current page and ItemsPerPage.
 * The page number and view mode persist in control state. Tab clicks, page changes and grid
 * deletes update those fields and reset ChildControlsCreated, so the child tree is rebuilt with
 * the new values. OnPreRender then chooses between the empty and full panels from the library
 * count.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Engine.WebControls;
using Telerik.Cms.Web.UI;
using Telerik.Framework.Web;
using Telerik.Libraries.Configuration;
using Telerik.Web.UI;
using T = Telerik.Libraries.Resources.Messages;
using Telerik.Libraries.Resources;
using Telerik.Security.Permissions;
using System.IO;
using Telerik.Personalization;

#endregion

namespace Telerik.Libraries.WebControls.Admin
{
    /// <summary>
    /// Lists the libraries and tags in the system.
    /// </summary>
    public class LibraryList : CompositeControl
    {
        #region Nested Classess

        /// <summary>
        /// Empty template used as the type argument to ControlUtils.GetTemplate when loading the
        /// libraries template path.
        /// </summary>
        private class DefaultLibrariesTemplate : ITemplate
        {
            /// <summary>
            /// Adds no controls to the container.
            /// </summary>
            public void InstantiateIn(Control container)
            {
            }
        }

        /// <summary>
        /// Empty template used as the type argument to ControlUtils.GetTemplate when loading the
        /// tags template path.
        /// </summary>
        private class DefaultTagsTemplate : ITemplate
        {
            public void InstantiateIn(Control container)
            {
            }
        }

        /// <summary>
        /// Holds the instantiated libraries template. Each property finds its control by ID on
        /// first access and keeps it in a field, so later reads skip the search. Required controls
        /// go through FindRequiredControl; optional ones may come back null.
        /// </summary>
        private class AllLibrariesContainer : GenericContainer<LibraryList>
        {
            public AllLibrariesContainer(LibraryList owner)
                : base(owner)
            {
            }

            public IButtonControl BrowseLibraries
            {
                get
                {
                    // The cast to IButtonControl throws InvalidCastException if the control found
                    // under this ID does not implement that interface.
                    if (browseLibraries == null)
                        browseLibraries = (IButtonControl)this.FindRequiredControl<Control>("browseLibraries");

                    return browseLibraries;
                }
            }

            public IButtonControl BrowseTags
            {
                get
                {
                    if (browseTags == null)
                        browseTags = (IButtonControl)this.FindRequiredControl<Control>("browseTags");

                    return browseTags;
                }
            }

            public RadTabStrip ViewModeTabStrip
            {
                get
                {
                    if (viewMode == null)
                        viewMode = this.FindRequiredControl<RadTabStrip>("viewMode");

                    return viewMode;
                }
            }

            public RadMultiPage MultiPage
            {
                get
                {
                    if (multiPage == null)
                        multiPage = this.FindRequiredControl<RadMultiPage>("multiPage");

                    return multiPage;
                }
            }

            public IButtonControl CreateLibraryButton
            {
                get
                {
                    if (createLibraryButton == null)
                        createLibraryButton = (IButtonControl)this.FindRequiredControl<Control>("createLibraryButton");

                    return createLibraryButton;
                }
            }

            public IButtonControl UploadButton
            {
                get
                {
                    if (uploadButton == null)
                        uploadButton = (IButtonControl)this.FindRequiredControl<Control>("uploadButton");

                    return uploadButton;
                }
            }

            public PlaceHolder EmptyWindow
            {
                get
                {
                    if (emptyWindow == null)
                        emptyWindow = this.FindRequiredControl<PlaceHolder>("emptyWindow");

                    return emptyWindow;
                }
            }

            public PlaceHolder FullWindow
            {
                get
                {
                    if (fullWindow == null)
                        fullWindow = this.FindRequiredControl<PlaceHolder>("fullWindow");

                    return fullWindow;
                }
            }

            public PlaceHolder BrowseWindow
            {
                get
                {
                    if (browseWindow == null)
                        browseWindow = this.FindRequiredControl<PlaceHolder>("browseWindow");

                    return browseWindow;
                }
            }

            /// <summary>
            /// Looked up with FindControl and a type argument instead of FindRequiredControl. A
            /// null result is not remembered, so the search repeats on the next read.
            /// </summary>
            public IButtonControl CreateNewFirst
            {
                get
                {
                    if (createNewBtn == null)
                        createNewBtn = (IButtonControl)this.FindControl(typeof(IButtonControl), "createNew", true);

                    return createNewBtn;
                }
            }

            public Pager Pager1
            {
                get
                {
                    if (pager1 == null)
                        pager1 = this.FindRequiredControl<Pager>("pager1");

                    return pager1;
                }
            }

            public Pager Pager2
            {
                get
                {
                    if (pager2 == null)
                        pager2 = this.FindRequiredControl<Pager>("pager2");

                    return pager2;
                }
            }

            public IButtonControl ManagePermissions
            {
                get
                {
                    // Goes through LoadOptionalCtrls, which remembers that it ran, so a missing
                    // permissions button is searched for only once per container.
                    LoadOptionalCtrls();
                    return managePerms;
                }
            }

            public MessageControl Message
            {
                get
                {
                    LoadOptionalCtrls();
                    return message;
                }
            }

            public HtmlGenericControl FaqSection
            {
                get
                {
                    // An absent divFaq leaves the field null, so every read of this property
                    // searches the container again.
                    if (faqSection == null)
                        faqSection = this.FindOptionalControl<HtmlGenericControl>("divFaq");

                    return faqSection;
                }
            }

            public HtmlGenericControl WorkAreaSection
            {
                get
                {
                    if (workAreaSection == null)
                        workAreaSection = this.FindOptionalControl<HtmlGenericControl>("divWorkArea");

                    return workAreaSection;
                }
            }

            /// <summary>
            /// CreateLibrariesView fills this list with permitted provider names and shows it only
            /// when it holds more than one item.
            /// </summary>
            public ListControl ProvidersList
            {
                get
                {
                    if (providersList == null)
                        providersList = this.FindRequiredControl<ListControl>("providersList");

                    return providersList;
                }
            }

            public HtmlGenericControl ProvidersDiv
            {
                get
                {
                    LoadOptionalCtrls();

                    return providersDiv;
                }
            }

            /// <summary>
            /// Looks up the three optional controls together on the first call; missing ones stay
            /// null, and the optionalLoaded flag stops further searches.
            /// </summary>
            private void LoadOptionalCtrls()
            {
                if (!optionalLoaded)
                {
                    managePerms = (IButtonControl)this.FindControl(typeof(IButtonControl), "modulesPermissions", false);
                    message = (MessageControl)this.FindControl(typeof(MessageControl), "message", false);
                    providersDiv = this.FindOptionalControl<HtmlGenericControl>("providersDiv");

                    // Set even when some lookups returned null; that flag is what separates an
                    // optional control that is absent from one that was never searched for.
                    optionalLoaded = true;
                }
            }

            /// <summary>
            /// Guards LoadOptionalCtrls so its lookups run once per container instance.
            /// </summary>
            private bool optionalLoaded;
            private IButtonControl managePerms;

            private PlaceHolder emptyWindow;

            private PlaceHolder browseWindow;

            private PlaceHolder fullWindow;

            private IButtonControl createNewBtn;

            private IButtonControl uploadButton;

            private IButtonControl modulePermissionsButton;

            private IButtonControl createLibraryButton;

            private RadMultiPage multiPage;

            private RadTabStrip viewMode;

            private IButtonControl browseLibraries;

            private IButtonControl browseTags;

            private MessageControl message;
            private Pager pager1;
            private Pager pager2;

            private ListControl providersList;

            private HtmlGenericControl providersDiv;

            private HtmlGenericControl faqSection;

            private HtmlGenericControl workAreaSection;
        }

        /// <summary>
        /// Container for the instantiated tags template; CreateTagsView creates it and adds it to
        /// this control.
        /// </summary>
        private class AllTagsContainer : GenericContainer<LibraryList>
        {
            public AllTagsContainer(LibraryList owner)
                : base(owner)
            {
            }

            private IButtonControl uploadButton;

            private IButtonControl modulePermissionsButton;

            private IButtonControl addTagButton;

            private IEditableTextControl newTagName;

            private IButtonControl browseLibraries;

            private IButtonControl browseTags;

            private Repeater allTags;

            private MessageControl message;
        }

        #endregion

        /// <summary>
        /// Enum which determines where all libraries/tags will be shown.
        /// </summary> 
        public enum DisplayMode
        {
            /// <summary>
            /// The default enum value, so a displayMode field left unassigned makes
            /// CreateChildControls build the libraries view.
            /// </summary>
            AllLibraries,
            AllTags
        }

        #region Constructor

        /// <summary>
        /// No setup of its own; state comes from view state, control state and property defaults.
        /// </summary>
        public LibraryList()
            : base()
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the name of the provider which will be used by the control.
        /// </summary>
        /// <value>The name of the provider.</value>
        public string ProviderName
        {
            get
            {
                // Returns null when never set; Manager throws in that case, so ProviderName must
                // be assigned before Manager is read.
                object obj = ViewState["ProviderName"];

                if (obj == null)
                    return null;

                return (string)obj;
            }
            set
            {
                ViewState["ProviderName"] = value;
            }
        }

        /// <summary>
        /// Gets the manager.
        /// </summary>
        /// <value>The manager.</value>
        public LibraryManager Manager
        {
            get
            {
                // Guards every use of Manager: with no provider name no LibraryManager can be
                // built.
                if (ProviderName == null)
                    throw new ArgumentException(Messages.ProviderNull);

                // Rebuilt when the provider name differs from the cached manager's provider, for
                // example after the provider list changes ProviderName. The manager field is not
                // persisted, so each request builds a fresh one on first access.
                if (manager == null || manager.Provider.Name != ProviderName)
                    manager = new LibraryManager(ProviderName);

                return manager;
            }
        }

        /// <summary>
        /// Gets or sets the libraries template path.
        /// </summary>
        /// <value>The libraries template path.</value>
        public string LibrariesTemplatePath
        {
            get
            {
                object obj = ViewState["LibrariesTemplatePath"];

                // Fallback template path used when no value has been stored in view state.
                if (obj == null)
                    return "~/Sitefinity/Admin/ControlTemplates/Libraries/LibraryList-Libs.ascx";

                return (string)obj;
            }
            set { ViewState["LibrariesTemplatePath"] = value; }
        }

        /// <summary>
        /// Gets or sets the tags template path.
        /// </summary>
        /// <value>The tags template path.</value>
        public string TagsTemplatePath
        {
            get
            {
                object obj = ViewState["TagsTemplatePath"];

                if (obj == null)
                    return "~/Sitefinity/Admin/ControlTemplates/Libraries/LibraryList-Tags.ascx";

                return (string)obj;
            }
            set { ViewState["TagsTemplatePath"] = value; }
        }

        /// <summary>
        ///   Gets or sets the items shown per page.
        /// </summary>
        /// <value>The items shown per page.</value>
        public int ItemsPerPage
        {
            get
            {
                object obj = ViewState["ItemsPerPage"];

                // Defaults to 50. It drives both the pager page count and the StartRowIndex and
                // MaximumRows passed to the data source.
                if (obj != null)
                    return (int)obj;
                else
                    return 50;
            }
            set { ViewState["ItemsPerPage"] = value; }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether [display delete message].
        /// </summary>
        /// <value><c>true</c> if [display delete message]; otherwise, <c>false</c>.</value>
        public bool DisplayDeleteMessage
        {
            // Plain field, not persisted. grid_RowDeleted sets it, and CreateLibrariesView clears
            // it after showing the delete message once.
            get { return displayDeleteMessage; }
            set { displayDeleteMessage = value; }
        }

        /// <summary>
        ///   Gets or sets the current view mode.
        /// </summary>
        /// <value>The current view mode.</value>
        public LibrariesViewMode CurrentViewMode
        {
            // Round-trips through control state, so the boxes or list choice survives postbacks
            // even with view state off.
            get { return currentViewMode; }
            set { currentViewMode = value; }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Occurrs when the active provider changes
        /// </summary>
        public event EventHandler<ProviderEventArgs> ProviderChanged
        {
            add
            {
                // Handlers are kept in the control's Events list under a static key, and the
                // matching On method reads them back from there.
                Events.AddHandler(EventProviderChangedKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventProviderChangedKey, value);
            }
        }

        /// <summary>
        /// Occurs when the Create command is invoked.
        /// </summary>
        [Category("Action")]
        public event EventHandler<EventArgs> Create
        {
            add
            {
                Events.AddHandler(EventCreatedKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventCreatedKey, value);
            }
        }

        /// <summary>
        /// Occurs when a library is deleted.
        /// </summary>
        [Category("Action")]
        public event EventHandler<EventArgs> Deleted
        {
            add
            {
                Events.AddHandler(EventDeletedKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventDeletedKey, value);
            }
        }

        /// <summary>
        /// Occurs when the Select command is invoked.
        /// </summary>
        [Category("Action")]
        public event EventHandler<LibrarySelectedEventArgs> Selected
        {
            add
            {
                Events.AddHandler(EventSelectedKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventSelectedKey, value);
            }
        }

        /// <summary>
        /// Occurs when the ChangeSettings command is invoked.
        /// </summary>
        [Category("Action")]
        public event EventHandler<LibrarySelectedEventArgs> ChangeSettings
        {
            add
            {
                Events.AddHandler(EventChangeSettingsKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventChangeSettingsKey, value);
            }
        }

        /// <summary>
        /// Occurs when the Upload command is invoked
        /// </summary>
        [Category("Action")]
        public event EventHandler<EventArgs> Upload
        {
            add
            {
                Events.AddHandler(EventUploadKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventUploadKey, value);
            }
        }

        /// <summary>
        /// Occurs when the ManagePermissions hidden button is clicked
        /// </summary>
        [Category("Action")]
        public event EventHandler<EventArgs> PermissionsCommand
        {
            add
            {
                Events.AddHandler(EventPermissionsCommand, value);
            }
            remove
            {
                Events.RemoveHandler(EventPermissionsCommand, value);
            }
        }

        #endregion Events

        /// <summary>
        /// Gets the event key for the <see cref="LibraryList.ProviderChanged"/> event.
        /// </summary>
        public static object EventProviderChangedKey = new object();

        /// <summary>
        /// Gets the event key for the <see cref="LibraryList.Create"/> event.
        /// </summary>
        public static object EventCreatedKey = new object();

        /// <summary>
        /// Gets the event key for the <see cref="LibraryList.Deleted"/> event.
        /// </summary>
        public static object EventDeletedKey = new object();

        /// <summary>
        /// Gets the event key for the <see cref="LibraryList.Selected"/> event.
        /// </summary>
        public static object EventSelectedKey = new object();

        /// <summary>
        /// Gets the event key for the <see cref="LibraryList.Upload"/> event.
        /// </summary>
        public static object EventUploadKey = new object();

        /// <summary>
        /// Gets the event key for the <see cref="LibraryList.ChangeSettings"/> event.
        /// </summary>
        public static object EventChangeSettingsKey = new object();

        /// <summary>
        /// Gets the event key for the <see cref="LibraryList.PermissionsCommand"/> event.
        /// </summary>
        public static object EventPermissionsCommand = new object();

        #region Protected Events

        /// <summary>
        /// Raises the <see cref="LibraryList.ProviderChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="ProviderEventArgs"/> event object.</param>
        void OnProviderChange(ProviderEventArgs e)
        {
            // Reads the delegate stored under the event key and invokes it only when at least one
            // handler is attached; the other raise methods follow the same pattern.
            EventHandler<ProviderEventArgs> eh = (EventHandler<ProviderEventArgs>)Events[EventProviderChangedKey];
            if (eh != null)
                eh(this, e);
        }

        /// <summary>
        /// Raises the <see cref="LibraryList.Create"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> event object.</param>
        void OnCreated(EventArgs e)
        {
            EventHandler<EventArgs> eh = (EventHandler<EventArgs>)Events[EventCreatedKey];
            if (eh != null)
                eh(this, e);
        }

        /// <summary>
        /// Raises the <see cref="LibraryList.Deleted"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> event object.</param>
        void OnDeleted(EventArgs e)
        {
            EventHandler<EventArgs> eh = (EventHandler<EventArgs>)Events[EventDeletedKey];
            if (eh != null)
                eh(this, e);
        }

        /// <summary>
        /// Raises the <see cref="LibraryList.Selected"/> event.
        /// </summary>
        /// <param name="e">An <see cref="LibrarySelectedEventArgs"/> event object.</param>
        void OnSelected(LibrarySelectedEventArgs e)
        {
            EventHandler<LibrarySelectedEventArgs> eh = (EventHandler<LibrarySelectedEventArgs>)Events[EventSelectedKey];
            if (eh != null)
                eh(this, e);
        }

        /// <summary>
        /// Raises the <see cref="LibraryList.ChangeSettings"/> event.
        /// </summary>
        /// <param name="e">An <see cref="LibrarySelectedEventArgs"/> event object.</param>
        void OnChangeSettings(LibrarySelectedEventArgs e)
        {
            EventHandler<LibrarySelectedEventArgs> eh = (EventHandler<LibrarySelectedEventArgs>)Events[EventChangeSettingsKey];
            if (eh != null)
                eh(this, e);
        }

        /// <summary>
        /// Raises the <see cref="LibraryList.Upload"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> event object.</param>
        void OnUpload(EventArgs e)
        {
            EventHandler<EventArgs> eh = (EventHandler<EventArgs>)Events[EventUploadKey];
            if (eh != null)
                eh(this, e);
        }

        /// <summary>
        /// Raises the <see cref="LibraryList.PermissionsCommand"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> event object.</param>
        void OnPermissionsCommand(EventArgs e)
        {
            EventHandler<EventArgs> eh = (EventHandler<EventArgs>)Events[EventPermissionsCommand];
            if (eh != null)
                eh(this, e);
        } 
        #endregion Protected Events

        /// <summary>
        /// Invoked by the .NET framework to render the begin tag of the control.
        /// </summary>
        /// <param name="writer"></param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            // Writes nothing, so no wrapping element surrounds the rendered children; the template
            // markup is the whole output.
            return;
        }

        /// <summary>
        /// Invoked by the .NET framework to render the end tag of the control.
        /// </summary>
        /// <param name="writer"></param>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // Pairs with RenderBeginTag: no closing tag is written.
            return;
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Clearing first matters because handlers reset ChildControlsCreated and cause a
            // second build in the same request; without it the container and data source would be
            // added twice.
            this.Controls.Clear();
            //Defines what container to be displayed.
            switch (displayMode)
            {
                case (DisplayMode.AllLibraries):
                    CreateLibrariesView();
                    break;
                case (DisplayMode.AllTags):
                    CreateTagsView();
                    break;
                // Any other mode leaves the control with no children.
                default:
                    return;
            }
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            // The registration that follows makes the page call LoadControlState and
            // SaveControlState, which carry the current page and view mode.
            base.OnInit(e);
            //Request states
            this.Page.RegisterRequiresControlState(this);
        }

        /// <summary>
        /// Loads the control state.
        /// </summary>
        /// <param name="savedState">State of the saved.</param>
        protected override void LoadControlState(object savedState)
        {
            // With no saved state, currentPage keeps its initial 1 and currentViewMode keeps its
            // initial value.
            if (savedState != null)
            {
                // Element order must match SaveControlState: index 0 is the base state, index 1
                // the page number, index 2 the view mode.
                object[] states = (object[])savedState;
                base.LoadControlState(states[0]);
                this.currentPage = (int)states[1];
                this.currentViewMode = (LibrariesViewMode)states[2];
            }
        }

        /// <summary>
        /// Saves the control state.
        /// </summary>
        /// <returns></returns>
        protected override object SaveControlState()
        {
            // Three-slot array read back positionally by LoadControlState.
            return new object[3] { base.SaveControlState(), currentPage, currentViewMode };
        }

        /// <summary>
        /// Initiates the rendering or before the begin render event rises.
        /// <remarks>
        ///  This must be implemented in order to support both page data scripts and control data scripts.
        /// </remarks>
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Relies on cntLibs having been built by CreateLibrariesView. With at least one
            // library the full and browse panels show; with zero, only the empty panel shows.
            if (Manager.LibrariesCount > 0)
            {
                cntLibs.FullWindow.Visible = true;
                cntLibs.BrowseWindow.Visible = true;
                cntLibs.EmptyWindow.Visible = false;
            }
            else
            {
                cntLibs.EmptyWindow.Visible = true;
                cntLibs.FullWindow.Visible = false;
                cntLibs.BrowseWindow.Visible = false;
            }
        }

        #region Display modes CreateViews
        /// <summary>
        /// Creates the libraries view.
        /// </summary>
        private void CreateLibrariesView()
        {
            //Instantiates a new instance of the AllLibrariesContainer class
            this.cntLibs = new AllLibrariesContainer(this);

            //Gets the template of the container and instantiates in it.
            this.templateLibs = ControlUtils.GetTemplate<DefaultLibrariesTemplate>(LibrariesTemplatePath);
            // Must run before any container property is read, because those properties find their
            // controls inside the instantiated template.
            this.templateLibs.InstantiateIn(cntLibs);

            if (cntLibs.FaqSection != null)
            {
                // Global personalization setting, true when never stored, that decides whether the
                // FAQ column is shown.
                bool showFaq = PersonalizationManager.DefaultInstance.GetGlobalValue<bool>("showFaq", true);
                cntLibs.FaqSection.Visible = showFaq;
                // The noInfoColumn class is added only when the FAQ is hidden and the provider
                // does not allow localization.
                if (!showFaq && !Manager.Provider.AllowLocalization && cntLibs.WorkAreaSection != null)
                {
                    string additionalClass = cntLibs.WorkAreaSection.Attributes["class"];
                    // Example: a class of "workArea" becomes "workArea noInfoColumn"; an empty or
                    // missing class becomes " noInfoColumn".
                    if (string.IsNullOrEmpty(additionalClass)) additionalClass = string.Empty;
                    // The Contains check keeps the class from being appended again when the tree
                    // is rebuilt on a postback.
                    if (!additionalClass.Contains("noInfoColumn")) additionalClass += " noInfoColumn";
                    cntLibs.WorkAreaSection.Attributes["class"] = additionalClass;
                }
            }

            //Adds the container to the items collection.
            this.Controls.Add(cntLibs);

            // Boxes maps to index 0 and any other mode to 1. The same index goes to the multipage
            // and the tab strip, so the selected tab and the visible page agree.
            int selectedPage = currentViewMode == LibrariesViewMode.Boxes ? 0 : 1;
            cntLibs.MultiPage.SelectedIndex = selectedPage;
            cntLibs.ViewModeTabStrip.SelectedIndex = selectedPage;
            // Without AutoPostBack a tab click would not post back, and ViewModeTabStrip_TabClick
            // would never store the new mode.
            cntLibs.ViewModeTabStrip.AutoPostBack = true;
            cntLibs.ViewModeTabStrip.TabClick += new RadTabStripEventHandler(ViewModeTabStrip_TabClick);

            // This check only controls visibility; Button_Command demands the Create right again
            // when a command actually arrives.
            bool isAuthorized = Manager.GetPermission(CrudRights.Create).CheckDemand();

            if (!isAuthorized)
            {
                (cntLibs.CreateLibraryButton as Control).Visible = false;
                (cntLibs.CreateNewFirst as Control).Visible = false;
                (cntLibs.UploadButton as Control).Visible = false;
            }
            else
            {
                //Sets the button link command name.
                cntLibs.CreateLibraryButton.CommandName = "Create";
                cntLibs.CreateLibraryButton.Command += new CommandEventHandler(this.Button_Command);

                //Sets the button link command name.
                cntLibs.CreateNewFirst.CommandName = "Create";
                cntLibs.CreateNewFirst.Command += new CommandEventHandler(this.Button_Command);

                //Sets the button link command name.
                cntLibs.UploadButton.CommandName = "Upload";
                cntLibs.UploadButton.Command += new CommandEventHandler(this.Button_Command);
            }

            // The permissions button is optional. Its handler is attached first, and the button is
            // hidden afterwards if the user lacks the ChangePermissions right.
            if (cntLibs.ManagePermissions != null)
            {
                //Sets the button link command name.
                cntLibs.ManagePermissions.CommandName = "ManagePerms";
                cntLibs.ManagePermissions.Command += new CommandEventHandler(this.Button_Command);

                if (!this.Manager.GetPermission(CrudRights.ChangePermissions).CheckDemand())
                {
                    (cntLibs.ManagePermissions as WebControl).Visible = false;
                }
            }

            //Styles the pagers
            cntLibs.Pager1.SelectedPage = cntLibs.Pager2.SelectedPage = this.currentPage;
            // Page count is the library count divided by ItemsPerPage, rounded up. Example: 120
            // libraries at 50 per page gives 2.4, so 3 pages; zero libraries gives 0.
            cntLibs.Pager1.PageCount = cntLibs.Pager2.PageCount = (int)Math.Ceiling((double)this.Manager.LibrariesCount / (double)this.ItemsPerPage);
            cntLibs.Pager1.SelectedPageChanged += new EventHandler<EventArgs>(this.Pager_SelectedPageChanged);
            cntLibs.Pager2.SelectedPageChanged += new EventHandler<EventArgs>(this.Pager_SelectedPageChanged);

            //Creates an object data source which is used to bind the repeater and the grid.
            ObjectDataSource librariesDataSource = new ObjectDataSource();
            // The select, count and delete method names and the parameter names max, from and
            // sortExp are resolved by reflection against LibraryManager, so they must match its
            // method signatures.
            librariesDataSource.ID = "LibrariesDataSource";
            librariesDataSource.TypeName = "Telerik.Libraries.LibraryManager";
            librariesDataSource.SelectMethod = "GetAllLibraries";
            librariesDataSource.SelectCountMethod = "GetLibrariesCount";
            librariesDataSource.MaximumRowsParameterName = "max";
            librariesDataSource.StartRowIndexParameterName = "from";
            librariesDataSource.SortParameterName = "sortExp";
            librariesDataSource.DeleteMethod = "DeleteLibrary";
            // With paging on, the data source passes StartRowIndex and MaximumRows to
            // GetAllLibraries; odsBlogs_Selecting sets both.
            librariesDataSource.EnablePaging = true;
            // ObjectCreating hands the data source this control's Manager, so queries use the
            // current provider instead of a manager the data source would construct itself.
            librariesDataSource.ObjectCreating += new ObjectDataSourceObjectEventHandler(this.odsBlogs_ObjectCreating);
            librariesDataSource.Selecting += new ObjectDataSourceSelectingEventHandler(this.odsBlogs_Selecting);

            // Added to this control so the repeater and grid can resolve it through their
            // DataSourceID.
            this.Controls.Add(librariesDataSource);

            string[] providers = null;
            // The provider list is built only when more than one generic content provider is
            // configured; with one, ProviderName must already be set.
            int elemCount = ConfigHelper.Handler.GenericContentProviders.Count;

            if (elemCount > 1)
            {
                int index = 0;
                providers = new string[elemCount];
                foreach (GenericContentElement element in ConfigHelper.Handler.GenericContentProviders)
                {
                    // Each configured provider is tested for the View right on its security root.
                    // Permitted names fill the array from the front, and the first one becomes
                    // ProviderName if none is set.
                    GlobalPermission securedGlobalContentProvider = new GlobalPermission(LibraryManager.SecurityRoots[element.ProviderName], CrudRights.View);
                    if (securedGlobalContentProvider.CheckDemand())
                    {
                        if (string.IsNullOrEmpty(ProviderName))
                            ProviderName = element.ProviderName;
                        // Denied providers leave trailing null slots. Example: with providers A, B
                        // and C and B denied, the array is [A, C, null].
                        providers[index++] = element.ProviderName;
                    }
                }
            }

            // This early return also skips binding the repeater and grid and showing the delete
            // message.
            if (string.IsNullOrEmpty(ProviderName)) //If this is the case, the providers collection is empty and there will be nothing to show in this control
                return;

            if (cntLibs.ProvidersList != null)
            {
                if (providers != null)
                {
                    // Null slots left by denied providers are skipped by the emptiness check
                    // below.
                    foreach (string p in providers)
                    {
                        if (!string.IsNullOrEmpty(p))
                        {
                            // Display text swaps underscores for spaces while the value keeps the
                            // raw name; for example, "My_Provider" shows as "My Provider".
                            ListItem li = new ListItem(p.Replace('_', ' '), p);

                            if (p == ProviderName)
                                li.Selected = true;

                            cntLibs.ProvidersList.Items.Add(li);
                        }
                    }

                    // Attached only when items were added; ProvidersList_SelectedIndexChanged then
                    // updates ProviderName.
                    cntLibs.ProvidersList.SelectedIndexChanged += new EventHandler(this.ProvidersList_SelectedIndexChanged);
                }

                // Hidden when the list holds zero or one item, since there is no choice to make.
                // The optional surrounding div follows the same visibility.
                cntLibs.ProvidersList.Visible = cntLibs.ProvidersList.Items.Count > 1;

                if (cntLibs.ProvidersDiv != null)
                {
                    cntLibs.ProvidersDiv.Visible = cntLibs.ProvidersList.Visible;
                }
            }

            //Sets data source
            Control c = cntLibs.MultiPage.FindControl("allLibraries");

            // The repeater is optional. Its events are attached before DataBind so ItemCreated and
            // ItemDataBound fire for the rows being bound now.
            if (c != null)
                if (c is Repeater)
                {
                    Repeater r = c as Repeater;

                    r.DataSourceID = librariesDataSource.ID;
                    r.ItemCreated += new RepeaterItemEventHandler(allLibraries_ItemCreated);
                    r.ItemDataBound += new RepeaterItemEventHandler(allLibraries_ItemDataBound);
                    r.DataBind();
                }

            c = cntLibs.MultiPage.FindControl("librariesGrid");

            // DataKeyNames holds the library ID, so grid_RowCommand can turn a row index into a
            // library Guid through DataKeys.
            if (c != null && c is GridView)
            {
                this.grid = c as GridView;
                grid.DataSourceID = librariesDataSource.ID;
                grid.DataKeyNames = new string[] { "ID" };

                grid.RowCommand += new GridViewCommandEventHandler(this.grid_RowCommand);
                grid.RowDeleted += new GridViewDeletedEventHandler(this.grid_RowDeleted);
                grid.RowCreated += new GridViewRowEventHandler(this.grid_RowCreated);
                // The hidden column is found by position, so index 5 depends on the grid's column
                // order in the template.
                if (!this.Manager.GetPermission(CrudRights.Modify).CheckDemand())
                {
                    grid.Columns[5].Visible = false;
                }
            }

            // Shown once after a delete; resetting the flag keeps a later rebuild from showing the
            // message again.
            if (displayDeleteMessage && cntLibs.Message != null)
            {
                cntLibs.Message.Message = T.LibraryDeleted;
                cntLibs.Message.Mode = MessageMode.SuccessOrNone;
                displayDeleteMessage = false;
            }
        }

        /// <summary>
        /// Tab 0 means Boxes and any other tab means List. Resetting ChildControlsCreated makes the
        /// next EnsureChildControls rebuild the view in the new mode.
        /// </summary>
        private void ViewModeTabStrip_TabClick(object sender, RadTabStripEventArgs e)
        {
            currentViewMode = e.Tab.Index == 0 ? LibrariesViewMode.Boxes : LibrariesViewMode.List;
            this.ChildControlsCreated = false;
        }

        private void ProvidersList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing ProviderName makes the next Manager read build a manager for the new
            // provider. Subscribers then receive the selected value.
            ProviderName = cntLibs.ProvidersList.SelectedValue;
            OnProviderChange(new ProviderEventArgs(cntLibs.ProvidersList.SelectedValue));
        }

       

        /// <summary>
        /// Replaces the paging arguments with values from this control's own page state.
        /// </summary>
        private void odsBlogs_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Converts the 1-based page to a 0-based row offset. Example: page 3 at 50 per page
            // gives 150 - 50 = 100, so rows 100 to 149 are requested; page 1 gives 0.
            e.Arguments.StartRowIndex = (this.currentPage * this.ItemsPerPage - this.ItemsPerPage);
            e.Arguments.MaximumRows = ItemsPerPage;
        }

        private void Pager_SelectedPageChanged(object sender, EventArgs e)
        {
            // Takes the page from whichever pager raised the event. The rebuild then gives both
            // pagers that same page.
            this.currentPage = ((Pager)sender).SelectedPage;
            this.ChildControlsCreated = false;
        }
        #endregion

        #region Grid events handlers
        private void grid_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are handled. Link buttons in the first cell get a confirm prompt
            // before posting back, and are hidden when the user lacks the Delete right.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                foreach (Control c in e.Row.Cells[0].Controls)
                    if (c is LinkButton)
                    {
                        (c as LinkButton).Attributes["onclick"] = "return confirm('" + Messages.AreYouSureLibraries + "');";
                        if (!this.Manager.GetPermission(CrudRights.Delete).CheckDemand())
                        {
                            (c as LinkButton).Visible = false;
                        }
                    }
            }
        }

        /// <summary>
        /// After a grid delete the view stays on the list, and the rebuild shows the success
        /// message through displayDeleteMessage.
        /// </summary>
        private void grid_RowDeleted(object sender, GridViewDeletedEventArgs e)
        {
            currentViewMode = LibrariesViewMode.List;
            displayDeleteMessage = true;
            this.ChildControlsCreated = false;
        }

        private void grid_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument is parsed as a row index into DataKeys, whose value is the library
            // ID. Command names other than the two below are ignored.
            switch (e.CommandName)
            {
                case "ChangeSettings":
                    {
                        // Rights are demanded again when the command runs, independently of what
                        // the markup showed.
                        this.Manager.GetPermission(CrudRights.View).Demand();
                        this.Manager.GetPermission(CrudRights.Modify).Demand();

                        LibrarySelectedEventArgs eArgs = new LibrarySelectedEventArgs(new Guid(this.grid.DataKeys[int.Parse(e.CommandArgument.ToString())].Value.ToString()));
                        OnChangeSettings(eArgs);
                        break;
                    }
                case "OpenLibrary":
                    {
                        this.Manager.GetPermission(CrudRights.View).Demand();

                        LibrarySelectedEventArgs eArgs = new LibrarySelectedEventArgs(new Guid(this.grid.DataKeys[int.Parse(e.CommandArgument.ToString())].Value.ToString()));
                        OnSelected(eArgs);
                        break;
                    }
            }
        }

        /// <summary>
        /// Supplies the existing manager so the data source does not create its own instance.
        /// </summary>
        private void odsBlogs_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
        {
            e.ObjectInstance = this.Manager;
        }
        #endregion

        #region CreateTagsView
        /// <summary>
        /// Instantiates the tags template into its container and adds it as the only child built
        /// for the tags mode.
        /// </summary>
        private void CreateTagsView()
        {
            //Instantiates a new instance of the AllTagsContainer class
            this.cntTags = new AllTagsContainer(this);

            //Gets the template of the container and instantiates in it.
            this.templateTags = ControlUtils.GetTemplate<DefaultTagsTemplate>(TagsTemplatePath);
            this.templateTags.InstantiateIn(cntTags);

            //Adds the container to the items collection.
            this.Controls.Add(cntTags);


        }
        #endregion

        //Invokes a command in either the row creation of data repeaters and in the new library creation button
        private void Button_Command(object sender, CommandEventArgs e)
        {
            // Dispatches on the command name set during binding or in CreateLibrariesView. Each
            // branch demands its right before acting, and unknown names do nothing.
            switch (e.CommandName)
            {
                case "Create":
                    {
                        this.Manager.GetPermission(CrudRights.Create).Demand();
                        OnCreated(new EventArgs());
                        break;
                    }

                case "Delete":
                    {
                        this.Manager.GetPermission(CrudRights.Delete).Demand();

                        // CommandArgument is the library ID string that allLibraries_ItemDataBound
                        // stored on the delete button.
                        ILibrary lib = this.Manager.GetLibrary(new Guid(e.CommandArgument.ToString()));

                        this.Manager.DeleteLibrary(lib);
                        // After a repeater delete the mode returns to Boxes, while a grid delete
                        // sets List in grid_RowDeleted.
                        currentViewMode = LibrariesViewMode.Boxes;
                        OnDeleted(new EventArgs());
                        break;
                    }

                case "Select":
                    {
                        this.Manager.GetPermission(CrudRights.View).Demand();

                        // The library is loaded by the ID in CommandArgument, and its own ID is
                        // passed to Selected subscribers.
                        Guid libguid = this.Manager.GetLibrary(new Guid(e.CommandArgument.ToString())).ID;
                        OnSelected(new LibrarySelectedEventArgs(libguid));
                        break;
                    }

                case "Upload":
                    {
                        this.Manager.GetPermission(CrudRights.Create).Demand();

                        OnUpload(new EventArgs());
                        break;
                    }

                case "ManagePerms":
                    {
                        // Demanded even though CreateLibrariesView already hid the button from
                        // users without this right.
                        this.Manager.GetPermission(CrudRights.ChangePermissions).Demand();

                        OnPermissionsCommand(new EventArgs());
                        break;
                    }
            }
        }

        /// <summary>
        /// Invoked when an item is created in a repeater (only to set the visibility of the delete link button
        /// </summary>
        private void allLibraries_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            // Only Item and AlternatingItem rows hold a libDelete control; header, footer and
            // separator rows are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // The item template is expected to contain a libDelete control that is also a
                // WebControl, as the casts below require.
                IButtonControl libDelete = (IButtonControl)e.Item.FindControl("libDelete");

                // Without the Delete right the button is hidden and the method returns before the
                // confirm prompt is attached.
                if (!this.Manager.GetPermission(CrudRights.Delete).CheckDemand())
                {
                    (libDelete as WebControl).Visible = false;
                    return;
                }
                (libDelete as WebControl).Attributes["onclick"] = "return confirm('" + Messages.AreYouSureLibraries + "');";
            }
        }

        /// <summary>
        /// When an item is bound to the repeater, this event fires and visually modifies the information
        /// </summary>
        private void allLibraries_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only Item and AlternatingItem rows carry a data item.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Each data item is an ILibrary returned by GetAllLibraries through the data
                // source.
                ILibrary library = (ILibrary)e.Item.DataItem;

                Control c = e.Item.FindControl("libDelete");
                if (c != null && c is IButtonControl)
                {
                    IButtonControl ibtn = c as IButtonControl;
                    // The Delete and Select commands carry the library ID to Button_Command.
                    // Because CreateLibrariesView calls DataBind on every build, these handlers
                    // are attached on postbacks too.
                    ibtn.CommandName = "Delete";
                    ibtn.Command += new CommandEventHandler(this.Button_Command);
                    ibtn.CommandArgument = library.ID.ToString();
                }

                c = e.Item.FindControl("libName");
                if (c != null && c is IButtonControl)
                {
                    IButtonControl ibtn = c as IButtonControl;
                    ibtn.CommandName = "Select";
                    ibtn.Command += new CommandEventHandler(this.Button_Command);
                    ibtn.CommandArgument = library.ID.ToString();
                }

                c = e.Item.FindControl("libCount");
                if (c != null && c is ITextControl)
                {
                    ITextControl tc = c as Label;

                    // The generic libraries label is the fallback for any TypeName not matched
                    // below.
                    string text = Messages.LibrariesCountLabel; ;

                    // Maps each library type to its own count label; Video and Viddler share the
                    // video label.
                    switch (library.TypeName)
                    {
                        case "Image":
                            {
                                text = Messages.ImagesCountLabel;
                                break;
                            }
                        case "Document":
                            {
                                text = Messages.DocumentsCountLabel;
                                break;
                            }
                        case "Audio":
                            {
                                text = Messages.AudiosCountLabel;
                                break;
                            }
                        case "Video":
                        case "Viddler":
                            {
                                text = Messages.VideosCountLabel;
                                break;
                            }
                        case "Custom":
                            {
                                text = Messages.LibrariesCountLabel;
                                break;
                            }
                    }

                    // The chosen resource text is used as a composite format string, with
                    // ItemsCount as its only argument.
                    tc.Text = string.Format(text, library.ItemsCount);
                }
            }
        }

        #region Private Fields

        /// <summary>
        /// Set by CreateLibrariesView and read by OnPreRender and the provider list handler.
        /// </summary>
        private AllLibrariesContainer cntLibs;
        private AllTagsContainer cntTags;
        private ITemplate templateLibs;
        private ITemplate templateTags;
        /// <summary>
        /// Cached manager; the Manager property replaces it when ProviderName changes.
        /// </summary>
        private LibraryManager manager;
        /// <summary>
        /// Chooses the view in CreateChildControls; its default is AllLibraries.
        /// </summary>
        private DisplayMode displayMode;
        /// <summary>
        /// Set when the template contains a librariesGrid GridView; grid_RowCommand reads its
        /// DataKeys.
        /// </summary>
        private GridView grid;
        private bool displayDeleteMessage;
        private LibrariesViewMode currentViewMode;
        /// <summary>
        /// 1-based page number, persisted in control state and used by the pagers and
        /// odsBlogs_Selecting.
        /// </summary>
        private int currentPage = 1;

        #endregion Private Fields
    }
}
