using System;
using System.IO;

namespace ConnectUNCWithCredentials
{
    /// <summary>
    /// Anmeldung an einer Netzwerkfreigabe mit Benutzer, Domäne und Kennwort. Auf dieser Plattform
    /// gibt es keine eigene Anmeldung: eine Freigabe, die schon erreichbar ist, braucht keine,
    /// jede andere gilt als nicht erreichbar.
    /// </summary>
    public class UNCAccessWithCredentials : IDisposable
    {
        public string LastErrorMsg { get; private set; }

        public string UNCPath { get; private set; }

        public UNCAccessWithCredentials()
        {
            LastErrorMsg = "";
        }

        public bool NetUseWithCredentials(string unc, string user, string domain, string password)
        {
            UNCPath = unc;
            if (Directory.Exists(unc))
            {
                LastErrorMsg = "";
                return true;
            }
            LastErrorMsg = "Der Netzwerkpfad \"" + unc + "\" wurde nicht gefunden.";
            return false;
        }

        public void Dispose()
        {
        }
    }
}
