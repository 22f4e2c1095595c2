/*
 * Defines what every scheduler configuration tree node provides: a name, its child collection, a
 * parent link, the collection that owns it, and cell data reads and writes.
 */
namespace Dorrinex.EnterpriseManager.Plugins.SDNRConnectExport
{
    public interface ISchedulerConfigNode
    {
        string Name { get; set; }

        SchedulerConfigNodes Children { get; set; }

        ISchedulerConfigNode Parent { get; set; }
        SchedulerConfigNodes Owner { get; set; }

        object GetColumnData(string fieldName);
        void SetColumnData(object data);
    }
}
