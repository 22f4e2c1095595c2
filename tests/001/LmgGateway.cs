/*
 * Starts a MessageGatewayHost on a free loopback port and writes client configuration files whose
 * endpoints point at it, all inside a per-instance temporary folder. The constructor fixes the
 * port before the host and the first config are created, so Endpoint and WriteConfig can be called
 * again later for further configs. Dispose stops the host and deletes the folder together with
 * every config written into it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Stubs.MessageGateway;

namespace Dorrinex.Tests.P001
{
    /// <summary>
    /// Startet den MessageGateway-Stand-in auf einem freien Port von 127.0.0.1 und schreibt eine
    /// Client-Konfiguration, die LmgBo darauf zeigt.
    /// </summary>
    public sealed class LmgGateway : IDisposable
    {
        public const string Contract = "Dorrinex.Service.MessageGateway.Contract.";
        public readonly int Port;
        public readonly MessageGatewayHost Host;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "lmgtest-" + Guid.NewGuid());
        public readonly string ConfigFile;

        public MessageGatewayService Service => Host.Service;

        public LmgGateway()
        {
            // Binding to port 0 lets the system pick a free port, and the listener is stopped
            // again before the host binds the same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Host = new MessageGatewayHost(Port);
            Directory.CreateDirectory(Folder);
            ConfigFile = WriteConfig(Endpoint("LmgGateway", "127.0.0.1", "gw", "IMessageGateway"),
                Endpoint("LmgManagement", "127.0.0.1", "mgmt", "IMessageGatewayManagement"),
                Endpoint("LmgClientConfiguration", "127.0.0.1", "cfg", "IClientConfiguration"));
        }

        public string Endpoint(string name, string host, string path, string contract)
        {
            return string.Format("<endpoint name=\"{0}\" address=\"http://{1}:{2}/lmg/{3}\" binding=\"basicHttpBinding\" bindingConfiguration=\"gross\" contract=\"{4}{5}\" />",
                name, host, Port, path, Contract, contract);
        }

        public string WriteConfig(params string[] endpoints)
        {
            // Each call writes a new file named by a fresh GUID, so earlier config files stay
            // untouched.
            var file = Path.Combine(Folder, Guid.NewGuid() + ".config");
            File.WriteAllText(file, "<configuration><system.serviceModel><bindings><basicHttpBinding><binding name=\"gross\" maxReceivedMessageSize=\"67108864\" />"
                + "</basicHttpBinding></bindings><client>" + string.Concat(endpoints) + "</client></system.serviceModel></configuration>");
            return file;
        }

        public void Dispose()
        {
            Host.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
