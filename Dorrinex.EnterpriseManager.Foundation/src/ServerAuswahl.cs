/*
 * Shows database server entries in a DevExpress grid and lets the user pick one or several of
 * them. Without includeCustom the grid lists only the installation's entries. With it, the grid
 * lists Application.Instance.AllServerInfos, and user-defined entries can be added, edited and
 * deleted. The constructor loads both lists, binds the grid and then applies the display mode:
 * single selection with OK/Abbrechen, or multi selection with an Aktiviert checkbox column, a
 * select-all box and a Schliessen button. The choice is handed back through IsActivated flags on
 * the ServerInfo objects and through the focused row that GetSelectedServer reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Application = Dorrinex.EnterpriseManager.Foundation.Framework.Application;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    /// <summary>
    /// Auswahl des Datenbankservers
    /// </summary>
    public class ServerAuswahl : XtraForm
    {
        /// <summary>
        /// Set once in the constructor; it decides which list the grid binds to and whether the
        /// edit button stays enabled for installation entries.
        /// </summary>
        private bool _includeCustom;
        private IContainer components;
        private SimpleButton simpleButtonDeleteCustom;
        private SimpleButton simpleButtonCustomServer;
        private CheckEdit checkEditCheckAll;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonAbbrechen;
        private GridControl gridControlServerauswahl;
        private GridView gridViewServerAuswahl;
        private GridColumn colIsActivated;
        private GridColumn colName;
        private SimpleButton simpleButtonSchliessen;
        private BindingSource serverInfoBindingSource;
        private GridColumn colAddress;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private SimpleButton simpleButtonEditCustom;
        private LabelControl labelControl1;
        private GridColumn colCustomName;
        /// <summary>
        /// Created on first use in CustomDrawCell and released in Dispose.
        /// </summary>
        private Font _boldFont;

        /// <summary>
        /// Add and delete change this list; it is taken from the global configuration in the
        /// constructor.
        /// </summary>
        private List<ServerInfo> _customServerInfos { get; set; }

        /// <summary>
        /// Bound directly to the grid when the dialog runs without custom entries.
        /// </summary>
        private List<ServerInfo> _installationServerInfos { get; set; }

        /// <summary>
        /// Anlegen einer Instanz von <see cref="ServerAuswahl"/> 
        /// </summary>
        /// <param name="datenbankauswahlButtons"> Verwendung des Dialoges </param>
        /// <param name="includeCustom"> setzen der Eigenen Server </param>
        public ServerAuswahl(DatenbankauswahlAnzeigeModus datenbankauswahlButtons, bool includeCustom)
        {
            this.InitializeComponent();

            _installationServerInfos = Application.Instance.CurrentConfiguration.ServerInfos;
            _customServerInfos = Application.Instance.GlobalConfig.ServerInfos;
            _includeCustom = includeCustom;

            // FillGridServerauswahl runs after this block, so it can still disable delete and edit
            // when the global configuration has no server entries.
            if(includeCustom)
            {
                simpleButtonCustomServer.Enabled = true;
                simpleButtonDeleteCustom.Enabled = true;
                simpleButtonEditCustom.Enabled = true;
            }
            else
            {
                simpleButtonCustomServer.Enabled = false;
                simpleButtonDeleteCustom.Enabled = false;
                simpleButtonEditCustom.Enabled = false;
            }

            this.FillGridServerauswahl();
            this.DatenauswahlModus(datenbankauswahlButtons);
        }

        /// <summary>
        /// Auswählen der Server
        /// </summary>
        /// <param name="serverauswahlButtons"></param>
        private void DatenauswahlModus(DatenbankauswahlAnzeigeModus serverauswahlButtons)
        {
            // The designer always adds four columns, so this guard holds in practice. It also
            // keeps ColumnByFieldName from being called on an empty column set.
            if(gridViewServerAuswahl.Columns.Count > 0)
            {
                switch(serverauswahlButtons)
                {
                    case DatenbankauswahlAnzeigeModus.MehrDatenbankauswahl:
                        // Multi mode hides OK/Abbrechen and shows Schliessen. The selection then
                        // comes from the IsActivated flags rather than from the focused row.
                        this.ShowOKAbbrechen(false);
                        gridViewServerAuswahl.Columns.ColumnByFieldName("IsActivated").Visible = true;
                        checkEditCheckAll.Visible = true;
                        gridViewServerAuswahl.OptionsSelection.MultiSelect = true;
                        break;
                    case DatenbankauswahlAnzeigeModus.EinDatenbankauswahl:
                        this.ShowOKAbbrechen(true);
                        gridViewServerAuswahl.Columns.ColumnByFieldName("IsActivated").Visible = false;
                        checkEditCheckAll.Visible = false;
                        gridViewServerAuswahl.OptionsSelection.MultiSelect = false;
                        break;
                    default:
                        // Unknown modes get the OK/Abbrechen buttons but keep the designer
                        // settings for the checkbox column, the select-all box and row selection.
                        this.ShowOKAbbrechen(true);
                        break;
                }
            }
        }

        /// <summary>
        /// Sichtbarkeit OK/Abbrechen Dialogbuttons
        /// </summary>
        /// <param name="visible"></param>
        private void ShowOKAbbrechen(bool visible)
        {
            simpleButtonOk.Visible = visible;
            simpleButtonAbbrechen.Visible = visible;
            // Schliessen sits at the same position as Abbrechen, so only one of the two may be
            // visible at a time.
            simpleButtonSchliessen.Visible = !visible;
        }

        /// <summary>
        /// Grid für DatenbankServer fuellen
        /// </summary>
        private void FillGridServerauswahl()
        {
            if (_includeCustom)
            {
                gridControlServerauswahl.DataSource = Application.Instance.AllServerInfos;

                // This only ever disables buttons. Re-enabling happens in the add handler or when
                // focus moves to a custom row.
                if (Application.Instance.GlobalConfig.ServerInfos.Count == 0)
                {
                    simpleButtonDeleteCustom.Enabled = false;
                    simpleButtonEditCustom.Enabled = false;
                }
            }
            else
            {
                gridControlServerauswahl.DataSource = _installationServerInfos;
            }
        }

        /// <summary>
        /// Rueckgabe der Ausgewaehlten Datenbank
        /// </summary>
        /// <returns></returns>
        public ServerInfo GetSelectedServer()
        {
            // Returns null when no row is focused or the focused row is not a ServerInfo.
            return gridViewServerAuswahl.GetFocusedRow() as ServerInfo;
        }

        /// <summary>
        /// Bestaetigung, Dialog schliessen, Rueckgabe Ok
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e" ></param>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // Only the focused row counts as the result here, and GetSelectedServer reads it.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Abbrechen, schliessen Dialog
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e" ></param>
        private void simpleButtonAbbrechen_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Server auswaehlen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonSchliessen_Click(object sender, EventArgs e)
        {
            // Rows the user highlighted count as chosen only when more than one is selected. With
            // one or none, the checkbox values are kept as they are. Flags are only ever set to
            // true here, never cleared.
            int[] selectedRows = gridViewServerAuswahl.GetSelectedRows();

            if (selectedRows.Length > 1)
            {
                foreach (int rowIndex in selectedRows)
                {
                    if (gridViewServerAuswahl.GetRow(rowIndex) is ServerInfo server)
                        server.IsActivated = true;
                }
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }


        private void gridControlServerAuswahl_DoubleClick(object sender, EventArgs e)
        {
            ServerInfo sinfo = gridViewServerAuswahl.GetFocusedRow() as ServerInfo;

            if(sinfo!= null)
            {
                sinfo.IsActivated = true;
                DialogResult = DialogResult.OK;
                Close();

            }
        }

        /// <summary>
        /// Hinzufuegen eines eigenen Servereintrages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonCustomServer_Click(object sender, EventArgs e)
        {
            ServerInfo serverInfo = null;

            // The dialog starts from a null entry, and the new entry is read back from its Server
            // property.
            using(AddServerForm addserver = new AddServerForm(ref serverInfo))
            {
                if(addserver.ShowDialog() == DialogResult.OK)
                {
                    // BeginDataUpdate/EndDataUpdate keep the view from redrawing while the list
                    // changes and the data source is replaced.
                    gridViewServerAuswahl.BeginDataUpdate();
                    _customServerInfos.Add(addserver.Server);
                    simpleButtonDeleteCustom.Enabled = true;
                    simpleButtonEditCustom.Enabled = true;
                    gridControlServerauswahl.DataSource = Application.Instance.AllServerInfos;
                    gridViewServerAuswahl.EndDataUpdate();
                    
                    // Converts the list index of the last item into a row handle, because sorting
                    // can place it in another row. For example, with five entries, list index 4
                    // becomes whatever handle that item has in the sorted view.
                    int newrowhandle = gridViewServerAuswahl.GetRowHandle(Application.Instance.AllServerInfos.Count -1);
                    gridViewServerAuswahl.FocusedRowHandle = newrowhandle;
                    gridControlServerauswahl.Focus();
                }
            }

            // Runs whether the dialog was confirmed or cancelled.
            gridViewServerAuswahl.RefreshData();
        }

       /// <summary>
       /// Alle auswaehlen
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void checkEditCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            if(sender is CheckEdit checkedit)
            {
                // Iterates the servers the grid shows, then refreshes the grid so the checkboxes
                // show the new state.
                foreach(ServerInfo server in (System.Collections.IEnumerable)gridControlServerauswahl.DataSource)
                {
                    // Unchecking clears IsActivated on every listed entry, including entries that
                    // were checked one by one.
                    server.IsActivated = checkedit.Checked;
                }
                gridViewServerAuswahl.RefreshData();
            }
        }

        /// <summary>
        /// Loeschen eines Servereintrages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonDeleteCustom_Click(object sender, EventArgs e)
        {
            ServerInfo sinfo = gridViewServerAuswahl.GetFocusedRow() as ServerInfo;

            // Installation entries cannot be deleted; for them the handler does nothing.
            if(sinfo != null && sinfo.IsCustom)
            {
                DialogResult res = MessageBox.Show(this, "Server \"" + sinfo.Name + "\" wirklich aus der Liste löschen?", 
                                                    "Servereintrag löschen", 
                                                    MessageBoxButtons.YesNo, 
                                                    MessageBoxIcon.Exclamation);
                if(res == DialogResult.Yes)
                {
                    gridViewServerAuswahl.BeginDataUpdate();
                    _customServerInfos.Remove(sinfo);
                    // Rebinds the grid and, once the last custom entry is gone, disables delete
                    // and edit. For example, with one custom entry left, deleting it leaves the
                    // global list at 0 entries and both buttons turn off.
                    FillGridServerauswahl();
                    gridViewServerAuswahl.EndDataUpdate();
                    gridViewServerAuswahl.RefreshData();
                }
            }
        }

        /// <summary>
        /// Auswahl eines Servereintrages per Doppelklick und Schliessung des Auswahldialoges
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridControlServerauswahl_DoubleClick_1(object sender, EventArgs e)
        {
            // Uses the focused row, not the cell under the pointer. In multi mode this closes the
            // dialog with the focused entry activated and all other checkbox values kept.
            ServerInfo sinfo = gridViewServerAuswahl.GetFocusedRow() as ServerInfo;

            if(sinfo != null)
            {
                sinfo.IsActivated = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Editieren eines Servereintrages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonEditCustom_Click(object sender, EventArgs e)
        {
            ServerInfo sinfo = gridViewServerAuswahl.GetFocusedRow() as ServerInfo;
            // The handle is saved before the dialog so the same row position gets focus again
            // after the grid is rebound.
            int rowHandle = gridViewServerAuswahl.FocusedRowHandle;
            using(AddServerForm addserver = new AddServerForm(ref sinfo))
            {
                if(addserver.ShowDialog() == DialogResult.OK)
                {
                    gridViewServerAuswahl.BeginDataUpdate();
                    // Rebinding makes the grid show any values that AddServerForm changed.
                    gridControlServerauswahl.DataSource = Application.Instance.AllServerInfos;
                    gridViewServerAuswahl.EndDataUpdate();
                    gridViewServerAuswahl.FocusedRowHandle = rowHandle;
                    gridControlServerauswahl.Focus();
                }
            }
        }

        /// <summary>
        /// Ereignishandler für den Wechsel des fokussierten Servereintrages
        /// </summary>
        /// <param name="sender"></param> 
        /// <param name="e" ></param>
        private void gridViewServerAuswahl_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // With several rows selected, editing and deleting are disabled. With one row, only
            // custom entries can be deleted, while every entry can be edited if the dialog includes
            // custom entries. If no ServerInfo is focused, the buttons keep their state.
            if(gridViewServerAuswahl.SelectedRowsCount <= 1)
            {
                ServerInfo sinfo = gridViewServerAuswahl.GetRow(e.FocusedRowHandle) as ServerInfo;

                if(sinfo != null)
                {
                    if(sinfo.IsCustom)
                    {
                        simpleButtonDeleteCustom.Enabled = true;
                        simpleButtonEditCustom.Enabled = true;
                    }
                    else
                    {
                        simpleButtonDeleteCustom.Enabled = false;
                        simpleButtonEditCustom.Enabled = _includeCustom;
                    }
                }            
            }
            else
            {
                simpleButtonDeleteCustom.Enabled = false;
                simpleButtonEditCustom.Enabled = false;
            }
        }

        private void gridViewServerAuswahl_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only the Name cells of entries that are not custom get the bold font. Every other
            // cell keeps its appearance.
            ServerInfo sinfo = gridViewServerAuswahl.GetRow(e.RowHandle) as ServerInfo;

            if(sinfo != null && !sinfo.IsCustom && e.Column == colName)
            {
                // One bold font for all cells, released with the form.
                if(_boldFont == null)
                {
                    // Derived from the font of the first cell that needs it; later cells reuse it
                    // whatever their own base font is.
                    _boldFont = new Font(e.Appearance.Font, FontStyle.Bold);
                }
                e.Appearance.Font = _boldFont;
            }
        }

        private void gridViewServerAuswahl_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // The event gives a list-source index, which is converted to a row handle before the
            // row is fetched.
            ServerInfo sinfo = gridViewServerAuswahl.GetRow(gridViewServerAuswahl.GetRowHandle(e.ListSourceRowIndex)) as ServerInfo;

            // The Contains check stops a second asterisk from being added when the text is
            // formatted again. A name that already contains "*" anywhere therefore gets no mark.
            // For example, "Prod" is shown as "Prod*".
            if(sinfo != null && !sinfo.IsCustom && e.Column == colName && !e.DisplayText.Contains("*"))
            {
                e.DisplayText = e.DisplayText + "*";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the image collection and the binding source created in
            // InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing && _boldFont != null)
            {
                // The bold font is not part of components, so it is disposed separately.
                _boldFont.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. OK, Abbrechen and Schliessen all start hidden, and DatenauswahlModus
        /// always shows either the first two or Schliessen. The add, delete and edit buttons use
        /// images 0, 1 and 2 of imageCollection1. The grid starts bound to a BindingSource typed as
        /// ServerInfo, and FillGridServerauswahl replaces it with a list. The visible column order
        /// is Aktiviert, Name (CustomName), Interne Bezeichnung, Adresse.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServerAuswahl));
            this.simpleButtonDeleteCustom = new SimpleButton();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.simpleButtonCustomServer = new SimpleButton();
            this.checkEditCheckAll = new CheckEdit();
            this.simpleButtonOk = new SimpleButton();
            this.simpleButtonAbbrechen = new SimpleButton();
            this.gridControlServerauswahl = new GridControl();
            this.serverInfoBindingSource = new BindingSource(this.components);
            this.gridViewServerAuswahl = new GridView();
            this.colIsActivated = new GridColumn();
            this.colName = new GridColumn();
            this.colAddress = new GridColumn();
            this.colCustomName = new GridColumn();
            this.simpleButtonSchliessen = new SimpleButton();
            this.simpleButtonEditCustom = new SimpleButton();
            this.labelControl1 = new LabelControl();
            ((ISupportInitialize)this.imageCollection1).BeginInit();
            ((ISupportInitialize)this.checkEditCheckAll.Properties).BeginInit();
            ((ISupportInitialize)this.gridControlServerauswahl).BeginInit();
            ((ISupportInitialize)this.serverInfoBindingSource).BeginInit();
            ((ISupportInitialize)this.gridViewServerAuswahl).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButtonDeleteCustom
            // 
            this.simpleButtonDeleteCustom.ImageIndex = 1;
            this.simpleButtonDeleteCustom.ImageList = this.imageCollection1;
            this.simpleButtonDeleteCustom.ImageLocation = ImageLocation.MiddleCenter;
            this.simpleButtonDeleteCustom.Location = new Point(626, 94);
            this.simpleButtonDeleteCustom.Name = "simpleButtonDeleteCustom";
            this.simpleButtonDeleteCustom.Size = new Size(46, 23);
            this.simpleButtonDeleteCustom.TabIndex = 5;
            this.simpleButtonDeleteCustom.ToolTip = "Eigenen Eintrag löschen";
            this.simpleButtonDeleteCustom.Click += new EventHandler(this.simpleButtonDeleteCustom_Click);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject("imageCollection1.ImageStream");
            this.imageCollection1.Images.SetKeyName(0, "ebeleg_aktion_imsteuerfallneuanlegen.png");
            this.imageCollection1.Images.SetKeyName(1, "ebeleg_aktion_nichtuebernehmen.png");
            this.imageCollection1.Images.SetKeyName(2, "Bearbeiten.png");
            // 
            // simpleButtonCustomServer
            // 
            this.simpleButtonCustomServer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.simpleButtonCustomServer.ImageIndex = 0;
            this.simpleButtonCustomServer.ImageList = this.imageCollection1;
            this.simpleButtonCustomServer.ImageLocation = ImageLocation.MiddleCenter;
            this.simpleButtonCustomServer.Location = new Point(626, 65);
            this.simpleButtonCustomServer.Name = "simpleButtonCustomServer";
            this.simpleButtonCustomServer.Size = new Size(46, 23);
            this.simpleButtonCustomServer.TabIndex = 4;
            this.simpleButtonCustomServer.ToolTip = "Eigenen Server hinzufügen";
            this.simpleButtonCustomServer.Click += new EventHandler(this.simpleButtonCustomServer_Click);
            // 
            // checkEditCheckAll
            // 
            this.checkEditCheckAll.Location = new Point(12, 12);
            this.checkEditCheckAll.Name = "checkEditCheckAll";
            this.checkEditCheckAll.Properties.Caption = "Alle Auswählen";
            this.checkEditCheckAll.Size = new Size(98, 19);
            this.checkEditCheckAll.TabIndex = 1;
            this.checkEditCheckAll.CheckedChanged += new EventHandler(this.checkEditCheckAll_CheckedChanged);
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.simpleButtonOk.Location = new Point(454, 232);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new Size(80, 22);
            this.simpleButtonOk.TabIndex = 6;
            this.simpleButtonOk.Text = "OK";
            this.simpleButtonOk.Visible = false;
            this.simpleButtonOk.Click += new EventHandler(this.simpleButtonOk_Click);
            // 
            // simpleButtonAbbrechen
            // 
            this.simpleButtonAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.simpleButtonAbbrechen.DialogResult = DialogResult.Cancel;
            this.simpleButtonAbbrechen.Location = new Point(540, 232);
            this.simpleButtonAbbrechen.Name = "simpleButtonAbbrechen";
            this.simpleButtonAbbrechen.Size = new Size(80, 22);
            this.simpleButtonAbbrechen.TabIndex = 7;
            this.simpleButtonAbbrechen.Text = "Abbrechen";
            this.simpleButtonAbbrechen.Visible = false;
            this.simpleButtonAbbrechen.Click += new EventHandler(this.simpleButtonAbbrechen_Click);
            // 
            // gridControlServerauswahl
            // 
            this.gridControlServerauswahl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridControlServerauswahl.DataSource = this.serverInfoBindingSource;
            this.gridControlServerauswahl.Location = new Point(12, 36);
            this.gridControlServerauswahl.MainView = this.gridViewServerAuswahl;
            this.gridControlServerauswahl.Name = "gridControlServerauswahl";
            this.gridControlServerauswahl.Size = new Size(608, 190);
            this.gridControlServerauswahl.TabIndex = 2;
            this.gridControlServerauswahl.ViewCollection.AddRange(new BaseView[] { this.gridViewServerAuswahl });
            this.gridControlServerauswahl.DoubleClick += new EventHandler(this.gridControlServerauswahl_DoubleClick_1);
            // 
            // serverInfoBindingSource
            // 
            this.serverInfoBindingSource.DataSource = typeof(ServerInfo);
            // 
            // gridViewServerAuswahl
            // 
            this.gridViewServerAuswahl.Appearance.EvenRow.BackColor = Color.FromArgb(235, 236, 251);
            this.gridViewServerAuswahl.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewServerAuswahl.Appearance.FocusedRow.BackColor = Color.FromArgb(56, 65, 113);
            this.gridViewServerAuswahl.Appearance.FocusedRow.ForeColor = Color.White;
            this.gridViewServerAuswahl.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewServerAuswahl.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewServerAuswahl.Columns.AddRange(new GridColumn[] { this.colIsActivated, this.colName, this.colAddress, this.colCustomName });
            this.gridViewServerAuswahl.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.gridViewServerAuswahl.GridControl = this.gridControlServerauswahl;
            this.gridViewServerAuswahl.Name = "gridViewServerAuswahl";
            this.gridViewServerAuswahl.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewServerAuswahl.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewServerAuswahl.OptionsView.ShowGroupPanel = false;
            this.gridViewServerAuswahl.OptionsView.ShowIndicator = false;
            this.gridViewServerAuswahl.CustomDrawCell += new RowCellCustomDrawEventHandler(this.gridViewServerAuswahl_CustomDrawCell);
            this.gridViewServerAuswahl.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gridViewServerAuswahl_FocusedRowChanged);
            this.gridViewServerAuswahl.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.gridViewServerAuswahl_CustomColumnDisplayText);
            // 
            // colIsActivated
            // 
            this.colIsActivated.Caption = "Aktiviert";
            this.colIsActivated.FieldName = "IsActivated";
            this.colIsActivated.Name = "colIsActivated";
            this.colIsActivated.Visible = true;
            this.colIsActivated.VisibleIndex = 0;
            // 
            // colName
            // 
            this.colName.Caption = "Interne Bezeichnung";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 2;
            // 
            // colAddress
            // 
            this.colAddress.Caption = "Adresse";
            this.colAddress.FieldName = "Address";
            this.colAddress.Name = "colAddress";
            this.colAddress.OptionsColumn.AllowEdit = false;
            this.colAddress.Visible = true;
            this.colAddress.VisibleIndex = 3;
            // 
            // colCustomName
            // 
            this.colCustomName.Caption = "Name";
            this.colCustomName.FieldName = "CustomName";
            this.colCustomName.Name = "colCustomName";
            this.colCustomName.OptionsColumn.AllowEdit = false;
            this.colCustomName.Visible = true;
            this.colCustomName.VisibleIndex = 1;
            // 
            // simpleButtonSchliessen
            // 
            this.simpleButtonSchliessen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.simpleButtonSchliessen.DialogResult = DialogResult.OK;
            this.simpleButtonSchliessen.Location = new Point(540, 232);
            this.simpleButtonSchliessen.Name = "simpleButtonSchliessen";
            this.simpleButtonSchliessen.Size = new Size(80, 22);
            this.simpleButtonSchliessen.TabIndex = 15;
            this.simpleButtonSchliessen.Text = "Schließen";
            this.simpleButtonSchliessen.Visible = false;
            this.simpleButtonSchliessen.Click += new EventHandler(this.simpleButtonSchliessen_Click);
            // 
            // simpleButtonEditCustom
            // 
            this.simpleButtonEditCustom.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.simpleButtonEditCustom.ImageIndex = 2;
            this.simpleButtonEditCustom.ImageList = this.imageCollection1;
            this.simpleButtonEditCustom.ImageLocation = ImageLocation.MiddleCenter;
            this.simpleButtonEditCustom.Location = new Point(626, 36);
            this.simpleButtonEditCustom.Name = "simpleButtonEditCustom";
            this.simpleButtonEditCustom.Size = new Size(46, 23);
            this.simpleButtonEditCustom.TabIndex = 3;
            this.simpleButtonEditCustom.Click += new EventHandler(this.simpleButtonEditCustom_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelControl1.Location = new Point(12, 232);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(172, 13);
            this.labelControl1.TabIndex = 16;
            this.labelControl1.Text = "* Daten der selektierten Installation";
            // 
            // ServerAuswahl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(682, 265);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.simpleButtonEditCustom);
            this.Controls.Add(this.simpleButtonDeleteCustom);
            this.Controls.Add(this.simpleButtonCustomServer);
            this.Controls.Add(this.checkEditCheckAll);
            this.Controls.Add(this.simpleButtonOk);
            this.Controls.Add(this.simpleButtonAbbrechen);
            this.Controls.Add(this.gridControlServerauswahl);
            this.Controls.Add(this.simpleButtonSchliessen);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "ServerAuswahl";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Server-Auswahl";
            ((ISupportInitialize)this.imageCollection1).EndInit();
            ((ISupportInitialize)this.checkEditCheckAll.Properties).EndInit();
            ((ISupportInitialize)this.gridControlServerauswahl).EndInit();
            ((ISupportInitialize)this.serverInfoBindingSource).EndInit();
            ((ISupportInitialize)this.gridViewServerAuswahl).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
