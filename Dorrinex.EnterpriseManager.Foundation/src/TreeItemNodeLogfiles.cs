/*
 * Acts as a DevExpress virtual tree data source for log file nodes: the tree asks a list for each
 * node's cell values and child list, and each node's Children list answers for the level below it.
 * Inserting a node sets its Owner to that list, and cell edits are refused.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraTreeList;
using static DevExpress.XtraTreeList.TreeList;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    public class TreeItemNodeLogfiles : BindingList<TreeItemNodeLogfile>, IVirtualTreeListData
    {
        #region Params

        public const string FieldNameItemName = "Name";

        /// <summary>
        /// Columns are matched by FieldName; the Date column shows ModificationDate, not
        /// CreateDate.
        /// </summary>
        public const string FieldNameDate = "Date";

        #endregion

        #region Class <BindingList<T>> methods

        protected override void InsertItem(int index, TreeItemNodeLogfile item)
        {
            // Owner is set before the base insert raises ListChanged, so listeners already see the
            // node linked to this list.
            item.Owner = this;

            base.InsertItem(index, item);
        }

        #endregion

        #region Implementation of IVirtualTreeListData

        void IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            var record = info.Node as TreeItemNodeLogfile;

            // Every ".log" in the name is removed, so "app.log" displays as "app".
            if (record != null && info.Column.FieldName == FieldNameItemName)
                info.CellData = record.Name.Replace(".log", "");

            if (record != null && info.Column.FieldName == FieldNameDate)
                info.CellData = record.ModificationDate;
        }

        void IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Nodes of any other type leave info.Children unset.
            var record = info.Node as TreeItemNodeLogfile;

            if (record != null)
                info.Children = record.Children;
        }

        void IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            // Cells are read-only; any edit that reaches the data source throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
