// Stand-in for the DevExpress WinForms suite (DevExpress.XtraTab, DevExpress.XtraVerticalGrid): tab
// pages on a Windows Forms TabControl (hidden pages taken out of it), and a vertical grid showing one
// captioned editor per row. Only members the project uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraTab
{
    /// <summary>A tab page; PageVisible = false takes it out of its tab control.</summary>
    public partial class XtraTabPage : TabPage
    {
        private bool _pageVisible = true;
        private XtraTabControl _owner;

        public bool PageVisible
        {
            get { return _pageVisible; }
            set
            {
                if (_pageVisible == value) return;
                _pageVisible = value;
                var owner = Parent as XtraTabControl ?? _owner;
                if (owner == null) return;
                _owner = owner;
                if (!value) owner.TabPages.Remove(this);
                else owner.TabPages.Add(this);
            }
        }

    }

    public partial class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage _wanted;

        /// <summary>The shown page; one set before it was added is shown once it is added.</summary>
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                _wanted = value;
                if (value != null && TabPages.Contains(value)) SelectedTab = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == _wanted) SelectedTab = _wanted;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public partial class RowProperties
    {
        private readonly BaseRow _row;
        private object _value;
        private bool _readOnly;
        private string _caption;

        internal RowProperties(BaseRow row) { _row = row; }

        public string Caption { get { return _caption; } set { _caption = value; _row.Changed(); } }
        public string FieldName { get; set; }
        public RepositoryItem RowEdit { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public bool ReadOnly { get { return _readOnly; } set { _readOnly = value; _row.Changed(); } }

        public object Value
        {
            get { return _value; }
            set { _value = value; _row.Changed(); }
        }

        internal void SetFromEditor(object value) { _value = value; }
    }

    /// <summary>A row of the vertical grid: a caption and an editor.</summary>
    public partial class BaseRow
    {
        public BaseRow() { Properties = new RowProperties(this); Visible = true; }

        public string Name { get; set; }
        public bool Visible { get; set; }
        public RowProperties Properties { get; private set; }
        internal VGridControl Grid { get; set; }

        internal void Changed()
        {
            if (Grid != null) Grid.RowChanged(this);
        }
    }

    public partial class EditorRow : BaseRow
    {
    }

    public partial class VGridRows : Collection<BaseRow>
    {
        private readonly VGridControl _grid;
        internal VGridRows(VGridControl grid) { _grid = grid; }

        public BaseRow this[string name] { get { return this.FirstOrDefault(r => r.Name == name); } }

        public void AddRange(BaseRow[] rows) { foreach (var row in rows) Add(row); }

        protected override void InsertItem(int index, BaseRow item)
        {
            item.Grid = _grid;
            base.InsertItem(index, item);
            _grid.Rebuild();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Grid = null;
            base.RemoveItem(index);
            _grid.Rebuild();
        }

        protected override void ClearItems()
        {
            foreach (var row in this) row.Grid = null;
            base.ClearItems();
            _grid.Rebuild();
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public partial class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, object value) { Row = row; Value = value; }
        public BaseRow Row { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>Rows of caption and editor, one under the other; an edit raises CellValueChanged.</summary>
    public partial class VGridControl : UserControl, ISupportInitialize
    {
        private readonly TableLayoutPanel _table;
        private readonly Dictionary<BaseRow, BaseEdit> _editors = new Dictionary<BaseRow, BaseEdit>();
        private bool _syncing;

        public VGridControl()
        {
            _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            Controls.Add(_table);
            Rows = new VGridRows(this);
            RepositoryItems = new RepositoryItemCollection();
        }

        public VGridRows Rows { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public object MenuManager { get; set; }

        public event CellValueChangedEventHandler CellValueChanged;

        public void BeginInit() { }
        public void EndInit() { }

        internal void Rebuild()
        {
            _table.SuspendLayout();
            _table.Controls.Clear();
            _editors.Clear();
            _table.RowStyles.Clear();
            _table.RowCount = Rows.Count + 1;
            int index = 0;
            foreach (var row in Rows)
            {
                _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                _table.Controls.Add(new Label { Text = row.Properties.Caption ?? row.Name, AutoSize = true, Anchor = AnchorStyles.Left }, 0, index);
                {
                    var editor = row.Properties.RowEdit != null ? row.Properties.RowEdit.CreateEditor() : new TextEdit();
                    if (row.Properties.RowEdit != null) editor.UseProperties(row.Properties.RowEdit);
                    editor.Dock = DockStyle.Fill;
                    _editors[row] = editor;
                    ShowRow(row);
                    var current = row;
                    editor.EditValueChanged += (s, e) =>
                    {
                        if (_syncing) return;
                        current.Properties.SetFromEditor(editor.EditValue);
                        if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(current, editor.EditValue));
                    };
                    _table.Controls.Add(editor, 1, index);
                }
                index++;
            }
            _table.ResumeLayout();
        }

        internal void RowChanged(BaseRow row)
        {
            if (_editors.ContainsKey(row)) ShowRow(row);
        }

        private void ShowRow(BaseRow row)
        {
            var editor = _editors[row];
            _syncing = true;
            try
            {
                editor.EditValue = row.Properties.Value;
                editor.Enabled = !row.Properties.ReadOnly && (row.Properties.RowEdit == null || !row.Properties.RowEdit.ReadOnly);
            }
            finally { _syncing = false; }
        }
    }
}
