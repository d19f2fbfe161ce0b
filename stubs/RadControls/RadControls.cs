// Stand-in for Telerik RadControls for ASP.NET AJAX: tab strip, multi-page, combo box, date picker, code block
// and window, built on System.Web controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	/// <summary>A tab: a link to its address, or a postback that raises TabClick.</summary>
	public class RadTab
	{
		public RadTab()
		{
			this.Visible = true;
			this.Enabled = true;
		}

		public string Text { get; set; }
		public string Value { get; set; }
		public string NavigateUrl { get; set; }
		public string PageViewID { get; set; }
		public bool Visible { get; set; }
		public bool Enabled { get; set; }
		public int Index { get; internal set; }
	}

	public class RadTabStripEventArgs : EventArgs
	{
		public RadTabStripEventArgs(RadTab tab) { this.Tab = tab; }
		public RadTab Tab { get; private set; }
	}

	public delegate void RadTabStripEventHandler(object sender, RadTabStripEventArgs e);

	/// <summary>
	/// Unlike Telerik's RadTabStrip, which can switch tabs in the browser, this stub ignores
	/// AutoPostBack. An enabled, unselected tab without NavigateUrl always posts back, and the
	/// selected tab renders as plain text.
	/// </summary>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class RadTabStrip : WebControl, IPostBackEventHandler
	{
		private readonly List<RadTab> tabs = new List<RadTab>();

		public RadTabStrip() : base(HtmlTextWriterTag.Ul) { }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public List<RadTab> Tabs
		{
			get { return this.tabs; }
		}

		public int SelectedIndex
		{
			get { return (int)(this.ViewState["SelectedIndex"] ?? 0); }
			set { this.ViewState["SelectedIndex"] = value; }
		}

		public bool AutoPostBack { get; set; }

		/// <summary>Gets or sets the id of the multi-page whose views the tabs show.</summary>
		public string MultiPageID { get; set; }

		public RadMultiPage MultiPage
		{
			get { return string.IsNullOrEmpty(this.MultiPageID) ? null : this.NamingContainer.FindControl(this.MultiPageID) as RadMultiPage; }
		}

		public RadTab SelectedTab
		{
			get { return this.SelectedIndex >= 0 && this.SelectedIndex < this.tabs.Count ? this.tabs[this.SelectedIndex] : null; }
		}

		public event RadTabStripEventHandler TabClick;

		protected override void RenderContents(HtmlTextWriter writer)
		{
			for (int i = 0; i < this.tabs.Count; i++)
			{
				RadTab tab = this.tabs[i];
				tab.Index = i;
				if (!tab.Visible)
					continue;
				if (i == this.SelectedIndex)
					writer.AddAttribute(HtmlTextWriterAttribute.Class, "selected");
				writer.RenderBeginTag(HtmlTextWriterTag.Li);
				if (tab.Enabled && i != this.SelectedIndex)
				{
					string href = string.IsNullOrEmpty(tab.NavigateUrl)
						? this.Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString())
						: this.ResolveUrl(tab.NavigateUrl);
					writer.AddAttribute(HtmlTextWriterAttribute.Href, href);
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.WriteEncodedText(tab.Text ?? string.Empty);
					writer.RenderEndTag();
				}
				else
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Span);
					writer.WriteEncodedText(tab.Text ?? string.Empty);
					writer.RenderEndTag();
				}
				writer.RenderEndTag();
			}
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			int index = int.Parse(eventArgument);
			this.SelectedIndex = index;
			if (this.MultiPage != null)
				this.MultiPage.SelectedIndex = index;
			if (this.TabClick != null)
			{
				this.tabs[index].Index = index;
				this.TabClick(this, new RadTabStripEventArgs(this.tabs[index]));
			}
		}
	}

	/// <summary>A page of a multi-page.</summary>
	public class RadPageView : Panel
	{
	}

	/// <summary>Shows one of its page views.</summary>
	public class RadMultiPage : Control
	{
		public int SelectedIndex
		{
			get { return (int)(this.ViewState["SelectedIndex"] ?? 0); }
			set { this.ViewState["SelectedIndex"] = value; }
		}

		/// <summary>
		/// This stub renders only the selected page view, while Telerik's RadMultiPage renders all
		/// of them and hides the rest.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			int index = 0;
			foreach (Control child in this.Controls)
			{
				if (child is RadPageView)
				{
					if (index++ == this.SelectedIndex)
						child.RenderControl(writer);
				}
			}
		}
	}

	/// <summary>A drop-down list.</summary>
	public class RadComboBox : DropDownList
	{
	}

	/// <summary>A rich text editor: a multi-line box of HTML.</summary>
	public class RadEditor : TextBox
	{
		/// <summary>
		/// A plain multi-line text box, without the toolbar and rich editing of Telerik's
		/// RadEditor.
		/// </summary>
		public RadEditor()
		{
			this.TextMode = TextBoxMode.MultiLine;
		}
	}

	/// <summary>A date and time box.</summary>
	public class RadDateTimePicker : TextBox
	{
		public RadDateTimePicker()
		{
			this.MinDate = new DateTime(1980, 1, 1);
			this.MaxDate = new DateTime(2099, 12, 31);
		}

		public DateTime MinDate { get; set; }
		public DateTime MaxDate { get; set; }

		/// <summary>Gets or sets the date shown; null when the box is empty or holds no date.</summary>
		public DateTime? SelectedDate
		{
			get
			{
				DateTime date;
				return DateTime.TryParse(this.Text, out date) ? date : (DateTime?)null;
			}
			set { this.Text = value.HasValue ? value.Value.ToString("yyyy-MM-dd HH:mm") : string.Empty; }
		}

		public event Calendar.SelectedDateChangedEventHandler SelectedDateChanged;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// OldDate is always null in this stub, unlike Telerik's picker, which passes the
			// previous date.
			if (this.SelectedDateChanged != null)
				this.SelectedDateChanged(this, new Calendar.SelectedDateChangedEventArgs(null, this.SelectedDate));
		}
	}

	/// <summary>Renders its contents; code blocks in it run as they do anywhere.</summary>
	public class RadCodeBlock : PlaceHolder
	{
	}
}

namespace Telerik.Web.UI.Calendar
{
	public delegate void SelectedDateChangedEventHandler(object sender, SelectedDateChangedEventArgs e);

	public class SelectedDateChangedEventArgs : EventArgs
	{
		public SelectedDateChangedEventArgs(DateTime? oldDate, DateTime? newDate)
		{
			this.OldDate = oldDate;
			this.NewDate = newDate;
		}

		public DateTime? OldDate { get; private set; }
		public DateTime? NewDate { get; private set; }
	}
}

namespace Telerik.Web.UI
{
	/// <summary>A dialog window: an iframe showing NavigateUrl, opened from script by its id.</summary>
	public class RadWindow : System.Web.UI.WebControls.WebControl
	{
		public RadWindow()
			: base(System.Web.UI.HtmlTextWriterTag.Div)
		{
		}

		public string NavigateUrl { get; set; }

		protected override void AddAttributesToRender(System.Web.UI.HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "none");
			writer.AddAttribute("data-url", this.ResolveUrl(this.NavigateUrl ?? string.Empty));
		}

		protected override void RenderContents(System.Web.UI.HtmlTextWriter writer)
		{
			writer.Write("<iframe style=\"width:100%;height:100%\"></iframe>");
		}
	}
}
