/*
 * Supplies data to a DevExpress virtual tree list. SchedulerConfigNodes is the bound node
 * collection, and the tree list calls its callbacks to read cell values, fetch each node's
 * Children collection and write edited values back. Database and task nodes both expose only their
 * Name as cell data, whichever column is asked for. TaskPropertyName is a fixed set of named
 * instances that register themselves in Vals as they are built and can be looked up by a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Dorrinex.EnterpriseManager.Plugins.SDNRConnectExport
{
    public class SchedulerConfigNodes : BindingList<ISchedulerConfigNode>, TreeList.IVirtualTreeListData
    {

        #region IVirtualTreeDataSource members

        /// <summary>
        /// Items that are not an ISchedulerConfigNode are skipped, and their CellData is left
        /// unset.
        /// </summary>
        public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            ISchedulerConfigNode node = info.Node as ISchedulerConfigNode;
            if (node != null)
            {
                info.CellData = node.GetColumnData(info.Column.FieldName);
            }
        }

        /// <summary>
        /// Handing back the node's own SchedulerConfigNodes lets the tree list walk down level by
        /// level through these same callbacks.
        /// </summary>
        public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            ISchedulerConfigNode node = info.Node as ISchedulerConfigNode;
            if (node != null)
            {
                info.Children = node.Children;
            }
        }

        /// <summary>
        /// The edited value goes to the node, and both node types here turn it into the new Name.
        /// </summary>
        public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            ISchedulerConfigNode node = info.Node as ISchedulerConfigNode;
            if (node != null)
            {
                node.SetColumnData(info.NewCellData);
            }
        }

        #endregion
    }

    public class SchedulerDatabaseNode : ISchedulerConfigNode
    {
        public string Name { get; set; }
        public string AccessPath { get; set; }

        public SchedulerConfigNodes Children { get; set; }

        public ISchedulerConfigNode Parent { get; set; }
        public SchedulerConfigNodes Owner { get; set; }

        /// <summary>
        /// Starts with an empty child collection, so the tree list gets a non-null Children until
        /// another one is assigned.
        /// </summary>
        public SchedulerDatabaseNode(ISchedulerConfigNode parent, string name, string accessPath)
        {
            Parent = parent;
            Name = name;
            AccessPath = accessPath;
            Children = new SchedulerConfigNodes();
        }

        /// <summary>
        /// Ignores fieldName, so every column shows the name.
        /// </summary>
        public object GetColumnData(string fieldName)
        {
            return Name;
        }

        /// <summary>
        /// data must not be null, because ToString is called on it.
        /// </summary>
        public void SetColumnData(object data)
        {
            Name = data.ToString();
        }
    }

    public class SchedulerTaskNode : ISchedulerConfigNode
    {
        public List<SchedulerTaskProperty> Properties { get; set; }
        public string Name { get; set; }

        public SchedulerConfigNodes Children { get; set; }

        public ISchedulerConfigNode Parent { get; set; }
        public SchedulerConfigNodes Owner { get; set; }

        public SchedulerTaskNode(ISchedulerConfigNode parent, string name)
        {
            Children = new SchedulerConfigNodes();

            Parent = parent;
            Name = name;

            Properties = new List<SchedulerTaskProperty>();
        }

        public object GetColumnData(string fieldName)
        {
            return Name;
        }

        public void SetColumnData(object data)
        {
            Name = data.ToString();
        }
    }

    public class SchedulerTaskProperty
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public SchedulerTaskProperty(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class ValueItem
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public ValueItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Controls that display items through ToString therefore show Name rather than Value.
        /// </summary>
        public override string ToString()
        {
       
            return Name;
        }
    }

    public sealed class TaskPropertyName : IEquatable<TaskPropertyName>
    {
        /// <summary>
        /// Must stay declared above the instances. Static initializers run in textual order, so
        /// each constructor's Vals.Add needs the list to exist already. Vals ends up holding Prop,
        /// Prop2 and Prop3 in that order.
        /// </summary>
        public static readonly List<TaskPropertyName> Vals = new List<TaskPropertyName>();
        public static readonly TaskPropertyName Prop = new TaskPropertyName(0, "Prop 1");
        public static readonly TaskPropertyName Prop2 = new TaskPropertyName(1, "Prop 2");
        public static readonly TaskPropertyName Prop3 = new TaskPropertyName(2, "Prop 3");

        private readonly string _name;
        private readonly int _value;

        private TaskPropertyName(int value, string name)
        {
            _name = name;
            _value = value;
            Vals.Add(this);
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Matches the display name exactly and case-sensitively. For example, "Prop 2" yields
        /// Prop2, while "prop 2" finds nothing and yields null.
        /// </summary>
        public static explicit operator TaskPropertyName(string str)
        {
            return Vals.Find(x => x._name.Equals(str));
        }

        /// <summary>
        /// Compares names without regard to case and does not compare the integer value.
        /// </summary>
        public bool Equals(TaskPropertyName other)
        {
            if (other == null || GetType() != other.GetType())
            {
                return false;
            }
            return _name.ToLower().Equals(other._name.ToLower());
        }
    }
}
