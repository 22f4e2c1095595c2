// Stand-in for DevExpress XtraBars (see Bars.cs), addition for 004: a BarEditItem whose edit is a
// button edit (not a spin edit) shows the edit with its buttons; a click raises the repository
// item's ButtonClick.
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public partial class BarEditItem
    {
        private ToolStripItem CreateButtonEditItem()
        {
            var properties = Edit as RepositoryItemButtonEdit;
            if (properties == null || properties is RepositoryItemSpinEdit) return null;
            var edit = new ButtonEdit { Width = EditWidth };
            edit.UseProperties(properties);
            edit.EditValue = EditValue;
            EditValueChanged += (s, e) => edit.EditValue = EditValue;
            var host = new ToolStripControlHost(edit);
            System.GC.SuppressFinalize(host);
            return host;
        }
    }
}
