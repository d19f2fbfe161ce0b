/*
 * Declares an uploader that adds no members of its own and only forwards construction to
 * ItemUploader, so all of its behaviour comes from that base class.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Telerik.Framework;
using Telerik.Cms.Engine;
using Telerik.Cms.Web.UI;
using Telerik.Libraries.WebControls;
using Telerik.Security;
using Telerik.Framework.Web;

namespace Telerik.Libraries.WebControls.Admin
{
    public class ViddlerItemUploader : ItemUploader
    {
        #region Constructors
        public ViddlerItemUploader()
            : base()
        { }
        #endregion
    }
}
