using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dorrinex.EnterpriseManager.Foundation.Framework;
using Application = Dorrinex.EnterpriseManager.Foundation.Framework.Application;

namespace Dorrinex.Tests.P008
{
    /// <summary>
    /// The Foundation's Application is a singleton: tests that use it run one after another in this
    /// collection, each with its own settings folder.
    /// </summary>
    [Xunit.CollectionDefinition("Foundation", DisableParallelization = true)]
    public class FoundationCollection
    {
    }

    internal static class FoundationTestSupport
    {
        /// <summary>A new empty settings folder, and a fresh Application.</summary>
        public static string NewSettings()
        {
            var dir = Path.Combine(Path.GetTempPath(), "p008-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Application.SettingsDirectory = dir;
            Application.Restart();
            return dir;
        }

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts through one control, made on the first thread that made
        /// any control. xunit runs the other collections on other pool threads: when one of them came first, every
        /// post (a BackgroundWorker's RunWorkerCompleted) went to a queue nobody pumps. The control is made anew on
        /// this thread; the collection runs alone, so no other thread still needs the old one.
        /// </summary>
        public static void PostToThisThread()
        {
            var field = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            var control = field == null ? null : (Control)field.GetValue(null);
            if (control != null && control.InvokeRequired)
            {
                control = new Control();
                control.CreateControl();
                field.SetValue(null, control);
            }
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Control form, string button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find<Control>(form, button), new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Runs the action and closes every message box it opens; returns their captions.
        /// </summary>
        public static List<string> CloseMessageBoxes(Action action)
        {
            var captions = new List<string>();
            var before = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(x => x.Modal && !before.Contains(x)).ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }
    }
}
