using System;
using System.Web;
using Telerik.Cms.Web.UI;

namespace Telerik.Libraries.WebControls.Design.Selectors
{
    /// <summary>
    /// Picks Guid values through LibrariesService. It differs from ViddlerVideoSelector only in its
    /// default SelectorTarget.
    /// </summary>
    public class VideoSelector : ValueSelector<Guid>
    {

        /// <summary>
        /// Gets or sets the path of the web service that should be used to retrieve the data for the selector.
        /// </summary>
        /// <value>The web service path.</value>
        public override string WebServicePath
        {
            get
            {
                // Settings live in ViewState so a value set in code survives postbacks. Until one
                // is set, the default path below is used.
                object val = this.ViewState["WebServicePath"];
                if (val != null)
                    return (string)val;
                else
                    return "~/Sitefinity/Admin/Services/LibrariesService.asmx";
            }
            set { this.ViewState["WebServicePath"] = value; }
        }

        /// <summary>
        /// Gets or sets the selector target.
        /// </summary>
        /// <value>The selector target can only be Video</value>
        public override string SelectorTarget
        {
            get
            {
                // Unless set, the target is "Video". This default is what tells this selector
                // apart from ViddlerVideoSelector.
                object val = this.ViewState["SelectorTarget"];
                if (val != null)
                    return (string)val;
                else
                    return "Video";
            }
            set { this.ViewState["SelectorTarget"] = value; }
        }

        /// <summary>
        /// Gets or sets the type of the web service that is used by the selector
        /// </summary>
        /// <value>The type of the web service.</value>
        public override Type WebServiceType
        {
            get
            {
                // The stored value must be a Type, or this cast throws. Until one is set,
                // LibrariesService is used.
                object val = this.ViewState["WebServiceType"];
                if (val != null)
                    return (Type)val;
                else
                    return typeof(Telerik.Libraries.Services.LibrariesService);
            }
            set { this.ViewState["WebServiceType"] = value; }
        }
    }
}
