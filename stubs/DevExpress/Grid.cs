// Stand-in for the DevExpress WinForms grid (XtraGrid), built on plain System.Windows.Forms: a
// GridControl hosts a read-only DataGridView in virtual mode that shows the rows its GridView
// computes from the bound list (filtered by every column's FilterInfo, ordered by SortInfo) and
// reads the items' property values whenever it paints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    class InnerGrid : DataGridView
    {
        bool rebinding;

        internal event EventHandler Rebound;

        protected override void OnHandleCreated(EventArgs e)
        {
            Rebind(() => base.OnHandleCreated(e));
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            Rebind(() => base.OnBindingContextChanged(e));
        }

        // The current cell moves about while rebinding; those moves are not the user's.
        void Rebind(Action action)
        {
            rebinding = true;
            action();
            if (Rebound != null)
                Rebound(this, EventArgs.Empty);
            rebinding = false;
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            if (!rebinding)
                base.OnCurrentCellChanged(e);
        }
    }

    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        internal readonly InnerGrid Grid;
        object dataSource;
        BaseView mainView;
        bool initializing;

        public GridControl()
        {
            ViewCollection = new List<BaseView>();
            Grid = new InnerGrid
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window,
            };
            Grid.CellValueNeeded += (s, e) => e.Value = mainView == null ? null : mainView.GetCellValue(e.RowIndex, Grid.Columns[e.ColumnIndex].Name);
            Grid.CurrentCellChanged += (s, e) => { if (mainView != null) mainView.OnGridFocus(); };
            // Mono's DataGridView rebinds when its handle is created and when its binding context
            // changes; it then neither paints the rows it had nor keeps its current cell.
            Grid.Rebound += (s, e) => { Grid.RowCount = 0; RefreshData(); };
            // The user's double-click and keys on the inner grid are the GridControl's own; the
            // handlers may change the focused item in place, so the grid repaints after them.
            Grid.DoubleClick += (s, e) => { OnDoubleClick(e); Grid.Invalidate(); };
            Grid.KeyUp += (s, e) => OnKeyUp(e);
            // The keyboard focus belongs to the inner grid; a click gives it back (Mono loses it
            // after a message box shown from a key handler).
            Grid.MouseDown += (s, e) => Grid.Focus();
            Controls.Add(Grid);
            SetStyle(ControlStyles.Selectable, false);
        }

        public List<BaseView> ViewCollection { get; private set; }

        /// <summary>
        /// Stored but never read, and List below shows rows only from a source that is itself an
        /// IList; DevExpress also takes IListSource sources such as a DataTable, or a DataSet with
        /// DataMember naming the table.
        /// </summary>
        public string DataMember { get; set; }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                Unbind();
                dataSource = value;
                var bindingList = value as IBindingList;
                if (bindingList != null)
                    bindingList.ListChanged += ListChanged;
                RefreshData();
            }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                    value.GridControl = this;
                RefreshData();
            }
        }

        internal IList List { get { return dataSource as IList; } }

        void ListChanged(object sender, ListChangedEventArgs e)
        {
            RefreshData();
        }

        void Unbind()
        {
            var bindingList = dataSource as IBindingList;
            if (bindingList != null)
                bindingList.ListChanged -= ListChanged;
        }

        internal void RefreshData()
        {
            if (!initializing && mainView != null && !IsDisposed)
                mainView.Populate();
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            RefreshData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Unbind();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public abstract class BaseView : ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }

        internal abstract void Populate();
        internal abstract object GetCellValue(int rowHandle, string fieldName);
        internal abstract void OnGridFocus();

        /// <summary>
        /// Does nothing in this stub, and neither does EndInit, unlike DevExpress, where the view
        /// defers its updates between the two calls; here only GridControl's own BeginInit and
        /// EndInit hold back Populate.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// The rows shown, in order; a row handle is a row's position in them. One row is focused
    /// while any is shown.
    /// </summary>
    public class GridView : BaseView
    {
        List<object> rows = new List<object>();
        int focused = GridControl.InvalidRowHandle;
        string shownColumns;
        bool syncing;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new List<GridColumnSortInfo>();
            OptionsFilter = new OptionsFilter();
            OptionsFind = new OptionsFind();
            OptionsMenu = new OptionsMenu();
            OptionsView = new OptionsView();
        }

        public GridColumnCollection Columns { get; private set; }
        /// <summary>
        /// A plain list here, so adding or removing entries does not re-sort until the rows are
        /// next populated, unlike DevExpress, where changing the sort info re-sorts the view.
        /// </summary>
        public List<GridColumnSortInfo> SortInfo { get; private set; }
        public OptionsFilter OptionsFilter { get; private set; }
        public OptionsFind OptionsFind { get; private set; }
        public OptionsMenu OptionsMenu { get; private set; }
        public OptionsView OptionsView { get; private set; }

        public int FocusedRowHandle
        {
            get { return focused; }
            set
            {
                if (value >= 0 && value < rows.Count)
                {
                    focused = value;
                    ShowFocus();
                }
            }
        }

        /// <summary>The handle of the bound list's listIndex-th item, or InvalidRowHandle when it is not shown.</summary>
        public int GetRowHandle(int listIndex)
        {
            IList list = GridControl == null ? null : GridControl.List;
            if (list == null || listIndex < 0 || listIndex >= list.Count)
                return GridControl.InvalidRowHandle;
            int handle = rows.IndexOf(list[listIndex]);
            return handle < 0 ? GridControl.InvalidRowHandle : handle;
        }

        public object GetFocusedRow()
        {
            return focused >= 0 && focused < rows.Count ? rows[focused] : null;
        }

        internal static object Value(object item, string fieldName)
        {
            PropertyDescriptor p = TypeDescriptor.GetProperties(item)[fieldName];
            return p == null ? null : p.GetValue(item);
        }

        internal override object GetCellValue(int rowHandle, string fieldName)
        {
            return rowHandle >= 0 && rowHandle < rows.Count ? Value(rows[rowHandle], fieldName) : null;
        }

        /// <summary>
        /// Each column is compared by its raw values through Comparer.Default, whatever its
        /// SortMode, unlike DevExpress, which sorts a DisplayText column by its shown text and a
        /// Custom one through its custom sort event.
        /// </summary>
        int Compare(object a, object b)
        {
            foreach (GridColumnSortInfo s in SortInfo)
            {
                int c = Comparer.Default.Compare(Value(a, s.Column.FieldName), Value(b, s.Column.FieldName));
                if (c != 0)
                    return s.SortOrder == ColumnSortOrder.Descending ? -c : c;
            }
            return 0;
        }

        /// <summary>Recomputes the shown rows; the focused item keeps the focus while it is shown.</summary>
        internal override void Populate()
        {
            IList list = GridControl.List;
            object current = GetFocusedRow();
            IEnumerable<object> items = list == null ? Enumerable.Empty<object>() : list.Cast<object>();
            foreach (GridColumn column in Columns.Where(c => c.FilterInfo != null))
            {
                ColumnFilterInfo filter = column.FilterInfo;
                items = items.Where(filter.Matches);
            }
            rows = items.OrderBy(i => i, Comparer<object>.Create(Compare)).ToList();
            if (rows.Count == 0)
                focused = GridControl.InvalidRowHandle;
            else if (current != null && rows.Contains(current))
                focused = rows.IndexOf(current);
            else
                focused = Math.Min(Math.Max(focused, 0), rows.Count - 1);

            DataGridView grid = GridControl.Grid;
            syncing = true;
            // A column shows only when Visible is true and VisibleIndex is at least 0, and each is
            // set on its own, unlike DevExpress, where setting either one updates the other.
            List<GridColumn> visible = Columns.Where(c => c.Visible && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
            string names = string.Join(",", visible.Select(c => c.FieldName));
            if (names != shownColumns && list != null)
            {
                PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(list);
                grid.Rows.Clear();
                grid.Columns.Clear();
                foreach (GridColumn c in visible)
                {
                    PropertyDescriptor p = props[c.FieldName];
                    DataGridViewColumn gc = p != null && p.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    gc.Name = c.FieldName;
                    gc.HeaderText = Regex.Replace(c.FieldName, "(?<=[a-z])(?=[A-Z])", " ");
                    gc.FillWeight = c.Width;
                    // Clicking a header never sorts here, unlike DevExpress, where a header click
                    // sorts by that column unless sorting is turned off.
                    gc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    grid.Columns.Add(gc);
                }
                shownColumns = names;
            }
            grid.RowCount = grid.ColumnCount == 0 ? 0 : rows.Count;
            syncing = false;
            ShowFocus();
            grid.Invalidate();
        }

        void ShowFocus()
        {
            DataGridView grid = GridControl == null ? null : GridControl.Grid;
            if (grid == null || focused < 0 || focused >= grid.RowCount)
                return;
            syncing = true;
            grid.CurrentCell = grid[0, focused];
            syncing = false;
        }

        internal override void OnGridFocus()
        {
            DataGridViewCell cell = GridControl.Grid.CurrentCell;
            if (!syncing && cell != null && cell.RowIndex < rows.Count)
                focused = cell.RowIndex;
        }
    }

    /// <summary>
    /// These options classes only store their flags and nothing reads them, unlike DevExpress,
    /// where they switch the filter editor, find panel, menus and group panel on and off and let a
    /// column's cells be edited; here the inner grid stays read-only.
    /// </summary>
    public class OptionsFilter
    {
        public bool AllowFilterEditor { get; set; }
        public bool AllowFilterIncrementalSearch { get; set; }
    }

    public class OptionsFind
    {
        public bool AllowFindPanel { get; set; }
        public bool ShowFindButton { get; set; }
    }

    public class OptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
    }

    public class OptionsView
    {
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowGroupPanel { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    using DevExpress.XtraGrid.Views.Grid;

    public class GridColumn
    {
        ColumnFilterInfo filterInfo;

        public GridColumn()
        {
            VisibleIndex = -1;
            Width = 75;
            OptionsColumn = new OptionsColumn();
        }

        internal GridView View { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }

        public ColumnFilterInfo FilterInfo
        {
            get { return filterInfo; }
            set
            {
                filterInfo = value;
                if (View != null && View.GridControl != null)
                    View.GridControl.RefreshData();
            }
        }
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn c in columns)
                Add(c);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = view;
            base.InsertItem(index, item);
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>A filter of the form [Field] = value, the value true/false, a number or 'text'.</summary>
    public class ColumnFilterInfo
    {
        readonly string fieldName;
        readonly string value;

        public ColumnFilterInfo(string criteria)
        {
            // Only a single equality of this form is understood, and anything else throws
            // ArgumentException, unlike DevExpress, whose criteria language also has other
            // operators and And/Or combinations.
            Match m = Regex.Match(criteria, @"^\s*\[(?<f>[^\]]+)\]\s*=\s*(?:'(?<t>(?:[^']|'')*)'|(?<v>\S+))\s*$");
            if (!m.Success)
                throw new ArgumentException("Unsupported filter criteria: " + criteria);
            fieldName = m.Groups["f"].Value;
            value = m.Groups["t"].Success ? m.Groups["t"].Value.Replace("''", "'") : m.Groups["v"].Value;
        }

        internal bool Matches(object item)
        {
            object v = GridView.Value(item, fieldName);
            if (v == null)
                return false;
            try
            {
                return v.Equals(Convert.ChangeType(value, v.GetType(), CultureInfo.InvariantCulture));
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
