using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Dorrinex.Tests.P006
{
    /// <summary>
    /// Beantwortet die modalen Fenster (Meldungen, Dialoge), die während einer Aktion aufgehen, der
    /// Reihe nach, und hält fest, welche es waren ("Titel: Text").
    /// </summary>
    internal static class Dialoge
    {
        public static List<string> Beantworten(Action aktion, params Func<Form, DialogResult>[] antworten)
        {
            var gesehen = new List<string>();
            int naechste = 0;
            Form letzte = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (form == null || form == letzte)
                    return;
                letzte = form;
                var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                gesehen.Add(form.Text + (text != null ? ": " + text.GetValue(form) : ""));
                var antwort = naechste < antworten.Length ? antworten[naechste++](form) : DialogResult.Cancel;
                // None: der Dialog bleibt offen (z. B. weil er gleich eine Meldung zeigt).
                if (antwort != DialogResult.None)
                    form.DialogResult = antwort;
            };
            timer.Start();
            try
            {
                aktion();
            }
            finally
            {
                timer.Dispose();
            }
            return gesehen;
        }

        /// <summary>Wert eines privaten Feldes.</summary>
        public static T Feld<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Ruft eine private Methode (z. B. einen Ereignishandler) auf.</summary>
        public static object Rufe(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }
    }
}
