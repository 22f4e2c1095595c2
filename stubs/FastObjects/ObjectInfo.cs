// Stand-in: ein Eintrag der Objektliste des FastObjects-Datenbankservers (siehe ServerAdminClient.cs).
namespace Dorrinex.EnterpriseManager.CLI.FastObjects
{
    public class ObjectInfo
    {
        public string ObjectID { get; set; }
        public string ClassID { get; set; }
        public string ClassName { get; set; }
        public int AnzClients { get; set; }
        public int AnzWatches { get; set; }
        public int AnzLocks { get; set; }
    }
}
