using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Program.Tests
{
    /// <summary>
    /// Drives the program's own windows while they run their message loops: a timer on the UI thread answers each
    /// message box (recording its text) and runs the next step once it reports that it could act. Steps run as posted
    /// messages, outside the timer's tick, so that a dialog a step opens still gets the next ticks.
    /// </summary>
    public sealed class FormDriver : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly List<Func<bool>> steps;

        /// <summary>Texts of the message boxes answered so far.</summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>The answer given to the next message boxes.</summary>
        public DialogResult Answer = DialogResult.Yes;

        /// <summary>A step's exception, or the timeout; the program's windows are then closed.</summary>
        public Exception Error;

        private readonly DateTime deadline = DateTime.Now.AddSeconds(60);
        private readonly Control poster = new Control();
        private bool posted;
        private readonly int total;
        private readonly Stack<List<Form>> running = new Stack<List<Form>>();

        /// <summary>The driver of the windows now running.</summary>
        public static FormDriver Current;

        public FormDriver(params Func<bool>[] steps)
        {
            Current = this;
            // A quit message that an earlier run of the program left behind would end the next message loop at once.
            Application.DoEvents();
            this.steps = new List<Func<bool>>(steps);
            total = steps.Length;
            poster.CreateControl();
            timer.Tick += Tick;
            timer.Start();
            // Should the program's loop outlive the timer (under Mono a timer whose tick threw into a caller that caught
            // it does not tick again), a new timer is started once overdue, whose ticks end the run as failed.
            watchdog = new System.Threading.Timer(delegate
            {
                // A driver that a failed test left behind stays out of the later runs.
                if (Current != this) return;
                if (Error == null) Error = new TimeoutException("the program did not end");
                try
                {
                    poster.BeginInvoke((MethodInvoker)delegate
                    {
                        if (disposed) return;
                        Timer ender = new Timer { Interval = 100 };
                        ender.Tick += delegate { throw new ProgramEndedException(); };
                        enders.Add(ender);
                        ender.Start();
                    });
                }
                catch (Exception)
                {
                }
            }, null, 95000, 5000);
        }

        private readonly System.Threading.Timer watchdog;
        private readonly List<Timer> enders = new List<Timer>();
        private bool disposed;

        /// <summary>Throws a step's exception; fails if a step did not run.</summary>
        public void Check()
        {
            if (Error != null) throw new Exception("step failed", Error);
            Xunit.Assert.True(steps.Count == 0, steps.Count + " steps did not run");
        }

        private void Tick(object sender, EventArgs e)
        {
            if (Current != this)
            {
                timer.Stop();
                return;
            }
            // Under Mono a message loop may outlive its closed main window after a modal bill form was shown from a
            // posted step (and ExitThread does not end it); with every window closed and every step run, the program
            // is done, and the tick's exception ends the loop.
            // After a step's failure, which Application.Exit does
            // not always end under Mono, or past the deadline, every tick throws until all the program's loops have ended
            // (a dialog's caller may catch it).
            if (DateTime.Now > deadline.AddSeconds(30) && Error == null) Error = new TimeoutException("the program did not end");
            if (Error != null) throw new ProgramEndedException();
            if (steps.Count == 0 && Application.OpenForms.Count == 0)
            {
                timer.Stop();
                throw new ProgramEndedException();
            }
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    // Under Mono a menu drop-down of an earlier run's main window, closed and disposed, may still be
                    // given a handle in this run's message loop, which fails; that is no message of this run.
                    string text = Get<string>(form, "msgbox_text");
                    if (!text.Contains("Object name: '" + typeof(EldaLor.UIFramework.MainForm).FullName + "'")) Messages.Add(text);
                    form.DialogResult = Answer;
                    return;
                }
            }
            // A step may open a modal dialog, whose loop runs the next steps; it is taken off the list while it runs. A
            // step that pumps messages without opening a window (Application.DoEvents) runs to its end first.
            if (steps.Count == 0 || Error != null || posted) return;
            if (running.Count > 0 && OwnWindows().All(running.Peek().Contains)) return;
            Func<bool> step = steps[0];
            steps.RemoveAt(0);
            posted = true;
            poster.BeginInvoke((MethodInvoker)delegate
            {
                posted = false;
                running.Push(OwnWindows());
                try
                {
                    if (DateTime.Now > deadline) throw new TimeoutException("the windows did not reach step " + (total - steps.Count) + " (shown: "
                        + string.Join(", ", OwnWindows().Select(f => f.GetType().Name)) + ")");
                    if (!step())
                    {
                        steps.Insert(0, step);
                    }
                }
                catch (Exception ex)
                {
                    // The first failure is the one reported, not the ends that follow it.
                    if (Error == null) Error = ex;
                    Application.Exit();
                }
                finally
                {
                    running.Pop();
                    // A message loop that waits for a condition the step changed (a drop-down closed) looks again.
                    poster.BeginInvoke((MethodInvoker)delegate { });
                }
            });
        }

        /// <summary>The program's visible windows, message boxes aside.</summary>
        private static List<Form> OwnWindows()
        {
            return Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name != "MessageBoxForm").ToList();
        }

        public static T Find<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        public static T Get<T>(object owner, string field)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null) return (T)fi.GetValue(owner);
            }
            throw new ArgumentException(field);
        }

        /// <summary>Sets the text of a control field and clicks a button field of the form.</summary>
        public static void Fill(Form form, string button, params string[] fieldTexts)
        {
            for (int i = 0; i < fieldTexts.Length; i += 2)
            {
                Get<Control>(form, fieldTexts[i]).Text = fieldTexts[i + 1];
            }
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>Ends a message loop that outlived the program's windows.</summary>
        public class ProgramEndedException : Exception
        {
        }

        public void Dispose()
        {
            disposed = true;
            watchdog.Dispose();
            enders.ForEach(t => t.Dispose());
            timer.Dispose();
            poster.Dispose();
        }
    }
}
