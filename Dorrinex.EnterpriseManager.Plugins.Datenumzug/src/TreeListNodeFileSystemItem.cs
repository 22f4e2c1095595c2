/*
 * Serves as the shared base for file and directory nodes in the selection tree. It exposes the
 * column values and the checkbox state for display and editing. The Selected setter keeps a
 * tri-state selection consistent: a true or false value is pushed down to every descendant, and
 * each ancestor whose children are loaded is set to true, false, or null for mixed. Changing
 * LoadMode on an existing node whose children aren't loaded yet triggers RefreshData in the
 * subclass.
 */
using System.Collections.Generic;
using System.IO;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    public abstract class TreeListNodeFileSystemItem
    {
        public const string FieldNameName = "Name";
        public const string FieldNameSize = "Size";
        public const string FieldNameType = "Type";

        /// <summary>
        /// None reads no children. LoadImmediate reads this node's children, with each child dir
        /// probing one entry. LoadOne reads at most one new child. LoadTree reads the whole
        /// subtree.
        /// </summary>
        public enum ChildrenLoadMode
        {
            None,
            LoadImmediate,
            LoadOne,
            LoadTree
        }

        private ChildrenLoadMode _loadMode;
        protected TreeListNodeFileSystemItems _children = null;
        protected bool? _selected = null;


        public abstract void LoadData(string root, string relativePath, ChildrenLoadMode newMode = ChildrenLoadMode.None);
        public abstract void ReloadSize();
        public abstract bool RefreshData(ChildrenLoadMode loadMode);
        public abstract List<TreeListNodeFileSystemItem> GetImmediateChildren();
        public abstract double GetSelectedSize();

        public TreeListNodeFileSystemItems Owner { get; set; }
        public TreeListNodeFileSystemItem Parent { get; set; }
        public ChildrenLoadMode LoadMode
        {
            get { return _loadMode; }
            // A new mode is stored only if the refresh succeeds, so a cancelled load keeps the old
            // mode and can be retried. Equal values, missing nodes and loaded nodes store it
            // without a refresh.
            set
            {
                if (value != LoadMode && Exists && !ChildrenLoaded)
                {
                    if (RefreshData(value))
                    {
                        _loadMode = value;
                    }
                }
                else
                {
                    _loadMode = value;
                }
            }
        }
        public bool ChildrenLoaded { get; set; }
        public TreeListNodeFileSystemItems Children { get { return _children; } set { _children = value; } }
        public bool Mandatory { get; set; }
        public bool? Selected
        {
            get { return _selected; }
            // Descendants are written through the field, so they don't each recompute their
            // ancestors. Setting null updates only the parent chain.
            set
            {
                _selected = value;
                SetParentSelectedState(Parent);
                if (value != null)
                {
                    SetChildSelectedState(this, value);
                }
            }
        }

        public bool Exists { get; protected set; }
        public string Name { get; protected set; }
        public string Root { get; protected set; }
        public string RelativePath { get; protected set; }
        /// <summary>
        /// With no relative path the node is the root itself.
        /// </summary>
        public string FullName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(RelativePath))
                {
                    return Root;
                }
                return Path.Combine(Root, RelativePath);
            }
        }
        public string Type { get; protected set; }
        public double Size { get; protected set; }

        public TreeListNodeFileSystemItem()
        {
            Children = new TreeListNodeFileSystemItems();
            _loadMode = ChildrenLoadMode.None;
        }

        /// <summary>
        /// A child starts selected only if its parent is fully selected: a null or false parent
        /// gives false. LoadData runs last, so subclasses see Parent and the selection already set.
        /// </summary>
        public TreeListNodeFileSystemItem(TreeListNodeFileSystemItem parent, string root, string relativePath, ChildrenLoadMode mode)
        {
            Children = new TreeListNodeFileSystemItems();
            _loadMode = mode;
            Parent = parent;
            _selected = (parent != null ? (parent.Selected == true) : false);

            LoadData(root, relativePath, mode);
        }

        /// <summary>
        /// Removes the root prefix (compared case-insensitively) and keeps the case of the rest;
        /// for example root C:\Data and C:\Data\Sub\A.txt give Sub\A.txt.
        /// </summary>
        public static string GetRelativePath(string root, string fullName)
        {
            return (fullName.StartsWith(root, System.StringComparison.OrdinalIgnoreCase) ? fullName.Substring(root.Length) : fullName).TrimStart('/').TrimStart('\\');
        }

        // Set all children states, recursively
        protected static void SetChildSelectedState(TreeListNodeFileSystemItem parent, bool? selected)
        {
            if (parent.Children != null)
            {
                foreach (var item in parent.Children)
                {
                    item._selected = selected;
                    SetChildSelectedState(item, selected);
                }
            }
        }

        // Set parent node state, depending on the state of the child nodes
        protected void SetParentSelectedState(TreeListNodeFileSystemItem parent)
        {
            if (parent != null && parent.Children != null && parent.ChildrenLoaded)
            {
                bool first = true;
                bool? firstState = true;
                bool? parentState = true;
                foreach (var item in parent.Children)
                {
                    if (item.Selected == null)
                    {
                        parentState = null;
                        break;
                    }

                    if (first)
                    {
                        firstState = item.Selected;
                        parentState = firstState;
                        first = false;
                    }
                    else
                    {
                        if (parentState == firstState && item.Selected == !firstState)
                        {
                            parentState = null;
                            break;
                        }
                    }
                }

                parent._selected = parentState;
                SetParentSelectedState(parent.Parent);
            }
        }

        // Get state of the node, depending on the state of the child nodes
        private bool? GetSelectedState()
        {
            bool? retVal = false;

            if (Children != null)
            {
                foreach (var item in Children)
                {
                    if (item is TreeListNodeFileSystemFile)
                    {
                        if (item.Selected == null)
                        {
                            item.Selected = false;
                        }
                    }

                    if (retVal == false)
                    {
                        retVal = item.GetSelectedState();
                    }
                }
            }
            else
            {
                retVal = Selected;
            }

            return retVal;
        }

        /// <summary>
        /// Any column name other than the three field names returns Selected, the checkbox value.
        /// </summary>
        public object GetColumnData(string colName)
        {
            object retVal;

            if (colName.Equals(FieldNameName))
            {
                retVal = Name;
            }
            else if (colName.Equals(FieldNameSize))
            {
                retVal = Size;
            }
            else if (colName.Equals(FieldNameType))
            {
                retVal = Type;
            }
            else
            {
                retVal = Selected;
            }
            return retVal;
        }

        /// <summary>
        /// The data must be a bool, and Owner must be set, because the owner list is told to redraw
        /// this item's row.
        /// </summary>
        public void SetColumnData(object data)
        {
            Selected = (bool)data;
            Owner.ResetItem(Owner.IndexOf(this));
        }
    }
}
