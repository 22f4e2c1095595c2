// Stand-in für den Dorrinex MessageGateway-Dienst (LMG): startet den Host mit ein paar Beispieldaten.
using System;
using System.Configuration;
using System.Text;
using System.Threading;
using Dorrinex.Service.MessageGateway.Contract;

namespace Stubs.MessageGateway
{
    static class Program
    {
        static void Main(string[] args)
        {
            var port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            // Beispieldaten vor dem Öffnen des Hosts: eine Portal-Konfiguration mit ihrer Eingangs-Queue und zwei Nachrichten
            var service = new MessageGatewayService();
            var queueId = new Guid("5d0b7c1e-2f4a-4c8e-9a61-3b7e0f2d4c11");
            service.Configurations.Add(new ClientConfiguration { Name = "Beispielportal", ClientType = "Portal", QueueId = queueId, Url = "http://127.0.0.1/portal" });
            service.DomainNames[queueId.ToString()] = "KANZLEI";
            service.Credentials.Add("user=lmg");
            service.Credentials.Add("password=geheim");
            service.Properties["MainSystem"] = "SRV01";
            service.Properties["MaxMessageSize"] = "1048576";
            var queueName = new MessageQueueProperties().MakeQueueName("in", queueId.ToString());
            service.Queues[queueName] = new System.Collections.Generic.List<StoredMessage>
            {
                new StoredMessage { Description = new DorrinexMessageDescription { MessageId = "m1", MessageType = "Beleg", CreationDate = DateTime.Now, ClientNumber = "10001" }, Content = Encoding.UTF8.GetBytes("Inhalt 1") },
                new StoredMessage { Description = new DorrinexMessageDescription { MessageId = "m2", MessageType = "Beleg", CreationDate = DateTime.Now, ClientNumber = "10002" }, Content = Encoding.UTF8.GetBytes("Inhalt 2") }
            };
            service.WorkerServicesEnabled = true;

            using (new MessageGatewayHost(port, service))
            {
                Console.WriteLine("MessageGateway-Stand-in läuft auf http://127.0.0.1:{0}/lmg/ (Queue {1}). Beenden mit Strg+C.", port, queueName);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
