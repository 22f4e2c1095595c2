/*
 * Describes a logfile as a tree node carrying its name, path, date strings and content type. The
 * name-only constructor gives each node its own new Owner and Children collections. The full
 * constructor chains to it first, so those collections exist before the remaining fields are set.
 */
using Dorrinex.EnterpriseManager.Foundation.LogManager;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    public class TreeItemNodeLogfile
    {
        #region Properties

        public TreeItemNodeLogfiles Owner { get; set; }

        public TreeItemNodeLogfiles Children { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Both dates are stored exactly as passed in, with no parsing.
        /// </summary>
        public string CreateDate { get; set; }

        public string ModificationDate { get; set; }

        public LogfileContentType ContentType { get; set; }

        #endregion

        #region Construction / Destruction

        public TreeItemNodeLogfile(string name)
        {
            Owner = new TreeItemNodeLogfiles();

            Children = new TreeItemNodeLogfiles();

            Name = name;
        }

        public TreeItemNodeLogfile(string name, string path, string createDate, string modificationDate, LogfileContentType type)
            : this(name)
        {
            Path = path;

            CreateDate = createDate;

            ModificationDate = modificationDate;

            ContentType = type;
        }

        #endregion
    }
}
