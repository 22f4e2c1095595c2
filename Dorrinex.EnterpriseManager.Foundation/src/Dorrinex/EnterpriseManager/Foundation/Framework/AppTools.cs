using System;
using System.IO;

namespace Dorrinex.EnterpriseManager.Foundation.Framework
{
    /// <summary>
    /// Hilfen für Pfade von Installationen und Protokollen.
    /// </summary>
    public static class AppTools
    {
        public enum PathCheckResponse
        {
            /// <summary>Der Pfad ist erreichbar.</summary>
            accessible,
            /// <summary>Netzwerkpfad nicht erreichbar: Benutzer und Kennwort nötig.</summary>
            logAndPass,
            /// <summary>Die Anmeldung am Netzwerkpfad wurde abgewiesen.</summary>
            WrongPassword,
            /// <summary>Lokaler Pfad, der nicht existiert.</summary>
            notFound
        }

        public static string NormalizePathUpper(string path, bool throwOnError)
        {
            return Normalize(path, throwOnError).ToUpperInvariant();
        }

        /// <summary>
        /// Klein geschrieben nur unter Windows: wo das Dateisystem Groß- und Kleinschreibung
        /// unterscheidet, bleibt der Pfad wie eingegeben, sonst wäre es ein anderer Ordner.
        /// </summary>
        public static string NormalizePathLower(string path, bool throwOnError)
        {
            string normalized = Normalize(path, throwOnError);
            return Environment.OSVersion.Platform == PlatformID.Win32NT ? normalized.ToLowerInvariant() : normalized;
        }

        /// <summary>
        /// Voller Pfad ohne abschließendes Trennzeichen (außer beim Stammverzeichnis). Ein ungültiger
        /// Pfad wirft mit throwOnError eine Ausnahme, sonst bleibt er wie übergeben.
        /// </summary>
        private static string Normalize(string path, bool throwOnError)
        {
            try
            {
                var full = Path.GetFullPath(path);
                var root = Path.GetPathRoot(full);
                return full.Length > root.Length ? full.TrimEnd('\\', '/') : full;
            }
            catch
            {
                if (throwOnError)
                {
                    throw;
                }
                return path ?? "";
            }
        }

        /// <summary>
        /// Die UNC-Form eines Pfades ("\\server\freigabe\..."), leer wenn es keine gibt. Auf dieser
        /// Plattform gibt es keine verbundenen Laufwerksbuchstaben: nur ein UNC-Pfad hat eine UNC-Form.
        /// </summary>
        public static string GetUNCFromPath(string path)
        {
            if (!string.IsNullOrEmpty(path) && path.StartsWith(@"\\"))
            {
                return path;
            }
            return "";
        }

        /// <summary>
        /// Ob für den Pfad eine Netzwerkanmeldung nötig ist: ein nicht erreichbarer UNC-Pfad braucht
        /// Benutzer und Kennwort.
        /// </summary>
        public static PathCheckResponse PathNeedsLogin(string path)
        {
            if (Directory.Exists(path))
            {
                return PathCheckResponse.accessible;
            }
            return path.StartsWith(@"\\") ? PathCheckResponse.logAndPass : PathCheckResponse.notFound;
        }
    }
}
