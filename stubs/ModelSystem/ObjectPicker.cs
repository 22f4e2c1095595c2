// Stand-in for the office application's model system (Dorrinex.ModelSystem.Contracts.Core): the object
// picker as its callers use it. A picker shows the rows its source gives for the members set, in a list;
// the chosen row's values are read by name, its value "Selection" becomes the picker's Selection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Dorrinex.ModelSystem.Contracts.Core
{
    public interface IObjectPickerProvider
    {
        IEnumerable<string> PickerNames { get; }
        ObjectPicker GetPicker(string name);
    }

    public class ObjectPicker
    {
        private readonly string _titel;
        private readonly Func<ObjectPicker, IEnumerable<Dictionary<string, object>>> _quelle;
        private readonly Dictionary<string, object> _members = new Dictionary<string, object>();
        private readonly List<Dictionary<string, object>> _auswahl = new List<Dictionary<string, object>>();

        public ObjectPicker(string titel, Func<ObjectPicker, IEnumerable<Dictionary<string, object>>> quelle)
        {
            _titel = titel;
            _quelle = quelle;
        }

        public bool MultiSelectMode { get; set; }
        public object Selection { get; set; }

        public void SetMember(string name, object value) { _members[name] = value; }

        /// <summary>Ein gesetzter Wert, in long gewandelt (0 wenn nicht gesetzt).</summary>
        public long GetMemberNumber(string name)
        {
            object v;
            return _members.TryGetValue(name, out v) ? Convert.ToInt64(v) : 0;
        }

        public int GetSelectionCount() { return _auswahl.Count; }

        public object GetSelectionMember(string name)
        {
            object v = null;
            if (_auswahl.Count > 0)
                _auswahl[0].TryGetValue(name, out v);
            return v;
        }

        public bool ShowDialog(IntPtr owner)
        {
            var zeilen = _quelle(this).ToList();
            var spalten = zeilen.SelectMany(z => z.Keys).Where(k => k != "Selection").Distinct().ToList();
            using (var form = new Form { Text = _titel, Width = 600, Height = 360, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var liste = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = MultiSelectMode };
                foreach (var s in spalten)
                    liste.Columns.Add(s, 130);
                foreach (var z in zeilen)
                {
                    var item = new ListViewItem(spalten.Select(s => z.ContainsKey(s) ? Convert.ToString(z[s]) : "").ToArray()) { Tag = z };
                    item.Selected = Selection != null && z.ContainsKey("Selection") && Equals(z["Selection"], Selection);
                    liste.Items.Add(item);
                }
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var abbrechen = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
                var leiste = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                leiste.Controls.AddRange(new Control[] { abbrechen, ok });
                liste.DoubleClick += (s, e) => form.DialogResult = DialogResult.OK;
                form.Controls.Add(liste);
                form.Controls.Add(leiste);
                form.AcceptButton = ok;
                form.CancelButton = abbrechen;
                if (form.ShowDialog(Control.FromHandle(owner)) != DialogResult.OK || liste.SelectedItems.Count == 0)
                    return false;
                _auswahl.Clear();
                foreach (ListViewItem item in liste.SelectedItems)
                    _auswahl.Add((Dictionary<string, object>)item.Tag);
                object auswahl;
                if (_auswahl[0].TryGetValue("Selection", out auswahl))
                    Selection = auswahl;
                return true;
            }
        }
    }
}
