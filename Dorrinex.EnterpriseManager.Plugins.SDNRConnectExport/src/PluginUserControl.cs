/*
 * Edits an XML scheduler configuration that lists databases, the tasks configured for each
 * database, each task's named property values and a log folder path. The constructor loads a
 * catalogue of importable tasks from a separate XML settings file; if the configuration file
 * exists, Reload and LoadXml deserialize it into a tree of SchedulerDatabaseNode and
 * SchedulerTaskNode objects under one root, which is bound to the tree list. Focusing a task
 * rebuilds the property grid from that task's catalogue entry, and leaving the task copies the
 * grid values back into the node. Changes are possible only after the Edit button acquires a named
 * mutex, and Save walks the tree back into SchedulerConfiguration arrays and overwrites the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Dorrinex.EnterpriseManager.Foundation.UI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraVerticalGrid.Rows;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;
using TextEditStyles = DevExpress.XtraEditors.Controls.TextEditStyles;

namespace Dorrinex.EnterpriseManager.Plugins.SDNRConnectExport
{
    /// <summary>
    /// Reload, BuildUp, CanClose and TearDown are the public entry points. CanClose returns false
    /// to keep the page open when the user cancels the save prompt or saving fails.
    /// </summary>
    public class PluginUserControl : XtraUserControl, IPluginControlNotification
    {
        /// <summary>
        /// Konfiguration
        /// </summary>
        private SchedulerConfiguration _config;

        /// <summary>
        /// Pfad der Quelldatei
        /// </summary>
        private readonly string _xmlPath;

        /// <summary>
        /// Pfad der Protokolldateien
        /// </summary>
        private string _logPath;

        /// <summary>
        /// Gibt an, ob in der Oberfläche Werte geändert wurden, die kongiguriert/gespeichert werden müssen.
        /// </summary>
        private bool _modified;

        /// <summary>
        /// Holds the single root node added by the constructor. Every method reaches databases
        /// through _treeNodes[0].Children and tasks through each database node's Children, so the
        /// root must stay at index 0.
        /// </summary>
        private SchedulerConfigNodes _treeNodes;

        /// <summary>
        /// Synchronisation für mehrere Plugininstanzen
        /// </summary>
        private Mutex _xmlLock;

        /// <summary>
        /// Die Konfigurationsdatei wird gerade verändert.
        /// </summary>
        private bool _isInUpdate;

        /// <summary>
        /// Die importierbaren SDN-Tasks, die ggf. Properties für Input- und Outputpfade definieren
        /// </summary>
        private readonly XDocument _settingsDoc;

        private IContainer components;

        #region Designcomponents

        private ButtonEdit buttonEditLogs;
        private LabelControl labelControl2;
        private BarManager barManager1;
        private Bar bar1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private TreeList treeListDatabases;
        /// <summary>
        /// Its rows are cleared and rebuilt each time the focused tree node changes, one EditorRow
        /// per catalogue property of the focused task.
        /// </summary>
        private DevExpress.XtraVerticalGrid.VGridControl vGridControlProperties;
        private PopupMenu popupMenu1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.Utils.ImageCollection imageCollection1;
        /// <summary>
        /// Replaced by a new instance for each multi-choice row in
        /// treeListDatabases_FocusedNodeChanged, so this field ends up referring to the editor of
        /// the last such row built.
        /// </summary>
        private RepositoryItemComboBox repositoryItemComboBoxPropertyValue;
        private RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private BarLargeButtonItem barLargeButtonItemSave;
        /// <summary>
        /// A check button whose Down state mirrors _isInUpdate. Its image switches between index 3
        /// and index 4 as edit mode ends or starts.
        /// </summary>
        private BarLargeButtonItem barLargeButtonItemEdit;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlProps;
        private BarLargeButtonItem barLargeButtonItemNewDb;
        private BarLargeButtonItem barLargeButtonItemNewTask;
        private BarLargeButtonItem barLargeButtonItemDeleteDb;
        private BarLargeButtonItem barLargeButtonItemDeleteTask;
        private DevExpress.XtraEditors.MemoEdit memoEditTaskInfo;

        #endregion

        public PluginUserControl()
        {
            // Must run first, because EnableControls and everything after it use the designer
            // controls.
            InitializeComponent();
            _config = new SchedulerConfiguration();
            _treeNodes = new SchedulerConfigNodes();
            // Starts read-only. With an empty grid and no focused node, this only disables the log
            // field and the New Db button; the other buttons start disabled by the designer.
            EnableControls(false);

            // Prüfen, ob alle nötigen RCONNECT-Einstellungen in Dorrinex vorhanden sind
            string errorMsg = "";
            // The catalogue of importable tasks sits at a fixed location below the installation
            // path. NewTaskForm and the property grid both read their task and property
            // definitions from it.
            var path = Path.Combine(Foundation.Framework.Application.Instance.CurrentConfiguration.InstallationPfad,
                @"Master\StandardProfiles\__DORRINEX__\0\0\SDN_RConnectExport\ExportTasks.xml");
            // A missing file sets errorMsg, and that skips the load attempt below.
            if (!File.Exists(path))
                errorMsg = "Die Datei wurde nicht gefunden. Überprüfen Sie die Zugriffsrechte.";
            if (string.IsNullOrWhiteSpace(errorMsg))
            {
                try
                {
                    // _settingsDoc is readonly, so it can only be set here. If it stays null, the
                    // property grid shows no rows and NewTaskForm receives null.
                    _settingsDoc = XDocument.Load(path);
                }
                catch (Exception exc)
                {
                    errorMsg = exc.Message;
                }
            }
            // The warning shows both for a missing file and for a parse error, and the reason is
            // appended. Construction continues without the catalogue either way.
            if (_settingsDoc == null)
                MessageBox.Show("Die Einstellungsdatei \"" + path + "\" konnte nicht geladen werden." + errorMsg);

            // Erstelle Baumstruktur der zu importierenden Tasks
            var rootNode = new SchedulerDatabaseNode(null, "Datenbanken", "");
            // The root has a null parent and the name "Datenbanken". The popup menu recognises it
            // by that name, and EnableControls recognises it by its null parent.
            _treeNodes.Add(rootNode);

            // Schauen, ob eine Konfigurationsdatei existiert
            _xmlPath = Path.Combine(Foundation.Framework.Application.Instance.CurrentConfiguration.InstallationPfad,
                @"config\rconnectexport.xml");
            // Without a configuration file, the tree shows only the root node, and the first
            // successful Save creates the file.
            if (File.Exists(_xmlPath))
            {
                // Reload binds the tree's data source itself, so only the else branch needs to
                // bind it.
                Reload();
            }
            else
            {
                treeListDatabases.DataSource = _treeNodes;
            }
        }

        /// <summary>
        /// Rebuilds the tree from the configuration file and returns LoadXml's error text, which is
        /// empty on success. Whether or not loading failed, the tree stays bound to _treeNodes.
        /// </summary>
        public string Reload()
        {
            // Alten Inhalt löschen
            if (_treeNodes.Count > 0)
            {
                // Only the root's children are cleared, so the root node object stays at index 0.
                // If deserialization then fails, LoadXml rebuilds the children from the _config
                // left by the previous load.
                _treeNodes[0].Children.Clear();
                vGridControlProperties.Rows.Clear();
                buttonEditLogs.Text = "";
                buttonEditLogs.ErrorText = "";
                memoEditTaskInfo.Text = "";
            }

            // Setting buttonEditLogs.Text here and below raises EditValueChanged, which sets
            // _modified. Entering edit mode resets it for that reason.
            string errorMessage = LoadXml(_xmlPath);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                MessageBox.Show(
                    "Konfigurationdatei konnte nicht geladen werden, es trat folgender Fehler auf: \"" + errorMessage +
                    "\". Sie können durch Editieren und Speichern über die Oberfläche die Konfiguration neu anlegen und " +
                    "die alte, fehlerhafte Datei wird überschrieben.", "Fehler beim Laden der Konfigurationsdatei",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                treeListDatabases.DataSource = _treeNodes;
                treeListDatabases.RefreshDataSource();
            }
            else
            {
                treeListDatabases.DataSource = _treeNodes;
                treeListDatabases.RefreshDataSource();
                // Nodes are expanded only when at least one database is configured.
                if (_treeNodes[0].Children.Count > 0)
                {
                    treeListDatabases.ExpandAll();
                }
                if (treeListDatabases.Nodes.Count > 0)
                {
                    // Focusing the root raises FocusedNodeChanged. That clears the property grid
                    // and sets the toolbar buttons for a database-type node.
                    treeListDatabases.FocusedNode = treeListDatabases.Nodes[0];
                }
                // _logPath was set from the deserialized LogfilePath inside LoadXml.
                buttonEditLogs.Text = _logPath;
            }
            return errorMessage;
        }

        public void BuildUp()
        {
        }

        /// <summary>
        /// CanSave is true when nothing needs saving, when the user declines to save, or when a
        /// save succeeded. Only then is the edit lock given up and true returned.
        /// </summary>
        public bool CanClose()
        {
            DialogResult userChoice;
            if (CanSave(out userChoice))
            {
                // Die Bearbeitungssperre wird freigegeben, bevor die Seite geht.
                if (_isInUpdate)
                    _xmlLock.ReleaseMutex();
                // The mutex is released before it is disposed, because ReleaseMutex on a disposed
                // handle throws ObjectDisposedException.
                if (_xmlLock != null)
                    _xmlLock.Dispose();
                return true;
            }
            else
                return false;
        }

        public void TearDown()
        {
            if (_xmlLock != null)
                _xmlLock.Dispose();
        }

        /// <summary>
        /// Fills _config from the file and appends one database node per configured database under
        /// the root, each with one task node per task carrying its name/value properties. It
        /// returns an empty string or a message naming the file and the exception text.
        /// </summary>
        private string LoadXml(string xmlFilePath)
        {
            string errorMessage = "";
            try
            {
                // FileMode.Open throws when the file is absent. The catch turns that, and any
                // deserialization error, into the returned message.
                using (FileStream readStream = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer xmlRead = new XmlSerializer(typeof(SchedulerConfiguration));
                    var configObject = xmlRead.Deserialize(readStream) as SchedulerConfiguration;
                    // A result that is not a SchedulerConfiguration leaves the previous _config in
                    // place.
                    if (configObject != null)
                        _config = configObject;
                    readStream.Close();
                }
            }
            catch (Exception exc)
            {
                errorMessage = string.Format("Es trat folgender Fehler beim Laden der XML-Datei \"{0}\" auf: {1}", xmlFilePath, exc.Message);
            }

            // This also runs after a caught exception, using whatever _config held before.
            if (_config != null && _config.Database != null)
            {
                _logPath = _config.LogfilePath;

                foreach (var database in _config.Database)
                {
                    // Anzeigewerte für Namen und Pfad (Datenbanknamen sind Aliasse, A3-Pfade sind physikalisch)
                    string dbNameValue;
                    string dbPathValue;
                    DatenbankInfo dbInfo = null;
                    // The database alias is looked up case-insensitively among the configured
                    // databases. For example, a stored "mandant1" matches a configured "Mandant1",
                    // and the node then shows "Mandant1" with that entry's access path.
                    if (!string.IsNullOrWhiteSpace(database.logicalName))
                        dbInfo = Foundation.Framework.Application.Instance.CurrentConfiguration.DatenbankInfos.Find(x => x.Name.ToLower().Equals(database.logicalName.ToLower()));
                    // For an unknown alias, the node shows the stored logicalName and dbName
                    // unchanged. Save writes the node's Name and AccessPath back into these two
                    // fields.
                    dbNameValue = dbInfo != null ? dbInfo.Name : database.logicalName;
                    dbPathValue = dbInfo != null ? dbInfo.AccessPfad : database.dbName;

                    var newDbNode = new SchedulerDatabaseNode(_treeNodes[0], dbNameValue, dbPathValue);
                    _treeNodes[0].Children.Add(newDbNode);

                    // Tasks anlegen
                    if (database.Tasks != null)
                    {
                        foreach (var task in database.Tasks)
                        {
                            var taskNode = new SchedulerTaskNode(newDbNode, task.Name);
                            if (task.Properties != null)
                            {
                                foreach (var prop in task.Properties)
                                {
                                    // Property values are taken verbatim as strings. Which of them
                                    // appear in the grid is decided later by the catalogue.
                                    var taskProperty = new SchedulerTaskProperty(prop.Name, prop.Value);
                                    taskNode.Properties.Add(taskProperty);
                                }
                            }
                            newDbNode.Children.Add(taskNode);
                        }
                    }
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// Prüft, wenn geändert, ob das Speichern möglich ist
        /// </summary>
        /// <param name="userChoice">Was der User im MessageDialog gewählt hat</param>
        /// <returns>Speichern möglich oder nicht</returns>
        private bool CanSave(out DialogResult userChoice)
        {
            // Moving focus to the tree takes it away from the property grid and log field, so an
            // open editor ends its edit before _modified is examined.
            treeListDatabases.Focus();
            // Yes is the default when no prompt is shown, so callers treat the "nothing to save"
            // case like a completed save.
            userChoice = DialogResult.Yes;
            bool retVal = true;
            // The prompt only appears while the lock is held and something has changed.
            if (_isInUpdate && _modified)
            {
                userChoice =
                    MessageBox.Show("Möchten Sie die vorgenommenen Änderungen speichern?", "Speichern",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                string message;
                switch (userChoice)
                {
                    // "No" returns true without saving. The Edit button handler reacts to this
                    // choice by reloading the file, which discards the changes.
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        // An invalid log path reports Cancel, so callers neither close nor reload.
                        // The field's ErrorText already shows the reason.
                        if (IsValid())
                        {
                            message = Save(_xmlPath);
                            if (!string.IsNullOrEmpty(message))
                            {
                                MessageBox.Show(
                                    string.Format(
                                        "Die Konfigurationsdatei \"{0}\" kann nicht gespeichert werden, es trat folgender Fehler auf: {1}",
                                        _xmlPath, message), "Fehler beim Speichern der Konfigurationsdatei",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                                // A failed write keeps the page open and edit mode active, with
                                // _modified still true.
                                retVal = false;
                            }
                        }
                        else
                        {
                            retVal = false;
                            userChoice = DialogResult.Cancel;
                        }
                        break;
                    case DialogResult.Cancel:
                        retVal = false;
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Prüft, ob die im Formular eingegebenen Werte stimmen.
        /// </summary>
        /// <returns>Aktion erlaubt oder nicht</returns>
        private bool IsValid()
        {
            // Checks the log path and, as a side effect, stores it in _logPath, possibly replacing
            // the field text with the form returned by AppTools.GetUNCFromPath.
            var result = true;
            // Logpfad
            if (string.IsNullOrWhiteSpace(buttonEditLogs.Text.Trim()))
            {
                // Blank or whitespace-only text fails here. ErrorText makes the editor show the
                // message at the field.
                buttonEditLogs.ErrorText = "Bitte geben Sie einen Pfad für die Protokolldateien an.";
                result = false;
            }
            else
            {
                try
                {
                    // Only rooted paths pass, such as "C:\Logs" or "\\server\share\logs"; "Logs"
                    // or "..\Logs" are refused. Exceptions from the path check or the conversion
                    // land in the catch with the same message.
                    if (Path.IsPathRooted(buttonEditLogs.Text))
                    {
                        // A non-empty result from GetUNCFromPath replaces the field text, and that
                        // raises EditValueChanged. An empty result keeps the typed text as
                        // _logPath.
                        _logPath = AppTools.GetUNCFromPath(buttonEditLogs.Text);
                        if (!string.IsNullOrEmpty(_logPath))
                            buttonEditLogs.Text = _logPath;
                        else
                            _logPath = buttonEditLogs.Text;
                    }
                    else
                    {
                        result = false;
                        buttonEditLogs.ErrorText = "Bitte geben Sie einen absoluten Ordnerpfad an";
                    }
                }
                catch
                {
                    buttonEditLogs.ErrorText = "Bitte geben Sie einen absoluten Ordnerpfad an";
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Validates first. It then rebuilds every array of _config from the tree, serializes it to
        /// xmlFilePath, and returns the write error text or an empty string.
        /// </summary>
        private string Save(string xmlFilePath)
        {
            string errorMessage = "";
            if (IsValid())
            {
                // The focused task's grid values otherwise reach its node only when focus moves to
                // another node, so they are copied in before the tree is read.
                treeListDatabases.Focus();
                var selectedNode = treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode) as SchedulerTaskNode;
                if (selectedNode != null)
                    AddPropertiesFromGrid(selectedNode);

                var dbNode = _treeNodes[0];
                // The installation path and log path are written on every save, replacing the
                // loaded values.
                _config.DorrinexPath = Foundation.Framework.Application.Instance.CurrentConfiguration.InstallationPfad;
                _config.LogfilePath = buttonEditLogs.Text;
                // Tenant holds the license customer number as text, or "-1" when the license file
                // has no such entry.
                _config.Tenant = GetCustomerNumber(_config.DorrinexPath).ToString();
                // The Database array is rebuilt to match the root's children in order, so removed
                // databases disappear from the file.
                _config.Database = new SchedulerConfigurationDatabase[dbNode.Children.Count];
                for (var x = 0; x < dbNode.Children.Count; x++)
                {
                    // Children of the root are always database nodes in this code, so each slot of
                    // the array is filled.
                    if (dbNode.Children[x] is SchedulerDatabaseNode dbNameNode)
                    {
                        var database = new SchedulerConfigurationDatabase
                        {
                            dbName = dbNameNode.AccessPath,
                            logicalName = dbNameNode.Name
                        };
                        _config.Database[x] = database;
                        // A database without tasks keeps Tasks unset on the new object, and a task
                        // without properties likewise keeps Properties unset.
                        if (dbNode.Children[x].Children.Count > 0)
                        {
                            _config.Database[x].Tasks = new Task[dbNode.Children[x].Children.Count];
                            for (var y = 0; y < dbNode.Children[x].Children.Count; y++)
                            {
                                var task = new Task();
                                // Task names and properties are copied in tree order. Property
                                // values are the strings held by the node after
                                // AddPropertiesFromGrid.
                                if (dbNode.Children[x].Children[y] is SchedulerTaskNode taskNode)
                                {
                                    task.Name = taskNode.Name;
                                    if (taskNode.Properties.Count > 0)
                                    {
                                        task.Properties = new TaskProperty[taskNode.Properties.Count];
                                        for (var z = 0; z < taskNode.Properties.Count; z++)
                                        {
                                            var prop = new TaskProperty
                                            {
                                                Name = taskNode.Properties[z].Name,
                                                Value = taskNode.Properties[z].Value
                                            };
                                            task.Properties[z] = prop;
                                        }
                                    }
                                    _config.Database[x].Tasks[y] = task;
                                }
                            }
                        }
                    }
                }
                try
                {
                    // FileMode.Create truncates an existing file or creates a new one. A missing
                    // config folder makes the constructor throw, and that is reported through the
                    // catch.
                    using (FileStream writeStream = new FileStream(xmlFilePath, FileMode.Create))
                    {
                        XmlSerializer xmlWrite = new XmlSerializer(typeof(SchedulerConfiguration));
                        xmlWrite.Serialize(writeStream, _config);
                        writeStream.Close();
                    }
                }
                catch (Exception error)
                {
                    errorMessage = "Die Konfiguration konnte nicht gespeichert werden, es trat folgender Fehler auf: \"" + error.Message + "\"";
                }
                // _modified stays true only when the write failed, so a later close prompt asks
                // again.
                _modified = !string.IsNullOrEmpty(errorMessage);
            }
            return errorMessage;
        }

        /// <summary>
        /// Liefert die Kundennummer aus der aktuellen Dorrinex-Lizenz.
        /// </summary>
        /// <param name="dorrinexPath">Dorrinexpfad.</param>
        /// <returns>Kundennummer</returns>
        private int GetCustomerNumber(string dorrinexPath)
        {
            var pathLicFile = Path.Combine(dorrinexPath, "lizenz.ini");
            // GetPrivateProfileInt returns the integer under [LICENSE] KundenNr in lizenz.ini, or
            // the default -1 when the key or file is missing. For example, "KundenNr=4711" yields
            // 4711.
            var customerNumber = WinApi.GetPrivateProfileInt("LICENSE", "KundenNr", -1, pathLicFile);
            return customerNumber;
        }

        private void AddNewDb()
        {
            // Outside edit mode this does nothing, as do the other add and delete actions.
            if (_isInUpdate)
            {

                bool isDuplicate = true;
                DialogResult dialogResult = DialogResult.None;
                // The selection dialog repeats while the user confirms with OK but picked an
                // already configured database. Cancelling or adding a new entry ends the loop.
                // With OK and no selection, isDuplicate keeps its last value (initially true), so
                // the dialog opens again.
                do
                {
                    DatabaseSelectionResult result =
                        FoundationDialogStarter.ShowDatabaseSelectionDialog(false, true, "");
                    dialogResult = result.DialogResult;
                    var rootNode = _treeNodes[0] as SchedulerDatabaseNode;
                    if (rootNode != null && result.SelectedDbs.Any())
                    {
                        var selectedDatabase = result.SelectedDbs[0];
                        // The duplicate test compares the selected name with each existing node
                        // name using case-sensitive Equals.
                        isDuplicate =
                            rootNode.Children.Where(configNode => configNode.Name.Equals(selectedDatabase.Name))
                                .Any();
                        if (isDuplicate)
                        {
                            MessageBox.Show("Diese Datenbank wurde schon konfiguriert. Bitte wählen Sie eine andere Datenbank.",
                                            "Taskduplikat", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            var newDbNode = new SchedulerDatabaseNode(rootNode, selectedDatabase.Name,
                                selectedDatabase.AccessPfad);
                            rootNode.Children.Add(newDbNode);
                            // After the refresh, the last child of the root is the entry just
                            // added, and focusing it raises FocusedNodeChanged.
                            treeListDatabases.Refresh();
                            if (treeListDatabases.Nodes[0].HasChildren)
                            {
                                treeListDatabases.Nodes[0].ExpandAll();
                                treeListDatabases.FocusedNode =
                                    treeListDatabases.Nodes[0].Nodes[treeListDatabases.Nodes[0].Nodes.Count - 1];
                            }
                            _modified = true;
                        }
                    }
                } while (isDuplicate && dialogResult == DialogResult.OK);

            }
        }

        private void DeleteDb()
        {
            if (_isInUpdate)
            {
                // Datenbank des markierten Knotens löschen.
                if (treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode) is SchedulerDatabaseNode selectedNode)
                {
                    // Focus moves to the parent before removal, so FocusedNodeChanged runs while
                    // the removed node is still in the data source.
                    treeListDatabases.FocusedNode = treeListDatabases.FocusedNode.ParentNode;
                    _treeNodes[0].Children.Remove(selectedNode);
                    treeListDatabases.Refresh();
                    _modified = true;
                }
            }
        }

        private void AddNewTask()
        {
            if (_isInUpdate)
            {
                // NewTaskForm receives the task catalogue, and the using block disposes it after
                // the last dialog round.
                using (NewTaskForm form = new NewTaskForm(_settingsDoc))
                {
                    bool isDuplicate = true;
                    // The dialog repeats until a non-duplicate task is added, the user does not
                    // confirm, or the chosen name is blank. With no usable focused node,
                    // isDuplicate stays true and the dialog opens again.
                    while (isDuplicate &&
                           form.ShowDialog(this) == DialogResult.OK &&
                           !string.IsNullOrWhiteSpace(form.TaskName))
                    {
                        // Prüfen, ob der Name bereits daselbst als TaskName der ausgewählten Datenbank vorkommt
                        if (treeListDatabases.FocusedNode != null)
                        {
                            if (treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode) is ISchedulerConfigNode selectedNode)
                            {
                                SchedulerTaskNode selectedTaskNode = null;
                                SchedulerDatabaseNode selectedDbNode = null;
                                // A focused database receives the task directly. A focused task
                                // sends it to its parent database, and the task's own name also
                                // counts as a duplicate.
                                if (selectedNode is SchedulerDatabaseNode)
                                {
                                    selectedDbNode = treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode) as SchedulerDatabaseNode;
                                }
                                else if (selectedNode is SchedulerTaskNode && selectedNode.Parent != null)
                                {
                                    selectedDbNode = treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode.ParentNode) as SchedulerDatabaseNode;
                                    selectedTaskNode = treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode) as SchedulerTaskNode;
                                }
                                if (selectedDbNode != null)
                                {
                                    // Names are compared case-sensitively, so "Export" and
                                    // "export" count as different tasks.
                                    isDuplicate =
                                    (selectedTaskNode != null && selectedTaskNode.Name.Equals(form.TaskName)) ||
                                    selectedDbNode.Children.Where(node => node.Name.Equals(form.TaskName)).Any();
                                    if (isDuplicate)
                                    {
                                        MessageBox.Show(
                                            "Dieser Task ist schon für die gewählte Datenbank konfiguriert. Bitte wählen Sie einen anderen Task.",
                                            "Taskduplikat", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else
                                    {
                                        var newTaskNode = new SchedulerTaskNode(selectedDbNode, form.TaskName);
                                        selectedDbNode.Children.Add(newTaskNode);
                                        treeListDatabases.Refresh();
                                        // When a database is focused, it now has children, so it
                                        // is expanded and its last child, the new task, gets
                                        // focus. When a task is focused, it has no child nodes, so
                                        // focus stays on that task.
                                        if (treeListDatabases.FocusedNode.HasChildren)
                                        {
                                            treeListDatabases.FocusedNode.ExpandAll();
                                            treeListDatabases.FocusedNode =
                                                treeListDatabases.FocusedNode.Nodes[treeListDatabases.FocusedNode.Nodes.Count - 1];
                                        }
                                        _modified = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void DeleteTask()
        {
            if (_isInUpdate)
            {
                // The focus and removal steps follow the same order as in DeleteDb. The task is
                // removed from the Children of its own parent database.
                if (treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode) is SchedulerTaskNode selectedNode)
                {
                    treeListDatabases.FocusedNode = treeListDatabases.FocusedNode.ParentNode;
                    selectedNode.Parent.Children.Remove(selectedNode);
                    treeListDatabases.Refresh();
                    _modified = true;
                }
            }
        }

        /// <summary>
        /// Every text change sets the flag, including programmatic ones from Reload, IsValid and
        /// the folder dialog.
        /// </summary>
        private void buttonEditLogs_EditValueChanged(object sender, EventArgs e)
        {
            _modified = true;
        }

        /// <summary>
        /// Node menus get items only in edit mode. The root offers a new database, a database
        /// offers a new task and its own removal, and a task offers its removal.
        /// </summary>
        private void treeListDatabases_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu is TreeListNodeMenu)
            {
                if (_isInUpdate)
                {
                    // The clicked node is focused first, because the add and delete methods all
                    // act on FocusedNode.
                    treeListDatabases.FocusedNode = ((TreeListNodeMenu)e.Menu).Node;
                    if (treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode) is ISchedulerConfigNode schedulerConfigNode)
                    {
                        if (schedulerConfigNode is SchedulerDatabaseNode && schedulerConfigNode.Name.Equals("Datenbanken"))
                        {
                            e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Neuen Datenbankeintrag anlegen...", TreePopUpMenuNewDb_Click));
                        }
                        else if (schedulerConfigNode is SchedulerDatabaseNode)
                        {
                            e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Neuen Taskeintrag anlegen...", TreePopupMenuNewTask_Click));
                            e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Datenbankeintrag löschen", TreePopupMenuDeleteDb_Click));
                        }
                        else if (schedulerConfigNode is SchedulerTaskNode)
                        {
                            e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Taskeintrag löschen", TreePopupMenuDeleteTask_Click));
                        }
                        else
                        {
                            e.Allow = false;
                        }
                    }
                }
                else
                {
                    e.Allow = false;
                }
            }
        }

        private void TreePopupMenuDeleteTask_Click(object sender, EventArgs eventArgs)
        {
            DeleteTask();
        }

        private void TreePopupMenuDeleteDb_Click(object sender, EventArgs eventArgs)
        {
            DeleteDb();
        }

        private void TreePopupMenuNewTask_Click(object sender, EventArgs eventArgs)
        {
            AddNewTask();
        }

        private void TreePopUpMenuNewDb_Click(object sender, EventArgs eventArgs)
        {
            AddNewDb();
        }

        private void barButtonItemEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            DialogResult userChoice;
            if (!_isInUpdate)
            {
                bool noConcurrentEditing = false;
                // A named system mutex requested with initial ownership. createdNew is true only
                // when this call created the mutex and therefore holds it; if the name already
                // exists, ownership is not taken and editing is refused.
                _xmlLock = new Mutex(true, "sdnRconnectExport", out noConcurrentEditing);
                if (noConcurrentEditing)
                {
                    EnableControls(true);
                    _isInUpdate = true;
                    barLargeButtonItemEdit.Down = true;
                    barLargeButtonItemEdit.ImageIndex = 4;
                    barLargeButtonItemSave.Enabled = true;
                    // Edit mode starts with _modified cleared, so text changes made by Reload or
                    // earlier code do not trigger a save prompt.
                    _modified = false;
                }
                else
                {
                    // Nicht erhalten: der Verweis darf die Sperre nicht am Leben halten.
                    _xmlLock.Dispose();
                    // Der Klick hat den Check-Button gedrückt; ohne Sperre bleibt er oben.
                    barLargeButtonItemEdit.Down = false;
                    MessageBox.Show("Die Datei wird an einem anderen Arbeitsplatz bereits bearbeitet.", "Bearbeitung nicht erlaubt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Leaving edit mode goes through the save prompt. If that is cancelled or saving
                // fails, the button is pushed down again and the lock is kept.
                if (CanSave(out userChoice))
                {
                    // ReleaseMutex has to run on the thread that acquired the mutex. Here that is
                    // the UI thread, which also handled the Edit click that created it.
                    _xmlLock.ReleaseMutex();
                    _xmlLock.Dispose();
                    EnableControls(false);
                    _isInUpdate = false;
                    barLargeButtonItemEdit.Down = false;
                    barLargeButtonItemEdit.ImageIndex = 3;
                    barLargeButtonItemSave.Enabled = false;
                    // Declining to save discards the changes by rebuilding the tree from the file.
                    if (userChoice == DialogResult.No)
                        Reload();
                }
                else
                    barLargeButtonItemEdit.Down = true;
            }
        }

        /// <summary>
        /// Sets the log field, the grid rows and the toolbar buttons for the given mode. For New
        /// Task, Delete Db and Delete Task, it also takes the type of the focused node into
        /// account.
        /// </summary>
        private void EnableControls(bool enabled)
        {
            buttonEditLogs.Enabled = enabled;
            for (int i = 0; i < vGridControlProperties.Rows.Count; i++)
            {
                // Rows that have their own editor, such as lookups, are locked through that
                // repository item. Plain text rows are locked through the row's properties.
                if (vGridControlProperties.Rows[i].Properties.RowEdit != null)
                    vGridControlProperties.Rows[i].Properties.RowEdit.ReadOnly = !enabled;
                else
                    vGridControlProperties.Rows[i].Properties.ReadOnly = !enabled;
            }
            barLargeButtonItemNewDb.Enabled = enabled;
            var selNode = treeListDatabases.GetDataRecordByNode(treeListDatabases.FocusedNode) as ISchedulerConfigNode;
            if (selNode != null)
            {
                if (selNode is SchedulerTaskNode)
                {
                    // With a task focused, New Task stays available and adds the task to that
                    // task's parent database.
                    barLargeButtonItemNewTask.Enabled = barLargeButtonItemDeleteTask.Enabled = enabled;
                    barLargeButtonItemDeleteDb.Enabled = false;
                }
                else
                {
                    // The root has a null parent, so it never enables these two buttons. For
                    // example, root focused in edit mode gives false & true = false; a database
                    // node gives true & true = true.
                    barLargeButtonItemDeleteDb.Enabled = barLargeButtonItemNewTask.Enabled = (selNode.Parent != null & enabled);
                    barLargeButtonItemDeleteTask.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Writes the grid's non-empty values into the node's property list, matching names
        /// case-insensitively and adding entries that are missing. Blank rows are skipped, so
        /// clearing a cell leaves the stored value unchanged.
        /// </summary>
        private void AddPropertiesFromGrid(SchedulerTaskNode selectedNode)
        {
            if (selectedNode != null)
            {
                for (int i = 0; i < vGridControlProperties.Rows.Count; i++)
                {
                    var editedRow = vGridControlProperties.Rows[i] as EditorRow;
                    if (editedRow != null && !string.IsNullOrEmpty(editedRow.Name) && editedRow.Properties.Value != null && !string.IsNullOrWhiteSpace(editedRow.Properties.Value.ToString()))
                    {
                        string value = editedRow.Properties.Value.ToString();
                        // Lookup rows hold a ValueItem, and the stored string is its Value rather
                        // than the displayed Name.
                        if (editedRow.Properties.Value is ValueItem)
                        {
                            value = ((ValueItem)editedRow.Properties.Value).Value;
                        }

                        SchedulerTaskProperty taskProperty = null;
                        if (selectedNode.Properties != null)
                        {
                            // Row names equal the catalogue property names, so a stored
                            // "OutputPath" matches a row named "outputpath".
                            taskProperty = selectedNode.Properties.Find(x => x.Name.ToLower().Equals(editedRow.Name.ToLower()));
                        }
                        else
                        {
                            // A null list is created here so that the Add below has a target.
                            selectedNode.Properties = new List<SchedulerTaskProperty>();
                        }
                        if (taskProperty == null)
                        {
                            taskProperty = new SchedulerTaskProperty(editedRow.Name, value);
                            selectedNode.Properties.Add(taskProperty);
                        }
                        taskProperty.Value = value;
                    }
                }
            }
        }

        private void treeListDatabases_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Änderung zwischenspeichern, wenn Task gewechselt wird
            if (e.OldNode != null && _modified)
            {
                // The leaving node's grid values are stored before the grid is cleared. This
                // happens only when something was modified, and only for task nodes.
                var selectedNode = treeListDatabases.GetDataRecordByNode(e.OldNode) as SchedulerTaskNode;
                if (selectedNode != null)
                {
                    AddPropertiesFromGrid(selectedNode);
                }
            }

            // Properties aufbauen
            vGridControlProperties.Rows.Clear();
            var description = "";
            var selectedNewNode = treeListDatabases.GetDataRecordByNode(e.Node) as SchedulerTaskNode;
            // The grid is filled only for a task node while the catalogue is loaded. Otherwise it
            // stays empty and the description box is cleared.
            if (selectedNewNode != null && selectedNewNode.Properties != null && _settingsDoc != null && _settingsDoc.Root.Elements("task") != null)
            {
                // Infos zur Task setzen
                var currentTask = _settingsDoc.Root.Elements("task").Where(element => element.HasAttributes && element.Attribute("name").Value.ToLower().Equals(selectedNewNode.Name.ToLower())).FirstOrDefault();
                // The catalogue task is matched by its name attribute, case-insensitively. Without
                // a match, the grid stays empty and the description is blank.
                if (currentTask != null)
                {
                    var propertiesElement = currentTask.Element("properties");
                    // Rows are built here for every catalogue property with a non-blank name.
                    // Afterwards, node properties the catalogue does not list are removed, and the
                    // i-- re-checks the slot that each removal fills.
                    if (propertiesElement != null)
                    {
                        // Properties holen
                        foreach (var propertyElement in propertiesElement.Elements("property"))
                        {
                            if (propertyElement.Attribute("name") != null && !string.IsNullOrWhiteSpace(propertyElement.Attribute("name").Value))
                            {
                                // The stored value is looked up by exact, case-sensitive property
                                // name, unlike the case-insensitive lookup in
                                // AddPropertiesFromGrid.
                                var currentProperty = selectedNewNode.Properties.Find(x => !string.IsNullOrWhiteSpace(x.Name) && x.Name.Equals(propertyElement.Attribute("name").Value));
                                var newRow = new EditorRow();
                                // Values?
                                List<ValueItem> valueList = new List<ValueItem>();
                                ValueItem valueHolder = null;
                                // Optional <values> children give the allowed choices as
                                // name/value pairs. Entries without a name attribute are skipped.
                                if (propertyElement.HasElements && propertyElement.Element("values") != null &&
                                    propertyElement.Element("values").HasElements)
                                {
                                    // Values holen
                                    foreach (var value in propertyElement.Element("values").Elements("value"))
                                    {
                                        if (value.Attribute("name") != null &&
                                            !string.IsNullOrWhiteSpace(value.Attribute("name").Value))
                                        {
                                            var tempValue = new ValueItem(value.Attribute("name").Value, value.Value);
                                            // A choice is preselected when its value equals the
                                            // stored value, ignoring case. If several match, the
                                            // last one wins.
                                            if (currentProperty != null && currentProperty.Value != null && tempValue.Value.ToLower().Equals(currentProperty.Value.ToLower()))
                                            {
                                                valueHolder = tempValue;
                                            }
                                            valueList.Add(tempValue);
                                        }
                                    }
                                    // A dropdown is attached only for two or more choices. With
                                    // exactly one choice, the row keeps a plain editor, yet its
                                    // value is still set to the matching ValueItem, or left empty
                                    // if the stored value did not match.
                                    if (valueList.Count > 1)
                                    {
                                        // Jede Zeile bekommt ihren eigenen Editor mit ihren eigenen Werten.
                                        repositoryItemLookUpEdit1 = new RepositoryItemLookUpEdit();
                                        // Spalte mit dem Value ausblenden (Spalte 2 in rep.edit)
                                        repositoryItemLookUpEdit1.Columns.Clear();
                                        repositoryItemLookUpEdit1.Columns.Add(new LookUpColumnInfo("Name", 100, "Name"));
                                        repositoryItemLookUpEdit1.Columns.Add(new LookUpColumnInfo("Value", 100, "Value"));
                                        repositoryItemLookUpEdit1.DataSource = valueList;
                                        repositoryItemLookUpEdit1.ShowHeader = false;
                                        if (repositoryItemLookUpEdit1.Columns.Count > 1)
                                        {
                                            // The Value column is hidden, so the dropdown lists
                                            // only the display names.
                                            repositoryItemLookUpEdit1.Columns[1].Visible = false;
                                        }
                                        newRow.Properties.RowEdit = repositoryItemLookUpEdit1;
                                    }
                                }
                                newRow.Properties.Caption = propertyElement.Attribute("name").Value;
                                // Properties with no stored value start empty. They are stored
                                // later only if the user enters something.
                                if (currentProperty != null)
                                {
                                    if (valueList.Count > 0)
                                    {
                                        newRow.Properties.Value = valueHolder;
                                    }
                                    else
                                    {
                                        newRow.Properties.Value = currentProperty.Value;
                                    }
                                }
                                newRow.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
                                // The row name equals the catalogue property name, and
                                // AddPropertiesFromGrid uses it as the key when copying values
                                // back.
                                newRow.Name = newRow.Properties.Caption;
                                vGridControlProperties.Rows.Add(newRow);
                            }
                        }
                        // evtl. zuwenige Properties in Config: Diese vom Task entfernen
                        for (int i = 0; i < selectedNewNode.Properties.Count; i++)
                            if (propertiesElement.Elements("property").Where(propElement => propElement.Attribute("name") != null && propElement.Attribute("name").Value != null && propElement.Attribute("name").Value.Equals(selectedNewNode.Properties[i].Name)).Count() == 0)
                                selectedNewNode.Properties.RemoveAt(i--);
                    }
                    // A task element without a <description> child leaves the info box empty.
                    description = currentTask.Element("description") != null ? currentTask.Element("description").Value ?? "" : "";
                }
            }
            memoEditTaskInfo.Text = description;
            // EnableControls runs again so the new rows get the current read-only state and the
            // buttons match the node type.
            EnableControls(_isInUpdate);
        }

        private void vGridControl1_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            // Any cell edit marks the configuration as changed. This is what lets
            // FocusedNodeChanged copy grid values into the node.
            _modified = true;
        }

        private void barLargeButtonItemSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The Save button is enabled only in edit mode. An invalid log path returns no message
            // here; the reason is shown as ErrorText at the field.
            string message = Save(_xmlPath);
            if (!string.IsNullOrEmpty(message))
            {
                MessageBox.Show(
                    "Die Konfiguration konnte nicht gespeichert werden, da folgender Fehler auftrat: \"" + message + "\"",
                    "Fehler beim Speichern", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonEditLogs_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Stoppen, wenn Pfad nicht eingegeben wird ("OK" im Foldermessage)
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                // The folder browser opens at the installation path. The chosen folder is stored
                // in its converted form when GetUNCFromPath returns one, and unchanged otherwise.
                folderDialog.SelectedPath = Foundation.Framework.Application.Instance.CurrentConfiguration.InstallationPfad;
                folderDialog.Description = "Pfad zu den SDN-Protokolldateien:";
                if (folderDialog.ShowDialog(this) == DialogResult.OK)
                {
                    _logPath = AppTools.GetUNCFromPath(folderDialog.SelectedPath);
                    if (!string.IsNullOrEmpty(_logPath))
                    {
                        buttonEditLogs.Text = _logPath;
                    }
                    else
                    {
                        _logPath = buttonEditLogs.Text = folderDialog.SelectedPath;
                    }
                }
            }
        }

        /// <summary>
        /// The tree icon follows the node type and is looked up by image key, so renaming an image
        /// in imageCollection1 changes the icon to no image.
        /// </summary>
        private void treeListDatabases_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            var tree = sender as TreeList;
            if (tree != null)
            {
                var node = tree.GetDataRecordByNode(e.Node) as ISchedulerConfigNode;
                if (node != null)
                {
                    if (node is SchedulerDatabaseNode)
                    {
                        e.NodeImageIndex = imageCollection1.Images.IndexOf(imageCollection1.Images["Datenbank.png"]);
                    }
                    else if (node is SchedulerTaskNode)
                    {
                        e.NodeImageIndex = imageCollection1.Images.IndexOf(imageCollection1.Images["eine-seite.png"]);
                    }
                }
            }
        }

        /// <summary>
        /// The toolbar buttons and the popup menu items call the same four methods, which all check
        /// _isInUpdate themselves.
        /// </summary>
        private void barLargeButtonItemNewDb_ItemClick(object sender, ItemClickEventArgs e)
        {
            AddNewDb();
        }

        private void barLargeButtonItemDeleteDb_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteDb();
        }

        private void barLargeButtonItemDeleteTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteTask();
        }

        private void barLargeButtonItemNewTask_ItemClick(object sender, ItemClickEventArgs e)
        {
            AddNewTask();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PluginUserControl));
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barLargeButtonItemEdit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemSave = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemNewDb = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemDeleteDb = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemNewTask = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barLargeButtonItemDeleteTask = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.buttonEditLogs = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.vGridControlProperties = new DevExpress.XtraVerticalGrid.VGridControl();
            this.repositoryItemComboBoxPropertyValue = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.treeListDatabases = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.splitContainerControlProps = new DevExpress.XtraEditors.SplitContainerControl();
            this.memoEditTaskInfo = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditLogs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControlProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxPropertyValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListDatabases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlProps)).BeginInit();
            this.splitContainerControlProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditTaskInfo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barLargeButtonItemSave,
            this.barLargeButtonItemEdit,
            this.barLargeButtonItemNewDb,
            this.barLargeButtonItemNewTask,
            this.barLargeButtonItemDeleteDb,
            this.barLargeButtonItemDeleteTask});
            this.barManager1.MaxItemId = 15;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1});
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemNewDb, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemDeleteDb),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemNewTask),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLargeButtonItemDeleteTask)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // barLargeButtonItemEdit
            // 
            this.barLargeButtonItemEdit.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barLargeButtonItemEdit.Caption = "Bearbeiten";
            this.barLargeButtonItemEdit.Id = 8;
            this.barLargeButtonItemEdit.ImageOptions.ImageIndex = 3;
            this.barLargeButtonItemEdit.Name = "barLargeButtonItemEdit";
            this.barLargeButtonItemEdit.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemEdit_ItemClick);
            // 
            // barLargeButtonItemSave
            // 
            this.barLargeButtonItemSave.Caption = "Speichern";
            this.barLargeButtonItemSave.Enabled = false;
            this.barLargeButtonItemSave.Id = 5;
            this.barLargeButtonItemSave.ImageOptions.ImageIndex = 2;
            this.barLargeButtonItemSave.Name = "barLargeButtonItemSave";
            this.barLargeButtonItemSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemSave_ItemClick);
            // 
            // barLargeButtonItemNewDb
            // 
            this.barLargeButtonItemNewDb.Caption = "Neuer Datenbankeintrag";
            this.barLargeButtonItemNewDb.Enabled = false;
            this.barLargeButtonItemNewDb.Id = 11;
            this.barLargeButtonItemNewDb.ImageOptions.ImageIndex = 6;
            this.barLargeButtonItemNewDb.Name = "barLargeButtonItemNewDb";
            this.barLargeButtonItemNewDb.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemNewDb.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemNewDb_ItemClick);
            // 
            // barLargeButtonItemDeleteDb
            // 
            this.barLargeButtonItemDeleteDb.Caption = "Datenbankeintrag löschen";
            this.barLargeButtonItemDeleteDb.Enabled = false;
            this.barLargeButtonItemDeleteDb.Id = 13;
            this.barLargeButtonItemDeleteDb.ImageOptions.ImageIndex = 11;
            this.barLargeButtonItemDeleteDb.Name = "barLargeButtonItemDeleteDb";
            this.barLargeButtonItemDeleteDb.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemDeleteDb.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemDeleteDb_ItemClick);
            // 
            // barLargeButtonItemNewTask
            // 
            this.barLargeButtonItemNewTask.Caption = "Neuer Taskeintrag";
            this.barLargeButtonItemNewTask.Enabled = false;
            this.barLargeButtonItemNewTask.Id = 12;
            this.barLargeButtonItemNewTask.ImageOptions.ImageIndex = 5;
            this.barLargeButtonItemNewTask.Name = "barLargeButtonItemNewTask";
            this.barLargeButtonItemNewTask.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemNewTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemNewTask_ItemClick);
            // 
            // barLargeButtonItemDeleteTask
            // 
            this.barLargeButtonItemDeleteTask.Caption = "Taskeintrag löschen";
            this.barLargeButtonItemDeleteTask.Enabled = false;
            this.barLargeButtonItemDeleteTask.Id = 14;
            this.barLargeButtonItemDeleteTask.ImageOptions.ImageIndex = 12;
            this.barLargeButtonItemDeleteTask.Name = "barLargeButtonItemDeleteTask";
            this.barLargeButtonItemDeleteTask.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barLargeButtonItemDeleteTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLargeButtonItemDeleteTask_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(906, 49);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 386);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(906, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 49);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 337);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(906, 49);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 337);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "ebeleg_aktion_imsteuerfallneuanlegen.png");
            this.imageCollection1.Images.SetKeyName(1, "ebeleg_aktion_nichtuebernehmen.png");
            this.imageCollection1.Images.SetKeyName(2, "Speichern.png");
            this.imageCollection1.Images.SetKeyName(3, "Bearbeiten.png");
            this.imageCollection1.Images.SetKeyName(4, "Editiermodus-ein.png");
            this.imageCollection1.Images.SetKeyName(5, "Neu.png");
            this.imageCollection1.Images.SetKeyName(6, "DbEintragNeu.png");
            this.imageCollection1.Images.SetKeyName(7, "eine-seite.png");
            this.imageCollection1.Images.SetKeyName(8, "Loeschen.png");
            this.imageCollection1.Images.SetKeyName(9, "Datenbank.png");
            this.imageCollection1.Images.SetKeyName(10, "Dokument-Loeschen.png");
            this.imageCollection1.Images.SetKeyName(11, "DbEintragLoeschen.png");
            this.imageCollection1.Images.SetKeyName(12, "Eintrag-loeschen.png");
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // buttonEditLogs
            // 
            this.buttonEditLogs.Location = new System.Drawing.Point(193, 55);
            this.buttonEditLogs.Name = "buttonEditLogs";
            this.buttonEditLogs.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditLogs.Size = new System.Drawing.Size(279, 20);
            this.buttonEditLogs.TabIndex = 1;
            this.buttonEditLogs.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditLogs_ButtonClick);
            this.buttonEditLogs.EditValueChanged += new System.EventHandler(this.buttonEditLogs_EditValueChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(3, 59);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(184, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Pfad zum Ordner der Protokolldateien:";
            // 
            // vGridControlProperties
            // 
            this.vGridControlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGridControlProperties.Location = new System.Drawing.Point(0, 0);
            this.vGridControlProperties.Name = "vGridControlProperties";
            this.vGridControlProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxPropertyValue,
            this.repositoryItemLookUpEdit1});
            this.vGridControlProperties.Size = new System.Drawing.Size(365, 191);
            this.vGridControlProperties.TabIndex = 13;
            this.vGridControlProperties.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vGridControl1_CellValueChanged);
            // 
            // repositoryItemComboBoxPropertyValue
            // 
            this.repositoryItemComboBoxPropertyValue.AutoHeight = false;
            this.repositoryItemComboBoxPropertyValue.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxPropertyValue.Name = "repositoryItemComboBoxPropertyValue";
            this.repositoryItemComboBoxPropertyValue.ReadOnly = true;
            // 
            // repositoryItemLookUpEdit1
            // 
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            // 
            // treeListDatabases
            // 
            this.treeListDatabases.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListDatabases.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName});
            this.treeListDatabases.Location = new System.Drawing.Point(3, 81);
            this.treeListDatabases.MinimumSize = new System.Drawing.Size(469, 299);
            this.treeListDatabases.Name = "treeListDatabases";
            this.treeListDatabases.OptionsBehavior.Editable = false;
            this.treeListDatabases.SelectImageList = this.imageCollection1;
            this.treeListDatabases.Size = new System.Drawing.Size(469, 299);
            this.treeListDatabases.TabIndex = 15;
            this.treeListDatabases.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeListDatabases_GetSelectImage);
            this.treeListDatabases.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListDatabases_FocusedNodeChanged);
            this.treeListDatabases.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.treeListDatabases_PopupMenuShowing);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = "Name";
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.MinWidth = 34;
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.OptionsColumn.ReadOnly = true;
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // splitContainerControlProps
            // 
            this.splitContainerControlProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControlProps.Horizontal = false;
            this.splitContainerControlProps.Location = new System.Drawing.Point(478, 81);
            this.splitContainerControlProps.MinimumSize = new System.Drawing.Size(365, 299);
            this.splitContainerControlProps.Name = "splitContainerControlProps";
            this.splitContainerControlProps.Panel1.Controls.Add(this.vGridControlProperties);
            this.splitContainerControlProps.Panel1.Text = "Panel1";
            this.splitContainerControlProps.Panel2.Controls.Add(this.memoEditTaskInfo);
            this.splitContainerControlProps.Panel2.Text = "Panel2";
            this.splitContainerControlProps.Size = new System.Drawing.Size(365, 299);
            this.splitContainerControlProps.SplitterPosition = 191;
            this.splitContainerControlProps.TabIndex = 20;
            // 
            // memoEditTaskInfo
            // 
            this.memoEditTaskInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEditTaskInfo.Location = new System.Drawing.Point(0, 0);
            this.memoEditTaskInfo.MenuManager = this.barManager1;
            this.memoEditTaskInfo.Name = "memoEditTaskInfo";
            this.memoEditTaskInfo.Properties.ReadOnly = true;
            this.memoEditTaskInfo.Size = new System.Drawing.Size(365, 103);
            this.memoEditTaskInfo.TabIndex = 0;
            // 
            // PluginUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.splitContainerControlProps);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.buttonEditLogs);
            this.Controls.Add(this.treeListDatabases);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PluginUserControl";
            this.Size = new System.Drawing.Size(906, 386);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditLogs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControlProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxPropertyValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListDatabases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlProps)).EndInit();
            this.splitContainerControlProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditTaskInfo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
