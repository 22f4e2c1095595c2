// Stand-in for the DevExpress WinForms suite (XtraEditors): what 007's property grid needs beyond
// Editors.cs.
using System;

namespace DevExpress.XtraEditors
{
    public partial class LookUpEdit
    {
        /// <summary>
        /// Binding the list to a BindingContext (when the edit is placed) selects its first row;
        /// the edit value stays as it was.
        /// </summary>
        protected override void OnBindingContextChanged(EventArgs e)
        {
            bool filling = _filling;
            _filling = true;
            try { base.OnBindingContextChanged(e); }
            finally { _filling = filling; }
            if (!filling) ShowValue();
        }
    }
}
