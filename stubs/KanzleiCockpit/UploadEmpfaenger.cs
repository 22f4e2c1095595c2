// Stand-in for the Kanzlei Cockpit server's import services: a plain HTTP receiver that stores
// each uploaded file under <Ablage>/<Domain>/<Dienst>/<Importtyp>/<Mandant>/<Datei>.
// Start: KanzleiCockpit.exe [Adresse] [Ablage]; ohne Angaben die Einstellungen "Adresse" und "Ablage".
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace KanzleiCockpit
{
    public class UploadEmpfaenger : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _ablage;

        public UploadEmpfaenger(string adresse, string ablage)
        {
            _ablage = ablage;
            _listener.Prefixes.Add(adresse);
            _listener.Start();
            new Thread(Empfangen) { IsBackground = true }.Start();
        }

        private void Empfangen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var teile = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToList();
                teile.Add(context.Request.QueryString["mandant"] ?? "0");
                var ordner = Path.Combine(_ablage, Path.Combine(teile.ToArray()));
                Directory.CreateDirectory(ordner);
                using (var datei = File.Create(Path.Combine(ordner, Path.GetFileName(context.Request.QueryString["datei"] ?? "upload"))))
                {
                    context.Request.InputStream.CopyTo(datei);
                }
                Console.WriteLine("Empfangen: {0}", string.Join("/", teile));
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        public static void Main(string[] args)
        {
            var adresse = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Adresse"];
            var ablage = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["Ablage"];
            using (new UploadEmpfaenger(adresse, ablage))
            {
                Console.WriteLine("Empfänger läuft auf {0}, Ablage {1}. Ende mit Eingabe.", adresse, ablage);
                // Ohne Eingabe (z.B. im Hintergrund) läuft der Empfänger, bis er beendet wird.
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
