/*
 * Acts as a static hub for application-wide events and shared objects. Each raising method checks
 * for subscribers and, if there are any, calls them synchronously on the caller's thread; with
 * none it does nothing. Program calls Start with the command-line arguments once the main window
 * is shown. One Settings object and one ApplicationArguments object are created before the class
 * is first used and handed out through properties.
 */
using System;
using Dalnelio.WebFillerLite.Contract;

namespace Dalnelio.WebFillerLite.UI
{
    public static class _Application
    {
        private static Settings m_settings;
        private static ApplicationArguments m_arguments;

        public delegate void QuitHandler();
        public delegate void StartHandler(string[] args);

        public static event QuitHandler OnQuit;
        public static event EventHandler OnLoggedIn;
        public static event EventHandler OnLoginFailed;
        public static event EventHandler OnRequestLoaded;
        public static event StartHandler OnStart;

        static _Application()
        {
            // Creating the first Settings runs its static constructor, which creates the shared
            // configuration store.
            m_settings = new Settings();
            m_arguments = new ApplicationArguments();
        }

        public static void Quit()
        {
            if (OnQuit != null)
            {
                OnQuit();
            }
        }

        public static void LoggedIn(object source, EventArgs e)
        {
            if (OnLoggedIn != null)
            {
                OnLoggedIn(source, e);
            }
        }

        public static void Start(string[] args)
        {
            if (OnStart != null)
            {
                // Handlers run before Program enters the message loop, and Program skips that loop
                // if a handler disposed the main window.
                OnStart(args);
            }
        }

        public static void LoginFail(object source, EventArgs e)
        {
            if (OnLoginFailed != null)
            {
                OnLoginFailed(source, e);
            }
        }

        public static Settings Settings
        {
            get
            {
                return m_settings;
            }
        }

        public static ApplicationArguments ApplicationArguments
        {
            get
            {
                return m_arguments;
            }
        }
    }
}
