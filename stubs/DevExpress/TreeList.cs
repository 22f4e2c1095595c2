// Stand-in for the DevExpress WinForms suite (DevExpress.XtraTreeList): TreeList shows its nodes in
// a Windows Forms TreeView. Nodes come from a DataSource implementing TreeList.IVirtualTreeListData
// (children asked node by node, one level ahead of what is shown) or a list of records. A node's text
// is the values of the visible columns. Only members the project uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class VirtualTreeGetChildNodesInfo
    {
        public VirtualTreeGetChildNodesInfo(object node) { Node = node; }
        public object Node { get; private set; }
        public IList Children { get; set; }
    }

    public partial class VirtualTreeGetCellValueInfo
    {
        public VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; }
        public object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellData { get; set; }
    }

    public partial class VirtualTreeSetCellValueInfo
    {
        public VirtualTreeSetCellValueInfo(object node, TreeListColumn column, object oldCellData, object newCellData) { Node = node; Column = column; OldCellData = oldCellData; NewCellData = newCellData; }
        public object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object OldCellData { get; private set; }
        public object NewCellData { get; private set; }
        public bool Cancel { get; set; }
    }

    public partial class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public partial class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public partial class GetSelectImageEventArgs : NodeEventArgs
    {
        public GetSelectImageEventArgs(TreeListNode node, int imageIndex, bool focusedNode) : base(node) { NodeImageIndex = imageIndex; FocusedNode = focusedNode; }
        public int NodeImageIndex { get; set; }
        public bool FocusedNode { get; private set; }
    }

    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);

    public partial class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) : base(node) { CanExpand = true; }
        public bool CanExpand { get; set; }
    }

    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public partial class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node) { CanCollapse = true; }
        public bool CanCollapse { get; set; }
    }

    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public partial class CustomDrawNodeCellEventArgs : EventArgs
    {
        public CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, object cellValue, string cellText, AppearanceObject appearance)
        {
            Node = node; Column = column; CellValue = cellValue; CellText = cellText; Appearance = appearance;
        }

        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string CellText { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public partial class TreeListOptionsBehavior
    {
        /// <summary>
        /// Editable and ReadOnly are stored but never read in this stub. A check box click still
        /// raises ShowingEditor and stores the value. The suite opens no editor when Editable is
        /// false or ReadOnly is true.
        /// </summary>
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public partial class TreeListOptionsView
    {
        /// <summary>
        /// ShowHorzLines, ShowVertLines and ShowIndicator have no effect in this stub, while the
        /// suite draws grid lines and the indicator column from them. ShowCheckBoxes is read,
        /// through CheckColumnShown, and turns on the TreeView's check boxes.
        /// </summary>
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
    }

    public partial class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        /// <summary>
        /// MultiSelect has no effect here, since the TreeView selects one node at a time. In the
        /// suite it lets several nodes be selected.
        /// </summary>
        public bool MultiSelect { get; set; }
    }

    public partial class TreeListAppearanceCollection
    {
        /// <summary>
        /// FocusedRow and Row are never applied to the nodes in this stub. The suite paints rows
        /// with these appearances.
        /// </summary>
        public TreeListAppearanceCollection() { FocusedRow = new AppearanceObject(); Row = new AppearanceObject(); }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject Row { get; private set; }
    }

    /// <summary>A tree of nodes with columns, shown in a TreeView.</summary>
    public partial class TreeList : UserControl, ISupportInitialize
    {
        /// <summary>A data source that hands the tree its nodes' children and cell values.</summary>
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        private readonly TreeView _view;
        private object _dataSource;
        private object _selectImageList;
        private int _nextId;
        private int _updateCount;
        private bool _dirty;
        private bool _initializing;
        private TreeListNode _focusedNode;

        public TreeList()
        {
            _view = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true };
            Controls.Add(_view);
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsView = new TreeListOptionsView();
            OptionsSelection = new TreeListOptionsSelection();
            Appearance = new TreeListAppearanceCollection();
            RepositoryItems = new RepositoryItemCollection();
            _view.BeforeExpand += ViewBeforeExpand;
            _view.AfterExpand += (s, e) => AfterToggle(e.Node, true);
            _view.BeforeCollapse += ViewBeforeCollapse;
            _view.AfterCollapse += (s, e) => AfterToggle(e.Node, false);
            _view.AfterSelect += (s, e) => SetFocused(e.Node == null ? null : e.Node.Tag as TreeListNode);
            _view.BeforeCheck += ViewBeforeCheck;
            _view.KeyUp += (s, e) => OnKeyUp(e);
            _view.KeyDown += (s, e) => OnKeyDown(e);
            _view.MouseUp += (s, e) => { OnMouseUp(e); if (e.Button == MouseButtons.Right) RaisePopupMenuShowing(e.Location); };
            _view.MouseDown += (s, e) => OnMouseDown(e);
            // The suite draws the cells from the data each time: values changed elsewhere (003's grid) show here.
            _view.MouseEnter += (s, e) => Refresh();
            _view.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) _view.SelectedNode = e.Node; };
            _view.Click += (s, e) => OnClick(e);
            _view.DoubleClick += (s, e) => OnDoubleClick(e);
        }

        public TreeListColumnCollection Columns { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListOptionsBehavior OptionsBehavior { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }
        public TreeListOptionsSelection OptionsSelection { get; private set; }
        public TreeListAppearanceCollection Appearance { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        /// <summary>
        /// MenuManager is stored but never read in this stub.
        /// </summary>
        public object MenuManager { get; set; }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event GetSelectImageEventHandler GetSelectImage;
        public event BeforeExpandEventHandler BeforeExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CancelEventHandler ShowingEditor;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public object SelectImageList
        {
            get { return _selectImageList; }
            set { _selectImageList = value; _view.ImageList = ImageCollection.AsImageList(value); }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                var old = _dataSource as IBindingList;
                if (old != null) old.ListChanged -= DataListChanged;
                _dataSource = value;
                var list = value as IBindingList;
                if (list != null) list.ListChanged += DataListChanged;
                RefreshDataSource();
            }
        }

        public TreeListNode FocusedNode
        {
            get { return _focusedNode; }
            set { SetFocusedNode(value); }
        }

        /// <summary>
        /// In this stub the focused column is the first visible column in collection order,
        /// whatever cell the user clicked. The suite tracks the column of the focused cell.
        /// </summary>
        public TreeListColumn FocusedColumn { get { return Columns.FirstOrDefault(c => c.Visible); } }

        public void SetFocusedNode(TreeListNode node)
        {
            if (node != null && node.TreeList == this)
            {
                node.EnsureVisible();
                _view.SelectedNode = node.ViewNode;
            }
            SetFocused(node);
        }

        public void BeginInit() { _initializing = true; }
        public void EndInit() { _initializing = false; }
        public void BeginUpdate() { _updateCount++; _view.BeginUpdate(); }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            _view.EndUpdate();
            if (_updateCount == 0 && _dirty) RefreshDataSource();
        }

        /// <summary>
        /// BeginSort, EndSort and PostEditor do nothing in this stub, which has no sorting and no
        /// in-place editors. In the suite, PostEditor writes the active editor's value to the data
        /// and EndSort re-sorts the nodes.
        /// </summary>
        public void BeginSort() { }
        public void EndSort() { }
        public void PostEditor() { }
        public void ExpandAll() { foreach (var node in Nodes.ToList()) node.ExpandAll(); }

        /// <summary>Builds the nodes again from the data source; Ids are handed out anew in tree order.</summary>
        public void RefreshDataSource()
        {
            if (_updateCount > 0) { _dirty = true; return; }
            _dirty = false;
            var oldFocused = _focusedNode;
            _view.BeginUpdate();
            try
            {
                // The old nodes go: Mono's TreeView would keep the selected one (and focus it again below).
                _view.SelectedNode = null;
                Nodes.ClearCore();
                _nextId = 0;
                if (_dataSource != null)
                {
                    IList roots = null;
                    var data = _dataSource as IVirtualTreeListData;
                    if (data != null)
                    {
                        var info = new VirtualTreeGetChildNodesInfo(_dataSource);
                        data.VirtualTreeGetChildNodes(info);
                        roots = info.Children;
                    }
                    if (roots == null) roots = ListBindingHelper.GetList(_dataSource) as IList;
                    if (roots != null)
                        foreach (var record in roots) Nodes.AddCore(new TreeListNode(this, record));
                }
            }
            finally { _view.EndUpdate(); }
            if (oldFocused != null) SetFocused(null);
            // As after loading, the first node takes the focus.
            if (_view.SelectedNode == null && Nodes.Count > 0) SetFocusedNode(Nodes[0]);
            else if (_view.SelectedNode != null) SetFocused(_view.SelectedNode.Tag as TreeListNode);
        }


        public override void Refresh()
        {
            foreach (var node in AllNodes()) node.RefreshCells();
            base.Refresh();
        }

        public object GetDataRecordByNode(TreeListNode node) { return node == null ? null : node.Record; }

        public TreeListNode FindNodeByID(int id) { return AllNodes().FirstOrDefault(n => n.Id == id); }



        /// <summary>All nodes created so far, in tree order.</summary>
        internal IEnumerable<TreeListNode> AllNodes()
        {
            var stack = new Stack<TreeListNode>(Nodes.Reverse());
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                yield return node;
                foreach (var child in node.CreatedNodes.AsEnumerable().Reverse()) stack.Push(child);
            }
        }

        internal int NextId() { return _nextId++; }
        internal TreeView View { get { return _view; } }

        /// <summary>The children a record has, from the record itself or the data source.</summary>
        internal IList GetChildRecords(object record)
        {
            var data = record as IVirtualTreeListData ?? _dataSource as IVirtualTreeListData;
            if (data == null || record == null) return null;
            var info = new VirtualTreeGetChildNodesInfo(record);
            data.VirtualTreeGetChildNodes(info);
            return info.Children;
        }

        internal object GetCellValue(TreeListNode node, TreeListColumn column)
        {
            var data = node.Record as IVirtualTreeListData ?? _dataSource as IVirtualTreeListData;
            if (data != null)
            {
                var info = new VirtualTreeGetCellValueInfo(node.Record, column);
                data.VirtualTreeGetCellValue(info);
                return info.CellData;
            }
            var property = column.FieldName == null ? null : TypeDescriptor.GetProperties(node.Record)[column.FieldName];
            return property == null ? null : property.GetValue(node.Record);
        }

        internal void SetCellValue(TreeListNode node, TreeListColumn column, object value)
        {
            var data = node.Record as IVirtualTreeListData ?? _dataSource as IVirtualTreeListData;
            if (data != null) data.VirtualTreeSetCellValue(new VirtualTreeSetCellValueInfo(node.Record, column, GetCellValue(node, column), value));
            else
            {
                var property = column.FieldName == null ? null : TypeDescriptor.GetProperties(node.Record)[column.FieldName];
                if (property != null) property.SetValue(node.Record, value);
            }
            node.RefreshCells();
        }

        /// <summary>The node's text: its visible columns' values (CustomDrawNodeCell may change them).</summary>
        internal string GetNodeText(TreeListNode node)
        {
            var texts = new List<string>();
            var columns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            if (columns.Count == 0 && Columns.Count > 0) columns.Add(Columns[0]);
            foreach (var column in columns)
            {
                if (column.ColumnEdit is RepositoryItemCheckEdit) continue;
                var value = GetCellValue(node, column);
                string text = column.Format.Format(value);
                // CustomDrawNodeCell is raised here when the node's text is built, not at each
                // paint as in the suite. Only CellText and the appearance's fore color are used,
                // and Handled is ignored.
                if (CustomDrawNodeCell != null)
                {
                    var e = new CustomDrawNodeCellEventArgs(node, column, value, text, new AppearanceObject());
                    CustomDrawNodeCell(this, e);
                    text = e.CellText;
                    if (e.Appearance.Options.UseForeColor && node.ViewNode != null) node.ViewNode.ForeColor = e.Appearance.ForeColor;
                }
                if (!string.IsNullOrEmpty(text)) texts.Add(text);
            }
            return string.Join("   ", texts);
        }

        internal void ApplyImage(TreeListNode node)
        {
            if (GetSelectImage == null) return;
            // GetSelectImage is raised only when a node is shown or toggled, not at each paint as
            // in the suite. The call with FocusedNode false sets the normal image, and the call
            // with FocusedNode true sets the image shown when the node is selected.
            var e = new GetSelectImageEventArgs(node, node.ViewNode.ImageIndex, false);
            GetSelectImage(this, e);
            node.ViewNode.ImageIndex = e.NodeImageIndex;
            var focused = new GetSelectImageEventArgs(node, e.NodeImageIndex, true);
            GetSelectImage(this, focused);
            node.ViewNode.SelectedImageIndex = focused.NodeImageIndex;
        }

        internal bool CheckColumnShown
        {
            get { return OptionsView.ShowCheckBoxes || Columns.Any(c => c.Visible && c.ColumnEdit is RepositoryItemCheckEdit); }
        }

        private void SetFocused(TreeListNode node)
        {
            if (node == _focusedNode) return;
            var old = _focusedNode;
            _focusedNode = node;
            if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, node));
        }

        private void DataListChanged(object sender, ListChangedEventArgs e)
        {
            if (_initializing) return;
            if (_updateCount > 0) _dirty = true;
            else RefreshDataSource();
        }

        private void ViewBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node.Tag as TreeListNode;
            if (node == null) return;
            var args = new BeforeExpandEventArgs(node);
            if (BeforeExpand != null) BeforeExpand(this, args);
            if (!args.CanExpand) { e.Cancel = true; return; }
            node.CreateChildren();
        }

        private void ViewBeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node.Tag as TreeListNode;
            if (node == null) return;
            var args = new BeforeCollapseEventArgs(node);
            if (BeforeCollapse != null) BeforeCollapse(this, args);
            if (!args.CanCollapse) e.Cancel = true;
        }

        private void AfterToggle(TreeNode viewNode, bool expanded)
        {
            var node = viewNode.Tag as TreeListNode;
            if (node == null) return;
            ApplyImage(node);
            if (expanded && AfterExpand != null) AfterExpand(this, new NodeEventArgs(node));
            if (!expanded && AfterCollapse != null) AfterCollapse(this, new NodeEventArgs(node));
        }

        /// <summary>A click on a node's check box: ShowingEditor, then the check column's edit events; the value is stored.</summary>
        private void ViewBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node.Tag as TreeListNode;
            if (node == null || node.Syncing) return;
            e.Cancel = true;
            SetFocusedNode(node);
            var showing = new CancelEventArgs();
            if (ShowingEditor != null) ShowingEditor(this, showing);
            if (showing.Cancel) return;
            var column = Columns.FirstOrDefault(c => c.ColumnEdit is RepositoryItemCheckEdit);
            // The cell's edit: the check column's events get it as sender, holding the new value.
            using (var editor = new DevExpress.XtraEditors.CheckEdit())
            {
                Action<object> store = value =>
                {
                    editor.EditValue = value;
                    if (column != null) SetCellValue(node, column, value);
                    node.Checked = Equals(value, true);
                };
                if (column != null) column.ColumnEdit.EditCell(editor, GetCellValue(node, column), !e.Node.Checked, store);
                else store(!e.Node.Checked);
            }
        }

        /// <summary>What lies at a point: a node's cell, its expand button or nothing.</summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var hit = _view.HitTest(point);
            var info = new TreeListHitInfo { Node = hit.Node == null ? null : hit.Node.Tag as TreeListNode };
            if (info.Node != null)
            {
                switch (hit.Location)
                {
                    case TreeViewHitTestLocations.PlusMinus: info.HitInfoType = HitInfoType.Button; break;
                    case TreeViewHitTestLocations.StateImage: info.HitInfoType = HitInfoType.NodeCheckBox; break;
                    case TreeViewHitTestLocations.Image: info.HitInfoType = HitInfoType.SelectImage; break;
                    case TreeViewHitTestLocations.Label: info.HitInfoType = HitInfoType.Cell; break;
                    default: info.HitInfoType = HitInfoType.Row; break;
                }
                // Column is always FocusedColumn here, not the column under the point as in the
                // suite. Outside any node the type stays None, and this stub never reports Empty,
                // StateImage or Column.
                info.Column = FocusedColumn;
            }
            return info;
        }

        private void RaisePopupMenuShowing(Point location)
        {
            if (PopupMenuShowing == null) return;
            var hit = _view.GetNodeAt(location);
            var node = hit == null ? null : hit.Tag as TreeListNode;
            var menu = node != null ? new DevExpress.XtraTreeList.Menu.TreeListNodeMenu(this) { Node = node } : new DevExpress.XtraTreeList.Menu.TreeListMenu(this);
            var e = new PopupMenuShowingEventArgs(menu, location);
            PopupMenuShowing(this, e);
            if (e.Allow && menu.Items.Count > 0) menu.Show(_view, location);
        }
    }

    public enum HitInfoType { None, Empty, Cell, Button, NodeCheckBox, SelectImage, StateImage, Row, Column }

    public partial class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
    }

    public partial class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.XtraTreeList.Menu.TreeListMenu menu, Point point) { Menu = menu; Point = point; Allow = true; }
        public DevExpress.XtraTreeList.Menu.TreeListMenu Menu { get; private set; }
        public Point Point { get; private set; }
        public bool Allow { get; set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>The context menu of a tree list; entries added in PopupMenuShowing are shown.</summary>
    public partial class TreeListMenu : DevExpress.Utils.Menu.DXPopupMenu
    {
        public TreeListMenu(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
    }

    /// <summary>The context menu of a node.</summary>
    public partial class TreeListNodeMenu : TreeListMenu
    {
        public TreeListNodeMenu(TreeList treeList) : base(treeList) { }
        public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; internal set; }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public partial class TreeListColumn
    {
        private bool _visible;
        private int _visibleIndex = -1;

        public TreeListColumn() { OptionsColumn = new TreeListOptionsColumn(); Format = new FormatInfo(); AppearanceCell = new AppearanceObject(); }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public object Tag { get; set; }
        public TreeList TreeList { get; internal set; }
        public TreeListOptionsColumn OptionsColumn { get; private set; }
        public FormatInfo Format { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public RepositoryItem ColumnEdit { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public int SortIndex { get; set; } = -1;
        public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }

        public bool Visible
        {
            get { return _visible; }
            // Showing a hidden column gives it VisibleIndex 0 in this stub, so several such
            // columns share that index and keep their collection order in GetNodeText. The suite
            // places a newly shown column after the visible ones.
            set { _visible = value; if (value && _visibleIndex < 0) _visibleIndex = 0; if (!value) _visibleIndex = -1; }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set { _visibleIndex = value; _visible = value >= 0; }
        }
    }

    public partial class TreeListColumnCollection : OwnedCollection<TreeListColumn>
    {
        private readonly TreeList _owner;
        internal TreeListColumnCollection(TreeList owner) { _owner = owner; }

        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public TreeListColumn ColumnByFieldName(string fieldName) { return this.FirstOrDefault(c => c.FieldName == fieldName); }

        public TreeListColumn Add()
        {
            var column = new TreeListColumn();
            Add(column);
            return column;
        }

        internal override void Attach(TreeListColumn item) { item.TreeList = _owner; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>The child nodes of a node (or the roots); children from the data source are made when first needed.</summary>
    public partial class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeList _treeList;
        private readonly TreeListNode _parent;
        private readonly List<TreeListNode> _nodes = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode parent) { _treeList = treeList; _parent = parent; }

        private List<TreeListNode> Items
        {
            get { if (_parent != null) _parent.CreateChildren(); return _nodes; }
        }

        internal List<TreeListNode> Created { get { return _nodes; } }

        public int Count { get { return Items.Count; } }
        public TreeListNode this[int index] { get { return Items[index]; } }
        public TreeListNode ParentNode { get { return _parent; } }
        public TreeList TreeList { get { return _treeList; } }

        public int IndexOf(TreeListNode node) { return Items.IndexOf(node); }

        public void Remove(TreeListNode node)
        {
            if (!Items.Remove(node)) return;
            node.ViewNode.Remove();
        }

        public void Clear()
        {
            foreach (var node in Items.ToList()) Remove(node);
        }

        internal void ClearCore()
        {
            _nodes.Clear();
            if (_parent == null) _treeList.View.Nodes.Clear();
            else _parent.ViewNode.Nodes.Clear();
        }

        internal void AddCore(TreeListNode node) { InsertCore(_nodes.Count, node); }

        internal void InsertCore(int index, TreeListNode node)
        {
            node.ParentNode = _parent;
            _nodes.Insert(index, node);
            var viewNodes = _parent == null ? _treeList.View.Nodes : _parent.ViewNode.Nodes;
            viewNodes.Insert(index, node.ViewNode);
            node.Show();
        }

        public IEnumerator<TreeListNode> GetEnumerator() { return Items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A node of a TreeList: a data record shown as a TreeView node.</summary>
    public partial class TreeListNode
    {
        private const string Placeholder = "\u0001";
        private IList _childRecords;
        private bool _childrenAsked;
        private bool _childrenCreated;

        internal TreeListNode(TreeList treeList, object record)
        {
            TreeList = treeList;
            Record = record;
            Id = treeList.NextId();
            Nodes = new TreeListNodes(treeList, this);
            ViewNode = new TreeNode { Tag = this };
        }

        public int Id { get; private set; }
        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; private set; }
        public object Tag { get; set; }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
        public bool HasChildren { get { return _childrenCreated ? Nodes.Created.Count > 0 : ChildRecords.Count > 0; } }
        public TreeListNode NextNode
        {
            get
            {
                var siblings = ParentNode == null ? TreeList.Nodes : ParentNode.Nodes;
                int index = siblings.IndexOf(this);
                return index >= 0 && index + 1 < siblings.Count ? siblings[index + 1] : null;
            }
        }
        public TreeListNode PrevNode
        {
            get
            {
                var siblings = ParentNode == null ? TreeList.Nodes : ParentNode.Nodes;
                int index = siblings.IndexOf(this);
                return index > 0 ? siblings[index - 1] : null;
            }
        }

        internal object Record { get; private set; }
        internal TreeNode ViewNode { get; private set; }
        internal bool Syncing { get; private set; }

        public bool Expanded
        {
            get { return ViewNode.IsExpanded; }
            set { if (value) { CreateChildren(); ViewNode.Expand(); } else ViewNode.Collapse(); }
        }

        public bool Selected
        {
            get { return TreeList.FocusedNode == this; }
            set { if (value) TreeList.SetFocusedNode(this); }
        }

        public bool Visible
        {
            get { return ViewNode.TreeView != null; }
            // The setter ignores its value in this stub, so a node cannot be hidden, while in the
            // suite Visible = false hides it. The getter only says whether the view node is
            // attached to a TreeView.
            set { }
        }

        public bool Checked
        {
            get { return ViewNode.Checked; }
            set { Syncing = true; try { ViewNode.Checked = value; } finally { Syncing = false; } }
        }

        public CheckState CheckState
        {
            get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
            // Indeterminate is stored as checked here, because the view node holds only true or
            // false. The suite keeps all three states.
            set { Checked = value != CheckState.Unchecked; }
        }

        public int ImageIndex { get { return ViewNode.ImageIndex; } set { ViewNode.ImageIndex = value; } }

        /// <summary>A cell by column, column index or field name.</summary>
        public object this[object columnId]
        {
            get { return GetValue(ToColumn(columnId)); }
            set { SetValue(ToColumn(columnId), value); }
        }

        private TreeListColumn ToColumn(object columnId)
        {
            if (columnId is TreeListColumn) return (TreeListColumn)columnId;
            if (columnId is int) return (int)columnId >= 0 && (int)columnId < TreeList.Columns.Count ? TreeList.Columns[(int)columnId] : null;
            return TreeList.Columns.ColumnByFieldName(columnId as string);
        }

        public object GetValue(TreeListColumn column) { return column == null ? null : TreeList.GetCellValue(this, column); }
        public object GetValue(string fieldName) { return GetValue(TreeList.Columns.ColumnByFieldName(fieldName)); }
        public object GetValue(int columnIndex) { return columnIndex >= 0 && columnIndex < TreeList.Columns.Count ? GetValue(TreeList.Columns[columnIndex]) : null; }
        public void SetValue(TreeListColumn column, object value) { if (column != null) TreeList.SetCellValue(this, column, value); }
        public void SetValue(string fieldName, object value) { SetValue(TreeList.Columns.ColumnByFieldName(fieldName), value); }
        public void SetValue(int columnIndex, object value) { if (columnIndex >= 0 && columnIndex < TreeList.Columns.Count) SetValue(TreeList.Columns[columnIndex], value); }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (var child in Nodes) if (child.HasChildren) child.ExpandAll();
        }


        private IList ChildRecords
        {
            get
            {
                if (!_childrenAsked)
                {
                    _childrenAsked = true;
                    _childRecords = TreeList.GetChildRecords(Record);
                    var list = _childRecords as IBindingList;
                    if (list != null) list.ListChanged += ChildListChanged;
                }
                return _childRecords ?? (IList)new object[0];
            }
        }

        /// <summary>Makes the child nodes from the data source (once).</summary>
        internal void CreateChildren()
        {
            if (_childrenCreated) return;
            _childrenCreated = true;
            var records = ChildRecords;
            ViewNode.Nodes.Clear();
            foreach (var record in records) Nodes.AddCore(new TreeListNode(TreeList, record));
        }

        /// <summary>The record's child list changed: a child node is added or removed in step, else they are made again.</summary>
        private void ChildListChanged(object sender, ListChangedEventArgs e)
        {
            // A node no longer in the tree stops following the list.
            if (ViewNode.TreeView == null) { ((IBindingList)sender).ListChanged -= ChildListChanged; return; }
            if (!_childrenCreated) { ViewNode.Nodes.Clear(); Show(); }
            else if (e.ListChangedType == ListChangedType.ItemAdded) Nodes.InsertCore(e.NewIndex, new TreeListNode(TreeList, ChildRecords[e.NewIndex]));
            else if (e.ListChangedType == ListChangedType.ItemDeleted) Nodes.Remove(Nodes[e.NewIndex]);
            else if (e.ListChangedType == ListChangedType.ItemChanged) Nodes[e.NewIndex].RefreshCells();
            else
            {
                Nodes.ClearCore();
                _childrenCreated = false;
                CreateChildren();
            }
        }

        internal List<TreeListNode> CreatedNodes { get { return Nodes.Created; } }

        /// <summary>Sets text, check mark, image and the expand button (a placeholder child until expanded).</summary>
        internal void Show()
        {
            TreeList.View.CheckBoxes = TreeList.CheckColumnShown;
            RefreshCells();
            TreeList.ApplyImage(this);
            if (!_childrenCreated && ChildRecords.Count > 0) ViewNode.Nodes.Add(new TreeNode(Placeholder));
        }

        /// <summary>Shows the node's cells as the data holds them: the text and the check mark.</summary>
        internal void RefreshCells()
        {
            ViewNode.Text = TreeList.GetNodeText(this);
            var column = TreeList.Columns.FirstOrDefault(c => c.ColumnEdit is RepositoryItemCheckEdit);
            if (column != null) Checked = Equals(GetValue(column), true);
        }

        internal void EnsureVisible()
        {
            for (var parent = ParentNode; parent != null; parent = parent.ParentNode) parent.Expanded = true;
        }
    }
}
