/*
 * Tests of the program's start. They cover argument and request-file errors that end in the fatal
 * error dialog, the window title, where the credentials come from, the window bounds and state
 * kept between runs, and the /debug trace window. Each test starts a run with Run.Start or
 * Run.LogIn, and its dialogs are answered by WhenShown timers registered before that call.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dalnelio.WebFillerLite.UI;
using Xunit;

namespace Dalnelio.WebFillerLite.Tests
{
    /// <summary>
    /// The program's start: arguments, the request file, credentials, window settings and
    /// debugging.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// The fatal error dialog's message and detail.
        /// </summary>
        private static string[] FatalError(params string[] args)
        {
            // texts stays null if no MessageDialog appears, so the caller's indexing then throws.
            // A fatal start must leave MainWin disposed by the time Start returns.
            string[] texts = null;
            Run.WhenShown<MessageDialog>(dialog =>
            {
                texts = new[] { Run.Find(dialog, "lblMessage").Text, Run.Find(dialog, "txtDetail").Text };
                Run.Click(dialog, "btnOk");
            });
            MainWin mainWin = Run.Start(args);
            Assert.True(mainWin.IsDisposed);
            return texts;
        }

        [Fact]
        public void BadArgumentsGiveTheFatalErrorAndErrorXml()
        {
            // The file is deleted first so that the assertion reads this run's Error.xml, not one
            // left by an earlier test.
            string errorFile = Path.Combine(Application.StartupPath, "Error.xml");
            File.Delete(errorFile);

            Assert.Equal("Invalid command-line arguments", FatalError("/nosuch")[0]);
            Assert.Contains("Invalid command-line arguments", File.ReadAllText(errorFile));
        }

        [Fact]
        public void MissingOrBadRequestFilesGiveTheirFatalErrors()
        {
            // GetTempFileName creates the file, and the unclosed XML makes it fail to parse.
            // Appending ".missing" names a file that does not exist, whose detail must mention
            // FileNotFoundException.
            string badXml = Path.GetTempFileName();
            File.WriteAllText(badXml, "<Request><BrandingTitle>");

            string[] missing = FatalError("/requestpath:" + badXml + ".missing");
            Assert.Equal("The request file path is invalid", missing[0]);
            Assert.Contains("FileNotFoundException", missing[1]);
            Assert.Equal("Invalid request XML", FatalError("/requestpath:" + badXml)[0]);
        }

        [Fact]
        public void TitleComesFromTheRequestOrTheDefault()
        {
            // The example request is branded "Example Conveyancing", and an empty BrandingTitle
            // falls back to "Skyline Searching".
            MainWin branded = Run.LogIn();
            Assert.Equal("Example Conveyancing", branded.Text);
            branded.Close();

            MainWin plain = Run.Start("/requestpath:" + Run.RequestFile(request => request.BrandingTitle = ""));
            Assert.Equal("Skyline Searching", plain.Text);
            plain.Close();
        }

        [Fact]
        public void ArguedCredentialsAreStoredAndLogIn()
        {
            Run.StoreCredentials("", "");
            // The stored credentials are empty, so the label and the saved password can only come
            // from the arguments.
            MainWin mainWin = Run.Start("/requestpath:" + Run.RequestFile(), "/username:argued", "/password:given");

            Assert.Equal("argued", Run.Field<ToolStripStatusLabel>(mainWin, "lblUser").Text);
            Assert.Equal("given", new Configuration.Properties(true).GetSetting<string>("Password"));

            // After a failed login the typed credentials are the ones used.
            Run.WhenShown<Credentials>(credentials => Run.Answer(credentials, "typed", "word"));
            // LoginFail is called directly as the handler, and the queued answer supplies
            // typed/word. The label must already show "typed" when the call returns.
            _Application.LoginFail(mainWin, System.EventArgs.Empty);
            Assert.Equal("typed", Run.Field<ToolStripStatusLabel>(mainWin, "lblUser").Text);
            mainWin.Close();
        }

        [Fact]
        public void NoCredentialsAskForThemAndCancelCloses()
        {
            // Cancel on the credentials dialog must end the run, leaving MainWin disposed.
            Run.StoreCredentials("", "");
            bool asked = false;
            Run.WhenShown<Credentials>(credentials =>
            {
                asked = true;
                Run.Click(credentials, "btnCancel");
            });
            MainWin mainWin = Run.Start("/requestpath:" + Run.RequestFile());

            Assert.True(asked);
            Assert.True(mainWin.IsDisposed);
        }

        [Fact]
        public void ExitStoresWindowSizePositionAndStateForTheNextStart()
        {
            MainWin first = Run.LogIn();
            // The bounds are set directly, the run exits through the menu, and the next LogIn must
            // restore the same rectangle.
            first.Bounds = new Rectangle(40, 30, 1200, 800);
            Run.Click(first, "miExit");
            Assert.True(first.IsDisposed);

            MainWin second = Run.LogIn();
            Assert.Equal(new Rectangle(40, 30, 1200, 800), second.Bounds);
            second.Close();

            // Without a window manager a window cannot be maximized here, so the state is stored as
            // the program stores it.
            _Application.Settings.SetSetting(Preferences.WindowState, FormWindowState.Maximized);
            // With Maximized stored, the new window is expected to fill the primary screen's
            // working area.
            MainWin third = Run.LogIn();
            Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, third.Size);
            third.Close();
        }

        [Fact]
        public void DebugShowsTheMenuAndTheTraceOfTheRun()
        {
            MainWin mainWin = Run.LogIn("/debug");

            Assert.True(Run.Field<ToolStripMenuItem>(mainWin, "miDebug").Visible);
            // OwnedForms[0] is the trace window that /debug opens. By the time LogIn returns it
            // must already hold the request-loading and navigation traces.
            TracingWin tracingWin = (TracingWin)mainWin.OwnedForms[0];
            Assert.Contains("Loading request", Run.Find(tracingWin, "txtTrace").Text);
            Assert.Contains("Navigating to", Run.Find(tracingWin, "txtTrace").Text);

            // Logging in again traces after the trace window is closed.
            tracingWin.Close();
            // No assertion follows: the test only requires that this call does not throw while the
            // trace window is closed.
            _Application.LoggedIn(mainWin, System.EventArgs.Empty);
            mainWin.Close();
        }
    }
}
