using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraTreeList;
using static DevExpress.XtraTreeList.TreeList;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    /// <summary>
    /// Liste der Verzeichnis- und Datei-Nodes einer Ebene; Datenquelle der virtuellen Treeliste und des Datei-Grids.
    /// </summary>
    public class TreeListNodeFileSystemItems : BindingList<TreeListNodeFileSystemItem>, IVirtualTreeListData
    {
        /// <summary>
        /// False zeigt in der Treeliste nur Verzeichnisse (die Dateien stehen dann im Grid).
        /// </summary>
        public static bool ShowFiles { get; set; } = true;

        /// <summary>
        /// Bricht das Laden der Unterknoten auf allen Ebenen ab, solange es gesetzt ist.
        /// </summary>
        public static bool CancelLoading { get; set; } = false;

        private BackgroundWorker _loadChildrenWorker;

        /// <summary>
        /// Lädt die Unterknoten eines Nodes im Hintergrund; Argument LoadChildrenWorkerArgs, Ergebnis object[] { Node, ok }.
        /// </summary>
        public BackgroundWorker LoadChildrenWorker
        {
            get
            {
                if (_loadChildrenWorker == null)
                {
                    _loadChildrenWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
                    _loadChildrenWorker.DoWork += LoadChildrenWorker_DoWork;
                }
                return _loadChildrenWorker;
            }
        }

        protected override void InsertItem(int index, TreeListNodeFileSystemItem item)
        {
            item.Owner = this;

            base.InsertItem(index, item);
        }

        private static void LoadChildrenWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadChildrenWorkerArgs args = (LoadChildrenWorkerArgs)e.Argument;
            bool ok = true;
            if (args.ForceReload || !args.Node.ChildrenLoaded)
            {
                ok = args.Node.RefreshData(args.LoadMode);
            }

            if (((BackgroundWorker)sender).CancellationPending || !ok)
            {
                e.Cancel = true;
            }
            else
            {
                e.Result = new object[] { args.Node, ok };
            }
        }

        #region Implementation of IVirtualTreeListData

        void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            var record = info.Node as TreeListNodeFileSystemItem;
            if (record != null)
            {
                info.CellData = record.GetColumnData(info.Column.FieldName);
            }
        }

        void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            var record = info.Node as TreeListNodeFileSystemItem;
            if (record != null && record.Children != null)
            {
                info.Children = ShowFiles ? (IList)record.Children : record.Children.OfType<TreeListNodeFileSystemDir>().ToList();
            }
        }

        void IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            var record = info.Node as TreeListNodeFileSystemItem;
            if (record != null && info.NewCellData is bool)
            {
                record.SetColumnData(info.NewCellData);
            }
        }

        #endregion

        /// <summary>
        /// Auftrag an den LoadChildrenWorker: Node, Lademodus und ob auch schon geladene Unterknoten neu gelesen werden.
        /// </summary>
        public class LoadChildrenWorkerArgs
        {
            public TreeListNodeFileSystemItem Node { get; private set; }
            public TreeListNodeFileSystemItem.ChildrenLoadMode LoadMode { get; private set; }
            public bool ForceReload { get; private set; }

            public LoadChildrenWorkerArgs(TreeListNodeFileSystemItem node, TreeListNodeFileSystemItem.ChildrenLoadMode loadMode, bool forceReload)
            {
                Node = node;
                LoadMode = loadMode;
                ForceReload = forceReload;
            }
        }
    }
}
