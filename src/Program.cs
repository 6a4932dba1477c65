/*
 * Starts the Windows Forms application. It asks another process with the same name to close its
 * main window and installs handlers that record unhandled exceptions. It then shows the main
 * window and raises the application start event with the command-line arguments. Finally it runs
 * the message loop, but only if that window is still alive.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Leap.Diagnostics;

namespace Dalnelio.WebFillerLite.UI
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Process runningInstance = GetRunningInstance();
            if (runningInstance != null)
            {
                // CloseMainWindow only sends a close request to the other process and returns
                // without waiting, so that instance may still be running afterwards.
                runningInstance.CloseMainWindow();
            }

            Application.EnableVisualStyles();
            // CatchException sends exceptions on the UI thread to the ThreadException handler
            // instead of the default error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            MainWin mainWin = new MainWin();
            ApplicationContext context = new ApplicationContext();
            context.MainForm = mainWin;
            context.MainForm.Show();

            _Application.Start(args);

            // Start runs the OnStart handlers synchronously; if one of them closes and disposes
            // the main form, the message loop is skipped and Main returns.
            if (!context.MainForm.IsDisposed)
            {
                Application.Run(context);
            }
        }

        public static Process GetRunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            // Matching is by process name only, so the first same-named process other than this
            // one is returned, or null if there is none.
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    return process;
                }
            }
            return null;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; in that case the as cast passes null to
            // Record.
            ExceptionWriter.Record(e.ExceptionObject as Exception);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionWriter.Record(e.Exception);
        }
    }
}
