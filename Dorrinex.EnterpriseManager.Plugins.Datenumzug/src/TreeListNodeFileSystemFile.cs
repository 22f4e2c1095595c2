/*
 * Represents one file in the selection tree. It reads its size in kilobytes and its shell type
 * name from disk, and it selects itself when its path is mandatory. Files never have children:
 * ChildrenLoaded is set to true in LoadData, and GetImmediateChildren returns null. RefreshData
 * and ReloadSize re-read the size, and GetSelectedSize counts it only when the file is selected.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Dorrinex.EnterpriseManager.Foundation.Framework.Tools;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    public class TreeListNodeFileSystemFile : TreeListNodeFileSystemItem
    {
        public bool Copied { get; set; }

        public TreeListNodeFileSystemFile(TreeListNodeFileSystemItem parent, string root, string relativePath) : base(parent, root, relativePath, ChildrenLoadMode.None) { }
        /// <summary>
        /// Builds a node from known values without touching the disk. Selected is assigned through
        /// the base setter, so the parent's state is recomputed.
        /// </summary>
        public TreeListNodeFileSystemFile(TreeListNodeFileSystemItem parent, bool exists, string name, string root, string relativePath, string type, bool mandatory, bool selected, long size)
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
        }

        public override void LoadData(string root, string relativePath, ChildrenLoadMode newMode = ChildrenLoadMode.None)
        {
            // Set first, so the base LoadMode setter never triggers a refresh for files.
            ChildrenLoaded = true;
            // Both root and relative path must be non-blank, otherwise no fields are set.
            if (!string.IsNullOrWhiteSpace(root) && !string.IsNullOrWhiteSpace(relativePath))
            {
                if (File.Exists(Path.Combine(root, relativePath)))
                {
                    var fileInfo = new FileInfo(Path.Combine(root, relativePath));
                    Exists = true;
                    Name = fileInfo.Name;
                    Root = root;
                    RelativePath = relativePath;
                    // Size is kept in kilobytes, so a 2048-byte file gives 2.0.
                    Size = fileInfo.Length / 1024d;

                    WinApi.SHFILEINFO shFileInfo = new WinApi.SHFILEINFO();
                    // With SHGFI_USEFILEATTRIBUTES the shell derives the type description from the
                    // name and the given attributes, without opening the file.
                    uint flags = WinApi.SHGFI_TYPENAME | WinApi.SHGFI_USEFILEATTRIBUTES | WinApi.SHGFI_LARGEICON;
                    WinApi.SHGetFileInfo(FullName, WinApi.FILE_ATTRIBUTE_NORMAL, ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo), flags);
                    Type = shFileInfo.szTypeName;

                    // The file key is the lower-cased relative path without a trailing backslash,
                    // unlike the directory key.
                    Mandatory = MigrationBO.Instance.IsMandatory(RelativePath.ToLower()) || (Parent != null && Parent.Mandatory);
                    if (Mandatory)
                    {
                        // Forcing Selected through the setter also recomputes the selection state
                        // of every ancestor whose children are loaded.
                        Selected = true;
                    }
                }
                else
                {
                    Root = root;
                    RelativePath = relativePath;
                    // The file is missing. The name comes from the text after the last separator
                    // in FullName, and Exists keeps its earlier value.
                    var index = FullName.LastIndexOfAny(new char[] { '/', '\\' });
                    Name = index > -1 && index < FullName.Length - 1 ? FullName.Substring(index + 1, FullName.Length - index - 1) : "";
                    Size = 0;
                    Type = "";
                }
            }
        }

        /// <summary>
        /// Always returns true. A missing file gets size 0, but Exists is left unchanged.
        /// </summary>
        public override bool RefreshData(ChildrenLoadMode mode)
        {
            var info = new FileInfo(FullName);
            if (info.Exists)
            {
                Size = info.Length / 1024d;

                Exists = true;

                WinApi.SHFILEINFO shFileInfo = new WinApi.SHFILEINFO();
                uint flags = WinApi.SHGFI_TYPENAME | WinApi.SHGFI_USEFILEATTRIBUTES | WinApi.SHGFI_LARGEICON;
                WinApi.SHGetFileInfo(FullName, WinApi.FILE_ATTRIBUTE_NORMAL, ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo), flags);
                Type = shFileInfo.szTypeName;
            }
            else
            {
                Size = 0;
            }

            return true;
        }

        /// <summary>
        /// Re-reads the size only if the file was present and still is, and keeps the old size
        /// otherwise.
        /// </summary>
        public override void ReloadSize()
        {
            if (Exists)
            {
                var info = new FileInfo(FullName);
                if (info.Exists)
                {
                    Size = info.Length / 1024d;
                }
            }
        }

        public override List<TreeListNodeFileSystemItem> GetImmediateChildren()
        {
            return null;
        }

        public override double GetSelectedSize()
        {
            // Unselected and undetermined files both count as 0.
            if (!Selected.HasValue || !Selected.Value)
            {
                return 0.0;
            }

            return Size;
        }
    }
}
