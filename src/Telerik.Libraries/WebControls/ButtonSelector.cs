/*
 * Renders a select button and a RadWindow dialog from a user-control template, and wires the
 * button's click to a client-side openDialog call. CreateChildControls instantiates the template
 * into a ControlContainer, applies the optional button text and points the window at
 * WindowNavigateUrl. OnPreRender then resolves the IDs in AssociatedControls against the naming
 * container and passes their client IDs to the script together with the window's client ID.
 * OnPreRender relies on the container that CreateChildControls stored in the container field, and
 * through it on the template providing controls with the IDs selectBtn and dialogWindow.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Libraries.WebControls;
using Telerik.Cms.Engine;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.WebControls;
using Telerik.Framework.Web;
using Telerik.Framework;
using Telerik.Security;
using Telerik.Personalization;
using Telerik.Web.UI;
using System.Text;

namespace Telerik.Libraries.WebControls
{
    public class ButtonSelector : CompositeControl, IButtonSelector
    {
        #region Properties

        public string WindowNavigateUrl
        {
            get
            {
                // When no URL has been stored, the image dialog page is resolved against the
                // current page and returned; this default is not written back to ViewState.
                object obj = ViewState["WindowNavigateUrl"];
                if (obj == null)
                    return this.Page.ResolveUrl("~/Sitefinity/UserControls/Dialogs/ImageDialog.aspx");
                
                return (string)obj;
            }
            set
            {
                ViewState["WindowNavigateUrl"] = value;

            }
        }

        public string ButtonText
        {
            // Unlike the other properties this value lives in a plain field rather than ViewState,
            // so it has to be assigned again on each request.
            get { return buttonText; }
            set { buttonText = value; }
        }

        public string AssociatedControls
        {
            get
            {
                // Unset gives an empty string, which makes OnPreRender skip the click wiring
                // entirely.
                object obj = ViewState["AssociatedControls"];
                if (obj == null)
                    return string.Empty;
                
                return (string)obj;
            }
            set
            {
                ViewState["AssociatedControls"] = value;
            }
        }

        public string ItemTemplatePath
        {
            get
            {
                // Without an explicit path the built-in ButtonSelector.ascx user control is used.
                object obj = ViewState["ItemTemplatePath"];
                if (obj == null)
                {
                    return "~/Sitefinity/Admin/ControlTemplates/Libraries/Dialogs/ButtonSelector.ascx";
                }
                return (string)obj;
            }
            set
            {
                ViewState["ItemTemplatePath"] = value;

            }
        }

        public ITemplate ItemTemplate
        {
            get
            {
                // The template is loaded once and cached, so changing ItemTemplatePath after the
                // first read has no effect on this instance.
                if (itemTemplate == null)
                {
                    itemTemplate = ControlUtils.GetTemplate<DefaultTemplate>(ItemTemplatePath);
                }
                return itemTemplate;
            }
        }

        #endregion

        #region Protected methods

        protected override void CreateChildControls()
        {
            container = new ControlContainer(this);
            // The template must supply controls with the IDs selectBtn and dialogWindow, which the
            // container looks up below.
            ItemTemplate.InstantiateIn(container);
            this.Controls.Add(container);

            // A null or empty value leaves whatever text the template gave the link.
            if (!string.IsNullOrEmpty(buttonText))
            {
                container.SelectButton.Text = buttonText;
            }

            container.RadWindow.NavigateUrl = this.WindowNavigateUrl;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (!string.IsNullOrEmpty(this.AssociatedControls))
            { 
                // Commas and spaces both separate IDs; for "txtA, txtB" the empty piece between
                // the comma and the space is dropped, giving ["txtA", "txtB"].
                string[] controlIds = this.AssociatedControls.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder controlsIds = new StringBuilder();

                for (int i = 0; i < controlIds.Length; i++)
                {
                    // IDs not found in the naming container are skipped silently rather than
                    // failing.
                    Control c = this.NamingContainer.FindControl(controlIds[i].Trim());
                    
                    if (c != null)
                    {
                        // Client IDs are joined with commas and no leading separator, e.g. two
                        // found controls give "idA,idB".
                        if (controlsIds.Length == 0)
                            controlsIds.Append(c.ClientID);
                        else
                            controlsIds.Append("," + c.ClientID);
                    }
                }

                // If none of the IDs resolved, no onclick handler is added and the button does
                // nothing on the client.
                if (controlsIds.Length > 0)
                {
                    container.SelectButton.Attributes.Add("onclick", "openDialog('" + container.RadWindow.ClientID + "', '" + controlsIds.ToString() + "');");
                }
            }
        }

        #endregion

        #region Private classes

        /// <summary>
        /// Template that instantiates no controls.
        /// </summary>
        protected class DefaultTemplate : ITemplate
        {
            #region ITemplate Members

            public void InstantiateIn(Control container)
            {
            }

            #endregion
        }

        /// <summary>
        /// Exposes the template's link and dialog window, each looked up by ID on first access and
        /// cached in its field.
        /// </summary>
        protected class ControlContainer : GenericContainer<ButtonSelector>
        {
            #region Construction
            public ControlContainer(ButtonSelector owner)
                : base(owner)
            { }
            #endregion

            #region Properties
            public HyperLink SelectButton
            {
                get
                {
                    if (selectButton == null)
                        selectButton = FindRequiredControl<HyperLink>("selectBtn");
                    return selectButton;
                }
            }

            public RadWindow RadWindow
            {
                get
                {
                    if (radWindow == null)
                        radWindow = FindRequiredControl<RadWindow>("dialogWindow");
                    return radWindow;
                }
            }
            #endregion

            HyperLink selectButton;
            RadWindow radWindow;
        }

        #endregion

        ITemplate itemTemplate;
        ControlContainer container;

        string buttonText;
    }
}
