using System.Collections.Generic;
using DevExpress.Utils;

namespace Dorrinex.Resources.ImageCollections
{
    /// <summary>
    /// Gemeinsame Bildliste der Anwendung, angesprochen über ListKey (z.B. "Images16") und Index.
    /// Alle Instanzen mit demselben ListKey teilen eine Liste. Die Bilder der Produktbibliothek
    /// liegen hier nicht vor: jeder Index liefert ein leeres Platzhalterbild in ImageSize.
    /// </summary>
    public class ResourceImageCollection : ImageCollection
    {
        private static readonly Dictionary<string, ImageCollection> Listen = new Dictionary<string, ImageCollection>();

        /// <summary>
        /// Schlüssel der gemeinsamen Bildliste
        /// </summary>
        public string ListKey { get; set; }

        /// <summary>
        /// Bilder der Liste zu ListKey
        /// </summary>
        public new ImageCollectionImages Images
        {
            get
            {
                lock (Listen)
                {
                    ImageCollection liste;
                    if (!Listen.TryGetValue(ListKey ?? "", out liste))
                    {
                        liste = new ImageCollection { ImageSize = ImageSize };
                        Listen[ListKey ?? ""] = liste;
                    }
                    return liste.Images;
                }
            }
        }
    }
}
