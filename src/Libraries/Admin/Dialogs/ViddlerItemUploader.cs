using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Telerik.Framework;
using Telerik.Framework.Diagnostics;
using Telerik.Cms.Engine;
using Telerik.Cms.Web.UI;
using Telerik.Cms.Engine.StorageProvider;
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
