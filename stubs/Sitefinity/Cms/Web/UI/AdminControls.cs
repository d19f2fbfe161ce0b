// Stand-in for the host CMS (Sitefinity): small admin controls: messages, pager, cache settings, a drop-down with
// option groups, and the form-change monitor.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Caching;

namespace Telerik.Cms.Web.UI
{
	public enum MessageMode
	{
		Success,
		Error,
		Warning,
		Info,
		SuccessOrNone = Success
	}

	/// <summary>Shows a message, or a message given in the query string's "message".</summary>
	public class MessageControl : WebControl
	{
		public MessageControl()
			: base(HtmlTextWriterTag.Div)
		{
		}

		public string Message
		{
			get { return (string)this.ViewState["Message"]; }
			set { this.ViewState["Message"] = value; }
		}

		public MessageMode Mode
		{
			get { return (MessageMode)(this.ViewState["Mode"] ?? MessageMode.Success); }
			set { this.ViewState["Mode"] = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			string message = this.Message ?? (this.Context == null ? null : this.Context.Request.QueryString["message"]);
			if (string.IsNullOrEmpty(message))
				return;
			this.CssClass = "message " + this.Mode.ToString().ToLowerInvariant();
			this.RenderBeginTag(writer);
			writer.WriteEncodedText(message);
			this.RenderEndTag(writer);
		}
	}

	/// <summary>Links to pages; a click raises SelectedPageChanged.</summary>
	public class Pager : WebControl, IPostBackEventHandler
	{
		public Pager()
			: base(HtmlTextWriterTag.Div)
		{
			this.CssClass = "pager";
		}

		public int SelectedPage
		{
			get { return (int)(this.ViewState["SelectedPage"] ?? 1); }
			set { this.ViewState["SelectedPage"] = value; }
		}

		public int PageCount
		{
			get { return (int)(this.ViewState["PageCount"] ?? 1); }
			set { this.ViewState["PageCount"] = value; }
		}

		public event EventHandler<EventArgs> SelectedPageChanged;

		protected override void RenderContents(HtmlTextWriter writer)
		{
			if (this.PageCount < 2)
				return;
			for (int page = 1; page <= this.PageCount; page++)
			{
				if (page == this.SelectedPage)
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Span);
				}
				else
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Href, this.Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString()));
					writer.RenderBeginTag(HtmlTextWriterTag.A);
				}
				writer.Write(page);
				writer.RenderEndTag();
				writer.Write(" ");
			}
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			this.SelectedPage = int.Parse(eventArgument);
			if (this.SelectedPageChanged != null)
				this.SelectedPageChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>Cache settings of served content: on or off, and for how many seconds.</summary>
	[Serializable]
	public class CacheSettings : ICacheSettings
	{
		public int Duration { get; set; }
		public bool SlidingExpiration { get; set; }
	}

	/// <summary>Edits whether served content is cached, and for how long.</summary>
	public class CacheSettingsControl : CompositeControl
	{
		private CheckBox requireCaching;
		private TextBox duration;
		private CheckBox sliding;

		protected override void CreateChildControls()
		{
			this.requireCaching = new CheckBox { ID = "requireCaching", Text = "Cache the items" };
			this.duration = new TextBox { ID = "duration", Columns = 6 };
			this.sliding = new CheckBox { ID = "sliding", Text = "Sliding expiration" };
			this.Controls.Add(this.requireCaching);
			this.Controls.Add(new LiteralControl(" for "));
			this.Controls.Add(this.duration);
			this.Controls.Add(new LiteralControl(" seconds "));
			this.Controls.Add(this.sliding);
		}

		/// <summary>Shows the settings; the provider's cache when the item has none of its own.</summary>
		public void SetCacheSettings(ICacheSettings providerCache, bool requireCaching, ICacheSettings settings)
		{
			this.EnsureChildControls();
			ICacheSettings shown = settings ?? providerCache;
			this.requireCaching.Checked = requireCaching;
			this.duration.Text = shown == null ? string.Empty : shown.Duration.ToString();
			this.sliding.Checked = shown != null && shown.SlidingExpiration;
		}

		/// <summary>Whether caching is asked for, and its settings.</summary>
		public bool GetRequireCaching(out ICacheSettings settings)
		{
			this.EnsureChildControls();
			int seconds;
			int.TryParse(this.duration.Text, out seconds);
			settings = new CacheSettings { Duration = seconds, SlidingExpiration = this.sliding.Checked };
			return this.requireCaching.Checked;
		}
	}

	/// <summary>A drop-down list whose items may be grouped under labels.</summary>
	public class OptgroupDropDownList : DropDownList
	{
		private const string GroupAttribute = "optgroup";

		/// <summary>Starts a group: the items added after it are shown under the label.</summary>
		public void AddGroup(string label)
		{
			ListItem group = new ListItem(label, string.Empty);
			group.Attributes[GroupAttribute] = label;
			this.Items.Add(group);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			bool open = false;
			foreach (ListItem item in this.Items)
			{
				if (item.Attributes[GroupAttribute] != null)
				{
					if (open)
						writer.WriteEndTag("optgroup");
					writer.Write("<optgroup label=\"" + HttpUtility.HtmlAttributeEncode(item.Text) + "\">");
					open = true;
					continue;
				}
				writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(item.Value) + "\"" + (item.Selected ? " selected=\"selected\"" : string.Empty) + ">");
				writer.WriteEncodedText(item.Text);
				writer.WriteEndTag("option");
			}
			if (open)
				writer.WriteEndTag("optgroup");
		}
	}

	/// <summary>Warns before leaving a changed form; the stand-in does not watch forms.</summary>
	public static class MonitorChanges
	{
		public static void BypassButtons(params IButtonControl[] buttons)
		{
		}
	}
}

namespace Telerik.Cms.Web.UI
{
	/// <summary>The request as the CMS sees it.</summary>
	public class CmsHttpRequest
	{
		public static CmsHttpRequest Current
		{
			get { return new CmsHttpRequest(); }
		}

		public System.Collections.Specialized.NameValueCollection QueryString
		{
			get { return HttpContext.Current.Request.QueryString; }
		}
	}
}
