/*
 * Edits a GlobalConfiguration in a dialog: the constructor copies its values into the controls,
 * and the two grids show the DatenbankInfos and ServerInfos lists through ConfigBindingSource.
 * Edit handlers raise _isModified. Save checks the log path and the mail fields, writes them back
 * and passes them to the application. On closing, unsaved changes prompt the user. A test mail
 * works only from the saved configuration, so it is refused while edits are pending.
 */
using Dorrinex.EnterpriseManager.Foundation.Framework;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using System;
using System.Net.Mail;
using System.IO;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.LogManager;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
	public partial class GlobalConfigEigenschaften : XtraForm
	{
		public Foundation.Framework.GlobalConfiguration Configuration { get; set; }

		/// <summary>
		/// Subfolder appended to a chosen log path unless the path already contains it
		/// (case-insensitive), e.g. "C:\Logs" becomes "C:\Logs\Protokolle_Global", while
		/// "D:\protokolle_global\alt" stays as is.
		/// </summary>
		const string _logFolder = "Protokolle_Global";

		/// <summary>
		/// Set by every edit handler and cleared only here and after a successful Save; it drives
		/// the close prompt and blocks the test mail.
		/// </summary>
		bool _isModified;

		public GlobalConfigEigenschaften( Foundation.Framework.GlobalConfiguration configuration )
		{
			InitializeComponent();

			Configuration = configuration;

			InitializeGrids();
			SetupControls();

			// Filling the controls in SetupControls fires EditValueChanged and CheckedChanged,
			// which set the flag, so it is reset once loading is done.
			_isModified = false;
		}

        private void SetupControls()
        {
            // Outside extended mode the mail group is hidden and the groups below move up by the
            // gap between their tops, e.g. 515 - 157 = 358, moving Datenbanken to 157 and Server
            // from 689 to 331; the form shrinks by the mail group's height.
            if (!Framework.Application.Instance.ModeManager.ExtendedMode)
            {
                groupBoxMail.Visible = false;
				var delta = groupBoxDatenbanken.Location.Y - groupBoxMail.Location.Y;
				groupBoxDatenbanken.Location = new System.Drawing.Point(groupBoxDatenbanken.Location.X, groupBoxDatenbanken.Location.Y - delta);
                groupBoxServer.Location = new System.Drawing.Point(groupBoxServer.Location.X, groupBoxServer.Location.Y - delta);
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - groupBoxMail.Height);
			}
				
			buttonEditLogFilePath.EditValue = Configuration.LogFilePfad;

			checkEditEnableMail.Checked = Configuration.MailConfig.Enabled;
			// Set explicitly because CheckedChanged does not fire when Checked is assigned its
			// current value.
			panelControlMail.Enabled = checkEditEnableMail.Checked;
			checkEditMailForAllPlugins.Checked = Configuration.MailConfig.SendInAllPlugins;

			memoEditMailRecipients.Text = Configuration.MailConfig.Recipients;
			textEditMailSender.Text = Configuration.MailConfig.Sender;
			textEditMailserver.Text = Configuration.MailConfig.Host;
			// Set before the port: checkEditMailSsl_CheckedChanged fills in the default port.
			checkEditMailSsl.Checked = Configuration.MailConfig.Tls;
			textEditMailPort.Text = Configuration.MailConfig.Port.ToString();
			textEditMailLogin.Text = Configuration.MailConfig.UserName;
			// The password is shown decrypted; SetupMailConfig trims and re-encrypts it on save.
			textEditMailPassword.Text = Configuration.MailConfig.GetDecryptedPassword();
			checkEditMailSecure.Checked = Configuration.MailConfig.Spa;
			checkEditShowDashboard.Checked = Configuration.ShowDashboard;
			textEditDbLogPath.Text = Configuration.DatabaseLogFilePath;
		}

		private void InitializeGrids()
		{
			// Both grids bind to this source with their own DataMember, so they show the lists of
			// the passed configuration.
			ConfigBindingSource.DataSource = Configuration;
		}

		private bool Save()
		{
			// Taking focus from the active editor lets its pending value commit and its Validating
			// handler run before the fields are read.
			simpleButtonSave.Focus();

			string path = buttonEditLogFilePath.Text;
			if (!path.ToLower().Contains(_logFolder.ToLower()))
			{
				path = Path.Combine(path, _logFolder);
			}
			string root = Directory.GetDirectoryRoot(path);

			// Only a rooted path whose drive root exists is accepted; otherwise an error is shown
			// on the editor and LogFilePfad keeps its old value, while saving still goes on with
			// the mail settings.
			if (!string.IsNullOrEmpty(path) && Path.IsPathRooted(path) && Directory.Exists(root))
			{
				if (!Directory.Exists(path))
				{
					try
					{
						Directory.CreateDirectory(path);
					}
					catch (Exception ex)
					{
						MessageBox.Show( this, "Ordner konnte nicht angelegt werden." + Environment.NewLine + "\" " + ex.Message + "\"", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}

				// If CreateDirectory failed, the folder is still missing and the old path is kept.
				if (Directory.Exists(path))
				{
					Configuration.LogFilePfad = path;
				}
			}
			else
			{
				buttonEditLogFilePath.ErrorText = "Bitte einen absoluten Pfad angeben.";
			}

			// The return value depends only on mail validation, not on whether the log path was
			// accepted.
			var isValid = SetupMailConfig(Configuration.MailConfig);

			if (isValid)
            {
				// The application gets the stored LogFilePfad, which may still be the previous one
				// if the new path was rejected.
				Framework.Application.Instance.SetGlobalLogFileSettings(Configuration.LogFilePfad, Configuration.MailConfig);

				Configuration.ShowDashboard = checkEditShowDashboard.Checked;
				_isModified = false;
			}
			return isValid;
		}

		/// <summary>
		/// Marks every editor in the mail panel as modified and calls DoValidate, so the Validating
		/// handlers run even on untouched fields; values are copied into config only when no editor
		/// reports an ErrorText.
		/// </summary>
		private bool SetupMailConfig( Foundation.LogManager.EMailConfig config )
		{
			bool isValid = true;
			foreach (Control item in panelControlMail.Controls)
			{
				if (item is MemoEdit)
				{
					(item as MemoEdit).IsModified = true;
					(item as MemoEdit).DoValidate();
					if (!string.IsNullOrEmpty((item as MemoEdit).ErrorText))
					{
						isValid = false;
					}
				}
				else if (item is TextEdit)
				{
					(item as TextEdit).IsModified = true;
					(item as TextEdit).DoValidate();
					if (!string.IsNullOrEmpty((item as TextEdit).ErrorText))
					{
						isValid = false;
					}
				}
			}

			if (isValid)
			{
				config.Enabled = checkEditEnableMail.Checked;
				config.Recipients = memoEditMailRecipients.Text;
				config.Sender = textEditMailSender.Text;
				config.Host = textEditMailserver.Text;
				// The port editor has the numeric mask "d", limiting its input to digits.
				config.Port = int.Parse(textEditMailPort.Text);
				config.UserName = textEditMailLogin.Text;
				config.SetAndEncryptPassword(textEditMailPassword.Text.Trim());
				config.Spa = checkEditMailSecure.Checked;
				config.Tls = checkEditMailSsl.Checked;
				config.SendInAllPlugins = checkEditMailForAllPlugins.Checked;
			}

			return isValid;
		}

		/// <summary>
		/// Checked only while mail is enabled. The MailAddress constructor throws on a malformed
		/// address, so building one serves as the check and the object itself is unused.
		/// </summary>
		private void textEditMailSender_Validating( object sender, System.ComponentModel.CancelEventArgs e )
		{
			var textEdit = sender as TextEdit;

			if (textEdit != null)
			{
				if (checkEditEnableMail.Checked)
				{
					if (string.IsNullOrEmpty(textEdit.Text))
					{
						textEdit.ErrorText = "Bitte Absender eingeben.";
					}
					else
					{
						try
						{
							MailAddress address = new MailAddress(textEdit.Text);
						}
						catch
						{
							textEdit.ErrorText = "Keine gültige E-Mail-Adresse";
						}
					}
				}
			}
		}

		private void memoEditMailRecipients_Validating( object sender, System.ComponentModel.CancelEventArgs e )
		{
			var memoEdit = sender as MemoEdit;

			if (memoEdit != null)
			{
				// Entries are separated by ';'. A trailing ';' yields an empty or blank entry, which
				// is skipped.
				var recipients = memoEdit.Text.Split( ';' );

				// Collects the raw text of each invalid entry, joined by ", ".
				string error = "";
				// An empty memo splits into one empty entry. Input is required and checked only while
				// mail is enabled, as the disabled field cannot be corrected.
				if (recipients.Length == 1 && checkEditEnableMail.Checked && string.IsNullOrEmpty(recipients[ 0 ]))
				{
					memoEdit.ErrorText = "Bitte Empfänger eingeben.";
				}
				else if (checkEditEnableMail.Checked)
				{
					foreach (var recipient in recipients)
					{
						if (!string.IsNullOrWhiteSpace(recipient))
						{
							try
							{
								MailAddress address = new MailAddress(recipient.Replace("\n", "").Replace("\r", "").Trim());
							}
							catch
							{
								if (!string.IsNullOrEmpty(error))
								{
									error += ", ";
								}
								error += recipient;
							}
						}
					}

					if (!string.IsNullOrEmpty(error))
					{
						memoEdit.ErrorText = "Keine gültige/n E-Mail-Adresse/n: " + error;
					}
				}
			}
		}

		/// <summary>
		/// Only requires a non-empty host while mail is enabled; the address format is not checked.
		/// </summary>
		private void textEditMailserver_Validating( object sender, System.ComponentModel.CancelEventArgs e )
		{
			var textEdit = sender as TextEdit;

			if (textEdit != null)
			{
				if (checkEditEnableMail.Checked)
				{
					if (string.IsNullOrEmpty(textEdit.Text))
					{
						textEdit.ErrorText = "Bitte SMTP-Server-Adresse eingeben.";
					}
				}
			}
		}

		/// <summary>
		/// KeyUp and KeyDown both close on Escape; Close runs FormClosing, so unsaved changes are
		/// still prompted for.
		/// </summary>
		private void GlobalConfigEigenschaften_KeyUp( object sender, KeyEventArgs e )
		{
			if (e.KeyData == Keys.Escape)
			{
				Close();
			}
		}

		private void GlobalConfigEigenschaften_KeyDown( object sender, KeyEventArgs e )
		{
			if (e.KeyData == Keys.Escape)
			{
				Close();
			}
		}

		private void buttonEditLogFilePath_ButtonClick( object sender, ButtonPressedEventArgs e )
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.ShowNewFolderButton = true;
				// The dialog opens at the saved log path, not at the text currently in the editor.
				dlg.SelectedPath = Configuration.LogFilePfad;

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					string path = dlg.SelectedPath;
					if (!path.ToLower().Contains(_logFolder.ToLower()))
					{
						path = Path.Combine(path, _logFolder);
					}
					// Setting Text fires EditValueChanged, marking the form modified.
					buttonEditLogFilePath.Text = path;
				}
			}
		}

		private void simpleButtonSave_Click( object sender, EventArgs e )
		{
			Save();
		}

		/// <summary>
		/// Disabling mail clears error texts left by earlier validation, since the disabled fields
		/// cannot be corrected; enabling it moves focus to the recipients.
		/// </summary>
		private void checkEditEnableMail_CheckedChanged( object sender, EventArgs e )
		{
			panelControlMail.Enabled = checkEditEnableMail.Checked;
			if (!checkEditEnableMail.Checked)
			{
				foreach (var item in panelControlMail.Controls)
				{
					if (item is MemoEdit)
					{
						(item as MemoEdit).ErrorText = "";
					}
					else if (item is TextEdit)
					{
						(item as TextEdit).ErrorText = "";
					}
				}
			}
            else
            {
				memoEditMailRecipients.Focus();
            }

			_isModified = true;
		}

		private void GlobalConfigEigenschaften_FormClosing( object sender, FormClosingEventArgs e )
		{
			if (_isModified)
			{
				var result = MessageBox.Show( "Änderungen speichern?", "EMT: Nicht gespeicherte Änderungen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
				// Yes keeps the form open when Save reports invalid mail data, so the errors can
				// be fixed; No closes without saving; Cancel keeps the form open.
				if (result == DialogResult.Yes)
				{
					if (!Save())
					{
						e.Cancel = true;
					}
				}
				else if (result == DialogResult.Cancel)
				{
					e.Cancel = true;
				}
			}
		}

		void edit_EditValueChanged( object sender, EventArgs e )
		{
			_isModified = true;
        }

		private void simpleButtonMailTest_Click(object sender, EventArgs e)
		{
			if (_isModified)
			{
				MessageBox.Show("Die Änderungen müssen gespeichert werden, bevor eine Test-E-Mail erstellt werden kann.", "EMT: Test-E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The saved configuration is used, not the editors, which is why pending edits are
			// refused above.
			EMailConfig mailConfig = Configuration.MailConfig;
			if (string.IsNullOrEmpty(mailConfig.Host) || string.IsNullOrEmpty(mailConfig.Recipients) || string.IsNullOrEmpty(mailConfig.Sender))
			{
				MessageBox.Show("SMTP Server, Absender und Empfänger müssen gespeichert sein damit eine Test-E-Mail versandt werden kann.", "EMT: Test-E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}			

			Cursor = Cursors.WaitCursor;

			try
			{
				// create a new logfile
				ILogfileWriter writer = Framework.Application.Instance.LogfileProvider.CreateNewLogfileWriter("Enterprise Management Tool Test-E-Mail", LogfileType.SQLDataUpdate, LogfileContentType.ResultLog);

				string text = "Diese E-Mail wurde automatisch erzeugt und dient zum Test des E-Mail-Versands über das Enterprise Management Tool (EMT).\r\n\r\n"; 
				text += "DORRINEX stellt mit dem EMT einen eigenen E-Mail-Client für den Versand von Informationen und Protokollen der Plugins bereit. Dieser E-Mail-Client kann Informationen an beliebige E-Mail-Empfänger versenden. Ihre E-Mail-Adresse wurde für den Test des Mailversands verwendet.\r\n\r\n";
				text += "Bitte antworten Sie nicht auf diese E-Mail.\r\n\r\n";
				text += "Weitere Informationen zu diesem Thema finden Sie in der Dokumentation des DORRINEX Enterprise Management Tools.\r\n\r\n";
				text += "Ihre Beispielsoftware und Service GmbH\r\n\r\n";
				text += "*************************************************************************************************************************\r\n";
				text += "Wenn Sie nicht der richtige Adressat sind oder diese E-Mail irrtümlich erhalten haben, informieren Sie bitte sofort den Absender und vernichten Sie diese Mail.\r\n";
				text += "If you are not the intended recipient (or have received this email in error) please notify the sender immediately and destroy this email.\r\n";
				text += "*************************************************************************************************************************";

				// Converting through ISO-8859-1 replaces characters outside Latin-1; the German
				// umlauts in the text are kept.
				System.Text.Encoding targetEncoding = System.Text.Encoding.GetEncoding( "ISO-8859-1" );
				System.Text.Encoding sourceEncoding = System.Text.Encoding.UTF8;

				byte[] sourceBytes = sourceEncoding.GetBytes( text );
				byte[] targetBytes = System.Text.Encoding.Convert( sourceEncoding, targetEncoding, sourceBytes );
				string result = targetEncoding.GetString( targetBytes );

				writer.WriteLine( result );

				// Writes the fixed text into a new log file through the log file provider and
				// saves it.
				writer.Save(null);
			}
			catch
			{
				MessageBox.Show("Fehler beim Test-Mail erstellen.", "EMT: Test-E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// The catch swallows every exception, so the cursor is reset on both paths.
			Cursor = Cursors.Default;
		}

		private void checkEditShowDashboard_CheckedChanged(object sender, EventArgs e)
		{
			_isModified = true;
		}

		private void checkEditMailSsl_CheckedChanged(object sender, EventArgs e)
		{
			// Each toggle overwrites the port with 587 for TLS or 25 otherwise, replacing any
			// custom port; the new Text also marks the form modified.
			textEditMailPort.Text = checkEditMailSsl.Checked ? "587" : "25";
		}

		private void checkEditMailForAllPlugins_CheckedChanged(object sender, EventArgs e)
		{
			_isModified = true;
		}
	}
}
