/*
 * Starts the plug-in on a background STA thread that runs a WinForms message loop, and runs
 * test-thread work on that thread through a hidden anchor control's Invoke and BeginInvoke. The
 * static constructor blocks until that thread has created the anchor, started the plug-in and set
 * the host services. The other helpers wait for open windows, click their buttons, reach
 * non-public members by reflection and run parameterised SQL. Test parallelization is off for the
 * whole assembly, so every test shares this one thread and dashboard.
 */
using fenmeLia.Process;
using Host;
using NAF.Plugin;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fenmeLia.Tests
{
    /// <summary>
    /// Runs the plug-in on one WinForms thread, started as the host starts it, and answers its
    /// windows from the test thread.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Covers non-public and static members as well, so Call and Field can reach private ones.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private static readonly Control Anchor;
        public static readonly Dashboard Dashboard;

        /// <summary>
        /// The values are built in locals and copied to the static fields only after ready is
        /// signalled, so they are never read before the UI thread has created them.
        /// </summary>
        static Ui()
        {
            var ready = new ManualResetEventSlim();
            Control anchor = null;
            Dashboard dashboard = null;
            var thread = new Thread(() =>
            {
                // This has to run before the thread creates any control, which is why it comes
                // first.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                // Calls marshalled through the anchor run on the thread that created it.
                anchor = new Control();
                anchor.CreateControl();
                // Awaits that begin on this thread, including those inside Start, resume on it
                // through this context.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                dashboard = Plugin.Start();
                PluginHost.Services = new HostServices(ProcessHelper.AppSettings.DbInfo.Connection);
                // Set before Application.Run, so Invoke calls queued by the test thread run once
                // the message loop starts.
                ready.Set();
                Application.Run();
            });
            // WinForms and the WebBrowser control need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // As a background thread, the message loop does not keep the test process alive.
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            Anchor = anchor;
            Dashboard = dashboard;
        }

        /// <summary>
        /// Throws if the dashboard holds no WebBrowser.
        /// </summary>
        public static Scripting Scripting => Run(() => (Scripting)Dashboard.Controls.OfType<WebBrowser>().First().ObjectForScripting);

        /// <summary>
        /// Invoke blocks the test thread until the work has finished on the UI thread.
        /// </summary>
        public static T Run<T>(Func<T> work) => (T)Anchor.Invoke(work);

        public static void Run(Action work) => Anchor.Invoke(work);

        /// <summary>
        /// Starts work on the UI thread without waiting for it, for calls that open modal windows.
        /// </summary>
        public static Task Start(Func<Task> work)
        {
            var done = new TaskCompletionSource<object>();
            // BeginInvoke returns at once, and nothing can await an async lambda passed as an
            // Action, so the completion source carries the result and any exception back to the
            // caller.
            Anchor.BeginInvoke(new Action(async () =>
            {
                try
                {
                    await work();
                    done.SetResult(null);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }));
            return done.Task;
        }

        public static Task Start(Action work) => Start(() => { work(); return Task.CompletedTask; });

        public static TForm WaitFor<TForm>(Func<TForm, bool> match = null) where TForm : Form
        {
            // Polls 600 times at 100 ms, about a minute; the match runs on the UI thread.
            for (int i = 0; i < 600; i++)
            {
                TForm form = Run(() => Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && (match == null || match(f))));
                if (form != null)
                    return form;
                Thread.Sleep(100);
            }
            throw new TimeoutException("No " + typeof(TForm).Name + " window opened.");
        }

        /// <summary>
        /// Waits for the plug-in's message window, presses the answer and gives back the message.
        /// </summary>
        public static string Answer(DialogResult answer = DialogResult.OK)
        {
            InfoMessage message = WaitFor<InfoMessage>();
            return Run(() =>
            {
                // Controls are found by name at any depth; the button's name is the answer's name,
                // so DialogResult.OK looks for a button named "OK".
                string text = message.Controls.Find("message", true)[0].Text;
                ((Button)message.Controls.Find(answer.ToString(), true)[0]).PerformClick();
                return text;
            });
        }

        /// <summary>
        /// Picks the row of the host's lookup window whose first column is the value; null cancels.
        /// </summary>
        public static List<string> Pick(string value)
        {
            LookUpForm lookUp = WaitFor<LookUpForm>();
            return Run(() =>
            {
                DataGridView grid = lookUp.Controls.OfType<DataGridView>().First();
                var rows = grid.Rows.Cast<DataGridViewRow>().ToList();
                // The first-column values are read before either button is clicked and are
                // returned in both cases.
                var firsts = rows.Select(r => Convert.ToString(r.Cells[0].Value)).ToList();
                if (value == null)
                {
                    ((Button)lookUp.CancelButton).PerformClick();
                    return firsts;
                }
                // Throws if no row matches; setting CurrentCell selects the row that the accept
                // button then takes.
                grid.CurrentCell = rows.First(r => Convert.ToString(r.Cells[0].Value) == value).Cells[0];
                ((Button)lookUp.AcceptButton).PerformClick();
                return firsts;
            });
        }

        /// <summary>
        /// Looks the method up by name alone, so an overloaded name throws an ambiguity error.
        /// </summary>
        public static object Call(object target, string method, params object[] arguments) =>
            Run(() => target.GetType().GetMethod(method, Members).Invoke(target, arguments));

        public static T Field<T>(object target, string name)
        {
            // Walks the base types because GetField does not return private fields declared on a
            // base class.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>
        /// The company database, read and restored by tests directly.
        /// </summary>
        public static object Scalar(string sql, params object[] nameValues)
        {
            using (var connection = new SqlConnection(ProcessHelper.AppSettings.DbInfo.Connection))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                // Arguments alternate between names and values; for example, ("@id", 5) adds @id
                // with the value 5.
                for (int i = 0; i < nameValues.Length; i += 2)
                    command.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                return command.ExecuteScalar();
            }
        }
    }
}
