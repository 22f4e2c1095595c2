/*
 * Lets the user pick, add or delete a configuration in a read-only grid. The caller passes the
 * list, shows the form as a dialog and, on OK, reads the choice through GetActivatedConfiguration.
 * The accept button and a row double-click both go through SaveAndClose, which may ask for remote
 * credentials before checking that the installation path exists. Delete and New edit lists in
 * place, so those edits persist even if the dialog is later cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Foundation.Plugin;
using DevExpress.XtraEditors.Repository;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
	public partial class ConfigurationSuchen : XtraForm
	{
		public List<Configuration> Configurations { get; set; }

		public ConfigurationSuchen(List<Configuration> configurations)
		{
			InitializeComponent();
			Configurations = configurations;
			// Binding straight to the passed list replaces the designer's BindingSource, so grid
			// rows are the caller's own Configuration objects.
			gridControlErgebnisse.DataSource = Configurations;
		}

		public void SaveAndClose()
		{
			var selectedConfiguration = gridViewErgebnisse.GetFocusedRow() as Configuration;
			if (selectedConfiguration != null)
			{
				// A progress event is raised while the path check runs; raising it again with null
				// clears it on every exit path below.
				PluginEventProvider.Instance.OnRaiseProgressEvent(new ProgressValueEventArgs(-1, "Konfiguration wechseln"));
				// Only non-none destinations are checked, against the "working" subfolder, and the
				// login prompt appears only when the check answers logAndPass.
				if (selectedConfiguration.DestType != Configuration.DestinationType.none && AppTools.PathNeedsLogin(Path.Combine(selectedConfiguration.InstallationPfad, "working")) ==  AppTools.PathCheckResponse.logAndPass)
				{
					using (RemoteLoginForm dialog = new RemoteLoginForm(Path.Combine(selectedConfiguration.InstallationPfad, "working"), true))
					{
						if (dialog.ShowDialog() == DialogResult.Cancel)
						{
							PluginEventProvider.Instance.OnRaiseProgressEvent(null);
							// Cancelling the login leaves the dialog open with no result set.
							return;
						}
						selectedConfiguration.SetRemoteAccess(dialog.UncAccess);
					}
				}
				PluginEventProvider.Instance.OnRaiseProgressEvent(null);

				// Non remote paths expected to exist.
				if (Directory.Exists(selectedConfiguration.InstallationPfad) || selectedConfiguration.DestType == Configuration.DestinationType.none)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					// Reached only for a non-none type whose installation directory is missing;
					// the dialog stays open so another row can be chosen.
					MessageBox.Show("Der Pfad dieser Konfiguration existiert nicht. Bitte überprüfen Sie ihn oder wählen Sie eine andere Konfiguration.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void simpleButtonSpeichern_Click(object sender, EventArgs e)
		{
			SaveAndClose();
		}

		private void simpleButtonAbbrechen_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void gridViewErgebnisse_DoubleClick(object sender, EventArgs e)
		{
			SaveAndClose();
		}

		public Configuration GetActivatedConfiguration()
		{
			// Returns null when no row is focused, for example when the list is empty.
			return gridViewErgebnisse.GetFocusedRow() as Configuration;
		}


		private void simpleButtonDelete_Click(object sender, EventArgs e)
		{
			Configuration selectedConfiguration = gridViewErgebnisse.GetRow(gridViewErgebnisse.FocusedRowHandle) as Configuration;
			if (selectedConfiguration != null)
			{
				if (MessageBox.Show("Konfiguration \" " + selectedConfiguration.Bezeichnung + "\" wirklich löschen?",
					"Konfiguration löschen", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// The removal is wrapped in Begin/EndDataUpdate so the view does not redraw
					// mid-change, and RefreshData then reloads the rows.
					gridViewErgebnisse.BeginDataUpdate();
					Configurations.Remove(selectedConfiguration);
					gridViewErgebnisse.EndDataUpdate();
					gridViewErgebnisse.RefreshData();
				}

			}
		}

		private void simpleButtonNew_Click(object sender, EventArgs e)
		{
			// show Add dialog;
			DorrinexPathDialogResult result = FoundationDialogStarter.ShowDorrinexPathDialog(Dorrinex.EnterpriseManager.Foundation.Framework.Application.GetDefaultLogFilePath());
			if (result.DialogResult == DialogResult.OK)
			{
				Configuration newConfiguration = new Configuration(result.Name, result.InstallationPath, result.LogPath);
				if (result.UncAccess != null)
				{
					newConfiguration.SetRemoteAccess(result.UncAccess);
				}
				// The new entry goes into the application-wide configuration list, and then the
				// grid reloads from its data source.
				Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.Configurations.Add(newConfiguration);
				gridControlErgebnisse.RefreshDataSource();
			}
		}
	}
}
