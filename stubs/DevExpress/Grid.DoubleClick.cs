// Stand-in for DevExpress.XtraGrid (see Grid.cs): the view's DoubleClick, which the Foundation's
// selection dialogs (008) use to confirm a row.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class ColumnView
    {
        private EventHandler _doubleClick;
        private bool _doubleClickHooked;

        /// <summary>Raised when a data row is double-clicked.</summary>
        public event EventHandler DoubleClick
        {
            add
            {
                if (!_doubleClickHooked)
                {
                    _doubleClickHooked = true;
                    Grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && _doubleClick != null) _doubleClick(this, EventArgs.Empty); };
                }
                _doubleClick += value;
            }
            remove { _doubleClick -= value; }
        }
    }
}
