// Stand-in for the host CMS (Sitefinity): selectors of values (a list of checkable items that a web service
// gives) and editors of a property's value (web type editors), with the two URL editors the host offers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Cms.Web.UI
{
	/// <summary>An item a selector's web service lists.</summary>
	[Serializable]
	public class ValueSelectorItem
	{
		public string Value { get; set; }
		public string Text { get; set; }
	}

	/// <summary>What a selector's web service answers: the items of a provider for a target.</summary>
	public interface IValueSelectorService
	{
		ValueSelectorItem[] GetItems(string providerName, string selectorTarget);
	}

	/// <summary>
	/// Checkable items that the web service of WebServiceType lists (it also answers at WebServicePath), and
	/// "all items"; a change of the choice raises Changed.
	/// </summary>
	public abstract class ValueSelector<T> : WebControl, IPostBackDataHandler
	{
		protected ValueSelector()
			: base(HtmlTextWriterTag.Div)
		{
		}

		public abstract string WebServicePath { get; set; }

		public abstract string SelectorTarget { get; set; }

		public abstract Type WebServiceType { get; set; }

		public string ProviderName
		{
			get { return (string)this.ViewState["ProviderName"]; }
			set { this.ViewState["ProviderName"] = value; }
		}

		public List<T> SelectedValues
		{
			get { return (List<T>)this.ViewState["SelectedValues"] ?? new List<T>(); }
			set { this.ViewState["SelectedValues"] = value; }
		}

		/// <summary>Gets whether all the items are chosen rather than some.</summary>
		public bool SelectAllItems
		{
			get { return (bool)(this.ViewState["SelectAllItems"] ?? this.SelectedValues.Count == 0); }
		}

		public event EventHandler Changed;

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			this.Page.RegisterRequiresPostBack(this);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			List<string> selected = this.SelectedValues.Select(v => v.ToString()).ToList();
			this.RenderBox(writer, "$all", "all", "All", this.SelectAllItems);
			IValueSelectorService service = (IValueSelectorService)Activator.CreateInstance(this.WebServiceType);
			foreach (ValueSelectorItem item in service.GetItems(this.ProviderName, this.SelectorTarget))
				this.RenderBox(writer, "$item", item.Value, item.Text, selected.Contains(item.Value));
		}

		private void RenderBox(HtmlTextWriter writer, string name, string value, string text, bool isChecked)
		{
			writer.RenderBeginTag(HtmlTextWriterTag.Label);
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID + name);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, value);
			if (isChecked)
				writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			writer.WriteEncodedText(" " + text);
			writer.RenderEndTag();
			writer.WriteBreak();
		}

		/// <summary>Reads the checked items; a change of the choice asks for Changed.</summary>
		public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
			System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
			List<T> values = (postCollection.GetValues(this.UniqueID + "$item") ?? new string[0]).Select(v => (T)converter.ConvertFromInvariantString(v)).ToList();
			bool all = postCollection[this.UniqueID + "$all"] != null || values.Count == 0;
			bool changed = all != this.SelectAllItems || !values.OrderBy(v => v.ToString()).SequenceEqual(this.SelectedValues.OrderBy(v => v.ToString()));
			this.SelectedValues = values;
			this.ViewState["SelectAllItems"] = all;
			return changed;
		}

		public void RaisePostDataChangedEvent()
		{
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>An editor of a property's value, shown by the page editor or in a dialog.</summary>
	public abstract class WebUITypeEditor<T> : CompositeControl
	{
		/// <summary>Gets or sets the control that hosts the editor; null when it runs in a dialog of its own.</summary>
		public Control HostControl { get; set; }

		/// <summary>Gets or sets the object whose property is edited.</summary>
		public object TypeContainer { get; set; }

		public abstract T Value { get; set; }
	}

	/// <summary>Picks a page of the site: its address is the value.</summary>
	public class UrlWebEditor : WebUITypeEditor<string>
	{
		private DropDownList list;

		/// <summary>Gets or sets the folder whose files are offered; the site's pages when empty.</summary>
		public string Folder { get; set; }

		public override string Value
		{
			get { this.EnsureChildControls(); return this.list.SelectedValue; }
			set { this.EnsureChildControls(); this.list.SelectedValue = value; }
		}

		protected override void CreateChildControls()
		{
			this.list = new DropDownList { ID = "url" };
			this.list.Items.Add(new ListItem(string.Empty, string.Empty));
			string folder = string.IsNullOrEmpty(this.Folder) ? "~/" : this.Folder;
			string path = HttpContext.Current.Server.MapPath(folder);
			if (Directory.Exists(path))
			{
				foreach (string file in Directory.GetFiles(path, string.IsNullOrEmpty(this.Folder) ? "*.aspx" : "*").OrderBy(f => f))
					this.list.Items.Add(new ListItem(Path.GetFileName(file), VirtualPathUtility.ToAbsolute(VirtualPathUtility.AppendTrailingSlash(folder) + Path.GetFileName(file))));
			}
			this.Controls.Add(this.list);
		}
	}
}

