// Stand-in for the DevExpress WinForms suite (XtraBars): members 007's designer code uses beyond
// Bars.cs (PopupMenu is initialised like the other components).
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    public partial class PopupMenu : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
