// Stand-in für den Dorrinex MessageGateway-Dienst (LMG): WCF-Host auf 127.0.0.1 für MessageGatewayService.
using System;
using System.ServiceModel;
using Dorrinex.Service.MessageGateway.Contract;

namespace Stubs.MessageGateway
{
    /// <summary>
    /// Stellt den Dienst per basicHttpBinding unter http://127.0.0.1:port/lmg/ bereit:
    /// gw (IMessageGateway), mgmt (IMessageGatewayManagement), cfg (IClientConfiguration).
    /// </summary>
    public class MessageGatewayHost : IDisposable
    {
        public readonly MessageGatewayService Service;
        readonly ServiceHost _host;

        /// <summary>Öffnet den Host für service (ohne Angabe ein leerer Dienst); dessen Daten stehen dann schon.</summary>
        public MessageGatewayHost(int port, MessageGatewayService service = null)
        {
            Service = service ?? new MessageGatewayService();
            var baseAddress = string.Format("http://127.0.0.1:{0}/lmg/", port);
            _host = new ServiceHost(Service, new Uri(baseAddress));
            // Je Endpunkt ein eigenes Binding: unter Mono bleiben Anfragen sonst unbeantwortet.
            _host.AddServiceEndpoint(typeof(IMessageGateway), new BasicHttpBinding { MaxReceivedMessageSize = 64 * 1024 * 1024 }, "gw");
            _host.AddServiceEndpoint(typeof(IMessageGatewayManagement), new BasicHttpBinding { MaxReceivedMessageSize = 64 * 1024 * 1024 }, "mgmt");
            _host.AddServiceEndpoint(typeof(IClientConfiguration), new BasicHttpBinding { MaxReceivedMessageSize = 64 * 1024 * 1024 }, "cfg");
            _host.Open();

            // Mono öffnet die Listener nach Open() im Hintergrund; Anfragen der ersten Augenblicke gehen
            // verloren. Daher jeden Endpunkt so lange anfragen, bis er antwortet.
            WaitUntilReady<IMessageGateway>(baseAddress + "gw", c => c.GetMessages(""));
            WaitUntilReady<IMessageGatewayManagement>(baseAddress + "mgmt", c => c.AreWorkerServicesEnabled());
            WaitUntilReady<IClientConfiguration>(baseAddress + "cfg", c => c.GetConfigurations());
        }

        static void WaitUntilReady<T>(string address, Action<T> call)
        {
            for (var attempt = 1; ; attempt++)
            {
                var factory = new ChannelFactory<T>(new BasicHttpBinding { SendTimeout = TimeSpan.FromSeconds(2) }, address);
                try
                {
                    call(factory.CreateChannel());
                    factory.Close();
                    return;
                }
                catch (TimeoutException) when (attempt < 15)
                {
                    factory.Abort();
                }
            }
        }

        public void Dispose()
        {
            _host.Close();
        }
    }
}
