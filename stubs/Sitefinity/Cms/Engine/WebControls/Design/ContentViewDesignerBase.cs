// Stand-in for the host CMS (Sitefinity): the designer of a content view. Its template may hold selectors and,
// for each presentation mode, a PresentationModeSettings with the controls that edit the view's properties.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Cms.Web.UI;
using Telerik.Framework.Web;
using Telerik.Framework.Web.Design;

namespace Telerik.Cms.Engine.WebControls.Design
{
	/// <summary>The settings of one presentation mode (its Settings template); its id is the mode's.</summary>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class PresentationModeSettings : Control, INamingContainer
	{
		public string Title { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ITemplate Settings { get; set; }

		/// <summary>Gets the control that holds the settings' controls.</summary>
		public Control Container
		{
			get
			{
				this.EnsureChildControls();
				return this;
			}
		}

		protected override void CreateChildControls()
		{
			if (this.Settings != null)
				this.Settings.InstantiateIn(this);
		}
	}

	public class PresentationMode
	{
		public PresentationModeSettings ModeSettingsControl { get; internal set; }
	}

	public class PresentationModes
	{
		internal PresentationModes(IList<PresentationMode> modes)
		{
			this.Modes = modes;
		}

		public IList<PresentationMode> Modes { get; private set; }
	}

	/// <summary>The container of a designer's template.</summary>
	public class DesignerContainer : GenericContainer
	{
		public T FindCustomSelector<T>(string id) where T : class
		{
			return this.GetControl<T>(id, false);
		}

		public PresentationModes ContentViewPresentationModes
		{
			get
			{
				List<PresentationMode> modes = new List<PresentationMode>();
				Collect(this, modes);
				return new PresentationModes(modes);
			}
		}

		private static void Collect(Control parent, List<PresentationMode> modes)
		{
			foreach (Control child in parent.Controls)
			{
				if (child is PresentationModeSettings)
					modes.Add(new PresentationMode { ModeSettingsControl = (PresentationModeSettings)child });
				else if (child.HasControls())
					Collect(child, modes);
			}
		}
	}

	/// <summary>A designer of a content view (Component); a choice of its presentation modes comes first when there are some, and only the chosen mode's settings show.</summary>
	public class ContentViewDesignerBase : ControlDesigner
	{
		public ContentView Component
		{
			get { return (ContentView)this.DesignedControl; }
		}

		public virtual string DesignerTemplatePath
		{
			get { return (string)this.ViewState["DesignerTemplatePath"]; }
			set { this.ViewState["DesignerTemplatePath"] = value; }
		}

		public virtual string DesignerTemplateName
		{
			get { return null; }
		}

		public DesignerContainer ItemContainer { get; private set; }

		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			this.ItemContainer = new DesignerContainer();
			ControlUtils.GetTemplate(this.DesignerTemplatePath, this.DesignerTemplateName, this.GetType(), this.GetType(), this.GetType(), null).InstantiateIn(this.ItemContainer);
			IList<PresentationMode> modes = this.ItemContainer.ContentViewPresentationModes.Modes;
			if (modes.Count > 0)
			{
				RadioButtonList choice = new RadioButtonList { ID = "PresentationModeID", RepeatLayout = RepeatLayout.Flow, AutoPostBack = true };
				foreach (PresentationMode mode in modes)
					choice.Items.Add(new ListItem(mode.ModeSettingsControl.Title ?? mode.ModeSettingsControl.ID, mode.ModeSettingsControl.ID));
				string current = this.Component.PresentationModeID;
				choice.SelectedValue = modes.Any(m => m.ModeSettingsControl.ID == current) ? current : modes[0].ModeSettingsControl.ID;
				foreach (PresentationMode mode in modes)
					mode.ModeSettingsControl.Visible = mode.ModeSettingsControl.ID == choice.SelectedValue;
				choice.SelectedIndexChanged += delegate
				{
					this.UpdateProperty(choice, this.Component);
					this.OnPropertyChanged(EventArgs.Empty);
				};
				this.Controls.Add(choice);
			}
			this.Controls.Add(this.ItemContainer);
		}
	}
}
