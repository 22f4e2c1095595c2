using System;
using System.IO;

namespace Dorrinex.Business.Portal.LmgImportExport
{
    /// <summary>
    /// A helper class to create temporary folders.
    /// The folder will be deleted on dispose
    /// </summary>
    class TemporaryFolder : IDisposable
    {
        /// <summary>
        /// The full name of the temporary folder
        /// </summary>
        public string FolderFullName { get; private set; }

        public TemporaryFolder()
        {
            // Same yyyyMMdd-plus-GUID naming as TemporaryFile, without an extension.
            FolderFullName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), $"{DateTimeAsFileprefix(DateTime.Now)}-{Guid.NewGuid().ToString()}");

            // Created eagerly, unlike TemporaryFile, so callers always get an existing folder.
            Directory.CreateDirectory(FolderFullName);
        }

        string DateTimeAsFileprefix(DateTime dateTime)
        {
            return $"{dateTime.Year}{dateTime.Month:00}{dateTime.Day:00}";
        }

        /// <summary>
        /// Delete folder on dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Recursive, so extracted files go with the folder. Errors are swallowed so
                // cleanup never replaces an exception already in flight.
                Directory.Delete(FolderFullName, true);
            }
            catch
            {
                // just ignore exceptions while deleting temp folders
            }
        }
    }
}
