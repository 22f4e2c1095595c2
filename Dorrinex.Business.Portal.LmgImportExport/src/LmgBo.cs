/*
 * Gives callers one object for working with LMG WorkerServices through an LmgClient built from an
 * AppConfigReader, and forwards most calls unchanged. On top of that it saves credentials and the
 * main system setting into zip archives, optionally AES-256 encrypted, and restores them from
 * those archives. Each backup writes the values into TemporaryFile instances, zips those files
 * into the archive root and deletes them on dispose. Each restore extracts into a TemporaryFolder
 * and picks its entry by the ending of the entry name. RestoreAllLmgSettings runs the credentials
 * restore before the main system restore on the same archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dorrinex.Service.MessageGateway.Contract;
using Ionic.Zip;
using Dorrinex.Business.Portal.LmgImportExport.Properties;

namespace Dorrinex.Business.Portal.LmgImportExport
{
    /// <summary>
    /// Work with LMG WorkerServices
    /// </summary>
    public class LmgBo
    {
        /// <summary>
        /// Path of the configuration file actually opened, which is the application's own config
        /// when no path was passed.
        /// </summary>
        public string LoadedAppConfigFile => _lmgClient.AppConfigReader.ConfigFileFullPath;

        readonly LmgClient _lmgClient;




        #region create/init
        /// <summary>
        /// A null path selects the running application's config file; a null timeout is passed to
        /// LmgClient as is.
        /// </summary>
        public LmgBo(string fullPathToAppConfigFile, TimeSpan? operationTimeout)
        {
            _lmgClient = new LmgClient(new AppConfigReader(fullPathToAppConfigFile), operationTimeout);
        }
        public LmgBo() : this(null, null) { }
        public LmgBo(string fullPathToAppConfigFile) : this(fullPathToAppConfigFile, null) { }
        public LmgBo(TimeSpan operationTimeout) : this(null, operationTimeout) { }

        public string Host => _lmgClient.Host;
        public int? Port => _lmgClient.Port;
        #endregion



        #region LMG configuration settings
        /// <summary>
        /// LmgClient hands the result back through an out parameter, and it is returned as
        /// received, without a null check.
        /// </summary>
        public IEnumerable<ClientConfiguration> GetConfigurations()
        {
            IEnumerable<ClientConfiguration> configurations;
            _lmgClient.ReadLmgConfigurations(out configurations);

            return configurations;
        }
        #endregion





        #region LMG credentials
        /// <summary>
        /// Get all credentials from LMG
        /// </summary>
        public IEnumerable<string> GetCredentials()
        {
            // Returns whatever LmgClient.BackupCredentials yields; BackupCredentials below checks
            // that result for null and for emptiness.
            return _lmgClient.BackupCredentials();
        }

        /// <summary>
        /// Backup all credentials from LMG to a zip file
        /// </summary>
        /// <param name="zipFileFullpath"></param>
        /// <param name="encrypt"></param>
        public void BackupCredentials(string zipFileFullpath, bool encrypt = true)
        {
            // Null and empty results both end in NoCredentialsException, so no archive is written
            // and any existing file at zipFileFullpath stays in place.
            var credentials = GetCredentials();
            if (credentials == null)
            {
                throw new NoCredentialsException();
            }
            if (!credentials.Any())
            {
                throw new NoCredentialsException();
            }

            // Write values into tmp file
            using (var tempFile = new TemporaryFile("credentials"))
            {
                // Writes one credential per line; RestoreCredentialsFromFile reads the same lines
                // back with File.ReadAllLines.
                File.WriteAllLines(tempFile.FileFullName, credentials);

                // Add tmp file into zip file
                using (var zipFile = new ZipFile())
                {
                    // Without encryption no password is set, and the entries are stored in plain
                    // form.
                    if (encrypt)
                    {
                        zipFile.Password = Resources.ZipPassword;
                        zipFile.Encryption = EncryptionAlgorithm.WinZipAes256;
                    }
                    // The "." directory puts the entry in the archive root under the temporary
                    // file's name, which ends in .credentials, so restore can find it by that
                    // suffix.
                    zipFile.AddFile(tempFile.FileFullName, ".");

                    // Remove existing zip files
                    if (File.Exists(zipFileFullpath))
                    {
                        // Any file already at the target path is removed first, so the saved
                        // archive holds only the entries added here.
                        File.Delete(zipFileFullpath);
                    }

                    zipFile.Save(zipFileFullpath);
                }
            }
        }

        /// <summary>
        /// Restore credentials from a zip file.
        /// The zip file must contain an extracted file created by <see cref="BackupCredentials"/>
        /// </summary>
        /// <param name="zipFileFullpath"></param>
        public void RestoreCredentialsFromFile(string zipFileFullpath)
        {
            // The folder and everything extracted into it are deleted when TemporaryFolder is
            // disposed, which also happens after an exception.
            using (var tempFolder = new TemporaryFolder())
            {
                using (var zipFile = ZipFile.Read(zipFileFullpath))
                {
                    // The password is always set before extraction, whatever the backup's encrypt
                    // flag was. Each entry's cipher is read from the archive, so older backups
                    // written with the weak zip cipher still open.
                    zipFile.Password = Resources.ZipPassword;

                    // Extract files into temp folder
                    zipFile.ExtractAll(tempFolder.FolderFullName, ExtractExistingFileAction.OverwriteSilently);

                    // Get the just extracted file
                    // For backup with multiple files: use only the file containing credentials
                    var fileName = zipFile.EntryFileNames.ElementAt(0);
                    // An archive with one entry uses that entry whatever its name. With several
                    // entries, as BackupAllLmgSettings writes, the first name ending in
                    // "credentials" is taken, and First throws if none matches. An archive with no
                    // entries already fails at ElementAt(0).
                    if (zipFile.EntryFileNames.Count > 1)
                    {
                        fileName = zipFile.EntryFileNames.First(f => f.EndsWith("credentials", StringComparison.InvariantCultureIgnoreCase));
                    }

                    // Entry names are relative to the archive, so they are joined to the
                    // extraction folder to reach the file on disk.
                    fileName = Path.Combine(tempFolder.FolderFullName, fileName);
                    // An empty credentials file, which BackupAllLmgSettings writes when there are
                    // none, yields an empty array that is still passed on.
                    var credentials = File.ReadAllLines(fileName);

                    // Write into LMG instances
                    RestoreCredentials(credentials);
                }
            }
        }

        /// <summary>
        /// Write credentials to LMG
        /// </summary>
        public void RestoreCredentials(IEnumerable<string> credentials)
        {
            // Restoring without the flag also makes sure WorkerServices are enabled afterwards.
            RestoreCredentials(credentials, true);
        }

        /// <summary>
        /// Write credentials to LMG
        /// </summary>
        public void RestoreCredentials(IEnumerable<string> credentials, bool startWorkerServices)
        {
            _lmgClient.RestoreCredentials(credentials);

            // With false, the WorkerServices state is left as it was once the credentials are
            // written.
            if (!startWorkerServices) { return; }

            // Start WorkerServices
            if (!_lmgClient.AreWorkerServicesEnabled())
            {
                // Called only when LmgClient reports the services disabled, so an enabled state is
                // not enabled a second time.
                _lmgClient.EnableWorkerServices();
            }
        }
        #endregion





        #region  LMG properties
        public string GetStringProperty(string propertyName)
        {
            return _lmgClient.GetStringProperty(propertyName);
        }

        public int GetIntProperty(string propertyName)
        {
            return _lmgClient.GetIntProperty(propertyName);
        }

        public bool IsPortalActivated(string queueId)
        {
            return _lmgClient.IsPortalActivated(queueId);
        }

        public string GetDomainName(string queueId)
        {
            return _lmgClient.GetDomainName(queueId);
        }
        #endregion





        #region LMG messages and logs
        public IEnumerable<MessageDescription> GetMessages(IEnumerable<string> queueNames)
        {
            return _lmgClient.GetMessages(queueNames);
        }

        public void ReadMessage(string queueName, string messageId, out MessageDescription messageDescription, out byte[] content)
        {
            _lmgClient.ReadMessage(queueName, messageId, out messageDescription, out content);
        }

        public void CutMessage(string queueName, string messageId, out MessageDescription messageDescription, out byte[] content)
        {
            _lmgClient.CutMessage(queueName, messageId, out messageDescription, out content);
        }

        public void RetryProcessing(string messageId, string queueName)
        {
            this._lmgClient.RetryProcessing(messageId, queueName); 
        }

        public IEnumerable<MessageGatewayLogEntry> GetLogEntries(LogVerbosity verbosity, DateTime startDate)
        {
            return _lmgClient.GetLogEntries(verbosity, startDate);
        }
        /// <summary>
        /// Filter LogEntries that corresponds to a message
        /// </summary>
        public IEnumerable<MessageGatewayLogEntry> GetLogEntries(LogVerbosity verbosity, DateTime startDate, DateTime endDate, string messageId, int limit = int.MaxValue)
        {
            // Passes a null queue list to LmgClient; GetLogEntriesByQueue is the variant that
            // passes queue ids.
            return _lmgClient.GetLogEntries(verbosity, startDate, endDate, messageId, limit, null);
        }

        public IEnumerable<MessageGatewayLogEntry> GetLogEntriesByQueue(LogVerbosity verbosity, DateTime startDate, DateTime endDate, string messageId, int limit, List<string> queueIds)
        {
            return _lmgClient.GetLogEntries(verbosity, startDate, endDate, messageId, limit, queueIds);
        }

        public IEnumerable<MessageLogEntry> GetMessageLogEntries(string queueName, string messageId)
        {
            return _lmgClient.GetMessageLogEntries(messageId, queueName);
        }
        #endregion





        #region LMG MainSystem setting
        public string GetMainSystem()
        {
            return _lmgClient.GetMainSystem();
        }

        public void SetMainSystem(string mainSystem)
        {
            _lmgClient.SetMainSystem(mainSystem);
        }

        public void ClearMainSystem()
        {
            _lmgClient.ClearMainSystem();
        }

        /// <summary>
        /// Backup MainSystem from LMG to a zip file
        /// </summary>
        /// <param name="zipFileFullpath"></param>
        /// <param name="encrypt"></param>
        public void BackupMainSystem(string zipFileFullpath, bool encrypt = true)
        {
            // Unlike credentials, a null or empty main system is not an error and still produces
            // an archive.
            var mainSystem = GetMainSystem();

            // Write values into tmp file
            using (var tempFile = new TemporaryFile("mainsystem"))
            {
                // Write into file
                // mainSystem can be null: just save empty file
                File.WriteAllText(tempFile.FileFullName, $"{mainSystem}");

                // Add tmp file into zip file
                using (var zipFile = new ZipFile())
                {
                    if (encrypt)
                    {
                        zipFile.Password = Resources.ZipPassword;
                        zipFile.Encryption = EncryptionAlgorithm.WinZipAes256;
                    }
                    zipFile.AddFile(tempFile.FileFullName, ".");

                    // Remove existing zip files
                    if (File.Exists(zipFileFullpath))
                    {
                        File.Delete(zipFileFullpath);
                    }

                    zipFile.Save(zipFileFullpath);
                }
            }
        }

        public void RestoreMainSystemFromFile(string zipFileFullpath)
        {
            using (var tempFolder = new TemporaryFolder())
            {
                using (var zipFile = ZipFile.Read(zipFileFullpath))
                {
                    zipFile.Password = Resources.ZipPassword;

                    // Extract files into temp folder
                    zipFile.ExtractAll(tempFolder.FolderFullName, ExtractExistingFileAction.OverwriteSilently);

                    // Get the just extracted file
                    string mainSystem = null;
                    // Only an entry ending in "mainsystem" is used. An archive without one, such
                    // as a credentials-only backup, leaves mainSystem null, and null is still
                    // passed to SetMainSystem.
                    var fileName = zipFile.EntryFileNames.FirstOrDefault(f => f.EndsWith("mainsystem", StringComparison.InvariantCultureIgnoreCase));
                    if (fileName != null)
                    {
                        fileName = Path.Combine(tempFolder.FolderFullName, fileName);

                        // can be empty
                        mainSystem = File.ReadAllText(fileName);
                    }

                    // Write into LMG instances
                    SetMainSystem(mainSystem);
                }
            }
        }
        #endregion





        #region all settings of LMG
        public void BackupAllLmgSettings(string zipFileFullpath, bool encrypt = true)
        {
            // get data
            var credentials = GetCredentials();
            // Neither value is treated as an error here: missing credentials become an empty file,
            // and a null main system becomes empty text.
            var mainSystem = GetMainSystem();

            // Write values into tmp file
            using (var mainSystemFile = new TemporaryFile("mainsystem"))
            {
                // String interpolation turns a null main system into an empty string.
                File.WriteAllText(mainSystemFile.FileFullName, $"{mainSystem}");

                using (var credentialsFile = new TemporaryFile("credentials"))
                {
                    if (credentials != null && credentials.Any())
                    {
                        File.WriteAllLines(credentialsFile.FileFullName, credentials);
                    }
                    else
                    {
                        File.WriteAllText(credentialsFile.FileFullName, "");
                    }

                    // Add tmp file into zip file
                    using (var zipFile = new ZipFile())
                    {
                        if (encrypt)
                        {
                            zipFile.Password = Resources.ZipPassword;
                            zipFile.Encryption = EncryptionAlgorithm.WinZipAes256;
                        }
                        // Both entries go to the archive root, and their .credentials and
                        // .mainsystem extensions let each restore method pick its own entry.
                        zipFile.AddFile(credentialsFile.FileFullName, ".");
                        zipFile.AddFile(mainSystemFile.FileFullName, ".");

                        // Remove existing zip files
                        if (File.Exists(zipFileFullpath))
                        {
                            File.Delete(zipFileFullpath);
                        }

                        zipFile.Save(zipFileFullpath);
                    }
                }
            }
        }

        public void RestoreAllLmgSettings(string zipFileFullpath)
        {
            // Each call opens and extracts the archive separately. The credentials are written,
            // and WorkerServices enabled if needed, before the main system is set.
            RestoreCredentialsFromFile(zipFileFullpath);
            RestoreMainSystemFromFile(zipFileFullpath);
        }
        #endregion




        #region WorkerServices
        public bool AreWorkerServicesEnabled()
        {
            return _lmgClient.AreWorkerServicesEnabled();
        }

        public void EnableWorkerServices()
        {
            _lmgClient.EnableWorkerServices();
        }

        public void DisableWorkerServices()
        {
            _lmgClient.DisableWorkerServices();
        }
        #endregion


    }
}
