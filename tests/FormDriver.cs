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

        /// <summary>A step's exception, or the timeout; the program's loops are then ended.</summary>
        public Exception Error;

        /// <summary>What the driver saw at the first failure: the step, the windows shown, the messages answered.</summary>
        private string seen;

        private readonly DateTime deadline = DateTime.Now.AddSeconds(60);
        private readonly Control poster = new Control();
        private bool posted;
        private readonly int total;
        private readonly Stack<List<Form>> running = new Stack<List<Form>>();
        private readonly List<Form> before = Application.OpenForms.Cast<Form>().ToList();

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
            // Should the program's loop outlive the timer (under Mono a timer whose tick threw does not tick again), the
            // run is ended as failed once overdue.
            watchdog = new System.Threading.Timer(delegate
            {
                // A driver that a failed test left behind stays out of the later runs.
                if (Current != this) return;
                try
                {
                    poster.BeginInvoke((MethodInvoker)delegate
                    {
                        if (disposed) return;
                        Fail(new TimeoutException("the program did not end"));
                        End();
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

        /// <summary>
        /// Runs the program under this driver until its loops end. What the program throws after a failed step is left to
        /// Check, which names the step.
        /// </summary>
        public void Run(Action program)
        {
            try
            {
                program();
            }
            catch (Exception ex) when (ex is ProgramEndedException || ex.InnerException is ProgramEndedException || Error != null)
            {
            }
        }

        /// <summary>Throws a step's exception with what the driver saw; fails if a step did not run.</summary>
        public void Check()
        {
            if (Error != null) throw new Exception(seen, Error);
            Xunit.Assert.True(steps.Count == 0, steps.Count + " steps did not run; messages answered: " + string.Join(" | ", Messages));
        }

        /// <summary>
        /// Throws out of the message loop that the next tick comes in, and so on until the test's own code runs again and
        /// disposes the driver: all the program's loops end, those of its dialogs first (a dialog's caller may catch it).
        /// Under Mono a timer whose tick threw does not tick again, so each throw arms a new one first.
        /// </summary>
        private void End()
        {
            if (disposed) return;
            Timer ender = new Timer { Interval = 100 };
            ender.Tick += delegate
            {
                ender.Stop();
                End();
                throw new ProgramEndedException();
            };
            enders.Add(ender);
            ender.Start();
        }

        /// <summary>Keeps the first failure, not the ends that follow it, with what the driver saw then.</summary>
        private void Fail(Exception ex)
        {
            if (Error != null) return;
            seen = "at step " + (total - steps.Count) + " of " + total + "; windows shown: "
                + string.Join(", ", OwnWindows().Select(f => f.GetType().Name + " \"" + f.Text + "\"")) + "; messages answered: " + string.Join(" | ", Messages);
            Error = ex;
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
            // is done, and its loops are ended. So are they after a step's failure, or past the deadline.
            if (DateTime.Now > deadline.AddSeconds(30)) Fail(new TimeoutException("the program did not end"));
            if (Error != null || (steps.Count == 0 && !Open().Any()))
            {
                timer.Stop();
                End();
                return;
            }
            foreach (Form form in Open().ToList())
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
                    if (DateTime.Now > deadline) throw new TimeoutException("the windows did not reach step " + (total - steps.Count));
                    if (!step())
                    {
                        steps.Insert(0, step);
                    }
                }
                catch (Exception ex)
                {
                    Fail(ex);
                }
                finally
                {
                    running.Pop();
                    // A message loop that waits for a condition the step changed (a drop-down closed) looks again.
                    poster.BeginInvoke((MethodInvoker)delegate { });
                }
            });
        }

        /// <summary>
        /// The open forms. Mono may list a form again after it was disposed (a late activation adds it back); such a form
        /// is no window of the run.
        /// </summary>
        private static IEnumerable<Form> Open()
        {
            return Application.OpenForms.Cast<Form>().Where(f => !f.IsDisposed);
        }

        /// <summary>The program's visible windows, message boxes aside.</summary>
        private static List<Form> OwnWindows()
        {
            return Open().Where(f => f.Visible && f.GetType().Name != "MessageBoxForm").ToList();
        }

        public static T Find<T>() where T : Form
        {
            return Open().OfType<T>().FirstOrDefault(f => f.Visible);
        }

        /// <summary>Takes off the error handlers that a program's Main adds to the process (both programs name them alike).</summary>
        public static void RemoveErrorHandlers(Type program)
        {
            Application.ThreadException -= (System.Threading.ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(System.Threading.ThreadExceptionEventHandler), program, "Application_ThreadException");
            AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Delegate.CreateDelegate(typeof(UnhandledExceptionEventHandler), program, "CurrentDomain_UnhandledException");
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

        /// <summary>Stops the driver; the windows that the run left open (message boxes, dialogs closed but not disposed, the
        /// windows of a failed run) go with it.</summary>
        public void Dispose()
        {
            disposed = true;
            watchdog.Dispose();
            enders.ForEach(t => t.Dispose());
            timer.Dispose();
            poster.Dispose();
            foreach (Form f in Open().Except(before).ToList()) f.Dispose();
            ResetLoops();
        }

        /// <summary>
        /// Mono's message loops, ended by an exception, leave their state behind: the thread's application context (whose
        /// main form a later run's menu drop-downs are made children of, failing once it is disposed) and the modal
        /// windows. No loop runs now; that state is put back as it is before any loop.
        /// </summary>
        private static void ResetLoops()
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Assembly forms = typeof(Form).Assembly;
            object thread = forms.GetType("System.Windows.Forms.Application+MWFThread").GetProperty("Current", any).GetValue(null, null);
            thread.GetType().GetField("context", any).SetValue(thread, null);
            thread.GetType().GetField("messageloop_started", any).SetValue(thread, false);
            ((System.Collections.Stack)forms.GetType("System.Windows.Forms.XplatUIX11").GetField("ModalWindows", any).GetValue(null)).Clear();
            ((System.Collections.ArrayList)typeof(Form).GetField("modal_dialogs", any).GetValue(null)).Clear();
        }
    }
}
