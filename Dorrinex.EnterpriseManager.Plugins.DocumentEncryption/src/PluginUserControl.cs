/*
 * Binds the categories of the shared EncryptionBO instance to a grid, runs either the folder check
 * or the encryption on a BackgroundWorker, and rebinds both grids when a run finishes. BuildUp
 * must run first: it sets _bo and enables the check button. The encrypt button is enabled only by
 * the completion of a run. TearDown releases the instance.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Plugins.DocumentEncryption
{
  /// <summary>
  /// Kategorien mit Auswahl, Zählung je Ordner ("Prüfen") und Verschlüsseln auf einem Worker.
  /// </summary>
  public partial class PluginUserControl : XtraUserControl, IPluginControlNotification
  {
    private EncryptionBO _bo;
    private BackgroundWorker _worker;

    public PluginUserControl()
    {
      InitializeComponent();
    }

    public void BuildUp()
    {
      try
      {
        _bo = EncryptionBO.Instance;
        gridControlCategories.DataSource = _bo.Categories;
        simpleButtonPruefen.Enabled = true;
      }
      catch (Exception ex)
      {
        // If getting the instance fails, _bo stays null and both buttons stay disabled.
        MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Solange ein Worker läuft (Originale werden gelöscht), darf nicht geschlossen werden.
    /// </summary>
    public bool CanClose()
    {
      // True when no run has started yet or the last run has finished.
      return _worker == null || !_worker.IsBusy;
    }

    public void TearDown()
    {
      if (_bo != null)
      {
        _bo.ReleaseInstance();
        _bo = null;
      }
    }

    /// <summary>
    /// Each run gets a new worker. Both buttons stay disabled until worker_RunWorkerCompleted, so
    /// two runs never overlap on the same _bo.
    /// </summary>
    private void StarteWorker(DoWorkEventHandler arbeit)
    {
      _worker = new BackgroundWorker();
      _worker.WorkerReportsProgress = true;
      _worker.DoWork += arbeit;
      _worker.ProgressChanged += worker_ProgressChanged;
      _worker.RunWorkerCompleted += worker_RunWorkerCompleted;
      simpleButtonPruefen.Enabled = false;
      simpleButtonVerschluesseln.Enabled = false;
      _worker.RunWorkerAsync();
    }

    private void simpleButtonPruefen_Click(object sender, EventArgs e)
    {
      StarteWorker((s, a) => _bo.CheckFolders((BackgroundWorker)s));
    }

    private void simpleButtonVerschluesseln_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show("Die unverschlüsselten Dokumente werden verschlüsselt, die Originale gelöscht. Fortfahren?", "Dokumente verschlüsseln", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        StarteWorker((s, a) => _bo.Encrypt((BackgroundWorker)s));
      }
    }

    private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Ein Ordner meldet sich nach jeder Datei, die Kategorie zu Beginn.
      var folder = e.UserState as Folder;
      // A folder gives a percentage, for example 10 of 40 files encrypted gives 10*100/40 = 25. A
      // folder with no files gives 0 instead of dividing by zero. A category gives -1.
      PluginEventProvider.Instance.OnRaiseProgressEvent(folder != null
        ? new ProgressValueEventArgs(folder.FileCount == 0 ? 0 : folder.EncryptedFileCount * 100 / folder.FileCount, "Verschlüsseln: " + folder.Name)
        : new ProgressValueEventArgs(-1, "Verschlüsseln: " + _bo.CurrentCategory.Name));
    }

    private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      PluginEventProvider.Instance.OnRaiseProgressEvent(null);

      // Setting null first makes the grid rebind the same list, so it shows the updated counts.
      gridControlCategories.DataSource = null;
      gridControlCategories.DataSource = _bo.Categories;
      gridControlFolders.DataSource = _bo.Categories.Where(c => c.Checked).SelectMany(c => c.SubFolders).ToList();
      simpleButtonPruefen.Enabled = true;
      // Encrypting is offered only if a checked category still has unencrypted files.
      simpleButtonVerschluesseln.Enabled = _bo.Categories.Any(c => c.Checked && c.UnencryptedFileCount > 0);

      // An exception from the run shows up here. Otherwise the messages collected by the BO are
      // shown.
      if (e.Error != null)
      {
        MessageBox.Show(e.Error.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else if (_bo.ErrMessages.Any())
      {
        using (var form = new ErrorForm(_bo.ErrMessages))
        {
          form.ShowDialog(this);
        }
      }
    }
  }
}
