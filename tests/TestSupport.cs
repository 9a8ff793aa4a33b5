using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CalroniaAddin.Tests
{
    /// <summary>Helpers shared by the window tests.</summary>
    internal static class TestSupport
    {
        /// <summary>
        /// Runs the action while a Windows Forms timer records the message boxes this thread shows
        /// (a Mono MessageBoxForm each) as "caption: text" and closes them.
        /// </summary>
        internal static List<string> MessageBoxes(Action action)
        {
            List<string> seen = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !f.InvokeRequired).ToList())
                    {
                        seen.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }
    }
}
