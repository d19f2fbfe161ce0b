// Stand-in for the host CMS (Sitefinity): designers the page editor opens for a control. A designer's layout
// template edits the designed control; UpdateProperty and OnPropertyChanged carry its changes to the control.
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Framework.Web.Design
{
	/// <summary>Names the designer the page editor opens for a control.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ControlDesignerAttribute : Attribute
	{
		public ControlDesignerAttribute(string designerType)
		{
			this.DesignerType = designerType;
		}

		public string DesignerType { get; private set; }
	}

	/// <summary>Names the editor the page editor uses for a property.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class WebEditorAttribute : Attribute
	{
		public WebEditorAttribute(string editorType)
		{
			this.EditorType = editorType;
		}

		public string EditorType { get; private set; }
	}

	/// <summary>A designer of a control: its layout template edits DesignedControl.</summary>
	public class ControlDesigner : CompositeControl
	{
		/// <summary>Gets or sets the control designed; null when the designer runs as a dialog of its own.</summary>
		public Control DesignedControl { get; set; }

		public virtual string LayoutTemplatePath
		{
			get { return (string)this.ViewState["LayoutTemplatePath"]; }
			set { this.ViewState["LayoutTemplatePath"] = value; }
		}

		protected virtual string LayoutTemplateName
		{
			get { return null; }
		}

		/// <summary>Raised when the designer changed the designed control.</summary>
		public event EventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(EventArgs e)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, e);
		}

		/// <summary>Sets the component's property named by the control's id to the control's value.</summary>
		protected void UpdateProperty(object control, object component)
		{
			Control editor = (Control)control;
			PropertyDescriptor property = TypeDescriptor.GetProperties(component)[editor.ID];
			if (property == null)
				return;
			object value;
			if (editor is ICheckBoxControl)
				value = ((ICheckBoxControl)editor).Checked;
			else if (editor is ListControl)
				value = ((ListControl)editor).SelectedValue;
			else
				value = ((ITextControl)editor).Text;
			property.SetValue(component, value is string && property.PropertyType != typeof(string) ? property.Converter.ConvertFromInvariantString((string)value) : value);
		}
	}
}
