using DevExpress.XtraTreeList;

namespace Dorrinex.EnterpriseManager.Plugins.Datenumzug
{
    /// <summary>
    /// Anzeigestatus einer Treeliste; hält die Treeliste, deren Zustand gemerkt werden soll.
    /// </summary>
    public class TreeListViewState
    {
        private readonly TreeList _treeList;

        public TreeListViewState(TreeList treeList)
        {
            _treeList = treeList;
        }
    }
}
