// Stand-in für den FastObjects-Objektdatenbankserver und seinen Administrations-Client
// (Dorrinex.EnterpriseManager.CLI.FastObjects), die sich hier nicht beschaffen lassen.
// Der Ersatz-Server läuft nur auf diesem Rechner: Connect gelingt, wenn der Servername auf
// diesen Rechner zeigt. Die Datenbank ist die Datei objects.dat im Serverpfad; sie hält je
// Zeile ein Objekt, das Clients beobachten oder sperren:
//   ObjectID;ClassID;ClassName;AnzClients;AnzWatches;AnzLocks
// Leere Zeilen und Zeilen mit '#' am Anfang zählen nicht.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Dorrinex.EnterpriseManager.CLI.FastObjects
{
    public class ServerAdminClient : IDisposable
    {
        private readonly string _serverName;
        private bool _connected;
        private string _objectsFile;

        /// <summary>
        /// Der Installationspfad (Ort der Client-Bibliotheken) braucht der Ersatz nicht.
        /// </summary>
        public ServerAdminClient(string installationPath, string serverName)
        {
            _serverName = serverName;
        }

        public bool Connect()
        {
            _connected = IstDieserRechner(_serverName);
            return _connected;
        }

        private static bool IstDieserRechner(string serverName)
        {
            if (string.Equals(serverName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            try
            {
                IPAddress[] adressen = Dns.GetHostAddresses(serverName);
                return adressen.Any(IPAddress.IsLoopback) || adressen.Intersect(Dns.GetHostAddresses(Dns.GetHostName())).Any();
            }
            catch (SocketException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Öffnet die Datenbank im Serverpfad; liefert den Fehlertext oder einen leeren Text.
        /// </summary>
        public string OpenDatabase(string serverPath)
        {
            if (!_connected)
            {
                return "Keine Verbindung zum Server " + _serverName + ".";
            }

            string datei = Path.Combine(serverPath, "objects.dat");
            if (!File.Exists(datei))
            {
                return "Die Datenbankdatei " + datei + " wurde nicht gefunden.";
            }

            try
            {
                LeseObjekte(datei);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            _objectsFile = datei;
            return "";
        }

        /// <summary>
        /// Liest die Objekte der geöffneten Datenbank; nurBelegte lässt die aus, die kein Client hält.
        /// </summary>
        public List<ObjectInfo> GetObjects(bool nurBelegte)
        {
            if (!_connected || _objectsFile == null)
            {
                throw new InvalidOperationException("Es ist keine Datenbank geöffnet.");
            }

            return LeseObjekte(_objectsFile).Where(o => !nurBelegte || o.AnzClients > 0).ToList();
        }

        private static List<ObjectInfo> LeseObjekte(string datei)
        {
            var objekte = new List<ObjectInfo>();
            string[] zeilen = File.ReadAllLines(datei);
            for (int i = 0; i < zeilen.Length; i++)
            {
                string zeile = zeilen[i].Trim();
                if (zeile.Length == 0 || zeile.StartsWith("#"))
                {
                    continue;
                }

                string[] felder = zeile.Split(';');
                int clients, watches, locks;
                if (felder.Length != 6 || !int.TryParse(felder[3], out clients) || !int.TryParse(felder[4], out watches) || !int.TryParse(felder[5], out locks))
                {
                    throw new InvalidDataException("Ungültiger Eintrag in " + datei + ", Zeile " + (i + 1) + ".");
                }

                objekte.Add(new ObjectInfo { ObjectID = felder[0], ClassID = felder[1], ClassName = felder[2], AnzClients = clients, AnzWatches = watches, AnzLocks = locks });
            }

            return objekte;
        }

        public void Disconnect()
        {
            _connected = false;
            _objectsFile = null;
        }

        public void Dispose()
        {
            Disconnect();
        }
    }
}
