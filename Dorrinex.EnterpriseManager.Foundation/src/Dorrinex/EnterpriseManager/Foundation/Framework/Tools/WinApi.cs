using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Dorrinex.EnterpriseManager.Foundation.Framework.Tools
{
    /// <summary>
    /// Die Windows-Funktionen, die die Plugins aufrufen, hier in verwaltetem Code
    /// (Dateityp-Bezeichnung, ganze Zahl aus einer INI-Datei), damit sie auf jeder Plattform laufen.
    /// </summary>
    public static class WinApi
    {
        public const uint SHGFI_LARGEICON = 0x0;
        public const uint SHGFI_TYPENAME = 0x400;
        public const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        public const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Füllt Anzeigename und Typbezeichnung aus dem Dateinamen, wie bei SHGFI_USEFILEATTRIBUTES
        /// ohne die Datei zu öffnen: "TXT-Datei", ohne Endung "Datei".
        /// </summary>
        public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags)
        {
            psfi.szDisplayName = Path.GetFileName(pszPath);
            if ((uFlags & SHGFI_TYPENAME) != 0)
            {
                string extension = Path.GetExtension(pszPath).TrimStart('.');
                psfi.szTypeName = string.IsNullOrEmpty(extension) ? "Datei" : extension.ToUpperInvariant() + "-Datei";
            }
            return new IntPtr(1);
        }

        /// <summary>
        /// Ganze Zahl unter [lpAppName] lpKeyName= aus der INI-Datei; nDefault, wenn Datei, Abschnitt
        /// oder Schlüssel fehlen. Wie unter Windows zählen die führenden Ziffern, sonst 0.
        /// </summary>
        public static int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName)
        {
            if (!File.Exists(lpFileName))
            {
                return nDefault;
            }
            string value = new IniFile(lpFileName).GetValue(lpAppName, lpKeyName);
            if (value == null)
            {
                return nDefault;
            }
            int length = 0;
            while (length < value.Length && (char.IsDigit(value[length]) || (length == 0 && value[0] == '-')))
            {
                length++;
            }
            int result;
            return int.TryParse(value.Substring(0, length), out result) ? result : 0;
        }
    }
}
