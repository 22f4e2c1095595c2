/*
 * Buffers timestamped lines in memory and writes them out as one bracketed section on Save, then
 * mails that same section if mailing is configured. The constructor chosen sets the mode:
 * directory plus title overwrites the current log and appends to the history log, while a single
 * file path appends to that file. Only the single-file mode allows Delete. Nothing reaches disk
 * before Save, and the writer can collect further sections afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using Dorrinex.App.Setup.LogViewer;

namespace Dorrinex.EnterpriseManager.Foundation.LogManager
{
    /// <summary>
    /// Schreibt einen Lauf als Abschnitt "[Start: &lt;Titel&gt; yyyy-MM-dd HH:mm:ss]", je Zeile
    /// "yyyy-MM-dd HH:mm:ss=&lt;Text&gt;", Ende "[End: &lt;Titel&gt;]": ins aktuelle Protokoll (ersetzt)
    /// und an die Historie; oder an eine einzelne Datei.
    /// </summary>
    internal class LogfileWriter : ILogfileWriter
    {
        private readonly List<string> _lines = new List<string>();
        private readonly string _title;
        private readonly string _file;
        /// <summary>
        /// Null for the single-file constructor; Save tests it to choose between
        /// overwrite-plus-history and plain append.
        /// </summary>
        private readonly string _historyFile;

        /// <summary>Schreiber für eine einzelne Datei.</summary>
        public LogfileWriter(string file)
        {
            _file = file;
            _title = Path.GetFileNameWithoutExtension(file);
            AllowDelete = true;
        }

        /// <summary>Schreiber für das aktuelle Protokoll und die Historie im Ordner.</summary>
        public LogfileWriter(string directory, string title)
        {
            _title = title;
            // AllowDelete stays false here, so Delete never removes the current log.
            _file = Path.Combine(directory, title + HistoryFileReader.CurrentLogName);
            _historyFile = Path.Combine(directory, title + HistoryFileReader.HistoryLogName);
        }

        public bool AllowDelete { get; private set; }

        public bool Delete()
        {
            if (!AllowDelete || !File.Exists(_file))
            {
                return false;
            }
            File.Delete(_file);
            return true;
        }

        public void Clear()
        {
            // Discards unsaved lines and truncates the file but keeps it; the history file is not
            // touched.
            _lines.Clear();
            if (File.Exists(_file))
            {
                File.WriteAllText(_file, "");
            }
        }

        public void WriteLine(string text)
        {
            // Multi-line text is split so only the first line gets the timestamp prefix. For
            // example, "a\r\nb" adds "<time>=a" and then a bare "b".
            var lines = (text ?? "").Replace("\r\n", "\n").Split('\n');
            _lines.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "=" + lines[0]);
            _lines.AddRange(lines.Skip(1));
        }

        public void Save(EMailConfig mailConfig)
        {
            var section = new StringBuilder();
            // The section header's timestamp is taken at Save, so it can be later than the
            // timestamps on its lines.
            section.AppendLine("[Start: " + _title + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]");
            _lines.ForEach(x => section.AppendLine(x));
            section.AppendLine("[End: " + _title + "]");
            // Emptied once the section text is built, so the next Save starts a new section.
            _lines.Clear();

            // Creates the folder on the first save, so a new plugin log needs no prior setup.
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            if (_historyFile != null)
            {
                File.WriteAllText(_file, section.ToString(), LogfileProvider.FileEncoding);
                File.AppendAllText(_historyFile, section.ToString(), LogfileProvider.FileEncoding);
            }
            else
            {
                File.AppendAllText(_file, section.ToString(), LogfileProvider.FileEncoding);
            }

            // A null argument falls back to the application's global mail settings.
            var config = mailConfig ?? Framework.Application.Instance.GlobalConfig.MailConfig;
            // Mail goes out only when enabled and when host, sender and recipients are all filled.
            // Port and credentials are not checked here.
            if (config.Enabled && !string.IsNullOrEmpty(config.Host) && !string.IsNullOrEmpty(config.Sender) && !string.IsNullOrEmpty(config.Recipients))
            {
                SendMail(config, section.ToString());
            }
        }

        private void SendMail(EMailConfig config, string body)
        {
            using (var message = new MailMessage())
            {
                message.From = new MailAddress(config.Sender);
                // Recipients are split on ';', stripped of line breaks, trimmed, and empty entries
                // dropped. For example, "a@x; ;b@y\r\n" gives two addresses.
                foreach (var recipient in config.Recipients.Split(';').Select(x => x.Replace("\n", "").Replace("\r", "").Trim()).Where(x => x.Length > 0))
                {
                    message.To.Add(recipient);
                }
                message.Subject = "EMT: " + _title;
                message.Body = body;
                message.BodyEncoding = Encoding.UTF8;
                using (var client = new SmtpClient(config.Host, config.Port))
                {
                    // Tls maps directly onto EnableSsl.
                    client.EnableSsl = config.Tls;
                    // Credentials are attached only when a user name is set; otherwise the client
                    // sends without authenticating.
                    if (!string.IsNullOrEmpty(config.UserName))
                    {
                        client.Credentials = new NetworkCredential(config.UserName, config.GetDecryptedPassword());
                    }
                    client.Send(message);
                }
            }
        }
    }
}
