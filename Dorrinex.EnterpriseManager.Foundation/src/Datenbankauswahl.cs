/*
 * Shows a dialog for picking one or several databases, or their data paths, from the DatenbankInfo
 * lists held by Application.Instance. The mode given to the constructor decides which of the two
 * designer grid views becomes the main view, which buttons are shown, and whether the check-all
 * box is visible. In the database modes, a choice is stored by setting IsActivated on the entries.
 * In the path modes, _saveDataPaths is set, and choices become lowercased DatenPfad strings in
 * _selectedDataPaths, which the unbound Selected column reads and writes. Own entries can be
 * added, edited or deleted through AddDatabaseForm and GlobalConfig; after each change the grid is
 * rebound to AllDatabaseInfos. Every handler reads rows through _currentView, so the constructor
 * must apply the mode before it captures that view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using Application = Dorrinex.EnterpriseManager.Foundation.Framework.Application;

// ReSharper disable once CheckNamespace
namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Datenbank- bzw. Datenpfadauswahldialog
    /// </summary>
    public partial class Datenbankauswahl : XtraForm
    {
        /// <summary>
        /// Server name from the constructor. When it is not empty, FillGridDatenbankauswahl keeps
        /// only the entries whose ServerName matches it, ignoring case.
        /// </summary>
        private string _server;
        private bool _includeCustom;
        /// <summary>
        /// Set only by SetDataPathViewAndSort. When true, the handlers store choices as lowercased
        /// DatenPfad strings in _selectedDataPaths instead of setting IsActivated.
        /// </summary>
        private bool _saveDataPaths;
        /// <summary>
        /// The grid's main view after the mode has been applied. Every handler reads its rows
        /// through this view.
        /// </summary>
        private GridView _currentView;
        /// <summary>
        /// The second constructor sets this only after the chained constructor has run. It is read
        /// in the OK, Schliessen and double-click handlers, where true keeps IsActivated from being
        /// set.
        /// </summary>
        private bool _noInternalSelection;
        private DatenbankauswahlAnzeigeModus _showMode;
        /// <summary>
        /// Created for the first bold cell and reused for every later one; Dispose releases it.
        /// </summary>
        private Font _boldFont;

        /// <summary>
        /// Eigene EnterpriseManagerDatenbanken
        /// </summary>
        private List<DatenbankInfo> _customDbInfos { get; set; }

        /// <summary>
        /// Im Installationsordner gefundene EnterpriseManagerDatenbanken
        /// </summary>
        private List<DatenbankInfo> _installationDbInfos { get; set; }

        /// <summary>
        /// Selektierte Datenpfade
        /// </summary>
        private List<string> _selectedDataPaths { get; set; }

        /// <summary>
        /// Initialisiert eine Instanz von Datenbankauswahl
        /// </summary>
        /// <param name="datenbankauswahlButtons">Anzeigemodus der Auswahl</param>
        /// <param name="includeCustom">Zeigt an, ob Auswahl eigene oder bereits gefundene Datenbanken beinhaltet.</param>
        /// <param name="serverAddressToFilterBy">Filter auf Datenbankadresse, sollte auch "localhost" oder "127.0.0.1" sein</param>
        public Datenbankauswahl(DatenbankauswahlAnzeigeModus datenbankauswahlButtons, bool includeCustom, string serverAddressToFilterBy = "")
        {
            InitializeComponent();
            // Only the delete handler reads the global own entries. The installation list is what
            // the grid shows when own entries are excluded.
            _customDbInfos = Application.Instance.GlobalConfig.DatenbankInfos;
            _installationDbInfos = Application.Instance.CurrentConfiguration.DatenbankInfos;
            _server = serverAddressToFilterBy;
            _includeCustom = includeCustom;
            // The database modes keep this empty list; the path modes replace it in
            // SetDataPathViewAndSort.
            _selectedDataPaths = new List<string>();

            // The add and delete buttons first follow includeCustom. FillGridDatenbankauswahl and
            // gridView_FocusedRowChanged may change their state afterwards.
            if (includeCustom)
            {
                simpleButtonCustomDb.Enabled = true;
                simpleButtonDeleteCustom.Enabled = true;
            }
            else
            {
                simpleButtonCustomDb.Enabled = false;
                simpleButtonDeleteCustom.Enabled = false;
            }

            _showMode = datenbankauswahlButtons;
            // DatenauswahlModus can switch MainView to the path view, so _currentView is captured
            // only afterwards, and the grid is filled last. Reversing these steps would leave the
            // handlers reading the database view while the path view is shown.
            DatenauswahlModus(datenbankauswahlButtons);

            _currentView = gridControlDatenbankauswahl.MainView as GridView;
            FillGridDatenbankauswahl();
        }

        /// <summary>
        /// Initialisiert eine Instanz von Datenbankauswahl
        /// </summary>
        /// <param name="includeCustom">Zeigt an, ob Auswahl eigene oder bereits gefundene Datenbanken beinhaltet.</param>
        /// <param name="noInternalSelection">Zeigt an, ob nach Ende von Datenbankauswahl nicht IsActivated gesetzt werden soll.</param>
        /// <param name="serverAddressToFilterBy">Filter auf Datenbankadresse, sollte auch "localhost" oder "127.0.0.1" sein</param>
        public Datenbankauswahl(bool includeCustom, bool noInternalSelection, string serverAddressToFilterBy = "")
            : this(DatenbankauswahlAnzeigeModus.EinDatenbankauswahl, includeCustom, serverAddressToFilterBy)
        {
            // Runs after the chained constructor, so this overload always uses the
            // EinDatenbankauswahl mode.
            _noInternalSelection = noInternalSelection;
        }
        /// <summary>
        /// Setzt den Anzeigemodus der Dialogs.
        /// </summary>
        /// <param name="datenbankauswahlButtons">Anzeigemodus der Auswahl.</param>
        private void DatenauswahlModus(DatenbankauswahlAnzeigeModus datenbankauswahlButtons)
        {
            // InitializeComponent adds eight columns to this view, so the switch runs whenever
            // this is called from the constructor.
            if (gridViewDatenbankauswahl.Columns.Count > 0)
            {
                switch (datenbankauswahlButtons)
                {
                    // The single modes show OK and Abbrechen. The multi modes show Schliessen and
                    // the "Alle Auswählen" box instead.
                    case DatenbankauswahlAnzeigeModus.EinDatenbankauswahl:
                        ShowOKAbbrechen(true);
                        gridViewDatenbankauswahl.Columns.ColumnByFieldName("IsActivated").Visible = false;
                        SetDatabaseView();
                        checkEditCheckAll.Visible = false;
                        gridViewDatenbankauswahl.OptionsSelection.MultiSelect = false;
                        break;
                    case DatenbankauswahlAnzeigeModus.MehrDatenbankauswahl:
                        ShowOKAbbrechen(false);
                        gridViewDatenbankauswahl.Columns.ColumnByFieldName("IsActivated").Visible = true;
                        SetDatabaseView();
                        checkEditCheckAll.Visible = true;
                        gridViewDatenbankauswahl.OptionsSelection.MultiSelect = true;
                        break;
                    // Single path mode hides the unbound tick column, so the only choice is the
                    // focused row.
                    case DatenbankauswahlAnzeigeModus.EinDatenpfadauswahl:
                        ShowOKAbbrechen(true);
                        checkEditCheckAll.Visible = false;
                        SetDataPathViewAndSort();
                        gridViewDataPath.Columns.ColumnByFieldName("Selected").Visible = false;
                        gridViewDataPath.OptionsSelection.MultiSelect = false;
                        break;
                    case DatenbankauswahlAnzeigeModus.MehrDatenpfadAuswahl:
                        ShowOKAbbrechen(false);
                        checkEditCheckAll.Visible = true;
                        gridViewDataPath.OptionsSelection.MultiSelect = true;
                        SetDataPathViewAndSort();
                        break;
                    // Any other mode just shows OK and Abbrechen and keeps the database view set
                    // by the designer.
                    default:
                        ShowOKAbbrechen(true);
                        break;
                }
            }

        }
        /// <summary>
        /// Setzt Ok und Abbrechen sichtbar.
        /// </summary>
        /// <param name="visible">Anzeige.</param>
        private void ShowOKAbbrechen(bool visible)
        {
            // Abbrechen and Schliessen sit at the same place, so exactly one of them is made
            // visible.
            simpleButtonOk.Visible = visible;
            simpleButtonAbbrechen.Visible = visible;
            simpleButtonSchliessen.Visible = !visible;
        }
        /// <summary>
        /// Setzt die Liste in der Ansicht auf Datenbankauswahl.
        /// </summary>
        private void SetDatabaseView()
        {
            gridControlDatenbankauswahl.MainView = gridViewDatenbankauswahl;
        }
        /// <summary>
        /// Setzt die Liste in der Ansicht auf Datenpfade und sortiert diese.
        /// </summary>
        private void SetDataPathViewAndSort()
        {
            // Must run before the constructor captures _currentView; otherwise the handlers would
            // read the hidden database view.
            gridControlDatenbankauswahl.MainView = gridViewDataPath;
            gridViewDataPath.BeginSort();
            gridViewDataPath.Columns.ColumnByFieldName("DatenPfad").SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            gridViewDataPath.EndSort();
            // From here on, every add and remove in this form acts on the list object this
            // property returned. The Selected column reads its ticks from that same list.
            _selectedDataPaths = Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.GlobalConfig.SelektierteDatenPfade;
            _saveDataPaths = true;
            this.Text = "Datenpfadauswahl";
        }
        /// <summary>
        /// Bindet gefundene Datenbanken, je nach Anzeigemodus und Filter, an Datenquelle.
        /// </summary>
        private void FillGridDatenbankauswahl()
        {
            List<DatenbankInfo> datenbankInfos;

            if (_includeCustom)
            {
                // With own entries, the grid shows the combined list. If no own entry exists,
                // there is nothing to delete.
                datenbankInfos = Application.Instance.AllDatabaseInfos;
                if (Application.Instance.GlobalConfig.DatenbankInfos.Count == 0)
                {
                    simpleButtonDeleteCustom.Enabled = false;
                }
            }
            else
            {
                datenbankInfos = _installationDbInfos;
            }

            // Example: with _server "localhost", an entry with ServerName "LOCALHOST" is kept. If
            // no entry matches, databasesOnServer stays empty and the unfiltered list is shown.
            if (!string.IsNullOrEmpty(_server))
            {
                List<DatenbankInfo> databasesOnServer = new List<DatenbankInfo>();
                //Filtert die angezeigten Datenbanken.
                foreach (DatenbankInfo datenbank in datenbankInfos)
                {
                    if (datenbank.ServerName.ToUpper().Equals(_server.ToUpper()))
                    {
                        databasesOnServer.Add(datenbank);
                    }
                }
                if (databasesOnServer.Count > 0)
                {
                    datenbankInfos = databasesOnServer;
                }
            }

            this.datenbankInfoBindingSource.DataSource = datenbankInfos;
            // The designer leaves this column hidden. It appears as soon as one entry has a
            // DbCfgName that is not blank.
            if (datenbankInfos.Any(x => !string.IsNullOrWhiteSpace(x.DbCfgName)))
            {
                this.colDbCfgName.Visible = true;
            }
            // When Checked changes, checkEditCheckAll_CheckedChanged runs and gives every shown
            // entry the same state. For an empty list, All returns true, so the box starts
            // checked.
            if (_showMode == DatenbankauswahlAnzeigeModus.MehrDatenbankauswahl)
            {
                //Setzt Hacken bei "Alle Auswählen", falls alle Datenbanken ausgewählt sind.
                checkEditCheckAll.Checked = datenbankInfos.All(x => x.IsActivated);
            }
        }
        /// <summary>
        /// Gibt die fokussierte Datenbank zurück.
        /// </summary>
        /// <returns>DatenbankInfo.</returns>
        public DatenbankInfo GetSelectedDatenbank()
        {
            // Returns null if no row has focus. In the path modes, the focused row's path replaces
            // the whole selection, including any ticked paths.
            DatenbankInfo info = _currentView.GetFocusedRow() as DatenbankInfo;
            if (_saveDataPaths && info != null)
            {
                _selectedDataPaths.Clear();
                _selectedDataPaths.Add(info.DatenPfad.ToLower());
            }
            return info;
        }
        /// <summary>
        /// Button OK.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // The default mode is excluded, so there OK only closes the dialog without marking a
            // row.
            if (_showMode == DatenbankauswahlAnzeigeModus.EinDatenbankauswahl ||
                _showMode == DatenbankauswahlAnzeigeModus.EinDatenpfadauswahl)
            {
                DatenbankInfo info = _currentView.GetFocusedRow() as DatenbankInfo;
                // In EinDatenpfadauswahl, _saveDataPaths is true, so only EinDatenbankauswahl sets
                // IsActivated here. The path is taken by GetSelectedDatenbank.
                if (info != null && !_saveDataPaths && !_noInternalSelection)
                {
                    info.IsActivated = true;
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Button Abbrechen.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void simpleButtonAbbrechen_Click(object sender, EventArgs e)
        {
            // This button is the form's CancelButton.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Button Schliessen.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void simpleButtonSchliessen_Click(object sender, EventArgs e)
        {
            if (_showMode == DatenbankauswahlAnzeigeModus.MehrDatenbankauswahl ||
                _showMode == DatenbankauswahlAnzeigeModus.MehrDatenpfadAuswahl)
            {
                // In multi path mode a selection of several grid rows replaces the ticked paths;
                // otherwise the ticks stand, as the IsActivated ticks do in the database mode.
                if (_saveDataPaths && _showMode == DatenbankauswahlAnzeigeModus.MehrDatenpfadAuswahl && _currentView.SelectedRowsCount > 1)
                {
                    _selectedDataPaths.Clear();
                }

                // Handles of all selected grid rows, including the focused one.
                int[] handles = _currentView.GetSelectedRows();
                // Rows are applied only when at least two are selected: the focused row is always
                // selected, so one selected row is no choice. The ticks are.
                if (handles.Length > 1)
                {
                    foreach (int handle in handles)
                    {
                        DatenbankInfo info = _currentView.GetRow(handle) as DatenbankInfo;
                        if (info != null)
                        {
                            // In database mode, selected rows are only switched on. Rows that are
                            // not selected keep their IsActivated value.
                            if (!_noInternalSelection && !_saveDataPaths)
                            {
                                info.IsActivated = true;
                            }
                            else if (_saveDataPaths && _showMode == DatenbankauswahlAnzeigeModus.MehrDatenpfadAuswahl)
                            {
                                _selectedDataPaths.Add(info.DatenPfad.ToLower());
                            }
                        }
                    }
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Doppelklick auf Datenbankauswahl. Übernimmt die fokussierte Datenbank und schließt den Dialog.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void gridControlDatenbankauswahl_DoubleClick(object sender, EventArgs e)
        {
            // With no focused row, for example when the grid is empty, the dialog stays open. In
            // the multi modes, a double-click also closes with OK.
            DatenbankInfo info = _currentView.GetFocusedRow() as DatenbankInfo;
            if (info != null)
            {
                if (!_saveDataPaths && !_noInternalSelection)
                {
                    info.IsActivated = true;
                }
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Button CustomDatenbank.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void simpleButtonCustomDb_Click(object sender, EventArgs e)
        {
            // Null is passed for a new entry; the entered data is read back from
            // addDbForm.Database.
            DatenbankInfo datenbank = null;
            using (AddDatabaseForm addDbForm = new AddDatabaseForm(ref datenbank))
            {
                if (addDbForm.ShowDialog() == DialogResult.OK)
                {
                    // BeginDataUpdate and EndDataUpdate bracket the config change and the rebind,
                    // so the view is not redrawn while the list changes.
                    _currentView.BeginDataUpdate();
                    datenbank = addDbForm.Database;
                    Application.Instance.GlobalConfig.AddNewDbInfo(
                        datenbank.Name,
                        datenbank.CustomName,
                        datenbank.ServerName, 
                        datenbank.ServerPfad, 
                        datenbank.AccessPfad, 
                        datenbank.DatenPfad, 
                        false);
                    simpleButtonDeleteCustom.Enabled = true;
                    simpleButtonEditCustom.Enabled = true;
                    // Binding the list directly replaces the binding source. A server filter or
                    // the exclusion of own entries then no longer applies to the grid.
                    gridControlDatenbankauswahl.DataSource = Application.Instance.AllDatabaseInfos;
                    _currentView.EndDataUpdate();
                    // GetRowHandle maps a list index to a row handle. Example: with five entries,
                    // index 4 is looked up, and in the sorted path view it may lie on any visible
                    // row.
                    int newRowHandle = _currentView.GetRowHandle(Application.Instance.AllDatabaseInfos.Count - 1);
                    _currentView.FocusedRowHandle = newRowHandle;
                    gridControlDatenbankauswahl.Focus();
                }
            }
        }

        /// <summary>
        /// Setzt alle Datenbankinfoeinträge auf den Zustand der Checkbox.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void checkEditCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only a CheckEdit sender changes anything.
            CheckEdit checkBox = sender as CheckEdit;
            if (checkBox != null)
            {
                // Only the databases the grid shows: own entries may be excluded or a server filter set.
                foreach (DatenbankInfo info in (System.Collections.IEnumerable)gridControlDatenbankauswahl.DataSource)
                {
                    if (_saveDataPaths)
                    {
                        // Paths are compared in lower case, and one is added only if it is
                        // missing, so ticking twice makes no duplicates.
                        if (!_selectedDataPaths.Contains(info.DatenPfad.ToLower()) && checkBox.Checked)
                        {
                            _selectedDataPaths.Add(info.DatenPfad.ToLower());
                        }
                        else if (_selectedDataPaths.Contains(info.DatenPfad.ToLower()) && !checkBox.Checked)
                        {
                            _selectedDataPaths.Remove(info.DatenPfad.ToLower());
                        }
                    }
                    else
                    {
                        info.IsActivated = checkBox.Checked;
                    }
                }
                // Makes the view query the unbound Selected column and IsActivated again, so the
                // ticks show the new state.
                _currentView.RefreshData();
            }
        }

        /// <summary>
        /// Button zum Löschen eines individuellen Datenbankpfades.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void simpleButtonDeleteCustom_Click(object sender, EventArgs e)
        {
            DatenbankInfo deletedDatenbank = _currentView.GetFocusedRow() as DatenbankInfo;
            // Only own entries can be deleted. For a focused built-in row, the click does nothing.
            if (deletedDatenbank != null && deletedDatenbank.IsCustom)
            {
                if (MessageBox.Show(this, "Datenbank \"" + deletedDatenbank.Name + "\" wirklich aus der Liste löschen?",
                    "Datenbankeintrag löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    _currentView.BeginDataUpdate();
                    //Entfernt den gelöschten Datenpfad aus der Liste der selektierten Datenpfade (falls selektiert).
                    if (_selectedDataPaths.Contains(deletedDatenbank.DatenPfad.ToLower()))
                    {
                        // Example: own entries "A" and "B" both use "D:\Daten". Deleting A keeps
                        // "d:\daten" selected because B still refers to it. Only own entries are
                        // compared, matching names and paths ignoring case.
                        bool deleteDataPath = true;
                        foreach (DatenbankInfo db in _customDbInfos)
                        {
                            if (!db.Name.ToLower().Equals(deletedDatenbank.Name.ToLower()) &&
                                db.DatenPfad.ToLower().Equals(deletedDatenbank.DatenPfad.ToLower()))
                            {
                                deleteDataPath = false;
                                break;
                            }
                        }
                        if (deleteDataPath)
                        {
                            _selectedDataPaths.Remove(deletedDatenbank.DatenPfad.ToLower());
                        }
                    }
                    Application.Instance.GlobalConfig.DeleteDbInfo(deletedDatenbank);
                    // Rebinds to the combined list, so the deleted entry disappears from the grid.
                    gridControlDatenbankauswahl.DataSource = Application.Instance.AllDatabaseInfos;
                    _currentView.EndDataUpdate();
                }
            }
        }

        /// <summary>
        /// Button zum Bearbeiten eines individuellen Datenbankpfades.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs.</param>
        private void simpleButtonEditCustom_Click(object sender, EventArgs e)
        {
            DatenbankInfo editDatenbank = _currentView.GetFocusedRow() as DatenbankInfo;
            // The row handle is kept before the edit dialog opens, so the same row can get focus
            // again after the rebind.
            int rowHandle = _currentView.FocusedRowHandle;
            // The focused entry goes to AddDatabaseForm by ref. After OK, the grid is rebound to
            // AllDatabaseInfos so it shows the current data.
            using (AddDatabaseForm addDbForm = new AddDatabaseForm(ref editDatenbank))
            {
                if (addDbForm.ShowDialog() == DialogResult.OK)
                {
                    _currentView.BeginDataUpdate();
                    gridControlDatenbankauswahl.DataSource = Application.Instance.AllDatabaseInfos;
                    _currentView.EndDataUpdate();
                    _currentView.FocusedRowHandle = rowHandle;
                    gridControlDatenbankauswahl.Focus();
                }
            }
        }

        /// <summary>
        /// Fettschrift in der Liste für Nicht-Individualeinträge.
        /// </summary>
        /// <param name="sender">gridView.</param>
        /// <param name="e">RowCellCustomDrawEventArgs.</param>
        private void gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Rows are read through _currentView, not the sender. Bold marks entries that are not
            // own, matching the asterisk from gridView_CustomColumnDisplayText.
            DatenbankInfo info = _currentView.GetRow(e.RowHandle) as DatenbankInfo;
            if (!info.IsCustom && e.Column.FieldName == "Name")
            {
                // One bold font for all cells, released with the form.
                if (_boldFont == null)
                {
                    // Built from the font of the first cell that needs it.
                    _boldFont = new Font(e.Appearance.Font, FontStyle.Bold);
                }
                e.Appearance.Font = _boldFont;
            }
        }

        /// <summary>
        /// Prüft, ob ein individueller Datenbankeintrag ausgewählt ist. Zeigt dann die entsprechenden Buttons an.
        /// </summary>
        /// <param name="sender">gridView.</param>
        /// <param name="e">FocusedRowChangedEventArgs.</param>
        private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // One selected row or none means a single focus: delete is enabled only for own
            // entries, edit for any entry. With several selected rows, both buttons are disabled.
            if (_currentView.SelectedRowsCount <= 1)
            {
                DatenbankInfo info = _currentView.GetRow(e.FocusedRowHandle) as DatenbankInfo;
                if (info != null)
                {
                    if (info.IsCustom)
                    {
                        simpleButtonDeleteCustom.Enabled = true;
                        simpleButtonEditCustom.Enabled = true;
                    }
                    else
                    {
                        simpleButtonDeleteCustom.Enabled = false;
                        simpleButtonEditCustom.Enabled = true;
                    }
                }
            }
            else
            {
                simpleButtonDeleteCustom.Enabled = false;
                simpleButtonEditCustom.Enabled = false;
            }
        }

        /// <summary>
        /// Fügt in der Liste für Nicht-Individualeinträge am Namen ein * an.
        /// </summary>
        /// <param name="sender">gridView.</param>
        /// <param name="e">CustomColumnDisplayTextEventArgs.</param>
        private void gridView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // ListSourceRowIndex is an index into the data source. It is turned into a row handle
            // to fetch the entry.
            DatenbankInfo info = _currentView.GetRow(_currentView.GetRowHandle(e.ListSourceRowIndex)) as DatenbankInfo;
            if (info != null)
            {
                if (!info.IsCustom && e.Column.FieldName == "Name")
                {
                    // Prevents a second asterisk if the text passes through this handler again.
                    // The asterisk is explained by the label "* Daten der selektierten
                    // Installation".
                    if (!e.DisplayText.Contains("*"))
                    {
                        e.DisplayText = e.DisplayText + "*";
                    }
                }
            }
        }

        /// <summary>
        /// Abfrage des Status, ob der Wert selektiert ist.
        /// </summary>
        /// <param name="sender">DevExpress.XtraGrid.Views.Grid.GridView.</param>
        /// <param name="e">Column-Anzeigetext-Ereignis.</param>
        private void gridViewData_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // Only the unbound Selected column of the path view comes here. Its value is not
            // stored in DatenbankInfo; it is computed from _selectedDataPaths.
            if (e.Column.FieldName == "Selected")
            {
                DatenbankInfo row = e.Row as DatenbankInfo;
                if (row != null)
                {
                    if (e.IsGetData)
                    {
                        // Lowercasing makes "C:\Daten" and "c:\daten" one path, so every row
                        // sharing a path shows the same tick.
                        e.Value = _selectedDataPaths.Contains(row.DatenPfad.ToLower());
                    }
                    if (e.IsSetData)
                    {
                        // A true value for a path that is not yet held adds it. Any other write
                        // removes the lowercased path.
                        if ((bool)e.Value && !_selectedDataPaths.Contains(row.DatenPfad.ToLower()))
                        {
                            _selectedDataPaths.Add(row.DatenPfad.ToLower());
                        }
                        else
                        {
                            _selectedDataPaths.Remove(row.DatenPfad.ToLower());
                        }
                    }

                }
            }
        }
    }
}
