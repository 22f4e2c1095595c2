using System.Drawing;
using System.IO;
using Dorrinex.Resources.ImageCollections;
using DevExpress.Utils;

namespace Dorrinex.BusinessModel.Beratung.Base
{
    /// <summary>
    /// Datenquelle für Anzeige in Dialogen
    /// </summary>
    public class FileInfoDataSource
    {
        /// <summary>
        /// Shared by all instances, so the image collection is created only once.
        /// </summary>
        private static readonly ResourceImageCollection ImageCollection = new ResourceImageCollection { ImageSize = new Size(16, 16), ListKey = "Images16" };

        /// <summary>
        /// Neue Instanz von <see cref="FileInfoDataSource"/>
        /// </summary>
        /// <param name="fileInfo">Datei für die eine Datenquelle erstellt werden soll</param>
        public FileInfoDataSource(FileInfo fileInfo)
        {
            // fileInfo is stored as it is; Name and LockedImage dereference it on every read.
            DateiInfo = fileInfo;
        }

        /// <summary>
        /// Datei
        /// </summary>
        public FileInfo DateiInfo { get; set; }

        /// <summary>
        /// Name (ohne Extension)
        /// </summary>
        public string Name { get { return DateiInfo.Name.Remove(DateiInfo.Name.Length - 5, 5); } }

        /// <summary>
        /// Image für Schlösser-Icon
        /// </summary>
        public Image LockedImage { get { return ImageCollection.Images[DateiInfo.IsReadOnly ? 506 : 1579]; } }
    }
}
