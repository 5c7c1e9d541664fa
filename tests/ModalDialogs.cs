using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs a test's window work on an STA thread of its own, with a time limit, and answers the
    /// modal windows it opens there: Mono's file dialogs get the next path and are confirmed (one that
    /// refuses it is noted and cancelled), forms the test names are handed to it, any other modal
    /// form (a message) is noted with its text and closed.
    /// </summary>
    sealed class ModalDialogs
    {
        private readonly Queue<string> m_paths = new Queue<string>();
        private readonly Func<Form, bool> m_custom;
        private bool m_clicking;
        public readonly List<string> Closed = new List<string>();

        public ModalDialogs(Func<Form, bool> custom = null, params string[] paths)
        {
            m_custom = custom;
            foreach (string path in paths)
                m_paths.Enqueue(path);
        }

        public static void Run(Action body, int timeoutMs = 60000)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(timeoutMs), "the window work did not end in time");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Runs action (on the window thread) while the answers are given.</summary>
        public void During(Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) => Answer();
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }

        private void Answer()
        {
            // Only windows of this thread: other tests may have windows open meanwhile.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Modal).ToList())
            {
                if (m_custom != null && m_custom(form))
                    continue;
                if (form.GetType().Name == "DialogForm" && m_paths.Count > 0 && !m_clicking)
                {
                    foreach (ComboBox box in form.Controls.OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown))
                        box.Text = m_paths.Dequeue();
                    Button ok = form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open");
                    // Clicked after this tick, so that a message the dialog raises meets the next tick.
                    form.BeginInvoke(new Action(() =>
                    {
                        m_clicking = true;
                        try { ok.PerformClick(); }
                        finally { m_clicking = false; }
                    }));
                }
                else
                {
                    // Mono's message box keeps its text in a field.
                    Closed.Add((form.Text + " " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form)).Trim());
                    form.Close();
                }
            }
        }
    }
}
