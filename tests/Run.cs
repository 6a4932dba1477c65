/*
 * Starts the program in-process as if it were a new run, and drives its windows for the tests.
 * Start clears what earlier runs left in _Application's static delegate fields, its arguments and
 * the trace listeners, then shows a new MainWin and calls _Application.Start. LogIn and
 * StoreCredentials put settings in place first. WhenShown queues a timer that answers a dialog
 * which will appear later. Pump runs the message loop until a condition holds, and fails on an
 * exception from the UI thread or after twenty seconds. Because all of this is static state, the
 * assembly attribute turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dalnelio.WebFillerLite.Contract;
using Dalnelio.WebFillerLite.UI;
using Dalnelio.WebFillerLite.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dalnelio.WebFillerLite.Tests
{
    /// <summary>
    /// Starts the program as Program.Main joins MainWin and _Application, and drives its windows.
    /// </summary>
    internal static class Run
    {
        /// <summary>
        /// Forms already passed to an answer. WhenShown skips them, so two pending answers for the
        /// same type take two successive dialogs rather than the same one twice.
        /// </summary>
        private static readonly HashSet<Form> Answered = new HashSet<Form>();
        /// <summary>
        /// The last exception reported on the UI thread; Start clears it and Pump throws it.
        /// </summary>
        private static Exception s_error;

        static Run()
        {
            // Lets Pump fail the test with the program's own exception rather than only timing
            // out.
            Application.ThreadException += (sender, e) => s_error = e.Exception;
        }

        public static MainWin Start(params string[] args)
        {
            // _Application's events are static: earlier windows stop answering, and arguments start
            // empty as in a new process.
            foreach (FieldInfo field in typeof(_Application).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                // IsAssignableFrom matches every delegate and event-handler type, so every
                // non-public static delegate field is nulled. Fields of other types keep their
                // values, except m_arguments just below.
                if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(null, null);
                }
            }
            // The field is found by name, so renaming it in _Application makes this line throw.
            typeof(_Application).GetField("m_arguments", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new ApplicationArguments());
            // ToList copies the listeners first, because removing from Trace.Listeners while
            // enumerating it would throw.
            foreach (TraceListener listener in Trace.Listeners.OfType<OnlineServicesTraceListener>().ToList())
            {
                Trace.Listeners.Remove(listener);
            }
            s_error = null;
            // Tests that queue WhenShown before calling Start read their answers right after it
            // returns. Dialogs raised at startup are therefore shown and answered inside this
            // call.
            MainWin mainWin = new MainWin();
            mainWin.Show();
            _Application.Start(args);
            return mainWin;
        }

        /// <summary>
        /// Starts with the example request and the site's demo account stored.
        /// </summary>
        public static MainWin LogIn(params string[] args)
        {
            // demo/secret is one of the host stub's accounts. Extra arguments such as /debug or
            // /test follow the request path.
            StoreCredentials("demo", "secret");
            return Start(new[] { "/requestpath:" + RequestFile() }.Concat(args).ToArray());
        }

        public static void StoreCredentials(string username, string password)
        {
            _Application.Settings.SetSetting(Preferences.Username, username);
            _Application.Settings.SetSetting(Preferences.Password, password, true);
            _Application.Settings.Save();
        }

        /// <summary>
        /// A copy of the example request with the given changes, in a file of its own.
        /// </summary>
        public static string RequestFile(Action<Request> change = null)
        {
            // The example request.xml from the test folder is read and changed as an object, then
            // written to a new temp file. Tests that write back into the request file therefore
            // touch only their own copy.
            Request request = Dalnelio.WebFillerLite.Logic.RequestManager.ProcessRequest(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "request.xml"));
            if (change != null)
            {
                change(request);
            }
            string path = Path.GetTempFileName();
            File.WriteAllText(path, SerializationHelper.Serialize(request));
            return path;
        }

        /// <summary>
        /// Answers the first visible form of type T not answered before, from a timer, so that a
        /// modal dialog can be answered while it blocks.
        /// </summary>
        public static void WhenShown<T>(Action<T> answer) where T : Form
        {
            // The timer polls every 50 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Tick runs on the UI thread, including inside a modal dialog's message loop,
                // which is how a dialog blocking in ShowDialog can be found. The Visible filter
                // skips forms that exist but are not yet shown.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(shown => shown.Visible && !Answered.Contains(shown));
                if (form != null)
                {
                    // The timer is disposed and the form marked before the answer runs. If the
                    // answer opens a nested loop, this timer cannot fire again, and a WhenShown
                    // queued inside the answer cannot take the same form.
                    timer.Dispose();
                    Answered.Add(form);
                    answer(form);
                }
            };
            timer.Start();
        }

        public static void Answer(Credentials credentials, string username, string password)
        {
            // Setting empty strings here is how a test submits an empty dialog.
            Find(credentials, "txtUsername").Text = username;
            Find(credentials, "txtPassword").Text = password;
            Click(credentials, "btnOk");
        }

        public static void Pump(Func<bool> done)
        {
            // The deadline is twenty seconds, with DoEvents every 10 ms. After the loop a program
            // exception is reported first; otherwise done() is checked once more, so a timeout
            // fails with "timed out".
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && s_error == null && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            if (s_error != null)
            {
                throw new Exception("The program failed", s_error);
            }
            Assert.True(done(), "timed out");
        }

        public static T Field<T>(object owner, string name)
        {
            // GetField returns null for a wrong name, so the cast line then throws
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static Control Find(Control form, string name)
        {
            // The search covers all nested controls, and Single throws if no control or several
            // share the name.
            return form.Controls.Find(name, true).Single();
        }

        public static void Click(Control form, string name)
        {
            ((Button)Find(form, name)).PerformClick();
        }

        public static void Click(MainWin mainWin, string menuItem)
        {
            // Menu items are not in the Controls tree, so they are read from MainWin's private
            // field of the same name.
            Field<ToolStripMenuItem>(mainWin, menuItem).PerformClick();
        }
    }
}
