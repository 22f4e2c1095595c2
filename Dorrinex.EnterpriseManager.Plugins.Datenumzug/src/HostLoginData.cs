/*
 * Holds one host's connection details for the move: domain credentials, whether it is the local
 * machine, the UNC access object, and the names of services stopped on it. StoppedServices starts
 * empty, so callers can add to it without a null check.
 */
using System.Collections.Generic;
using Dorrinex.EnterpriseManager.Plugins.Datenumzug;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    public class HostLoginData
    {
        public string Host { get; set; }
        public string Domain { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsLocal { get; set; }
        public ConnectUNCWithCredentials.UNCAccessWithCredentials UncAccess { get; set; }
        public List<string> StoppedServices { get; set; } 

        public HostLoginData(string host, string domain, string username, string password, bool isLocal)
        {
            Host = host;
            Domain = domain;
            Username = username;
            Password = password;
            IsLocal = isLocal;
            StoppedServices = new List<string>();
        }
    }
}
