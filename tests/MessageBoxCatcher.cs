using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace DataServer.Tests
{
    /// <summary>
    /// While it lives, closes every message box that comes up (a timer of the UI thread, which
    /// ticks inside the box's own loop) and keeps their texts, so no test waits on one.
    /// </summary>
    public sealed class MessageBoxCatcher : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Timer timer = new Timer();
        // A box that a tick closes before it is shown stays open for the next tick: kept once.
        private readonly List<Form> seen = new List<Form>();

        public MessageBoxCatcher()
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form[] open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form box in open)
                {
                    if (box.GetType().Name != "MessageBoxForm") continue;
                    if (!seen.Contains(box))
                    {
                        seen.Add(box);
                        Texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    }
                    box.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
