/*
 * Configures a Guid value selector for downloadable files. Each of its three settings reads from
 * view state and falls back to a fixed default when nothing was stored, so the libraries web
 * service path, the "File" target and the LibrariesService type apply unless a page assigns
 * others.
 */
using System;

using Telerik.Cms.Web.UI;
using Telerik.Libraries.Services;

namespace Telerik.Libraries.WebControls
{
	public class DownloadListSelector : ValueSelector<Guid>
	{
		public override string WebServicePath
		{
			get
			{
				object webServicePath = this.ViewState["WebServicePath"];

				if (webServicePath != null)
				{
					return (string)webServicePath;
				}
				return "~/Sitefinity/Admin/Services/LibrariesService.asmx";
			}
			set
			{
				this.ViewState["WebServicePath"] = value;
			}
		}

		public override string SelectorTarget
		{
			get
			{
				object selectorTarget = this.ViewState["SelectorTarget"];

				if (selectorTarget != null)
				{
					return (string)selectorTarget;
				}
				return "File";
			}
			set
			{
				this.ViewState["SelectorTarget"] = value;
			}
		}

		public override Type WebServiceType
		{
			get
			{
				object webServiceType = this.ViewState["WebServiceType"];

				if (webServiceType != null)
				{
					return (Type)webServiceType;
				}
				return typeof(LibrariesService);
			}
			set
			{
				this.ViewState["WebServiceType"] = value;
			}
		}
	}
}
