/*
 * Holds the SMTP settings that LogfileWriter uses to mail saved log sections, and keeps the
 * password only in encrypted form. SetAndEncryptPassword protects the UTF-8 bytes with DPAPI in
 * the current-user scope plus a fixed entropy, then stores the result as Base64.
 * GetDecryptedPassword reverses those steps, so a stored value decrypts only for the same Windows
 * user.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using DevExpress.Utils;

namespace Dorrinex.EnterpriseManager.Foundation.LogManager
{
    /// <summary>
    /// Einstellungen des E-Mail-Versands der Protokolle. Das Kennwort wird nur verschlüsselt
    /// (für den angemeldeten Benutzer) gehalten und gespeichert.
    /// </summary>
    public class EMailConfig
    {
        /// <summary>
        /// Must stay byte-for-byte unchanged. Protect and Unprotect both use it, so any change
        /// makes every stored EncryptedPassword fail to decrypt.
        /// </summary>
        private static readonly byte[] _entropy = Encoding.UTF8.GetBytes("Dorrinex.EnterpriseManager.EMailConfig");

        public bool Enabled { get; set; }

        public bool SendInAllPlugins { get; set; }

        /// <summary>Sichere Kennwortauthentifizierung.</summary>
        public bool Spa { get; set; }

        public bool Tls { get; set; }

        /// <summary>Empfänger, durch ';' getrennt.</summary>
        public string Recipients { get; set; }

        public string Sender { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        /// <summary>Das verschlüsselte Kennwort (Base64).</summary>
        public string EncryptedPassword { get; set; }

        /// <summary>
        /// Hinweis für Plugins, solange der Versand nicht für sie eingeschaltet werden kann.
        /// </summary>
        [XmlIgnore]
        public ToolTipItem ActivationInfo
        {
            get
            {
                // XmlIgnore keeps this hint out of serialization, and a new ToolTipItem is built
                // on every read.
                return new ToolTipItem { Text = "Der E-Mail-Versand wird in den globalen Einstellungen eingeschaltet und gilt dort entweder für alle Plugins oder wird je Plugin gewählt." };
            }
        }

        public EMailConfig()
        {
            Recipients = "";
            Sender = "";
            Host = "";
            UserName = "";
            EncryptedPassword = "";
            // Defaults are empty strings rather than null, and port 25, the standard SMTP port.
            Port = 25;
        }

        public string GetDecryptedPassword()
        {
            // An empty value means no password and is returned directly, without calling
            // Unprotect.
            if (string.IsNullOrEmpty(EncryptedPassword))
            {
                return "";
            }
            // Throws if the value is not valid Base64, or if it was protected by another user or
            // with different entropy.
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(EncryptedPassword), _entropy, DataProtectionScope.CurrentUser));
        }

        public void SetAndEncryptPassword(string password)
        {
            // Null and empty both store "", so clearing the password makes GetDecryptedPassword
            // return "" afterwards.
            EncryptedPassword = string.IsNullOrEmpty(password) ? ""
                : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), _entropy, DataProtectionScope.CurrentUser));
        }
    }
}
