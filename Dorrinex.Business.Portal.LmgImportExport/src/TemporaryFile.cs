using System;
using System.IO;

namespace Dorrinex.Business.Portal.LmgImportExport
{
    /// <summary>
    /// A helper class to create temporary files.
    /// The file will be deleted on dispose
    /// </summary>
    class TemporaryFile : IDisposable
    {
        /// <summary>
        /// The full name of the temporary file
        /// </summary>
        public string FileFullName { get; private set; }

        public TemporaryFile() : this("tmp") { }
        public TemporaryFile(string requiredExtension)
        {
            // Null or empty falls back to "tmp". The extension also becomes the zip entry's name
            // ending, which restore code matches on.
            if(string.IsNullOrEmpty(requiredExtension))
            {
                requiredExtension = "tmp";
            }
            // Only builds the path: a yyyyMMdd prefix, a dash, a GUID and the extension. The file
            // exists once a caller writes it.
            FileFullName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), $"{DateTimeAsFileprefix(DateTime.Now)}-{Guid.NewGuid().ToString()}.{requiredExtension}");
            // Under Mono the ApplicationData folder (~/.config) need not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(FileFullName));
        }

        string DateTimeAsFileprefix(DateTime dateTime)
        {
            return $"{dateTime.Year}{dateTime.Month:00}{dateTime.Day:00}";
        }

        /// <summary>
        /// Delete file on dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // File.Delete does not throw for a missing file, so disposing before anything was
                // written is harmless.
                File.Delete(FileFullName);
            }
            catch
            {
                // just ignore exceptions while deleting temp files
            }
        }
    }
}
