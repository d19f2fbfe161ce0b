// Stand-in for Telerik RadGrid: a GridView whose rows are raised as grid items.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	public enum GridItemType { Header, Footer, Item, AlternatingItem, Pager }

	/// <summary>A row of the grid.</summary>
	public class GridItem
	{
		internal GridItem(RadGrid owner, GridViewRow row)
		{
			this.OwnerTableView = owner.MasterTableView;
			this.Row = row;
		}

		public GridViewRow Row { get; private set; }

		public GridTableView OwnerTableView { get; private set; }

		public GridItemType ItemType
		{
			get
			{
				switch (this.Row.RowType)
				{
					case DataControlRowType.Header: return GridItemType.Header;
					case DataControlRowType.Footer: return GridItemType.Footer;
					case DataControlRowType.Pager: return GridItemType.Pager;
					default: return (this.Row.RowState & DataControlRowState.Alternate) != 0 ? GridItemType.AlternatingItem : GridItemType.Item;
				}
			}
		}

		public object DataItem
		{
			get { return this.Row.DataItem; }
		}

		public int ItemIndex
		{
			get { return this.Row.RowIndex; }
		}

		public int DataSetIndex
		{
			get { return this.Row.DataItemIndex; }
		}

		public Control FindControl(string id)
		{
			return this.Row.FindControl(id);
		}
	}

	/// <summary>The grid's table: its data keys.</summary>
	public class GridTableView
	{
		private readonly RadGrid owner;

		internal GridTableView(RadGrid owner)
		{
			this.owner = owner;
		}

		public string[] DataKeyNames
		{
			get { return this.owner.DataKeyNames; }
			set { this.owner.DataKeyNames = value; }
		}

		public List<IOrderedDictionary> DataKeyValues
		{
			get
			{
				List<IOrderedDictionary> values = new List<IOrderedDictionary>();
				foreach (DataKey key in this.owner.DataKeys)
					values.Add(key.Values);
				return values;
			}
		}
	}

	public class GridItemEventArgs : EventArgs
	{
		public GridItemEventArgs(GridItem item) { this.Item = item; }
		public GridItem Item { get; private set; }
	}

	public class GridCommandEventArgs : CommandEventArgs
	{
		public GridCommandEventArgs(GridItem item, CommandEventArgs e) : base(e) { this.Item = item; }
		public GridItem Item { get; private set; }
	}

	public class GridNeedDataSourceEventArgs : EventArgs
	{
	}

	public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);
	public delegate void GridCommandEventHandler(object sender, GridCommandEventArgs e);
	public delegate void GridNeedDataSourceEventHandler(object sender, GridNeedDataSourceEventArgs e);

	/// <summary>
	/// A grid of data rows with template columns. Commands of its rows are raised as ItemCommand and not handled
	/// by the GridView itself. A data source set and not bound is bound before rendering; with none set,
	/// NeedDataSource asks for one.
	/// </summary>
	public class RadGrid : GridView
	{
		private GridTableView masterTableView;
		private bool bound;

		public RadGrid()
		{
			this.AutoGenerateColumns = false;
		}

		public event GridItemEventHandler ItemCreated;
		public event GridItemEventHandler ItemDataBound;
		public event GridCommandEventHandler ItemCommand;
		public event GridNeedDataSourceEventHandler NeedDataSource;

		public GridTableView MasterTableView
		{
			get { return this.masterTableView ?? (this.masterTableView = new GridTableView(this)); }
		}

		public List<GridItem> Items
		{
			get
			{
				List<GridItem> items = new List<GridItem>();
				foreach (GridViewRow row in this.Rows)
					items.Add(new GridItem(this, row));
				return items;
			}
		}

		/// <summary>Asks for the data again and binds it.</summary>
		public void Rebind()
		{
			if (this.NeedDataSource != null)
				this.NeedDataSource(this, new GridNeedDataSourceEventArgs());
			this.DataBind();
		}

		protected override void OnDataBinding(EventArgs e)
		{
			this.bound = true;
			base.OnDataBinding(e);
		}

		/// <summary>Makes the rows from the data source when one is set and not bound yet, else from the view state.</summary>
		protected override void CreateChildControls()
		{
			if (!this.bound && string.IsNullOrEmpty(this.DataSourceID) && this.DataSource != null)
				this.DataBind();
			else
				base.CreateChildControls();
		}

		/// <summary>Binds a data source that was set but not bound, asking NeedDataSource for one when none is set.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			if (!this.bound && string.IsNullOrEmpty(this.DataSourceID))
			{
				if (this.DataSource == null && this.NeedDataSource != null && !this.Page.IsPostBack)
					this.NeedDataSource(this, new GridNeedDataSourceEventArgs());
				if (this.DataSource != null)
					this.DataBind();
			}
			base.OnPreRender(e);
		}

		protected override void OnRowCreated(GridViewRowEventArgs e)
		{
			base.OnRowCreated(e);
			if (this.ItemCreated != null)
				this.ItemCreated(this, new GridItemEventArgs(new GridItem(this, e.Row)));
		}

		protected override void OnRowDataBound(GridViewRowEventArgs e)
		{
			base.OnRowDataBound(e);
			if (this.ItemDataBound != null)
				this.ItemDataBound(this, new GridItemEventArgs(new GridItem(this, e.Row)));
		}

		protected override bool OnBubbleEvent(object source, EventArgs e)
		{
			GridViewCommandEventArgs command = e as GridViewCommandEventArgs;
			if (command == null)
				return false;
			GridViewRow row = (command.CommandSource as Control) == null ? null : FindRow((Control)command.CommandSource);
			if (this.ItemCommand != null)
				this.ItemCommand(this, new GridCommandEventArgs(row == null ? null : new GridItem(this, row), command));
			return true;
		}

		private static GridViewRow FindRow(Control control)
		{
			while (control != null && !(control is GridViewRow))
				control = control.NamingContainer;
			return (GridViewRow)control;
		}
	}
}
