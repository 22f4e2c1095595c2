using System;
using System.Collections.Concurrent;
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
    /// <summary>
    /// Startet den Host wie das Programm, öffnet Plugins über seine Liste und bedient modale Dialoge.
    /// Die Tests laufen in der Sammlung "Foundation" (ein Application-Singleton, ein UI-Thread).
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Rückmeldungen der Worker (ProgressChanged, RunWorkerCompleted) laufen auf dem Testthread,
        /// während Bediene wartet (Monos Formular-Kontext schickt sie an den ersten UI-Thread des Prozesses).
        /// </summary>
        private sealed class Warteschlange : SynchronizationContext
        {
            public readonly ConcurrentQueue<Action> Offen = new ConcurrentQueue<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Offen.Enqueue(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        private static readonly Warteschlange _kontext = new Warteschlange();
        private static SynchronizationContext _vorher;

        /// <summary>
        /// Frische Einstellungen mit der Installation im Ordner (Datenbanken aus seiner db.cfg), dann
        /// das Hauptfenster mit den Plugins neben den Tests.
        /// </summary>
        public static HauptFenster StarteHost(string installation)
        {
            FoundationTestSupport.NewSettings();
            Dorrinex.EnterpriseManager.Foundation.Framework.Application.Instance.CurrentConfiguration = new Configuration("Test", installation, Path.Combine(installation, "Protokolle"));
            _vorher = SynchronizationContext.Current;
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(_kontext);
            var fenster = new HauptFenster();
            fenster.Show();
            Application.DoEvents();
            return fenster;
        }

        public static void Beende(HauptFenster fenster)
        {
            fenster.VerlassePlugin();
            fenster.Dispose();
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(_vorher);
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
                    Assert.True(uhr.Elapsed < TimeSpan.FromSeconds(10), "Zeitüberschreitung");
                    Action rueckmeldung;
                    while (_kontext.Offen.TryDequeue(out rueckmeldung))
                    {
                        rueckmeldung();
                    }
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
