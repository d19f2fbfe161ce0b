// Stand-in for the host CMS (Sitefinity): containers that templates are instantiated in, and small page services.
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace Telerik.Cms.Web.UI
{
	public enum TraverseMethod
	{
		DepthFirst,
		BreadthFirst
	}

	/// <summary>A naming container that finds the controls of the template instantiated in it.</summary>
	public class GenericContainer : Control, INamingContainer
	{
		public T GetControl<T>(string id, bool required) where T : class
		{
			return this.GetControl<T>(id, required, TraverseMethod.DepthFirst);
		}

		/// <summary>Finds a control by id; throws when a required one is missing or of another type.</summary>
		public T GetControl<T>(string id, bool required, TraverseMethod method) where T : class
		{
			T found = Find(this, id, method) as T;
			if (found == null && required)
				throw new InvalidOperationException(string.Format("The template must hold a control {0} with the id \"{1}\".", typeof(T).Name, id));
			return found;
		}

		public Control GetControl(string id, bool required)
		{
			return this.GetControl<Control>(id, required);
		}

		public T FindOptionalControl<T>(string id) where T : class
		{
			return this.GetControl<T>(id, false);
		}

		public T FindRequiredControl<T>(string id) where T : class
		{
			return this.GetControl<T>(id, true);
		}

		/// <summary>Shows a message in the container's MessageControl, when it has one.</summary>
		public void ShowMessage(string message, MessageMode mode)
		{
			MessageControl control = FindFirst<MessageControl>(this);
			if (control != null)
			{
				control.Message = message;
				control.Mode = mode;
			}
		}

		private static T FindFirst<T>(Control root) where T : Control
		{
			foreach (Control child in root.Controls)
			{
				T found = child as T ?? (child.HasControls() ? FindFirst<T>(child) : null);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The container's controls of a type that have an id, by id.</summary>
		public Dictionary<string, Control> FindControls<T>() where T : Control
		{
			Dictionary<string, Control> found = new Dictionary<string, Control>();
			Collect<T>(this, found);
			return found;
		}

		private static void Collect<T>(Control root, Dictionary<string, Control> found) where T : Control
		{
			foreach (Control child in root.Controls)
			{
				if (child is T && !string.IsNullOrEmpty(child.ID))
					found[child.ID] = child;
				if (child.HasControls())
					Collect<T>(child, found);
			}
		}

		public Control FindControl(Type type, string id, bool required)
		{
			Control found = Find(this, id, TraverseMethod.DepthFirst);
			if (found != null && !type.IsInstanceOfType(found))
				found = null;
			if (found == null && required)
				throw new InvalidOperationException(string.Format("The template must hold a control {0} with the id \"{1}\".", type.Name, id));
			return found;
		}

		/// <summary>Finds a descendant by id, looking only into controls that already have children (so that none is made to create them).</summary>
		internal static Control Find(Control root, string id, TraverseMethod method)
		{
			if (method == TraverseMethod.BreadthFirst)
			{
				Queue<Control> queue = new Queue<Control>();
				queue.Enqueue(root);
				while (queue.Count > 0)
				{
					Control current = queue.Dequeue();
					foreach (Control child in current.Controls)
					{
						if (child.ID == id)
							return child;
						if (child.HasControls())
							queue.Enqueue(child);
					}
				}
				return null;
			}
			foreach (Control child in root.Controls)
			{
				if (child.ID == id)
					return child;
				Control found = child.HasControls() ? Find(child, id, method) : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}

	/// <summary>A container that knows the control it belongs to.</summary>
	public class GenericContainer<TOwner> : GenericContainer where TOwner : Control
	{
		public GenericContainer(TOwner owner)
		{
			this.Owner = owner;
		}

		public GenericContainer(TOwner owner, bool addToOwner)
			: this(owner)
		{
			if (addToOwner)
				owner.Controls.Add(this);
		}

		public TOwner Owner { get; private set; }
	}

	/// <summary>A control that can tell that it shows nothing, and what to say then.</summary>
	public interface IEmptyControl
	{
		bool IsEmpty { get; }
		string SetEmptyControlDefaultMessage();
	}

	public interface IUrlService
	{
		string ResolveLanguageUrl(string url);
	}

	public static class UrlServices
	{
		/// <summary>Null: the stand-in site has one language.</summary>
		public static IUrlService GetLanguageService()
		{
			return null;
		}
	}
}
