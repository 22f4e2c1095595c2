using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Dorrinex.Tests.Host
{
    /// <summary>
    /// Nimmt auf 127.0.0.1 eine E-Mail per SMTP an (ein Verbindungsaufbau) und liefert ihren Text.
    /// </summary>
    internal sealed class SmtpEmpfaenger : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Task<string> _mail;

        public SmtpEmpfaenger()
        {
            _listener.Start();
            _mail = Task.Run(() => Empfange());
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public string Empfangen()
        {
            return _mail.Wait(TimeSpan.FromSeconds(10)) ? _mail.Result : "";
        }

        private string Empfange()
        {
            using (TcpClient client = _listener.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
            {
                StringBuilder mail = new StringBuilder();
                writer.WriteLine("220 localhost");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                    {
                        writer.WriteLine("354 weiter");
                        while ((line = reader.ReadLine()) != null && line != ".")
                        {
                            mail.AppendLine(line);
                        }
                        writer.WriteLine("250 OK");
                    }
                    else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                    {
                        writer.WriteLine("221 Ende");
                        break;
                    }
                    else
                    {
                        writer.WriteLine("250 OK");
                    }
                }
                return mail.ToString();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
