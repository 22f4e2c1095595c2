/*
 * Represents a directory in the file-selection tree and fills its children from disk on demand.
 * LoadData runs from the base constructor and sets the directory's fields. GetChildren then syncs
 * the child list with the disk: it drops entries that have vanished, refreshes known ones, and
 * adds new dir and file nodes. The load mode decides how deep this goes: LoadImmediate, LoadOne or
 * LoadTree. Sizes are sums of child sizes in kilobytes. Loading stops early and reports false
 * whenever the shared TreeListNodeFileSystemItems.CancelLoading flag is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    public class TreeListNodeFileSystemDir : TreeListNodeFileSystemItem
    {
        /// <summary>
        /// Builds a node from known values without touching the disk. Assigning Selected here
        /// already runs the parent and child propagation of the base setter.
        /// </summary>
        public TreeListNodeFileSystemDir(TreeListNodeFileSystemItem parent, bool exists, string name, string root, string relativePath, string type, bool mandatory, bool? selected, long size)
        {
            Parent = parent;
            Exists = exists;
            Name = name;
            Root = root;
            RelativePath = relativePath;
            Type = type;
            Mandatory = mandatory;
            Selected = selected;
            Size = size;
            Children = new TreeListNodeFileSystemItems();
        }

        /// <summary>
        /// The base constructor sets Parent and the initial selection, then calls LoadData with
        /// this mode, so the children are read during construction.
        /// </summary>
        public TreeListNodeFileSystemDir(TreeListNodeFileSystemItem parent, string root, string relativePath, ChildrenLoadMode mode) : base(parent, root, relativePath, mode)
        {
            
        }

        /// <summary>
        /// Blank roots leave the node unchanged. An empty relative path means the node is the root
        /// directory itself.
        /// </summary>
        public override void LoadData(string root, string relativePath, ChildrenLoadMode newMode = ChildrenLoadMode.None)
        {
            if (!string.IsNullOrWhiteSpace(root))
            {
                if (!string.IsNullOrWhiteSpace(relativePath) ? Directory.Exists(Path.Combine(root, relativePath)) : Directory.Exists(root))
                {
                    var dirInfo = new DirectoryInfo(!string.IsNullOrWhiteSpace(relativePath) ? Path.Combine(root, relativePath) : root);

                    Exists = true;
                    Name = dirInfo.Name;
                    Root = root;

                    // Trailing separators are stripped, so Data\Sub\ and Data\Sub give the same
                    // RelativePath and FullName.
                    RelativePath = relativePath.TrimEnd('/').TrimEnd('\\');
                    Type = "Dateiordner";
                    // The mandatory lookup uses the lower-cased relative path plus a trailing
                    // backslash, for example data\sub\. A mandatory parent makes every descendant
                    // mandatory.
                    Mandatory = MigrationBO.Instance.IsMandatory($"{RelativePath.ToLower()}\\") || (Parent != null && Parent.Mandatory);

                    if (newMode != ChildrenLoadMode.None)
                    {
                        GetChildren(dirInfo, newMode);
                    }
                    else
                    {
                        Size = 0;
                    }
                }
                else
                {
                    // The directory is missing on disk. Exists keeps its earlier value, and the
                    // name is taken from FullName after the last separator: root C:\Data with
                    // Old\Sub gives Sub, and a path ending in a separator gives an empty name.
                    Root = root;
                    RelativePath = relativePath.TrimEnd('/').TrimEnd('\\');

                    var index = FullName.LastIndexOfAny(new char[] { '/', '\\' });
                    Name = index > -1 && index < FullName.Length - 1 ? FullName.Substring(index + 1, FullName.Length - index - 1) : "";
                    Size = 0;
                    Type = "";
                }
            }
        }

        /// <summary>
        /// Size is reset first and only recomputed inside GetChildren. With mode None, or with a
        /// missing directory, the node therefore reports 0.
        /// </summary>
        public override bool RefreshData(ChildrenLoadMode loadMode)
        {
            bool ok = true;

            Size = 0;

            var info = new DirectoryInfo(FullName);
            if (info.Exists)
            {
                Exists = true;
                if (loadMode != ChildrenLoadMode.None)
                {
                    ok = GetChildren(info, loadMode);
                }
                else
                {
                    Size = 0;
                }
            }
            else
            {
                Exists = false;
            }

            return ok;
        }

        /// <summary>
        /// Returns false if loading was cancelled at any point, and true otherwise, even when
        /// LoadOne deliberately stopped early.
        /// </summary>
        public bool GetChildren(DirectoryInfo info, ChildrenLoadMode loadMode)
        {
            bool ok = true;

            if (!TreeListNodeFileSystemItems.CancelLoading)
            {
                if (loadMode != ChildrenLoadMode.None)
                {
                    // Maps this node's mode to its child directories' mode: LoadImmediate gives
                    // each child LoadOne, which is enough to learn whether it has contents.
                    // LoadTree recurses fully, and LoadOne leaves children at None.
                    ChildrenLoadMode childLoadMode = ChildrenLoadMode.None;
                    switch (loadMode)
                    {
                        case ChildrenLoadMode.LoadImmediate:
                            childLoadMode = ChildrenLoadMode.LoadOne;
                            break;
                        case ChildrenLoadMode.LoadTree:
                            childLoadMode = ChildrenLoadMode.LoadTree;
                            break;
                    }

                    bool allDirsLoaded = true;
                    bool allFilesLoaded = true;
                    var list = info.GetDirectories();
                    var files = info.GetFiles();

                    // Remove children that no longer exist on disk
                    for (int i = 0; i < _children.Count; i++)
                    {
                        // Paths are compared upper-cased, so a child whose name only changed case
                        // is kept. The index steps back after RemoveAt so that no entry is
                        // skipped.
                        if (!list.Any(x => x.FullName.ToUpper().Equals(_children[i].FullName.ToUpper())) && !files.Any(x => x.FullName.ToUpper().Equals(_children[i].FullName.ToUpper())))
                        {
                            _children.RemoveAt(i);
                            i--;
                        }
                    }

                    foreach (var dirInfo in list)
                    {
                        // In LoadOne mode the loop stops once any directory child exists. Together
                        // with the file rule below, a LoadOne pass adds at most one new child.
                        if (TreeListNodeFileSystemItems.CancelLoading || (loadMode == ChildrenLoadMode.LoadOne && _children.Any(x => x is TreeListNodeFileSystemDir)))
                        {
                            if (TreeListNodeFileSystemItems.CancelLoading)
                            {
                                ok = false;
                            }
                            allDirsLoaded = false;

                            break;
                        }

                        TreeListNodeFileSystemItem node;
                        node = _children.FirstOrDefault(x => x.FullName.ToUpper().Equals(dirInfo.FullName.ToUpper()));
                        if (node != null)
                        {
                            node.LoadMode = childLoadMode;
                            node.RefreshData(node.LoadMode);
                            // A known child that vanished is dropped unless it is still fully
                            // selected.
                            if (!node.Exists && (!node.Selected.HasValue || !node.Selected.Value))
                            {
                                _children.Remove(node);
                            }
                        }
                        else
                        {
                            // New child directories load themselves in their constructor with
                            // childLoadMode. With LoadTree this recurses down the whole subtree.
                            var dirNode = new TreeListNodeFileSystemDir(this, Root, TreeListNodeFileSystemItem.GetRelativePath(Root, dirInfo.FullName), childLoadMode);
                            _children.Add(dirNode);
                        }
                    }

                    if (!TreeListNodeFileSystemItems.CancelLoading)
                    {
                        // Files are read only when there are no children yet or the mode loads
                        // everything. A LoadOne pass that already found a directory skips this
                        // block, leaving Size and ChildrenLoaded unchanged.
                        if (_children.Count == 0 || loadMode == ChildrenLoadMode.LoadImmediate || loadMode == ChildrenLoadMode.LoadTree)
                        {
                            foreach (var fileInfo in files)
                            {
                                if (TreeListNodeFileSystemItems.CancelLoading || (loadMode == ChildrenLoadMode.LoadOne && _children.Count > 0))
                                {
                                    if (TreeListNodeFileSystemItems.CancelLoading)
                                    {
                                        ok = false;
                                    }
                                    allFilesLoaded = false;

                                    break;
                                }


                                TreeListNodeFileSystemItem node;
                                node = _children.FirstOrDefault(x => x.FullName.ToUpper().Equals(fileInfo.FullName.ToUpper()));
                                if (node != null)
                                {
                                    node.LoadMode = ChildrenLoadMode.None;
                                    node.RefreshData(node.LoadMode);
                                    if (!node.Exists && (!node.Selected.HasValue || !node.Selected.Value))
                                    {
                                        _children.Remove(node);
                                    }
                                }
                                else
                                {
                                    var relative = TreeListNodeFileSystemItem.GetRelativePath(Root, fileInfo.FullName);
                                    // Blacklisted files are left out. The key is the lower-cased
                                    // relative path plus a backslash, the same form used for
                                    // directories.
                                    if (!MigrationBO.BlackList.Contains($"{relative.ToLower()}\\"))
                                    {
                                        var fileNode = new TreeListNodeFileSystemFile(this, Root, relative);
                                        _children.Add(fileNode);
                                    }

                                }
                            }

                            // Uses the sizes just set by the children rather than reloading them
                            // from disk.
                            Size = GetCompleteSize(false);
                            // Stays false if either loop stopped early, so the LoadMode setter
                            // will refresh this node again the next time a different mode is set.
                            ChildrenLoaded = allDirsLoaded && allFilesLoaded;
                        }
                    }
                    else
                    {
                        ok = false;
                    }
                }

            }
            else
            {
                ok = false;
            }

            if (TreeListNodeFileSystemItems.CancelLoading)
            {
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// Reloads sizes recursively from disk down the loaded subtree, then sums them.
        /// </summary>
        public override void ReloadSize()
        {
            Size = GetCompleteSize(true);
        }

        /// <summary>
        /// Adds up the child sizes in kilobytes. For example, files of 2 and 3.5 give 5.5. A node
        /// with no loaded children gives 0.
        /// </summary>
        public double GetCompleteSize(bool reload)
        {
            double size = 0.0;
            foreach (var item in Children)
            {
                if (reload)
                {
                    item.ReloadSize();
                }
                size += item.Size;
            }

            return size;
        }

        /// <summary>
        /// Collects the previously loaded subdirectories and adds a node for each file in this directory
        /// </summary>
        /// <returns></returns>
        public override List<TreeListNodeFileSystemItem> GetImmediateChildren()
        {
            var children = new List<TreeListNodeFileSystemItem>();
            foreach (var child in Children.OfType<TreeListNodeFileSystemDir>())
            {
                children.Add(child);
            }

            // File nodes are created fresh on every call and are not added to Children. Their
            // constructor may still select them if they are mandatory, which updates this node's
            // state.
            DirectoryInfo info = new DirectoryInfo(FullName);
            foreach (var file in info.EnumerateFiles())
            {
                // The file's path relative to the root, as GetChildren passes it, so the mandatory
                // lookup sees the same key.
                var child = new TreeListNodeFileSystemFile(this, Root, TreeListNodeFileSystemItem.GetRelativePath(Root, file.FullName));

                children.Add(child);
            }

            return children;
        }

        /// <summary>
        /// Goes through all items and collects the size of the selected files
        /// </summary>
        /// <returns>Total size of selected files</returns>
        public override double GetSelectedSize()
        {
            // A partially selected (null) directory adds up what its children report. A fully
            // selected one counts its whole Size, without visiting the children. For example, a
            // null dir holding a selected 4 KB file and an unselected 6 KB file gives 4.
            double size = 0.0;
            if (!Selected.HasValue)
            {
                foreach (var item in Children)
                {
                    size += item.GetSelectedSize();
                }
            }
            else if (Selected.HasValue && Selected.Value)
            { 
                size = Size;
            }
            else
            {
                size = 0.0;
            }

            return size;
        }

        private IEnumerable<TreeListNodeFileSystemItem> GetSelected(TreeListNodeFileSystemItems items)
        {
            foreach (var item in items.Where(item => item.Selected == true || item.Selected == null))
            {
                return GetSelected(item.Children);
            }

            return null;
        }
    }
}
