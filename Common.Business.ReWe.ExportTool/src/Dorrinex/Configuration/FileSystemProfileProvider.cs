/*
 * ProfileContext only carries the four values that GetProfileLocation turns into a folder path.
 * From Date only the year is used.
 */
using System;
using System.IO;

namespace Dorrinex.Configuration
{
    public enum ProfileType
    {
        Global
    }

    public enum ModuleNumber
    {
        ReWe
    }

    public class ProfileContext
    {
        public ProfileContext(ProfileType profileType, ModuleNumber module, DateTime date, Type owner)
        {
            ProfileType = profileType;
            Module = module;
            Date = date;
            Owner = owner;
        }

        public ProfileType ProfileType { get; private set; }
        public ModuleNumber Module { get; private set; }
        public DateTime Date { get; private set; }
        public Type Owner { get; private set; }
    }

    /// <summary>
    /// Profile im Dateisystem: ein Ordner je Profiltyp, Modul, Jahr und Besitzer unter dem
    /// Temp-Verzeichnis; GetProfileLocation legt ihn an.
    /// </summary>
    public class FileSystemProfileProvider
    {
        public string GetProfileLocation(ProfileContext context)
        {
            // For example, Global, ReWe and owner type My.App.Export give
            // Temp\Profile\Global\ReWe\<year>\My.App.Export.
            var path = Path.Combine(Path.GetTempPath(), "Profile", context.ProfileType.ToString(), context.Module.ToString(),
                context.Date.Year.ToString(), context.Owner.FullName);
            // CreateDirectory does nothing if the folder exists, so repeated calls return the same
            // existing path.
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
