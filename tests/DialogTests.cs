/*
 * Tests for the credentials dialog, the About box and the debug menu, each run on a program
 * started through Run. Dialogs are answered from Run.WhenShown timers that are queued before the
 * call that opens them. Each test closes its MainWin at the end.
 */
using System.Linq;
using System.Windows.Forms;
using Dalnelio.WebFillerLite.UI;
using Xunit;

namespace Dalnelio.WebFillerLite.Tests
{
    /// <summary>
    /// The dialogs and the menus.
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void CredentialsAreAskedAgainUntilGivenThenStoredAndLoggedIn()
        {
            // Empty stored credentials make Start ask for them. The first answer is empty as well,
            // so the dialog must come back, and the WhenShown queued inside the first answer
            // catches the second one; Run has already marked the first dialog as answered, so that
            // timer cannot pick it again.
            Run.StoreCredentials("", "");
            Run.WhenShown<Credentials>(empty =>
            {
                Run.WhenShown<Credentials>(filled => Run.Answer(filled, "typed", "word"));
                Run.Answer(empty, "", "");
            });
            MainWin mainWin = Run.Start("/requestpath:" + Run.RequestFile());

            // The status label shows the typed user. A separate Properties store created with true
            // returns the typed password, so it was saved.
            Assert.Equal("typed", Run.Field<ToolStripStatusLabel>(mainWin, "lblUser").Text);
            Assert.Equal("word", new Configuration.Properties(true).GetSetting<string>("Password"));
            mainWin.Close();
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            MainWin mainWin = Run.LogIn();
            string text = null;
            // The assertion after the click needs the text already captured when Click returns, as
            // happens when the About box is shown modally and answered from the timer.
            Run.WhenShown<About>(about =>
            {
                text = Run.Find(about, "lblProduct").Text;
                Run.Click(about, "btnOk");
            });
            Run.Click(mainWin, "miAbout");

            Assert.Equal("WebFillerLite" + System.Environment.NewLine + "Version 1.0.0", text);
            mainWin.Close();
        }

        [Fact]
        public void DebugMenuShowsTheRequestAndATraceWindow()
        {
            MainWin mainWin = Run.LogIn("/debug");
            Run.Click(mainWin, "miViewXml");
            Run.Click(mainWin, "miOpenTrace");

            DataView dataView = mainWin.OwnedForms.OfType<DataView>().Single();
            // CLIENT-042 is the example request's client reference, so txtData must show the
            // request XML.
            Assert.Contains("<ClientReference>CLIENT-042</ClientReference>", Run.Find(dataView, "txtData").Text);
            // StartTests finds one TracingWin already owned after a /debug start, and miOpenTrace
            // adds a second.
            Assert.Equal(2, mainWin.OwnedForms.OfType<TracingWin>().Count());
            mainWin.Close();
        }
    }
}
