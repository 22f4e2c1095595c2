using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Dorrinex.EnterpriseManager.Host;
using Dorrinex.Tests.P008;
using Xunit;
using Application = System.Windows.Forms.Application;

namespace Dorrinex.Tests.P004
{
    [CollectionDefinition("P004P005", DisableParallelization = true)]
    public class UiCollection
    {
    }

    /// <summary>
    /// Startet den Host wie das Programm, öffnet Plugins über seine Liste und bedient modale Dialoge.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Frische Einstellungen mit der Installation im Ordner (Datenbanken aus seiner db.cfg), dann
        /// das Hauptfenster mit den Plugins neben den Tests.
        /// </summary>
        public static HauptFenster StarteHost(string installation)
        {
            FoundationTestSupport.NewSettings();
            Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.CurrentConfiguration = new Configuration("Test", installation, Path.Combine(installation, "Protokolle"));
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var fenster = new HauptFenster();
            fenster.Show();
            Application.DoEvents();
            return fenster;
        }

        public static Control OeffnePlugin(HauptFenster fenster, string typ)
        {
            var plugin = fenster.Plugins.Single(p => (string)p.Metadata["Type"] == typ);
            Assert.True(fenster.ZeigePlugin(plugin));
            return FoundationTestSupport.Find<UserControl>(fenster, "PluginUserControl");
        }

        public static IEnumerable<T> Alle<T>(Control wurzel) where T : Control
        {
            return wurzel.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(Alle<T>(c)));
        }

        /// <summary>
        /// Führt die Aktion aus und wartet, bis fertig gilt. Jeder modale Dialog geht an antwort (ohne
        /// antwort: Ja); Meldungsfenster werden mit "Titel: Text" notiert.
        /// </summary>
        public static List<string> Bediene(Action aktion, Func<bool> fertig, Action<Form> antwort = null)
        {
            var gezeigt = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.DialogResult == DialogResult.None).ToList())
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        gezeigt.Add(form.Text + ": " + text.GetValue(form));
                    }
                    if (antwort != null)
                    {
                        antwort(form);
                    }
                    else
                    {
                        form.DialogResult = DialogResult.Yes;
                    }
                }
            };
            timer.Start();
            try
            {
                aktion();
                var uhr = Stopwatch.StartNew();
                while (!fertig())
                {
                    Assert.True(uhr.Elapsed < TimeSpan.FromSeconds(30), "Zeitüberschreitung");
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Application.DoEvents();
            }
            finally
            {
                timer.Dispose();
            }
            return gezeigt;
        }
    }
}
