using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    /// <summary>
    /// Formular, um Quellverzeichnisse und -Dateien auszuwählen.
    /// </summary>
    public partial class ChooseDirectoriesForm : DevExpress.XtraEditors.XtraForm
    {
        #region Member variables

        /// <summary>
        /// Liste mit Nodes für Verzeichnisse und Dateien.
        /// </summary>
        private TreeListNodeFileSystemItems _treeNodes = null;

        /// <summary>
        /// Anzeigestatus der Treeliste.
        /// </summary>
        private TreeListViewState _treeListViewState = null;

        /// <summary>
        /// Node, auf die der Fokus gelegt werden soll.
        /// </summary>
        private TreeListNode _nodeToLoad = null;

        /// <summary>
        /// Wird true wenn die Selektion initial geladen wird oder wenn die Selektion programmseitig geändert wird
        /// (und deshalb abgefangenen Events nicht ausgeführt werden sollen).
        /// </summary>
        private bool _initializing = false;

        /// <summary>
        /// Schließflag.
        /// </summary>
        private bool _closeForm = false;

        /// <summary>
        /// Interner Refresh-Status.
        /// </summary>
        private bool _internalRefresh = false;
        #endregion

        #region Public properties

        /// <summary>
        /// Selektiertes Verzeichnis.
        /// </summary>
        public TreeListNodeFileSystemDir Selected { get; set; } = null;

        /// <summary>
        /// Stellt fest oder die Selektion geändert wurde.
        /// </summary>
        public bool ChangedSelectedItems { get; private set; } = false;

        /// <summary>
        /// Stellt fest oder der Anwender die Selektion speichern will.
        /// Die Selektion muss dann im Formular anhand des rootDirectory-Paramaters verarbeitet werden.
        /// </summary>
        public bool SaveSelection { get; private set; } = false;
        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor, in dem die ursprünglichen Designerinhalte enthalten sind.
        /// </summary>
        private ChooseDirectoriesForm()
        {
            InitializeComponent();
            _treeListViewState = new TreeListViewState(treeListDirectories);
        }

        /// <summary>
        /// Konstruktor, der das Laden der Verzeichnisse startet.
        /// </summary>
        /// <param name="rootPath">Stammverzeichnis, ab dem Unterverzeichnisse und Dateien angezeigt werden.</param>
        public ChooseDirectoriesForm(string rootPath) : this()
        {
            // Hauptverzeichnis zuerst mit leerer Children-Collection aufnehmen.
            _treeNodes = new TreeListNodeFileSystemItems();
            // ShowFiles is static and affects every user of the class while this dialog is open.
            // FormClosed sets it back to true.
            TreeListNodeFileSystemItems.ShowFiles = false;
            // The root starts with an empty relative path and LoadOne mode.
            TreeListNodeFileSystemDir rootDirectory = new TreeListNodeFileSystemDir(null, rootPath, "", TreeListNodeFileSystemItem.ChildrenLoadMode.LoadOne);
            _treeNodes.Add(rootDirectory);

            // Worker-Event registrieren
            _treeNodes.LoadChildrenWorker.RunWorkerCompleted += LoadChildrenWorker_RunWorkerCompleted;

            // Datenquelle auf Treeliste setzen in der Unterknoten geladen werden.
            treeListDirectories.DataSource = _treeNodes;

            // This form assigns Selected only here, to the root directory.
            Selected = rootDirectory;
        }

        /// <summary>
        /// Konstruktor, der das Laden der Verzeichnisse startet.
        /// </summary>
        /// <param name="rootDirectory">Stammverzeichnis als Object, ab dem Unterverzeichnisse und Dateien angezeigt werden.</param>
        public ChooseDirectoriesForm(TreeListNodeFileSystemDir rootDirectory) : this()
        {
            // Hauptverzeichnis zuerst mit leerer Children-Collection aufnehmen.
            _treeNodes = new TreeListNodeFileSystemItems();
            // ShowFiles is static. FormClosed sets it back to true.
            TreeListNodeFileSystemItems.ShowFiles = false;
            _treeNodes.Add(rootDirectory);

            // Worker-Event registrieren
            _treeNodes.LoadChildrenWorker.RunWorkerCompleted += LoadChildrenWorker_RunWorkerCompleted;

            // Datenquelle auf Treeliste setzen in der Unterknoten geladen werden.
            treeListDirectories.DataSource = _treeNodes;

            // This form assigns Selected only here, to the passed root directory.
            Selected = rootDirectory;
        }
        #endregion

        #region Events for Treelist

        /// <summary>
        /// Verzeichisnset-Checkboxendes VirtualTreeViews mit ausgewähltem Wert geändert.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void repositoryItemCheckEditDirs_EditValueChanged(object sender, EventArgs e)
        {
            // Bearbeitung beenden.
            treeListDirectories.PostEditor();

            // Checkbox-Check-Wert ermitteln.
            bool val = Convert.ToBoolean((sender as DevExpress.XtraEditors.CheckEdit).EditValue);

            TreeListNodeFileSystemDir node = treeListDirectories.GetDataRecordByNode(treeListDirectories.FocusedNode) as TreeListNodeFileSystemDir;
            if (node != null)
            {
                // Verzeichnis laden.
                if (!_initializing)
                {
                    // Changing a check loads with LoadTree, while focusing or expanding a node
                    // uses LoadImmediate.
                    InitTreeAndGrid(treeListDirectories.FocusedNode, TreeListNodeFileSystemItem.ChildrenLoadMode.LoadTree);
                }
            }
            // The change is recorded even when the focused record is not a directory, so
            // FormClosing will still ask about saving.
            ChangedSelectedItems = true;
        }

        /// <summary>
        /// Rekursienes Setzen des Check-Flags für alle Unterverzeichnisse eines Nodes.
        /// </summary>
        /// <param name="node">Node, für den Unterknoten rekursiv geändert werden sollen.</param>
        /// <param name="val">Selektion-Flag.</param>
        private void SetChildNodesCheckState(TreeListNode node, bool val)
        {
            // Wenn der Node keine Kinder hat, beenden.
            if (node.HasChildren == false)
            {
                return;
            }

            foreach (TreeListNode childNode in node.Nodes)
            {
                childNode[0] = val;
                SetChildNodesCheckState(childNode, val);
            }
        }

        /// <summary>
        /// Setzen des Check-Flags beim Parent-Node für das Parent-Node-Event in Abhängigkeit
        /// von den Check-Flags der übrigen Child-Nodes (des Elternknotens) setzen.
        /// </summary>
        /// <param name="node">Node, für den auszuwertende Parent und dessen Child-Nodes evaluiert werden sollen.</param>
        /// <param name="val">Selektion-Flag. Wird auf false gesetzt, wenn ein anderes Child-Root-Flag auf false steht bzw. true, wenn alle Child-Root-Flags true enthalten.</param>
        private void SetParentNodeCheckState(TreeListNode node, bool val)
        {
            // Wenn der Node keinen Parent-Node enthält, beenden.
            if (node.ParentNode == null)
            {
                return;
            }

            // Status des Parent-Nodes ermitteln.
            bool valParent = Convert.ToBoolean(node.ParentNode[0]);

            // Prüfen, ob der nicht geänderte ubterknoten des Parent-Nodes ein false enthält. Dann Parent-Node in jedem Fall auf false setzen.
            if (!val & valParent)
            {
                node.ParentNode[0] = false;
            }

            // Alle Root-Nodes des Children prüfen. Wenn die Child-Nodes alle den gleichen Status wie der angegebene Parameter enthalten,
            // den Parent-Node mit dem angegebenen Status ersetzen.
            foreach (TreeListNode childNode in node.ParentNode.Nodes)
            {
                // Wert des Nodes ermitteln.
                bool valNode = Convert.ToBoolean(childNode[0]);

                // Wenn der Node ungleich des angegebenen Values enthält, dann Ende ohne, dass der Parent-Node
                // auf den gleichen Status wie das aktuelle Node gesetzt wird.
                if (!node.Equals(childNode) && valNode != val)
                {
                    return;
                }
            }

            node.ParentNode[0] = val;
        }

        /// <summary>
        /// Verzeichnisse der Treelist anlegen.
        /// </summary>
        /// <param name="selectedNode">Node, dessen Unterknoten geladen bzw. angezeigt werden sollen.</param>
        /// <param name="loadMode">Art, wie die Unterknoten der LoadChildrenWorker laden soll.</param>
        private void InitTreeAndGrid(TreeListNode selectedNode, TreeListNodeFileSystemItem.ChildrenLoadMode loadMode)
        {
            // This flag is raised before the busy check, and every path that does not start the
            // worker clears it again. A started load keeps it raised until RunWorkerCompleted.
            // While it is set, check edits are cancelled, the check cells are not drawn, and user
            // expand or collapse is blocked.
            _initializing = true;

            // Nur fortfahren, wenn noch keine vorherige Ladung stattgefunden hat.
            if (_treeNodes != null && !_treeNodes.LoadChildrenWorker.IsBusy)
            {
                // The tree node is mapped to its bound record. Any other record type ends the
                // method with the flag cleared.
                TreeListNodeFileSystemItem node = treeListDirectories.GetDataRecordByNode(selectedNode) as TreeListNodeFileSystemItem;
                if (node != null)
                {
                    // Children-Nodes laden und anzeigen, wenn noch nicht geladen wurde und der Node überhaupt existiert (Root-Node und Existenz).
                    if (_treeNodes.Count > 0 && node.ChildrenLoaded == false && node.Exists)
                    {
                        // Cursor WaitCursor setzen.
                        Cursor = Cursors.WaitCursor;

                        // Fokus-Node merken
                        _nodeToLoad = selectedNode;

                        // Selektierten Node laden.
                        treeListDirectories.BeginUpdate();

                        // Gridview leeren und "wird geladen..." anzeigen.
                        node.Children.Insert(0, new TreeListNodeFileSystemDir(node, true, "Wird geladen...", node.Root, node.RelativePath, "Wird geladen...", true, false, 0));
                        // While this is true, BeforeExpand and BeforeCollapse let the refresh
                        // below change node states, even though _initializing blocks the user from
                        // doing so.
                        _internalRefresh = true;
                        treeListDirectories.EndUpdate();
                        treeListDirectories.RefreshDataSource();
                        // Clearing the data source first makes the grid rebind even when the new
                        // list is the same instance as before.
                        gridControlFiles.DataSource = null;
                        TreeListNodeFileSystemItems items = new TreeListNodeFileSystemItems();
                        // Placeholder row shown in the grid until the worker result replaces the
                        // data source.
                        items.Add(new TreeListNodeFileSystemFile(null, true, "Wird geladen...", "Wird geladen...", "Wird geladen...", "", true, false, 0));
                        gridControlFiles.DataSource = items;
                        gridViewFolderContent.RefreshData();
                        _internalRefresh= false;

                        // Cancel-Button anzeigen.
                        simpleButtonCancel.Visible = true;

                        // Laden der Unterknoten und der Dateitreeliste starten.
                        _treeNodes.LoadChildrenWorker.RunWorkerAsync(new TreeListNodeFileSystemItems.LoadChildrenWorkerArgs(node, loadMode, false));
                    }
                    else
                    {
                        // Liste der Dateien setzen.
                        gridControlFiles.DataSource = null;
                        gridControlFiles.DataSource = node.Children;
                        gridViewFolderContent.RefreshData();
                        _initializing = false;
                    }
                }
                else
                {
                    _initializing = false;
                }
            }
            else
            {
                _initializing = false;
            }
        }

        /// <summary>
        /// Selektieren des Nodes und ggf. Laden der Childnodes. Das NodeFocused-event funktioniert nicht
        /// im OnFocusNodeChanged-Event, deshalb wird diese zusätzlich Methode aufgerufen.
        /// Außerdem stört das Focus-Event-Drumherum zum aufgerufenen Event noch das Selektieren
        /// der Datei-Nodes, deshalb wird hier direkt gearbeitet.
        /// </summary>
        /// <param name="node">Zu selektierender Node.</param>
        private void SelectNode(TreeListNode node)
        {
            if (node != null && _treeNodes != null && !_initializing)
            {
                // Die gleichen Abfragen wie im Focus-Event ausführen
                TreeListNodeFileSystemDir dirNode = treeListDirectories.GetDataRecordByNode(node) as TreeListNodeFileSystemDir;
                if (dirNode != null)
                {
                    // A click loads the node right away, the same as expanding it.
                    InitTreeAndGrid(node, TreeListNodeFileSystemItem.ChildrenLoadMode.LoadImmediate);
                }
            }
            else
            {
                // When a load is running, or the node or the list is missing, focus goes back to
                // the node being loaded, so the grid and the loading node stay together.
                treeListDirectories.FocusedNode = _nodeToLoad;
            }
        }
        #endregion

        #region Other events

        /// <summary>
        /// OK-Button drücken.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // With _closeForm set, the form closes right here if no load is running. Otherwise
            // RunWorkerCompleted closes it once the worker has finished.
            _closeForm = true;
            _treeNodes.LoadChildrenWorker.CancelAsync();
            // This static flag is shared by every instance. RunWorkerCompleted, FormClosed and a
            // close refused in the save prompt reset it, so the next load does not start out
            // already cancelled.
            TreeListNodeFileSystemItems.CancelLoading = true;

            // Wenn der Worker beim ersten Versuch nicht sofort anhält (der Fall tritt auf, wenn
            // alle Child-Nodes bereits geladen sind), muss das Schließen im RunWorkerCompleted-Event behandelt
            // werden, da der Worker noch mit dem e.Cancelled-Wert läuft und bleibt dann im System hängen.
            if (!_treeNodes.LoadChildrenWorker.IsBusy)
            {
                CloseForm();
            }
        }

        /// <summary>
        /// Wird ausgelöst, bevor die Selektion eines Verzeichnis-Nodes per Hand geändert wird.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void repositoryItemCheckEditDirs_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (!_initializing)
            {
                bool? val = e.NewValue as bool?;
                if (val == null)
                {
                    // A grayed (null) value is turned into the inverse of the old value, so a
                    // click toggles between checked and unchecked only. An old value that is not a
                    // bool stays null.
                    e.NewValue = !(e.OldValue as bool?);
                }
                else if (treeListDirectories.GetDataRecordByNode(treeListDirectories.FocusedNode) as TreeListNodeFileSystemItem != null)
                {
                    gridViewFolderContent.RefreshData();
                }
            }
            else
            {
                // Edits made while a load runs or the selection is set by code are rejected.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Verzeichnis/Datei-Checkboxen des GridControl mit ausgewähltem Wert geändert.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void repositoryItemCheckEditSelectContent_EditValueChanged(object sender, EventArgs e)
        {
            // Bearbeitung beenden.
            gridViewFolderContent.PostEditor();
            // The pending tree editor value is posted as well, so it is committed before the
            // folder may be reloaded.
            treeListDirectories.PostEditor();

            // Anzeige des Unterverzeichnisges ggf. laden.
            TreeListNodeFileSystemDir node = treeListDirectories.GetDataRecordByNode(treeListDirectories.FocusedNode) as TreeListNodeFileSystemDir;
            if (node != null)
            {
                // Verzeichnis laden.
                if (!_initializing)
                {
                    InitTreeAndGrid(treeListDirectories.FocusedNode, TreeListNodeFileSystemItem.ChildrenLoadMode.LoadTree);
                }
            }
            // Any grid check change counts as a selection change for the save prompt on close.
            ChangedSelectedItems = true;
        }

        /// <summary>
        /// Verhindert das Ändern des Checkstatus bei verpflichtenden Einträgen und schaltet
        /// einen unbestimmten neuen Wert auf das Gegenteil des bisherigen Werts um.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void repositoryItemCheckEditSelectContent_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (!_initializing)
            {
                TreeListNodeFileSystemItem item = gridViewFolderContent.GetRow(gridViewFolderContent.FocusedRowHandle) as TreeListNodeFileSystemItem;
                if (item?.Mandatory == true)
                {
                    // Mandatory entries keep their check state. The grid also hides their checkbox
                    // and suppresses their editor.
                    e.Cancel = true;
                }
                bool? val = e.NewValue as bool?;
                if (val == null)
                {
                    // Same toggle as in the directory tree: a grayed value becomes the inverse of
                    // the old value.
                    e.NewValue = !(e.OldValue as bool?);
                }
            }
            else
            {
                // Grid edits are rejected while a load runs or the selection is set by code.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Färbt den Text rot, wenn der Ordner nicht mehr existiert.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void treeListDirectories_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            TreeListNodeFileSystemItem item = treeListDirectories.GetDataRecordByNode(e.Node) as TreeListNodeFileSystemItem;

            if (item != null)
            {
                if (e.Column == treeListColumnName && !item.Exists)
                {
                    // A folder that no longer exists is drawn red. InitTreeAndGrid never starts a
                    // load for it.
                    e.Appearance.ForeColor = Color.Red;
                }
                else if (e.Column == treeListColumnCheck && (item.Mandatory || _initializing))
                {
                    // Handling the draw event leaves the check cell empty, which hides the
                    // checkbox for mandatory items and for every item while a load runs.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Schließen des Formulars und Zurücksetzen der Laufwerk-Variablen.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void ChooseDirectoriesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This restores the static flags changed by the constructor and the cancel buttons, so
            // other users of the class are not left with files hidden or loading cancelled.
            TreeListNodeFileSystemItems.ShowFiles = true;
            TreeListNodeFileSystemItems.CancelLoading = false;
            Cursor = Cursors.Default;
            _closeForm = false;
        }

        /// <summary>
        /// This event occurs before the treeListDirectories embedded editor is displayed at the cell being edited.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">A DevExpress.Utils.HandledEventArgs object which specifies the event data. If you
        /// set the System.ComponentModel.CancelEventArgs.Cancel property of this class
        /// to true, the editor is not displayed.</param>
        private void treeListDirectories_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TreeListNodeFileSystemItem item = treeListDirectories.GetDataRecordByNode(treeListDirectories.FocusedNode) as TreeListNodeFileSystemItem;
            if (item?.Mandatory == true)
            {
                // Mandatory directories cannot be edited in the tree.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// This event occurs before the gridViewFolderContent embedded editor is displayed at the cell being edited.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">A DevExpress.Utils.HandledEventArgs object which specifies the event data. If you
        /// set the System.ComponentModel.CancelEventArgs.Cancel property of this class
        /// to true, the editor is not displayed.</param>
        private void gridViewFolderContent_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // This applies only to the folder content view, where mandatory rows get no editor.
            if (view != null && view.Equals(gridViewFolderContent))
            {
                TreeListNodeFileSystemItem item = view.GetRow(view.FocusedRowHandle) as TreeListNodeFileSystemItem;
                if (item?.Mandatory == true)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Verhindert das Zeichnen der Checkbox bei verpflichtenden Einträgen.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void gridViewFolderContent_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view != null && view.Equals(gridViewFolderContent))
            {
                TreeListNodeFileSystemItem item = view.GetRow(e.RowHandle) as TreeListNodeFileSystemItem;
                if (item != null)
                {
                    // Zeichnen der Checkbox verpflichtender Einträge verhindern.
                    if (e.Column == gridColumnChecked && item.Mandatory)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Verhindert das Expandieren von Nodes, solange geladen wird.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void treeListDirectories_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            // User expansion is blocked while loading, but refreshes made by the form itself are
            // still allowed through.
            if (_initializing && !_internalRefresh)
            {
                e.CanExpand = false;
            }
        }

        /// <summary>
        /// Nachdem ein Node geöffnet wurde, wird er fokussiert und sein Inhalt ggf. geladen.
        /// </summary>
        /// <param name="sender">Verweis auf das auslösende Objekt.</param>
        /// <param name="e">Argumente.</param>
        private void treeListDirectories_AfterExpand(object sender, NodeEventArgs e)
        {
            // Focus follows the expanded node, so the grid shows that folder.
            treeListDirectories.FocusedNode = e.Node;

            // Anzeige des Unterverzeichnisges ggf. laden.
            if (treeListDirectories.GetDataRecordByNode(e.Node) as TreeListNodeFileSystemItem != null)
            {
                // Verzeichnis laden.
                if (!_initializing)
                {
                    // The expanded node has already been focused, so the grid below shows its
                    // content once loaded.
                    InitTreeAndGrid(e.Node, TreeListNodeFileSystemItem.ChildrenLoadMode.LoadImmediate);
                }
            }
        }
        #endregion

        #region Worker events

        /// <summary>
        /// RunWorkerCompleted-Event für das LoadChildrenWorker-Objekt. Zeigt nach dem Laden des
        /// gewünschten Ordners dessen Inhalt an.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">A System.ComponentModel.RunWorkerCompletedEventArgs that contains
        /// the event data.</param>
        private void LoadChildrenWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TreeListNodeFileSystemItem nodeLoaded = null;
            if (e.Error == null && !e.Cancelled)
            {
                // A usable result is an object array whose first element is the loaded directory.
                // Any other result, an error or a cancel falls back to the node stored in
                // _nodeToLoad.
                object[] ret = e.Result as Object[];
                if (ret != null)
                {
                    if (ret[0] is TreeListNodeFileSystemDir)
                    {
                        nodeLoaded = ret[0] as TreeListNodeFileSystemDir;
                    }
                }
            }
            else
            {
                // Wenn ein Fehler beim Laden aufgetreten ist.
                if (e.Error != null)
                {
                    // The error is reported, and the grid then falls back to the node stored in
                    // _nodeToLoad.
                    MessageBox.Show($"Fehler: {e.Error.Message}");
                }
            }

            if (nodeLoaded == null)
            {
                nodeLoaded = treeListDirectories.GetDataRecordByNode(_nodeToLoad) as TreeListNodeFileSystemItem;
            }
            // Wenn der Vorgang abgebrochen wurde
            if (e.Cancelled)
            {
                string message = "Das Laden der Anzeige der Ordner/Dateien wurde abgebrochen, die Ansicht ist unvollständig.";
                // The root created from a path has an empty relative path, so cancelling its load
                // shows the general text without a folder name.
                if (nodeLoaded != null && !String.IsNullOrEmpty(nodeLoaded.RelativePath))
                {
                    message = $"Das Laden der Anzeige aller Ordner/Dateien im Ordner \"{nodeLoaded.RelativePath}\" wurde abgebrochen, die Ansicht ist unvollständig.";
                }
                MessageBox.Show(message, "Laden abgebrochen", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Treeliste aktualisieren
            _internalRefresh = true;
            treeListDirectories.RefreshDataSource();
            if (nodeLoaded != null)
            {
                // Clearing first forces a rebind even when the same Children instance is assigned
                // again.
                gridControlFiles.DataSource = null;
                gridControlFiles.DataSource = nodeLoaded.Children;
            }
            gridViewFolderContent.RefreshData();
            _internalRefresh = false;

            Cursor = Cursors.Default;
            // The cancel request is spent now. Without this reset, the next load would be
            // cancelled at once.
            TreeListNodeFileSystemItems.CancelLoading = false;

            _initializing = false;

            // Cancel-Button ausblenden.
            simpleButtonCancel.Visible = false;

            // This is set only by the close button. The form closes here once a load that was
            // still running when the button was pressed has finished.
            if (_closeForm)
            {
                // Falls wenn der Status vollständig geladen war, und kein CancelAsync aufgerufen wurde,
                // uns somit der Fall eintrat, dass das Speichern im OK-Event nicht abgebrochen wird, sondern durchläuft
                // und dann im LoadChildrenWorker_RunWorkerCompleted der _closeForm-Parameter true ist,
                // muss hier das Schließen des Formulars erfolgen.
                CloseForm();
            }
        }
        #endregion

        #region Private procedures

        /// <summary>
        /// Formular schließen.
        /// </summary>
        private void CloseForm()
        {
            // DialogResult is set before Close, so the caller sees OK. FormClosing can still
            // cancel the close.
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        #region Form events

        /// <summary>
        /// Wird beim Öffnen des Formuls ausgelöst
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">A System.EventArgs that contains
        /// the event data.</param>
        private void ChooseDirectoriesForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Abbruch der Selelkction.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">A System.EventArgs that contains
        /// the event data.</param>
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // Cancelling is requested only while a load runs. The worker and the static flag are
            // both signalled.
            if (_treeNodes.LoadChildrenWorker.IsBusy)
            {
                _treeNodes.LoadChildrenWorker.CancelAsync();
                TreeListNodeFileSystemItems.CancelLoading = true;
            }
        }

        /// <summary>
        /// Treelisteninhalte per Hand geändert.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">A System.EventArgs that contains
        /// the event data.</param>
        private void treeListDirectories_Click(object sender, EventArgs e)
        {
            TreeList tl = sender as TreeList;
            if (tl != null)
            {
                // Only clicks on a cell select a node. Clicks on the expand button or on empty
                // space are ignored here.
                TreeListHitInfo info = tl.CalcHitInfo(tl.PointToClient(Control.MousePosition));

                if (info.HitInfoType == HitInfoType.Cell)
                {
                    SelectNode(info.Node);
                }
            }
        }

        /// <summary>
        /// Steuert, ob ein Zuklappen im initializing-Status zulässig ist.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">A DevExpress.XtraTreeList.BeforeCollapseEventArgs that contains
        /// the event data.</param>
        private void treeListDirectories_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // Collapsing follows the same rule as expanding: it is blocked while loading unless
            // the form itself is refreshing.
            if (_initializing && !_internalRefresh)
            {
                e.CanCollapse= false;
            }
        }

        /// <summary>
        /// Fragt nach, ob die Selektion gespeichert werden muss.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="e">A System.Windows.Forms.FormClosingEventArgs that contains
        /// the event data.</param>
        private void ChooseDirectoriesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ChangedSelectedItems)
            {
                // Yes marks the selection for saving, No closes without saving, and Cancel keeps
                // the dialog open.
                DialogResult res = MessageBox.Show($"Die Auswahl wurde geändert. Sollen die Änderungen gespeichert werden?", "Selektion speichern", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    SaveSelection = true;
                }
                else if (res == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    // The dialog stays open, so the close request of the close button no longer
                    // holds: a later load neither starts cancelled nor closes the dialog at its end.
                    _closeForm = false;
                    if (!_treeNodes.LoadChildrenWorker.IsBusy)
                    {
                        TreeListNodeFileSystemItems.CancelLoading = false;
                    }
                }
            }
        }
        #endregion
    }
}
