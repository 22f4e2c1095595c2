/*
 * Shows log files in two panes: a tree of plugin folders and their files on the left, and on the
 * right either a read-only text view of the chosen file or a history control. The tree is filled
 * from two providers on Application.Instance, the local LogfileProvider and the
 * GlobalLogfileProvider, into TreeItemLogfiles, which becomes the tree's data source on Load.
 * Every LogfileInfo listed is also kept in Logfiles, so a path taken from a node can be mapped
 * back to its info when the file is read. Moving focus, or pressing Up or Down, leads to
 * ShowLogNode, which either starts a read on one reusable BackgroundWorker or puts a
 * HistoryLogFilesUserControl into the right pane. LogProgressChanged is raised with a start flag
 * before each read and with an end flag after it, and toolbar buttons delete, reload or clear the
 * selected file or each file under a folder.
 */
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.LogManager;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Application = Dorrinex.EnterpriseManager.Foundation.Framework.Application;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// All handlers here run on the UI thread except _readWorker_DoWork, which runs on a
    /// thread-pool thread.
    /// </summary>
    public class UserControlLogfiles : DevExpress.XtraEditors.XtraUserControl
    {
        #region Private Variables

        /// <summary>
        /// When _initialPlugin is not empty and _initialType is not None, only that plugin and type
        /// are loaded. Otherwise every plugin and content type is loaded.
        /// </summary>
        string _initialPlugin;
        /// <summary>
        /// Both fields are set only by the second constructor. With the parameterless constructor
        /// _initialPlugin stays null, so Load and RefreshList take the full load.
        /// </summary>
        LogfileContentType _initialType;
        /// <summary>
        /// Created on demand by ShowLogNode for nodes without a path and for SQLite nodes. It is
        /// disposed and replaced when Panel2 holds some other control.
        /// </summary>
        HistoryLogFilesUserControl _historyLogFilesCtrl;

        /// <summary>
        /// Created on the first file read, with its DoWork and RunWorkerCompleted handlers attached
        /// once.
        /// </summary>
        BackgroundWorker _readWorker;
        /// <summary>
        /// Holds only the latest path chosen while a read runs, and each new choice overwrites it.
        /// Example: while file A is read, B and then C are selected; after A ends only C is read,
        /// and B is never read.
        /// </summary>
        string _pendingPath;

        /// <summary>
        /// Container for the bar manager, image collection and alert control created in
        /// InitializeComponent; Dispose releases it.
        /// </summary>
        private IContainer components;
        private BarManager barManager1;
        private Bar bar2;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private TreeList treeListLogfiles;
        private DevExpress.XtraEditors.MemoEdit memoEditContent;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnBezeichnung;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraBars.Alerter.AlertControl alertControl1;
        private ImageCollection imageCollectionTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDatum;
        private BarButtonItem barButtonItemLoeschen;
        private BarButtonItem barButtonItemRefresh;
        private BarButtonItem barButtonItemClear;

        #endregion 

        #region Public Properties

        /// <summary>
        /// Root collection bound as the tree's DataSource. RefreshList clears and refills it, and
        /// LoadLogFileTree adds one parent node per plugin and type.
        /// </summary>
        public TreeItemNodeLogfiles TreeItemLogfiles { get; set; }
        /// <summary>
        /// Holds every LogfileInfo added to the tree. SelectLogfile searches it by full name.
        /// </summary>
        public List<LogfileInfo> Logfiles { get; set; }

        /// <summary>
        /// StartProgress in the arguments is true when a file read or history load begins, and
        /// false when it ends.
        /// </summary>
        public event EventHandler<UI.LogfilesForm.LogProgressArgs> LogProgressChanged;

        #endregion

        #region Constructors

        public UserControlLogfiles()
        {
            // Creates the toolbar buttons and other controls that the progress handler and every
            // other handler in this class use.
            InitializeComponent();

            TreeItemLogfiles = new TreeItemNodeLogfiles();
            Logfiles = new List<LogfileInfo>();

            // Subscribed before any handler passed to the other constructor, so this one runs
            // first. It disables delete, refresh and clear while a log is loading.
            LogProgressChanged += UserControlLogfiles_LogProgressChanged;
        }

        private void UserControlLogfiles_LogProgressChanged(object sender, UI.LogfilesForm.LogProgressArgs e)
        {
            // A start event (StartProgress true) disables all three buttons, and an end event
            // enables them again.
            barButtonItemLoeschen.Enabled = barButtonItemRefresh.Enabled = barButtonItemClear.Enabled = !e.StartProgress;
        }

        public UserControlLogfiles(EventHandler<UI.LogfilesForm.LogProgressArgs> progressChangedHandler, string initialPlugin = "", LogfileContentType initialType = LogfileContentType.None)
            :this()
        {
            // With the default arguments, an empty plugin and None, every plugin is loaded. Both
            // values must be set for the filtered load.
            _initialPlugin = initialPlugin;
            _initialType = initialType;

            if (progressChangedHandler != null)
            {
                LogProgressChanged += progressChangedHandler;
            }
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// Builds one parent node for the plugin and type, with an empty path. Other handlers rely
        /// on that empty path to tell folder nodes from file nodes. The parent is added only if it
        /// has children, so plugins without files do not appear.
        /// </summary>
        private void LoadLogFileTree(string plugin, LogfileContentType contentType)
        {
            // The parent node gets the plugin name and empty path and date fields; its children
            // below get the file name, full path and both dates.
            TreeItemNodeLogfile parentNode = new TreeItemNodeLogfile(plugin, "", "", "", contentType);
            List<LogfileInfo> localLogfiles = Application.Instance.LogfileProvider.SelectLogfiles(plugin, contentType);
            foreach (LogfileInfo localLogfile in localLogfiles)
            {
                // Dates are written as day.month.year followed by 24-hour time with seconds.
                parentNode.Children.Add(new TreeItemNodeLogfile(localLogfile.Name, localLogfile.FullName, localLogfile.CreateDate.ToString("dd.MM.yyyy HH:mm:ss"), localLogfile.ModificationDate.ToString("dd.MM.yyyy HH:mm:ss"), contentType));
            }
            // Added to Logfiles so that SelectLogfile can find these files when one of their nodes
            // is read.
            Logfiles.AddRange(localLogfiles);
            if (Application.Instance.GlobalLogfileProvider.LogfileDirectories.ContainsKey(contentType))
            {
                // Global files are listed when the local provider has no directory for this type.
                // They are also listed when both paths, normalized to upper case, differ. When
                // both point to the same directory, this keeps each file from appearing twice.
                bool useGlobalLogfiles = !Application.Instance.LogfileProvider.LogfileDirectories.ContainsKey(contentType);
                if (!useGlobalLogfiles)
                {
                    // Both directories go through the same normalization, so paths that differ
                    // only in case or form compare equal.
                    string globalDirectory = AppTools.NormalizePathUpper(Application.Instance.GlobalLogfileProvider.LogfileDirectories[contentType], false);
                    string localDirectory = AppTools.NormalizePathUpper(Application.Instance.LogfileProvider.LogfileDirectories[contentType], false);
                    useGlobalLogfiles = (globalDirectory != localDirectory);
                }
                if (useGlobalLogfiles)
                {
                    // Global files are added under the same parent as the local ones, after them.
                    List<LogfileInfo> globalLogfiles = Application.Instance.GlobalLogfileProvider.SelectLogfiles(plugin, contentType);
                    foreach (LogfileInfo globalLogfile in globalLogfiles)
                    {
                        parentNode.Children.Add(new TreeItemNodeLogfile(globalLogfile.Name, globalLogfile.FullName, globalLogfile.CreateDate.ToString("dd.MM.yyyy HH:mm:ss"), globalLogfile.ModificationDate.ToString("dd.MM.yyyy HH:mm:ss"), contentType));
                    }
                    Logfiles.AddRange(globalLogfiles);
                }
            }
            // A plugin whose providers return no files adds nothing to the tree, though its name
            // is still recorded by the caller.
            if (parentNode.Children.Count > 0)
            {
                TreeItemLogfiles.Add(parentNode);
            }
        }

        private void BuildTree(List<LogfileInfo> logFiles, ref TreeItemNodeLogfile treeItem)
        {
        }

        /// <summary>
        /// pluginNames is shared across all content types. A folder name is loaded only with the
        /// first content type, in enum order, under which it turns up, and local folders are
        /// checked before global ones.
        /// </summary>
        private void LoadLogFileTree()
        {
            List<string> pluginNames = new List<string>();
            // A folder listed under two types keeps only the node built for the first type.
            // Example: if folder X appears under types A and then B, only A's files under X are
            // listed.
            foreach (LogfileContentType contentType in Enum.GetValues(typeof(LogfileContentType)))
            {
                // None is skipped because it stands for no type; it is also the value that selects
                // the full load.
                if (contentType != LogfileContentType.None)
                {
                    List<string> pluginFolderNames = Application.Instance.LogfileProvider.SelectPluginLogFolders(contentType);
                    // SelectPluginLogFolders may return null, in which case that provider is
                    // skipped for this type.
                    if (pluginFolderNames != null)
                    {
                        foreach (string pluginFolderName in pluginFolderNames)
                        {
                            if (!pluginNames.Contains(pluginFolderName))
                            {
                                pluginNames.Add(pluginFolderName);
                                // Builds the parent node and its children for this plugin and
                                // type, and adds the files to Logfiles.
                                LoadLogFileTree(pluginFolderName, contentType);
                            }
                        }
                    }
                    List<string> globalPluginFolderNames = Application.Instance.GlobalLogfileProvider.SelectPluginLogFolders(contentType);
                    // A global folder with the same name as a local one was already loaded above,
                    // so it is skipped here.
                    if (globalPluginFolderNames != null && globalPluginFolderNames.Any())
                    {
                        foreach (string globalPluginFolderName in globalPluginFolderNames)
                        {
                            if (!pluginNames.Contains(globalPluginFolderName))
                            {
                                pluginNames.Add(globalPluginFolderName);
                                LoadLogFileTree(globalPluginFolderName, contentType);
                            }
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Indices refer to imageCollectionTreeList. Nodes without a path get 3 when collapsed and
        /// 4 when expanded, and file nodes get 5.
        /// </summary>
        private void treeList1_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            // The as cast yields null for records of any other type, and such nodes keep their
            // default image.
            TreeItemNodeLogfile treeItem = treeListLogfiles.GetDataRecordByNode(e.Node) as TreeItemNodeLogfile;

            if (treeItem != null)
            {
                if (String.IsNullOrEmpty(treeItem.Path))
                {
                    // The expanded state is read each time the image is requested, so a folder's
                    // icon changes as it opens and closes.
                    if (e.Node.Expanded)
                        e.NodeImageIndex = 4;
                    else
                        e.NodeImageIndex = 3;
                }
                else
                {
                    // Every node with a path shows the same file icon, whatever its content type.
                    e.NodeImageIndex = 5;
                }
            }
        }

        public LogfileInfo SelectLogfile(string fullName)
        {
            // Matches by exact, case-sensitive string equality and returns null when nothing
            // matches. When the same path was added twice, the first entry, the local one, is
            // returned.
            return Logfiles.Where(item => item.FullName == fullName).FirstOrDefault();
        }

        public void RefreshList()
        {
            // BeginSort here is closed by EndSort in both branches below.
            treeListLogfiles.BeginSort();
            var oldFocusedNode = treeListLogfiles.FocusedNode;
            
            // With no focused node and no nodes at all, oldFocusedNode stays null and the tree is
            // loaded as on opening (below), with no focus to restore.
            if(oldFocusedNode == null && treeListLogfiles.Nodes.Count > 0)
            {
                // Falls back to the first root, so a tree with nodes but no focus still takes the
                // reload path and keeps a focus afterwards.
                oldFocusedNode = treeListLogfiles.Nodes[0];
            }
            
            if(oldFocusedNode != null)
            {
                var expandedNodes = new List<TreeListNode>();
                foreach (TreeListNode currentNode in treeListLogfiles.Nodes)
                {
                    if (currentNode.Expanded)
                    {
                        expandedNodes.Add(currentNode);
                    }
                }
                // The data source is cleared and refilled between BeginUpdate and EndUpdate, so
                // the tree does not redraw for each added node.
                treeListLogfiles.BeginUpdate();

                // The bound collection is emptied before loading, so parents are not added twice.
                TreeItemLogfiles.Clear();
                if(!String.IsNullOrWhiteSpace(_initialPlugin) && _initialType != LogfileContentType.None)
                {
                    LoadLogFileTree(this._initialPlugin, this._initialType);
                }
                else
                {
                    LoadLogFileTree();
                }

                treeListLogfiles.EndUpdate();
                treeListLogfiles.EndSort();

                // Every root is expanded after the reload, so the earlier expansion state is not
                // restored.
                foreach (TreeListNode node in treeListLogfiles.Nodes)
                {
                    // ExpandAll opens each root together with all of its descendants.
                    node.ExpandAll();
                }

                TreeListNode parentTreeListNode = null;
                TreeListNode remainingNode = null;

                // oldFocusedNode belongs to the tree before the reload, so its parent and itself
                // are looked up again by Id. If the node's Id is gone, the node at the same index
                // under the new parent is taken.
                if(oldFocusedNode.ParentNode != null)
                {
                    // The parent is expanded and focused first, so the node focused below is
                    // visible inside an open folder.
                    parentTreeListNode = treeListLogfiles.FindNodeByID(oldFocusedNode.ParentNode.Id);
                    if (parentTreeListNode != null)
                    {
                        parentTreeListNode.ExpandAll();
                        treeListLogfiles.SetFocusedNode(parentTreeListNode);
                    }
                }
                remainingNode = treeListLogfiles.FindNodeByID(oldFocusedNode.Id);
                if (remainingNode == null && oldFocusedNode.ParentNode != null)
                {
                    // The index comes from the old tree. Example: the old node was the third child
                    // (index 2), so the third child of the re-found parent is taken.
                    var nodeIndex = oldFocusedNode.ParentNode.Nodes.IndexOf(oldFocusedNode);
                    if (nodeIndex > -1 && parentTreeListNode != null)
                    {
                        remainingNode = parentTreeListNode.Nodes[nodeIndex];
                    }
                }

                if (remainingNode != null)
                {
                    // Focusing raises FocusedNodeChanged, which shows the content of the restored
                    // node.
                    treeListLogfiles.SetFocusedNode(remainingNode);
                }
            }
            else
            {
                // Runs the same load as the Load event, which also sets DataSource.
                PluginUserControlLogfiles_Load(this, EventArgs.Empty);
                treeListLogfiles.EndSort();
            }
        }

        /// <summary>
        /// Setting FocusedNode raises FocusedNodeChanged, which shows the first node's content.
        /// </summary>
        public void OpenFirstFolder()
        {
            // On an empty tree nothing is focused or shown.
            if (treeListLogfiles.Nodes.Count > 0)
            {
                treeListLogfiles.FocusedNode = treeListLogfiles.Nodes[0];
                if (treeListLogfiles.FocusedNode != null)
                {
                    if (this.treeListLogfiles.FocusedNode.HasChildren)
                    {
                        // Expanding the first root makes its files visible right away.
                        this.treeListLogfiles.FocusedNode.Expanded = true;
                    }
                }
            }
        }

        public void SelectLatestLog(string plugin)
        {
        }

        #endregion

        /// <summary>
        /// The tree is filled before DataSource is set, so the tree list binds to a list that is
        /// already loaded.
        /// </summary>
        private void PluginUserControlLogfiles_Load(object sender, EventArgs e)
        {
            // Uses the same rule as RefreshList: both initial values must be set for the filtered
            // load.
            if (!String.IsNullOrEmpty(this._initialPlugin) && _initialType != LogfileContentType.None)
            {
                LoadLogFileTree(this._initialPlugin, _initialType);
            }
            else
            {
                LoadLogFileTree();
            }
            // Setting DataSource here, after the tree is filled, binds the list in its complete
            // state.
            treeListLogfiles.DataSource = TreeItemLogfiles;
        }

        /// <summary>
        /// Only nodes with a path can be deleted. The tree node is removed only when Delete returns
        /// true. A writer that does not allow deletion is offered a clear instead.
        /// </summary>
        private void barButtonItemLoeschen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Answering No leaves everything unchanged.
            if (System.Windows.Forms.MessageBox.Show("Wollen Sie das Protokoll wirklich löschen?", "Protokoll löschen", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                TreeItemNodeLogfile selectedItem = treeListLogfiles.GetDataRecordByNode(treeListLogfiles.FocusedNode) as TreeItemNodeLogfile;

                if (selectedItem != null && !String.IsNullOrEmpty(selectedItem.Path))
                {
                    // The writer class is chosen from the node's content type through
                    // GetTypeFromContentType.
                    ILogfileWriter writer = Application.Instance.LogfileProvider.CreateNewLogfileWriter(selectedItem.Path, Application.Instance.LogfileProvider.GetTypeFromContentType(selectedItem.ContentType), selectedItem.ContentType);
                    if (writer.AllowDelete)
                    {
                        if (writer.Delete())
                        {
                            // The node is removed from its parent's child list; file nodes always
                            // sit under a plugin node built by LoadLogFileTree.
                            this.treeListLogfiles.FocusedNode.ParentNode.Nodes.Remove(treeListLogfiles.FocusedNode);
                            // Removes every entry with that path, so a path listed by both
                            // providers is dropped both times.
                            Logfiles.RemoveAll(logfile => logfile.FullName == selectedItem.Path);
                        }
                    }
                    else if(MessageBox.Show("Diese Protokolldatei kann nicht gelöscht werden, möchten sie Sie stattdessen leeren?", "Nicht löschbar", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Clearing keeps the file and its tree node.
                        writer.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the focused node again when Up or Down is released. Folder nodes are skipped here.
        /// </summary>
        private void treeListLogfiles_KeyUp(object sender, KeyEventArgs e)
        {
            //Down and Up Arrow Keys
            if (e.KeyValue == (int)Keys.Down || e.KeyValue == (int)Keys.Up)
            {
                var treeList = sender as TreeList;
                if (treeList != null)
                {
                    if (treeList.FocusedNode != null)
                    {
                        TreeItemNodeLogfile selectedItem = this.treeListLogfiles.GetDataRecordByNode(treeList.FocusedNode) as TreeItemNodeLogfile;
                        if (selectedItem != null && !string.IsNullOrEmpty(selectedItem.Path))
                        {
                            ShowLogNode(treeList.FocusedNode);
                        }
                    }
                }
            }
        }

        private void barButtonItemRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Reloads both providers and tries to keep the current focus.
            this.RefreshList();
        }

        /// <summary>
        /// Also raised when focus is set in code, as RefreshList and OpenFirstFolder do.
        /// </summary>
        private void treeListLogfiles_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                ShowLogNode(e.Node);
            }
        }

        /// <summary>
        /// Nodes with a path, except SQLite ones, are read in the background into the memo. Nodes
        /// without a path and SQLite nodes open in the history control. The memo is emptied first
        /// so the previous file's text is not shown while loading.
        /// </summary>
        private void ShowLogNode(TreeListNode node)
        {
            memoEditContent.Text = string.Empty;
            if (node != null)
            {
                TreeItemNodeLogfile item = this.treeListLogfiles.GetDataRecordByNode(node) as TreeItemNodeLogfile;
                if (item != null)
                {
                    // Nodes of type None only get the cleared memo.
                    if (item.ContentType != LogfileContentType.None)
                    {
                        if (!string.IsNullOrEmpty(item.Path) && item.ContentType != LogfileContentType.SQLite)
                        {
                            // Delete is enabled only for nodes read into the memo, and disabled
                            // for the history path below.
                            this.barButtonItemLoeschen.Enabled = true;

                            if (LogProgressChanged != null)
                            {
                                // Raised before the read starts. For a file chosen while another
                                // read runs, this start event comes again, but only one end event
                                // follows the last read.
                                LogProgressChanged(this, new LogfilesForm.LogProgressArgs(true));
                            }

                            if (_readWorker == null)
                            {
                                _readWorker = new BackgroundWorker();
                                _readWorker.DoWork += new DoWorkEventHandler(_readWorker_DoWork);
                                _readWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_readWorker_RunWorkerCompleted);
                            }
                            // A BackgroundWorker allows one run at a time, and RunWorkerAsync
                            // throws InvalidOperationException while IsBusy is true. The worker is
                            // created once and reused for every file; a file chosen while it is
                            // busy is read when the running read ends.
                            if (this._readWorker.IsBusy)
                            {
                                this._pendingPath = item.Path;
                            }
                            else
                            {
                                // The path is passed as the worker argument and arrives in DoWork
                                // as e.Argument.
                                this._readWorker.RunWorkerAsync(item.Path);
                            }

                            // The memo is put back only when Panel2 holds some other control,
                            // compared by control Name.
                            if (this.splitContainerControl1.Panel2.Controls.Count > 0)
                            {
                                // The memo's Name, set in InitializeComponent, is what identifies
                                // it here.
                                if (!this.splitContainerControl1.Panel2.Controls[0].Name.Equals(memoEditContent.Name))
                                {
                                    splitContainerControl1.Panel2.Controls.Clear();
                                    splitContainerControl1.Panel2.Controls.Add(this.memoEditContent);
                                }
                            }                            
                        }
                        else
                        {
                            // Delete stays off while the history control is shown.
                            this.barButtonItemLoeschen.Enabled = false;

                            // For a file node the parent's name and the file name are passed on.
                            // For a node without a parent, its own name is used and the file name
                            // is empty.
                            TreeItemNodeLogfile parentItem = this.treeListLogfiles.GetDataRecordByNode(node.ParentNode) as TreeItemNodeLogfile;
                            // && binds tighter than ||. The control is rebuilt when none exists
                            // yet, or when Panel2 holds a different control (the memo). Otherwise
                            // the existing history control is kept and only its reader is
                            // switched.
                            if(this._historyLogFilesCtrl == null || this.splitContainerControl1.Panel2.Controls.Count > 0 && !this.splitContainerControl1.Panel2.Controls[0].Name.Equals(_historyLogFilesCtrl.Name)) 
                            {
                                // The history control shown before is released.
                                if (this._historyLogFilesCtrl != null)
                                {
                                    // Its handlers came from LogProgressChanged when it was built,
                                    // so the new control gets its own copy below.
                                    this._historyLogFilesCtrl.Dispose();
                                }
                                if (parentItem != null)
                                {
                                    // For a file node the parent is the plugin node, so the plugin
                                    // folder name and the file name are passed.
                                    this._historyLogFilesCtrl = new HistoryLogFilesUserControl(parentItem.Name, item.ContentType, item.Name);
                                }
                                else 
                                {
                                    // A root node has no parent record, so its own name is the
                                    // plugin name and no file is named.
                                    this._historyLogFilesCtrl = new HistoryLogFilesUserControl(item.Name, item.ContentType, ""); 
                                }

                                // This adds the handlers LogProgressChanged holds right now.
                                // Delegates are immutable, so handlers added to this control later
                                // are not passed on to the history control. History loads then
                                // toggle the toolbar buttons the same way file reads do.
                                this._historyLogFilesCtrl.LogProgressChanged += this.LogProgressChanged;

                                // Clearing Panel2 only detaches the memo without disposing it, so
                                // it can be added back for the next file node.
                                this._historyLogFilesCtrl.Dock = DockStyle.Fill;
                                splitContainerControl1.Panel2.Controls.Clear();
                                splitContainerControl1.Panel2.Controls.Add(this._historyLogFilesCtrl);
                            }
                            else
                            {
                                if (parentItem != null)
                                {
                                    // The existing control and its progress handlers are kept;
                                    // only the plugin, type and file it reads are switched.
                                    this._historyLogFilesCtrl.SetNewReader(parentItem.Name, item.ContentType, item.Name);
                                }
                                else
                                {
                                    this._historyLogFilesCtrl.SetNewReader(item.Name, item.ContentType, "");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, so the memo can be written
        /// directly here. A file chosen during the read is read now instead of showing this one.
        /// The progress end re-enables the toolbar buttons.
        /// </summary>
        private void _readWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // IsBusy is already false when this event is raised, so the worker can be started
            // again from here. The finished result is dropped, and no end event is raised, so the
            // buttons stay disabled until the last read completes.
            if (_pendingPath != null)
            {
                string path = _pendingPath;
                _pendingPath = null;
                _readWorker.RunWorkerAsync(path);
                return;
            }

            if (e.Error != null)
            {
                // An exception thrown in DoWork arrives in e.Error; the memo then stays empty.
                MessageBox.Show("Fehler: " + e.Error.Message);
            }
            else
            {
                // Convert.ToString turns a null result into an empty string.
                memoEditContent.Text = Convert.ToString(e.Result);
            }

            if(LogProgressChanged != null)
            {
                // The end event re-enables delete, refresh and clear through the handler
                // subscribed in the constructor.
                LogProgressChanged(this, new LogfilesForm.LogProgressArgs(false));
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it must not touch controls. The path is mapped back to
        /// its LogfileInfo through Logfiles, so only files listed there are found.
        /// </summary>
        private void _readWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Anything that is not a string leaves e.Result null, which the completion handler
            // shows as empty text.
            string fullName = e.Argument as string;

            if(fullName != null)
            {
                // The result is whatever ReadLogfileContent returns for the matching LogfileInfo,
                // or for null when the path is not in Logfiles.
                e.Result = Application.Instance.LogfileProvider.ReadLogfileContent(SelectLogfile(fullName));
            }
        }

        private void memoEditContent_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A file node is cleared directly. For a folder node each child is asked about in turn.
        /// Cancel stops the remaining children, and children already cleared stay cleared.
        /// </summary>
        private void barButtonItemClear_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A file node is cleared without a prompt; only the per-child loop below asks.
            TreeItemNodeLogfile selectedItem = treeListLogfiles.GetDataRecordByNode(treeListLogfiles.FocusedNode) as TreeItemNodeLogfile;
            if (selectedItem != null)
            {
                if(!String.IsNullOrEmpty(selectedItem.Path))
                {
                    var writer = Application.Instance.LogfileProvider.CreateNewLogfileWriter(selectedItem.Path, Application.Instance.LogfileProvider.GetTypeFromContentType(selectedItem.ContentType), selectedItem.ContentType);
                    writer.Clear();
                    // Only a cleared single file empties the memo; clearing a folder's children
                    // leaves the memo unchanged.
                    this.memoEditContent.Text = "";
                }
                else
                {
                    // Children are the TreeItemNodeLogfile records built by LoadLogFileTree, so
                    // each one has a path.
                    foreach (var childNode in selectedItem.Children)
                    {
                        DialogResult result = MessageBox.Show("Soll das Protokoll \"" + childNode.Name + "\" geleert werden?", "Protokoll leeren", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        bool abort = false;
                        switch (result)
                        {
                            case DialogResult.Yes:
                                var writer = Application.Instance.LogfileProvider.CreateNewLogfileWriter(childNode.Path, Application.Instance.LogfileProvider.GetTypeFromContentType(childNode.ContentType), childNode.ContentType);
                                writer.Clear();
                                break;
                            case DialogResult.Cancel:
                                // A break inside the switch only leaves the switch, so the flag
                                // carries the cancel out to the loop.
                                abort = true;
                                break;
                            case DialogResult.No:
                            default:
                                break;
                        }
                        if(abort)
                        {
                            return;
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The components container holds the bar manager, image collection and alert
                // control.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The memo is named "memoEditContent", which ShowLogNode compares against. The two columns
        /// bind to the records' Name and Date fields. Image indices 0 to 2 go to the buttons and 3
        /// to 5 to the tree, and the Load, focus, key and click events are wired to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlLogfiles));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barButtonItemRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemClear = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLoeschen = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollectionTreeList = new DevExpress.Utils.ImageCollection(this.components);
            this.memoEditContent = new DevExpress.XtraEditors.MemoEdit();
            this.treeListLogfiles = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnBezeichnung = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnDatum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.alertControl1 = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditContent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLogfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollectionTreeList;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemLoeschen,
            this.barButtonItemRefresh,
            this.barButtonItemClear});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 5;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemClear),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLoeschen)});
            this.bar2.OptionsBar.AllowDelete = true;
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.AllowRename = true;
            this.bar2.OptionsBar.DisableClose = true;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barButtonItemRefresh
            // 
            this.barButtonItemRefresh.Caption = "Aktualisieren";
            this.barButtonItemRefresh.Id = 2;
            this.barButtonItemRefresh.ImageOptions.ImageIndex = 2;
            this.barButtonItemRefresh.Name = "barButtonItemRefresh";
            this.barButtonItemRefresh.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRefresh_ItemClick);
            // 
            // barButtonItemClear
            // 
            this.barButtonItemClear.Caption = "Leeren";
            this.barButtonItemClear.Id = 4;
            this.barButtonItemClear.ImageOptions.ImageIndex = 1;
            this.barButtonItemClear.Name = "barButtonItemClear";
            this.barButtonItemClear.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemClear_ItemClick);
            // 
            // barButtonItemLoeschen
            // 
            this.barButtonItemLoeschen.AccessibleDescription = "";
            this.barButtonItemLoeschen.AccessibleName = "";
            this.barButtonItemLoeschen.Caption = "Löschen";
            this.barButtonItemLoeschen.Id = 0;
            this.barButtonItemLoeschen.ImageOptions.ImageIndex = 0;
            this.barButtonItemLoeschen.Name = "barButtonItemLoeschen";
            this.barButtonItemLoeschen.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemLoeschen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoeschen_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(524, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 406);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(524, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 382);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(524, 24);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 382);
            // 
            // imageCollectionTreeList
            // 
            this.imageCollectionTreeList.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionTreeList.ImageStream")));
            this.imageCollectionTreeList.Images.SetKeyName(0, "Loeschen.png");
            this.imageCollectionTreeList.Images.SetKeyName(1, "ebeleg_aktion_nichtuebernehmen.png");
            this.imageCollectionTreeList.Images.SetKeyName(2, "Refresh.png");
            this.imageCollectionTreeList.Images.SetKeyName(3, "Ordner-geschlossen.png");
            this.imageCollectionTreeList.Images.SetKeyName(4, "Ordner-offen.png");
            this.imageCollectionTreeList.Images.SetKeyName(5, "Vorgaenge.png");
            // 
            // memoEditContent
            // 
            this.memoEditContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEditContent.Location = new System.Drawing.Point(0, 0);
            this.memoEditContent.MenuManager = this.barManager1;
            this.memoEditContent.Name = "memoEditContent";
            this.memoEditContent.Properties.AllowFocused = false;
            this.memoEditContent.Properties.ReadOnly = true;
            this.memoEditContent.Size = new System.Drawing.Size(193, 382);
            this.memoEditContent.TabIndex = 4;
            this.memoEditContent.TextChanged += new System.EventHandler(this.memoEditContent_TextChanged);
            // 
            // treeListLogfiles
            // 
            this.treeListLogfiles.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            this.treeListLogfiles.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.treeListLogfiles.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeListLogfiles.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeListLogfiles.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnBezeichnung,
            this.treeListColumnDatum});
            this.treeListLogfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListLogfiles.Location = new System.Drawing.Point(0, 0);
            this.treeListLogfiles.Name = "treeListLogfiles";
            this.treeListLogfiles.OptionsBehavior.Editable = false;
            this.treeListLogfiles.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListLogfiles.OptionsView.ShowHorzLines = false;
            this.treeListLogfiles.OptionsView.ShowIndicator = false;
            this.treeListLogfiles.OptionsView.ShowVertLines = false;
            this.treeListLogfiles.SelectImageList = this.imageCollectionTreeList;
            this.treeListLogfiles.Size = new System.Drawing.Size(326, 382);
            this.treeListLogfiles.TabIndex = 5;
            this.treeListLogfiles.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList1_GetSelectImage);
            this.treeListLogfiles.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListLogfiles_FocusedNodeChanged);
            this.treeListLogfiles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeListLogfiles_KeyUp);
            // 
            // treeListColumnBezeichnung
            // 
            this.treeListColumnBezeichnung.Caption = "Bezeichnung";
            this.treeListColumnBezeichnung.FieldName = "Name";
            this.treeListColumnBezeichnung.MinWidth = 34;
            this.treeListColumnBezeichnung.Name = "treeListColumnBezeichnung";
            this.treeListColumnBezeichnung.OptionsColumn.AllowEdit = false;
            this.treeListColumnBezeichnung.OptionsColumn.AllowMove = false;
            this.treeListColumnBezeichnung.OptionsColumn.ReadOnly = true;
            this.treeListColumnBezeichnung.Visible = true;
            this.treeListColumnBezeichnung.VisibleIndex = 0;
            this.treeListColumnBezeichnung.Width = 186;
            // 
            // treeListColumnDatum
            // 
            this.treeListColumnDatum.Caption = "Änderungsdatum";
            this.treeListColumnDatum.FieldName = "Date";
            this.treeListColumnDatum.Name = "treeListColumnDatum";
            this.treeListColumnDatum.OptionsColumn.AllowEdit = false;
            this.treeListColumnDatum.OptionsColumn.AllowMove = false;
            this.treeListColumnDatum.OptionsColumn.ReadOnly = true;
            this.treeListColumnDatum.Visible = true;
            this.treeListColumnDatum.VisibleIndex = 1;
            this.treeListColumnDatum.Width = 136;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.treeListLogfiles);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.memoEditContent);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(524, 382);
            this.splitContainerControl1.SplitterPosition = 326;
            this.splitContainerControl1.TabIndex = 10;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // UserControlLogfiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "UserControlLogfiles";
            this.Size = new System.Drawing.Size(524, 406);
            this.Load += new System.EventHandler(this.PluginUserControlLogfiles_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditContent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLogfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
