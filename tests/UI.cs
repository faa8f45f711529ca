using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZaltaTo.Tests
{
    /// <summary>
    /// Drives the program's own forms as a person would: controls found by their names, buttons
    /// clicked, and the modal windows that open answered in turn.
    /// </summary>
    static class UI
    {
        static int depth;

        /// <summary>Runs a test's body on a thread of its own, as the program's UI thread.</summary>
        public static void Run(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                // The thread's message queue comes first, so that timers started by a form's
                // constructor attach to it under Mono, as they do on a program's only UI thread.
                Application.DoEvents();
                try { body(); }
                catch (Exception exc) { failure = exc; }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        f.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        public static void Type(object form, string textBox, string text)
        {
            Get<TextBox>(form, textBox).Text = text;
        }

        /// <summary>Pumps the window messages until done() holds or the time runs out.</summary>
        public static bool Wait(Func<bool> done, int milliseconds = 3000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Runs action; each modal window it opens (a message box or a dialog) goes to the next of
        /// answers, or is closed when none is left. Returns the texts of those windows.
        /// </summary>
        public static List<string> Modal(Action action, params Action<Form>[] answers)
        {
            var shown = new List<string>();
            var pending = new Queue<Action<Form>>(answers);
            var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            int level = ++depth;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Modal && !known.Contains(o));
                if (level != depth || f == null)
                    return;
                known.Add(f);
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                shown.Add(text != null ? (string)text.GetValue(f) : f.Text);
                if (pending.Count > 0)
                    pending.Dequeue()(f);
                else
                    f.Close();
            };
            timer.Start();
            try { action(); }
            finally
            {
                depth--;
                timer.Dispose();
            }
            return shown;
        }

        public static Action<Form> Answer(DialogResult result)
        {
            return f => f.DialogResult = result;
        }
    }
}
