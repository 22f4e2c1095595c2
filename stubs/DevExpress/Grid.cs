// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid): GridControl shows its MainView
// (a GridView) through a Windows Forms DataGridView in virtual mode, bound to the DataSource's rows
// and the view's columns; a detail level shows the focused row's child list below. Row handles are
// positions in the view's sorted and filtered rows. Only members the project uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// GridControl resolves the list from DataSource and DataMember and hands it to
    /// GridView.SetList whenever MainView, DataSource or DataMember is set, EndInit runs or a
    /// watched list resets. SetList builds the grid columns and calls RefreshData, which rebuilds
    /// the map from row handles to list indices. The DataGridView then pulls each cell through
    /// GetValue. Edits go back through StoreCell, which runs the column's RepositoryItem, writes
    /// the row property or raises CustomUnboundColumnData, and then raises CellValueChanged. A
    /// change of the main view's focused row refills the single detail view from that row's
    /// relation property. Many option flags are only stored.
    /// </summary>
    public enum ColumnFilterMode { Value, DisplayText }

    public partial class GridLevelNode
    {
        public GridLevelNode() { Nodes = new GridLevelNodeCollection(); }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; private set; }
    }

    public partial class GridLevelNodeCollection : List<GridLevelNode>
    {
    }

    public partial class GridLevelTree : GridLevelNode
    {
    }

    public partial class ViewRepositoryCollection : List<BaseView>
    {
    }

    /// <summary>A grid: the MainView's rows, and below them the detail view of the focused row's relation.</summary>
    public partial class GridControl : UserControl, ISupportInitialize
    {
        private object _dataSource;
        private string _dataMember = "";
        private BaseView _mainView;
        private bool _initializing;
        private SplitContainer _split;
        private IBindingList _watched;

        public GridControl()
        {
            LevelTree = new GridLevelTree();
            ViewCollection = new ViewRepositoryCollection();
            RepositoryItems = new RepositoryItemCollection();
        }

        public GridLevelTree LevelTree { get; private set; }
        public ViewRepositoryCollection ViewCollection { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public object MenuManager { get; set; }
        /// <summary>
        /// Only stored here; in the suite, ShowOnlyPredefinedDetails limits the detail views to the
        /// levels defined in LevelTree.
        /// </summary>
        public bool ShowOnlyPredefinedDetails { get; set; }

        public BaseView MainView
        {
            get { return _mainView; }
            set { _mainView = value; if (value != null) value.GridControl = this; Rebuild(); }
        }


        /// <summary>The view holding the focus: the detail view when its grid is focused, else the main view.</summary>
        public BaseView FocusedView
        {
            get
            {
                var detail = DetailView;
                return detail != null && detail.Grid.ContainsFocus ? detail : _mainView;
            }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; Rebind(); }
        }

        public string DataMember
        {
            get { return _dataMember; }
            set { _dataMember = value ?? ""; Rebind(); }
        }

        public void BeginInit() { _initializing = true; }
        public void EndInit() { _initializing = false; Rebuild(); }

        internal void InvokeClick() { OnClick(EventArgs.Empty); }
        internal void InvokeDoubleClick() { OnDoubleClick(EventArgs.Empty); }
        internal void InvokeKeyDown(KeyEventArgs e) { OnKeyDown(e); }
        internal void InvokeMouseUp(MouseEventArgs e) { OnMouseUp(e); }
        /// <summary>
        /// Empty here, so nothing is held back between the two calls; in the suite, BeginUpdate
        /// locks repainting of the control until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }

        /// <summary>Reads the rows of the data source again.</summary>
        public void RefreshDataSource() { Rebind(); }

        /// <summary>The rows of DataSource/DataMember as a list (DataMember: that list property of the current item).</summary>
        internal IList GetList()
        {
            if (_dataSource == null) return null;
            var list = ListBindingHelper.GetList(_dataSource);
            if (string.IsNullOrEmpty(_dataMember)) return list as IList;
            var items = list as IList;
            var source = list as BindingSource;
            int position = source != null && source.Position >= 0 && source.Position < source.Count ? source.Position : 0;
            var item = items != null ? (items.Count > position ? items[position] : null) : list;
            var property = item == null ? null : TypeDescriptor.GetProperties(item)[_dataMember];
            return property == null ? null : property.GetValue(item) as IList;
        }

        private GridView DetailView
        {
            get
            {
                // Only the first level node with a GridView template is used, and it is shown in
                // one pane for the focused row; the suite opens detail views inside each expanded
                // master row and can show several relations as tabs.
                var node = LevelTree.Nodes.FirstOrDefault(n => n.LevelTemplate is GridView);
                return node == null ? null : (GridView)node.LevelTemplate;
            }
        }

        private string DetailRelation
        {
            get
            {
                var node = LevelTree.Nodes.FirstOrDefault(n => n.LevelTemplate is GridView);
                return node == null ? null : node.RelationName;
            }
        }

        private void Rebuild()
        {
            if (_initializing) return;
            Controls.Clear();
            _split = null;
            var main = _mainView as GridView;
            if (main == null) return;
            var detail = DetailView;
            if (detail == null)
            {
                main.Grid.Dock = DockStyle.Fill;
                Controls.Add(main.Grid);
            }
            else
            {
                detail.GridControl = this;
                _split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
                main.Grid.Dock = DockStyle.Fill;
                detail.Grid.Dock = DockStyle.Fill;
                _split.Panel1.Controls.Add(main.Grid);
                _split.Panel2.Controls.Add(detail.Grid);
                Controls.Add(_split);
                main.FocusedRowChanged -= MainFocusedRowChanged;
                main.FocusedRowChanged += MainFocusedRowChanged;
            }
            Rebind();
        }

        private void Rebind()
        {
            if (_initializing) return;
            if (_watched != null) _watched.ListChanged -= WatchedListChanged;
            var list = GetList();
            _watched = _dataSource == null ? null : ListBindingHelper.GetList(_dataSource) as IBindingList;
            if (_watched != null) _watched.ListChanged += WatchedListChanged;
            var main = _mainView as GridView;
            if (main == null) return;
            main.SetList(list);
            ShowDetail();
        }

        private void WatchedListChanged(object sender, ListChangedEventArgs e)
        {
            var main = _mainView as GridView;
            if (main == null) return;
            if (e.ListChangedType == ListChangedType.ItemChanged) main.Grid.Invalidate();
            else if (e.ListChangedType == ListChangedType.Reset || !string.IsNullOrEmpty(_dataMember)) Rebind();
            else main.RefreshData();
        }

        private void MainFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            ShowDetail();
        }

        private void ShowDetail()
        {
            var detail = DetailView;
            var main = _mainView as GridView;
            if (detail == null || main == null) return;
            IList children = null;
            var row = main.GetFocusedRow();
            if (row != null && !string.IsNullOrEmpty(DetailRelation))
            {
                var property = TypeDescriptor.GetProperties(row)[DetailRelation];
                if (property != null) children = property.GetValue(row) as IList;
            }
            detail.SetList(children);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public partial class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
    }

    public partial class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>A column: FieldName names the row property; unbound columns get their values from CustomUnboundColumnData.</summary>
    public partial class GridColumn
    {
        private bool _visible;
        private int _visibleIndex = -1;
        private string _caption;
        private int _width = 75;
        private ColumnSortOrder _sortOrder;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            OptionsFilter = new OptionsColumnFilter();
            DisplayFormat = new FormatInfo();
            AppearanceCell = new AppearanceObject();
        }

        public string FieldName { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public ColumnView View { get; internal set; }
        public UnboundColumnType UnboundType { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public OptionsColumnFilter OptionsFilter { get; private set; }
        public FormatInfo DisplayFormat { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public RepositoryItem ColumnEdit { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public int SortIndex { get; set; } = -1;
        public string ToolTip { get; set; }
        public int MinWidth { get; set; }
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }

        public string Caption { get { return _caption; } set { _caption = value; Changed(); } }
        public string GetCaption() { return string.IsNullOrEmpty(_caption) ? FieldName : _caption; }
        public int Width { get { return _width; } set { _width = value; Changed(); } }
        public ColumnSortOrder SortOrder { get { return _sortOrder; } set { _sortOrder = value; if (View != null) View.RefreshData(); } }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                if (value && _visibleIndex < 0 && View != null) _visibleIndex = View.Columns.Count(c => c.Visible && c != this);
                if (!value) _visibleIndex = -1;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set { _visibleIndex = value; _visible = value >= 0; Changed(); }
        }

        internal Type UnboundValueType
        {
            get
            {
                switch (UnboundType)
                {
                    case UnboundColumnType.Boolean: return typeof(bool);
                    case UnboundColumnType.DateTime: return typeof(DateTime);
                    case UnboundColumnType.Decimal: return typeof(decimal);
                    case UnboundColumnType.Integer: return typeof(int);
                    case UnboundColumnType.String: return typeof(string);
                    default: return typeof(object);
                }
            }
        }

        private void Changed()
        {
            if (View != null) View.ColumnsChanged();
        }
    }

    public partial class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    public partial class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] infos)
        {
            foreach (var info in infos) { info.Column.SortOrder = info.SortOrder; Add(info); }
        }
    }

    public partial class GridColumnCollection : OwnedCollection<GridColumn>
    {
        private readonly ColumnView _view;

        internal GridColumnCollection(ColumnView view) { _view = view; }

        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            return this.FirstOrDefault(c => c.FieldName == fieldName);
        }

        internal override void Attach(GridColumn item) { item.View = _view; }
        internal override void Detach(GridColumn item) { item.View = null; }
        internal override void Changed() { _view.ColumnsChanged(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of the grid's rows.</summary>
    public partial class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public object Tag { get; set; }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
        public virtual void RefreshData() { }
        public virtual void LayoutChanged() { }
        /// <summary>
        /// Empty here; in the suite, BeginUpdate holds back repainting of the view until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void BeginDataUpdate() { }
        public void EndDataUpdate() { RefreshData(); }
        public void BeginSort() { }
        public void EndSort() { RefreshData(); }
    }

    public partial class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public partial class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int listSourceRowIndex, GridColumn column, object value, string displayText) { ListSourceRowIndex = listSourceRowIndex; Column = column; Value = value; DisplayText = displayText; }
        public int ListSourceRowIndex { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public partial class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData) { Column = column; ListSourceRowIndex = listSourceRowIndex; Row = row; Value = value; IsGetData = isGetData; }
        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Row { get; private set; }
        public object Value { get; set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public partial class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object cellValue, string displayText, AppearanceObject appearance, Rectangle bounds)
        {
            RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; Appearance = appearance; Bounds = bounds;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public Rectangle Bounds { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public partial class RowAllowEventArgs : EventArgs
    {
        public RowAllowEventArgs(int rowHandle, bool allow) { RowHandle = rowHandle; Allow = allow; }
        public int RowHandle { get; private set; }
        public bool Allow { get; set; }
    }

    public partial class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; private set; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public partial class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>
    /// A view with columns over a list of rows, drawn by a DataGridView in virtual mode. Row handle i is
    /// the i-th row after the view's sorting and filtering.
    /// </summary>
    public partial class ColumnView : BaseView
    {
        public const int InvalidRowHandle = -2147483648;

        private IList _list;
        private readonly List<int> _rows = new List<int>();
        private PropertyDescriptorCollection _properties;
        private int _focusedRowHandle = InvalidRowHandle;
        private bool _building;

        public ColumnView()
        {
            Columns = new GridColumnCollection(this);
            Grid = new DataGridView
            {
                VirtualMode = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window
            };
            Grid.CellValueNeeded += GridCellValueNeeded;
            Grid.CellValuePushed += GridCellValuePushed;
            Grid.CellFormatting += GridCellFormatting;
            Grid.CellBeginEdit += (s, e) =>
            {
                var args = new CancelEventArgs();
                if (ShowingEditor != null) ShowingEditor(this, args);
                e.Cancel = args.Cancel;
            };
            Grid.CellMouseClick += GridCellMouseClick;
            Grid.CurrentCellChanged += (s, e) => UpdateFocusedRow();
            Grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && GridControl != null) GridControl.InvokeDoubleClick(); };
            Grid.CellClick += (s, e) => { if (e.RowIndex >= 0 && GridControl != null) GridControl.InvokeClick(); };
            Grid.ColumnHeaderMouseClick += GridColumnHeaderMouseClick;
            Grid.KeyDown += (s, e) => { if (GridControl != null) GridControl.InvokeKeyDown(e); };
            Grid.MouseUp += (s, e) => { if (GridControl != null) GridControl.InvokeMouseUp(e); };
        }

        /// <summary>The Windows Forms grid drawing this view.</summary>
        internal DataGridView Grid { get; private set; }

        public GridColumnCollection Columns { get; private set; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event RowFilterEventHandler CustomRowFilter;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CancelEventHandler ShowingEditor;

        public int RowCount { get { return _rows.Count; } }
        public object DataSource { get { return _list; } }

        public int FocusedRowHandle
        {
            get { return _focusedRowHandle; }
            set
            {
                if (value >= 0 && value < _rows.Count && Grid.ColumnCount > 0)
                {
                    var column = Grid.CurrentCell != null ? Grid.CurrentCell.ColumnIndex : FirstVisibleColumn();
                    if (column >= 0) Grid.CurrentCell = Grid.Rows[value].Cells[column];
                }
                SetFocusedRow(value >= 0 && value < _rows.Count ? value : InvalidRowHandle);
            }
        }

        public GridColumn FocusedColumn
        {
            get { return Grid.CurrentCell == null ? null : Grid.Columns[Grid.CurrentCell.ColumnIndex].Tag as GridColumn; }
        }

        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < _rows.Count; }

        /// <summary>
        /// With no grouping, a visible index and a row handle are the same number here; the suite
        /// also has group rows, whose handles are negative.
        /// </summary>
        public int GetVisibleRowHandle(int rowVisibleIndex) { return IsValidRowHandle(rowVisibleIndex) ? rowVisibleIndex : InvalidRowHandle; }
        public int GetRowHandle(int dataSourceIndex) { int i = _rows.IndexOf(dataSourceIndex); return i < 0 ? InvalidRowHandle : i; }

        /// <summary>The row handle of the first row whose field has the value, or InvalidRowHandle.</summary>
        public int LocateByValue(string fieldName, object value)
        {
            for (int i = 0; i < _rows.Count; i++)
                if (Equals(GetRowCellValue(i, fieldName), value)) return i;
            return InvalidRowHandle;
        }

        public string GetFocusedDisplayText()
        {
            var column = FocusedColumn;
            return column == null ? "" : GetRowCellDisplayText(_focusedRowHandle, column);
        }

        public object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? _list[_rows[rowHandle]] : null; }
        public object GetFocusedRow() { return GetRow(_focusedRowHandle); }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var column = Columns.ColumnByFieldName(fieldName);
            if (column != null) return GetRowCellValue(rowHandle, column);
            var row = GetRow(rowHandle);
            var property = row == null || _properties == null ? null : _properties[fieldName];
            return property == null ? null : property.GetValue(row);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return IsValidRowHandle(rowHandle) ? GetValue(_rows[rowHandle], column) : null;
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            return IsValidRowHandle(rowHandle) ? GetDisplayText(_rows[rowHandle], column, GetValue(_rows[rowHandle], column)) : "";
        }

        public int[] GetSelectedRows()
        {
            return Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        public int SelectedRowsCount { get { return Grid.SelectedRows.Count; } }


        // A handler of the edit's EditValueChanged may post again while the value is being stored (003).
        public void PostEditor() { if (!_pushing) Grid.CommitEdit(DataGridViewDataErrorContexts.Commit); }
        private bool _pushing;

        public override void LayoutChanged() { Grid.Invalidate(); }

        internal void SetList(IList list)
        {
            if (_pushing && Grid.IsHandleCreated)
            {
                // Rebinding while a cell value is being stored breaks Mono's DataGridView: rebind afterwards (003).
                Grid.BeginInvoke(new Action(() => SetList(list)));
                return;
            }
            _list = list;
            _properties = list == null ? null : ListBindingHelper.GetListItemProperties(list);
            BuildColumns();
            RefreshData();
        }

        internal void ColumnsChanged()
        {
            // Clearing the grid's columns drops its rows: they are counted in again.
            if (_list != null || Grid.ColumnCount > 0) { BuildColumns(); if (Grid.ColumnCount > 0) Grid.RowCount = _rows.Count; Grid.Invalidate(); }
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn column in Grid.Columns) if (column.Visible) return column.Index;
            return -1;
        }

        /// <summary>One DataGridView column per visible GridColumn (all properties when the view has none).</summary>
        private void BuildColumns()
        {
            if (_building) return;
            _building = true;
            try
            {
                if (Columns.Count == 0 && _properties != null)
                {
                    int index = 0;
                    foreach (PropertyDescriptor property in _properties)
                    {
                        if (typeof(IList).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string)) continue;
                        Columns.Add(new GridColumn { FieldName = property.Name, Caption = property.DisplayName, VisibleIndex = index++ });
                    }
                }
                Grid.Columns.Clear();
                foreach (var column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                {
                    DataGridViewColumn gridColumn;
                    if (IsBoolColumn(column)) gridColumn = new DataGridViewCheckBoxColumn();
                    else gridColumn = new DataGridViewTextBoxColumn();
                    gridColumn.HeaderText = column.GetCaption();
                    gridColumn.Width = column.Width;
                    // With ColumnAutoWidth the columns share the width in proportion to their own.
                    if (column.Width > 0) gridColumn.FillWeight = column.Width;
                    gridColumn.Tag = column;
                    gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                    // A check box is toggled by a click (GridCellMouseClick), not in the grid's edit mode.
                    gridColumn.ReadOnly = !CanEdit(column) || gridColumn is DataGridViewCheckBoxColumn;
                    var alignment = column.AppearanceCell.TextOptions.HAlignment;
                    if (alignment == HorzAlignment.Far) gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    if (alignment == HorzAlignment.Center) gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    Grid.Columns.Add(gridColumn);
                }
                ApplyAppearance();
            }
            finally { _building = false; }
        }

        private bool IsBoolColumn(GridColumn column)
        {
            if (column.ColumnEdit is RepositoryItemCheckEdit) return true;
            if (IsUnbound(column)) return column.UnboundType == UnboundColumnType.Boolean;
            var property = _properties == null || column.FieldName == null ? null : _properties[column.FieldName];
            return property != null && (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?));
        }

        protected virtual bool Editable { get { return true; } }

        /// <summary>Row colours of the view (even rows, focused row).</summary>
        protected virtual void ApplyAppearance() { }

        private bool CanEdit(GridColumn column)
        {
            if (!Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly) return false;
            if (IsUnbound(column)) return true;
            var property = _properties == null || column.FieldName == null ? null : _properties[column.FieldName];
            return property != null && !property.IsReadOnly;
        }

        /// <summary>Reads the rows again: filter (CustomRowFilter), then sort by the columns' SortOrder.</summary>
        public override void RefreshData()
        {
            var focusedRow = _focusedRowHandle >= 0 && _focusedRowHandle < _rows.Count ? _rows[_focusedRowHandle] : -1;
            _rows.Clear();
            if (_list != null)
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    var filter = new RowFilterEventArgs(i, true);
                    if (CustomRowFilter != null) CustomRowFilter(this, filter);
                    if (!filter.Handled || filter.Visible) _rows.Add(i);
                }
                var sortColumns = Columns.Where(c => c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.SortIndex).ToList();
                if (sortColumns.Count > 0)
                {
                    var comparer = Comparer<object>.Create(CompareValues);
                    _rows.Sort((a, b) =>
                    {
                        foreach (var column in sortColumns)
                        {
                            int result = comparer.Compare(GetValue(a, column), GetValue(b, column));
                            if (column.SortOrder == ColumnSortOrder.Descending) result = -result;
                            if (result != 0) return result;
                        }
                        return a.CompareTo(b);
                    });
                }
            }
            Grid.RowCount = 0;
            Grid.RowCount = _rows.Count;
            Grid.Invalidate();
            int newFocus = focusedRow >= 0 ? _rows.IndexOf(focusedRow) : -1;
            if (newFocus < 0 && _rows.Count > 0) newFocus = 0;
            FocusedRowHandle = newFocus < 0 ? InvalidRowHandle : newFocus;
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            var comparable = a as IComparable;
            if (comparable != null && a.GetType() == b.GetType()) return comparable.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>Unbound only when the data source has no field of that name (as the suite does).</summary>
        private bool IsUnbound(GridColumn column)
        {
            return column.UnboundType != UnboundColumnType.Bound && (_properties == null || column.FieldName == null || _properties[column.FieldName] == null);
        }

        private object GetValue(int listIndex, GridColumn column)
        {
            if (column == null || _list == null || listIndex < 0 || listIndex >= _list.Count) return null;
            var row = _list[listIndex];
            if (IsUnbound(column))
            {
                var e = new CustomColumnDataEventArgs(column, listIndex, row, null, true);
                if (CustomUnboundColumnData != null) CustomUnboundColumnData(this, e);
                return e.Value;
            }
            var property = _properties == null || column.FieldName == null ? null : _properties[column.FieldName];
            return property == null ? null : property.GetValue(row);
        }

        private void SetValue(int listIndex, GridColumn column, object value)
        {
            var row = _list[listIndex];
            if (IsUnbound(column))
            {
                if (CustomUnboundColumnData != null) CustomUnboundColumnData(this, new CustomColumnDataEventArgs(column, listIndex, row, value, false));
                return;
            }
            var property = _properties == null || column.FieldName == null ? null : _properties[column.FieldName];
            if (property == null || property.IsReadOnly) return;
            if (value != null && !property.PropertyType.IsInstanceOfType(value))
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                value = string.Empty.Equals(value) && type != typeof(string) ? null : Convert.ChangeType(value, type);
            }
            property.SetValue(row, value);
        }

        private string GetDisplayText(int listIndex, GridColumn column, object value)
        {
            string text = column.DisplayFormat.Format(value);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(listIndex, column, value, text);
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        private void GridCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _rows.Count) return;
            e.Value = GetValue(_rows[e.RowIndex], Grid.Columns[e.ColumnIndex].Tag as GridColumn);
        }

        private void GridCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _rows.Count) return;
            _pushing = true;
            try
            {
                StoreCell(_rows[e.RowIndex], Grid.Columns[e.ColumnIndex].Tag as GridColumn, e.Value);
            }
            finally
            {
                _pushing = false;
            }
        }

        /// <summary>
        /// A click on an editable check box toggles it once the grid has handled the click (ShowingEditor may
        /// refuse): Mono's DataGridView broke when its rows were rebuilt during a check box edit (003).
        /// </summary>
        private void GridCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _rows.Count || e.ColumnIndex < 0 || e.Button != MouseButtons.Left) return;
            var column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (!(Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) || !CanEdit(column)) return;
            int listIndex = _rows[e.RowIndex];
            Grid.BeginInvoke(new Action(() =>
            {
                var showing = new CancelEventArgs();
                if (ShowingEditor != null) ShowingEditor(this, showing);
                if (!showing.Cancel) StoreCell(listIndex, column, !Equals(GetValue(listIndex, column), true));
            }));
        }

        /// <summary>A value the user gave a cell: the column edit's events, the row, then CellValueChanged.</summary>
        private void StoreCell(int listIndex, GridColumn column, object value)
        {
            object stored = value;
            Action<object> store = v => { stored = v; SetValue(listIndex, column, v); };
            if (column.ColumnEdit != null) column.ColumnEdit.EditCell(this, GetValue(listIndex, column), value, store);
            else store(value);
            int rowHandle = _rows.IndexOf(listIndex);
            if (rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.InvalidateRow(rowHandle);
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(rowHandle, column, stored));
        }

        private void GridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _rows.Count) return;
            var column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null || Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) return;
            string text = GetDisplayText(_rows[e.RowIndex], column, e.Value);
            var appearance = new AppearanceObject();
            // The handler gets no Graphics and empty Bounds, and Handled is never read, so only
            // its DisplayText and the appearance's fore colour, back colour and font reach the
            // cell; in the suite CustomDrawCell can paint the cell itself, and Handled skips the
            // default painting.
            var args = new RowCellCustomDrawEventArgs(e.RowIndex, column, e.Value, text, appearance, Rectangle.Empty);
            OnCustomDrawCell(args);
            e.Value = args.DisplayText;
            e.FormattingApplied = true;
            if (appearance.Options.UseForeColor) e.CellStyle.ForeColor = appearance.ForeColor;
            if (appearance.Options.UseBackColor) e.CellStyle.BackColor = appearance.BackColor;
            if (appearance.HasFont) e.CellStyle.Font = appearance.Font;
        }

        protected virtual void OnCustomDrawCell(RowCellCustomDrawEventArgs e) { }

        private void GridColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null || !column.OptionsColumn.AllowSort) return;
            var order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            // A header click sorts by that column alone, starting ascending and then toggling; in
            // the suite, a Shift+click adds the column to the existing sort instead of clearing
            // the others.
            foreach (var other in Columns) if (other != column) other.SortOrder = ColumnSortOrder.None;
            column.SortOrder = order;
        }

        private void UpdateFocusedRow()
        {
            if (Grid.CurrentCell == null) return;
            SetFocusedRow(Grid.CurrentCell.RowIndex);
        }

        private void SetFocusedRow(int rowHandle)
        {
            if (rowHandle == _focusedRowHandle) return;
            int previous = _focusedRowHandle;
            _focusedRowHandle = rowHandle;
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(previous, rowHandle));
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public partial class GridOptionsBehavior
    {
        private readonly GridView _view;
        private bool _editable = true;
        internal GridOptionsBehavior(GridView view) { _view = view; }
        public bool Editable { get { return _editable; } set { _editable = value; _view.ColumnsChanged(); } }
        /// <summary>
        /// ReadOnly is only the inverse of Editable here; in the suite they are separate options,
        /// and a read-only view still opens editors but does not let values change.
        /// </summary>
        public bool ReadOnly { get { return !Editable; } set { Editable = !value; } }
    }

    public partial class GridOptionsCustomization
    {
        /// <summary>
        /// These flags are only stored. A header click still sorts when this AllowSort is false,
        /// since only the column's OptionsColumn.AllowSort is read; in the suite, either flag set
        /// to false stops sorting by clicks.
        /// </summary>
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public partial class GridOptionsDetail
    {
        public bool ShowDetailTabs { get; set; } = true;
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public partial class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } = true;
    }

    public partial class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
    }

    public partial class GridOptionsPrint
    {
        public bool EnableAppearanceEvenRow { get; set; }
    }

    public partial class GridOptionsSelection
    {
        private readonly GridView _view;
        internal GridOptionsSelection(GridView view) { _view = view; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get { return _view.Grid.MultiSelect; } set { _view.Grid.MultiSelect = value; } }
    }

    public partial class GridOptionsView
    {
        private readonly GridView _view;
        internal GridOptionsView(GridView view) { _view = view; }
        /// <summary>
        /// ShowGroupPanel, ShowAutoFilterRow, ShowIndicator and ShowDetailButtons are only stored;
        /// in the suite they show the group panel, the auto filter row, the row indicator and the
        /// master rows' expand buttons.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ColumnAutoWidth
        {
            get { return _view.Grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
            set { _view.Grid.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }
    }

    public partial class GridViewAppearances
    {
        public GridViewAppearances()
        {
            EvenRow = new AppearanceObject(); FocusedRow = new AppearanceObject(); Row = new AppearanceObject();
        }

        public AppearanceObject EvenRow { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject Row { get; private set; }
    }

    /// <summary>The table view of a grid.</summary>
    public partial class GridView : ColumnView
    {
        public GridView()
        {
            OptionsBehavior = new GridOptionsBehavior(this);
            OptionsCustomization = new GridOptionsCustomization();
            OptionsDetail = new GridOptionsDetail();
            OptionsFilter = new GridOptionsFilter();
            OptionsMenu = new GridOptionsMenu();
            OptionsPrint = new GridOptionsPrint();
            OptionsSelection = new GridOptionsSelection(this);
            OptionsView = new GridOptionsView(this) { ColumnAutoWidth = true };
            Appearance = new GridViewAppearances();
        }

        public GridView(GridControl grid) : this() { GridControl = grid; }

        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsDetail OptionsDetail { get; private set; }
        public GridOptionsFilter OptionsFilter { get; private set; }
        public GridOptionsMenu OptionsMenu { get; private set; }
        public GridOptionsPrint OptionsPrint { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridOptionsView OptionsView { get; private set; }
        public GridViewAppearances Appearance { get; private set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        protected override bool Editable { get { return OptionsBehavior.Editable; } }

        /// <summary>
        /// Appearance.Row and the fonts of these appearances are never applied, and the focused
        /// row's colours go to every selected cell; in the suite Appearance.Row styles all rows.
        /// </summary>
        protected override void ApplyAppearance()
        {
            if (OptionsView.EnableAppearanceEvenRow && Appearance.EvenRow.Options.UseBackColor) Grid.AlternatingRowsDefaultCellStyle.BackColor = Appearance.EvenRow.BackColor;
            if (Appearance.FocusedRow.Options.UseBackColor) Grid.DefaultCellStyle.SelectionBackColor = Appearance.FocusedRow.BackColor;
            if (Appearance.FocusedRow.Options.UseForeColor) Grid.DefaultCellStyle.SelectionForeColor = Appearance.FocusedRow.ForeColor;
        }

        protected override void OnCustomDrawCell(RowCellCustomDrawEventArgs e)
        {
            if (CustomDrawCell != null) CustomDrawCell(this, e);
        }

        /// <summary>Detail rows are shown below the grid for the focused row; nothing to expand.</summary>
        public void ExpandMasterRow(int rowHandle) { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>Where a point lies in a grid; the project only imports this namespace.</summary>
    public partial class GridHitInfo
    {
    }
}
