// Stand-in for the Silverlight server control of ASP.NET Futures: renders the <object> that hosts a Silverlight
// application with its source and init parameters.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.SilverlightControls
{
	public class Silverlight : WebControl
	{
		public string Source { get; set; }

		/// <summary>Gets or sets the parameters handed to the application, as "key=value,key=value".</summary>
		public string InitParameters { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			writer.AddAttribute("id", this.ClientID);
			writer.AddAttribute("type", "application/x-silverlight-2");
			writer.AddAttribute("data", "data:application/x-silverlight-2,");
			writer.AddAttribute("width", this.Width.IsEmpty ? "100%" : this.Width.ToString());
			writer.AddAttribute("height", this.Height.IsEmpty ? "100%" : this.Height.ToString());
			writer.RenderBeginTag("object");
			writer.Write("<param name=\"source\" value=\"" + HttpUtility.HtmlAttributeEncode(this.ResolveUrl(this.Source ?? string.Empty)) + "\" />");
			writer.Write("<param name=\"initParams\" value=\"" + HttpUtility.HtmlAttributeEncode(this.InitParameters) + "\" />");
			writer.RenderEndTag();
		}
	}
}