namespace Telerik.Cms.Engine.WebControls
{
	public delegate void ChangedEventHandler(object sender, EventArgs e);

	/// <summary>The container of a guid selector: its repeater of items.</summary>
	public class GuidSelectorContainer : Telerik.Cms.Web.UI.GenericContainer
	{
		public Repeater RepeaterControl { get; internal set; }
	}

	/// <summary>
	/// Items to check, each with a CheckBox "selectedCheckbox": the result of the manager's SelectedMethod with
	/// SelectedParameters, bound whenever the controls are made. Value holds the checked ids.
	/// </summary>
	public abstract class BaseGuidSelector : CompositeControl
	{
		private readonly ParameterCollection selectedParameters = new ParameterCollection();

		public object TypeContainer { get; set; }

		public string ProviderName { get; set; }

		public ContentManager Manager { get; set; }

		public string SelectedMethod { get; set; }

		public ParameterCollection SelectedParameters
		{
			get { return this.selectedParameters; }
		}

		public string TypeName { get; set; }

		public string EmptyMessage { get; set; }

		public string SelectAllItemsText { get; set; }

		private bool binding;

		/// <summary>Gets or sets the checked items' ids: once the items are shown, those of the checked CheckBoxes.</summary>
		public Guid[] Value
		{
			get
			{
				if (this.binding || this.Container == null || this.Container.RepeaterControl.Items.Count == 0)
					return (Guid[])this.ViewState["Value"] ?? new Guid[0];
				return this.Container.RepeaterControl.Items.Cast<RepeaterItem>()
					.Select(item => item.FindControl("selectedCheckbox") as CheckBox)
					.Where(box => box != null && box.Checked && box.Attributes["ParentID"] != null)
					.Select(box => new Guid(box.Attributes["ParentID"]))
					.ToArray();
			}
			set { this.ViewState["Value"] = value; }
		}

		public GuidSelectorContainer Container { get; private set; }

		protected abstract Guid GetItemId(object item);

		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			this.Container = new GuidSelectorContainer();
			Repeater repeater = new Repeater { ID = "items", ItemTemplate = new ItemTemplate() };
			this.Container.RepeaterControl = repeater;
			this.Container.Controls.Add(repeater);
			this.Controls.Add(this.Container);
		}

		/// <summary>Binds the items once the controls are made (and whoever made them has hooked the repeater's events).</summary>
		protected override void EnsureChildControls()
		{
			bool created = this.ChildControlsCreated;
			base.EnsureChildControls();
			if (!created && this.ChildControlsCreated)
				this.Bind();
		}

		private void Bind()
		{
			Repeater repeater = this.Container.RepeaterControl;
			object[] arguments = this.selectedParameters.Cast<Parameter>().Select(p => Convert.ChangeType(p.DefaultValue, p.Type)).ToArray();
			System.Reflection.MethodInfo method = this.Manager.GetType().GetMethods()
				.First(m => m.Name == this.SelectedMethod && m.GetParameters().Select(p => p.Name).SequenceEqual(this.selectedParameters.Cast<Parameter>().Select(p => p.Name)));
			System.Collections.IList items = (System.Collections.IList)method.Invoke(this.Manager, arguments);
			repeater.DataSource = items;
			this.binding = true;
			repeater.DataBind();
			this.binding = false;
			if (items.Count == 0 && !string.IsNullOrEmpty(this.EmptyMessage))
				this.Container.Controls.Add(new LiteralControl("<p class=\"empty\">" + HttpUtility.HtmlEncode(this.EmptyMessage) + "</p>"));
			if (!string.IsNullOrEmpty(this.SelectAllItemsText))
				this.Container.Controls.Add(new LiteralControl("<p class=\"none\">Or none: " + HttpUtility.HtmlEncode(this.SelectAllItemsText) + "</p>"));
		}

		private class ItemTemplate : ITemplate
		{
			public void InstantiateIn(Control container)
			{
				CheckBox box = new CheckBox { ID = "selectedCheckbox" };
				box.DataBinding += delegate
				{
					box.Text = Convert.ToString(DataBinder.Eval(((RepeaterItem)box.NamingContainer).DataItem, "Name"));
				};
				container.Controls.Add(box);
			}
		}
	}

	/// <summary>Letters A to Z and "all"; a click raises LetterCommand with the letter.</summary>
	public class ContentAlphabetLinks : CompositeControl
	{
		public event CommandEventHandler LetterCommand;

		public string ShowAllText { get; set; }

		protected override void CreateChildControls()
		{
			foreach (string letter in Enumerable.Range('A', 26).Select(c => ((char)c).ToString()).Concat(new[] { this.ShowAllText ?? "All" }))
			{
				LinkButton link = new LinkButton { ID = "letter" + (letter.Length == 1 ? letter : "All"), Text = letter, CommandArgument = letter };
				link.Command += (sender, e) => { if (this.LetterCommand != null) this.LetterCommand(this, e); };
				this.Controls.Add(link);
				this.Controls.Add(new LiteralControl(" "));
			}
		}
	}
}
