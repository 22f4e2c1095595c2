/*
 * Holds how the database selection dialog closed and which database entries were selected.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Plugin;

namespace Dorrinex.EnterpriseManager.Foundation.UI
{
    public class DatabaseSelectionResult
    {
        public DialogResult DialogResult { get; set; }

        public List<DatenbankInfo> SelectedDbs { get; set; }
    }
}
