/*
 * Unit tests of the command-line parser, the Properties settings store, the trace listener's event
 * and the browser's percent helper; none of them opens a window. The settings tests write the
 * shared settings file and use the static _Application.Settings, so they rely on the assembly-wide
 * setting in Run.cs that runs tests one at a time.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dalnelio.WebFillerLite.Configuration;
using Dalnelio.WebFillerLite.Contract;
using Dalnelio.WebFillerLite.UI;
using Dalnelio.WebFillerLite.Utilities;
using Xunit;

namespace Dalnelio.WebFillerLite.Tests
{
    /// <summary>
    /// The argument parser, the settings store, the trace listener and the browser's progress.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void ParserSplitsAtTheFirstColonAndSetsSwitches()
        {
            ApplicationArguments arguments = new ApplicationArguments();

            // Expected: names match regardless of case, the value starts after the first colon so
            // the drive's colon stays in it, a "-" prefix works like "/", and a switch that is not
            // given stays false.
            Assert.True(Parser.ParseArgumentsWithUsage(new[] { "/REQUESTPATH:C:\\orders\\1.xml", "-test" }, arguments));
            Assert.Equal("C:\\orders\\1.xml", arguments.RequestPath);
            Assert.True(arguments.Test);
            Assert.False(arguments.Debug);
        }

        /// <summary>
        /// Three forms are refused: a name no member has, a value member with no colon and value
        /// (/username:argued is accepted elsewhere), and a name with no / or - prefix.
        /// </summary>
        [Theory]
        [InlineData("/unknown:1")]
        [InlineData("/username")]
        [InlineData("debug")]
        public void ParserRefusesWhatMatchesNoMember(string argument)
        {
            Assert.False(Parser.ParseArgumentsWithUsage(new[] { argument }, new ApplicationArguments()));
        }

        [Fact]
        public void SettingsKeepTheirTypesAndEncryptedEntriesStayUnreadable()
        {
            Properties store = new Properties(false);
            // An enum and an int must come back with their own types. The password is stored with
            // true as the third argument, and its plain text must not appear in the file at
            // SettingsPath.
            store.SetSetting(Preferences.WindowState, FormWindowState.Minimized);
            store.SetSetting("Width", 1234);
            store.SetSetting(Preferences.Password, "p@ss word", true);
            store.Save();

            Properties loaded = new Properties(true);
            Assert.Equal(FormWindowState.Minimized, loaded.GetSetting<FormWindowState>(Preferences.WindowState));
            Assert.Equal(1234, loaded.GetSetting<int>("Width"));
            Assert.Equal("p@ss word", loaded.GetSetting<string>(Preferences.Password));
            Assert.DoesNotContain("p@ss word", File.ReadAllText(store.SettingsPath));
            // A missing key gives null untyped and the type's default when typed, here 0 for int.
            Assert.Null(loaded.GetSetting("Missing"));
            Assert.Equal(0, loaded.GetSetting<int>("Missing"));
        }

        [Fact]
        public void SettingsReloadWhenAnotherInstanceSaves()
        {
            // The shared store saves "old", then another instance saves "new". The shared store
            // must then read "new" without being reloaded by the test.
            _Application.Settings.SetSetting("Shared", "old");
            _Application.Settings.Save();

            Properties other = new Properties(true);
            other.SetSetting("Shared", "new");
            other.Save();

            Assert.Equal("new", _Application.Settings.GetSetting<string>("Shared"));
        }

        [Fact]
        public void TraceListenerHandsOnEveryWrite()
        {
            // Both Write and WriteLine raise OnTraceEvent. WriteLine with a category adds "TRACE:
            // " before the text and a newline after it, giving "a" + "TRACE: b" + newline.
            OnlineServicesTraceListener listener = new OnlineServicesTraceListener("test");
            string text = "";
            listener.OnTraceEvent += args => text += args.Message;

            listener.Write("a");
            listener.WriteLine("b", "TRACE");

            Assert.Equal("aTRACE: b" + Environment.NewLine, text);
        }

        /// <summary>
        /// Traced cases: 5 of a maximum of 0 gives 0 rather than dividing by zero, 150 of 100 is
        /// capped at 100, -1 is raised to 0, and 30 of 60 is 50.
        /// </summary>
        [Theory]
        [InlineData(5, 0, 0)]
        [InlineData(150, 100, 100)]
        [InlineData(-1, 100, 0)]
        [InlineData(30, 60, 50)]
        public void ProgressIsAPercentWithinZeroAndHundred(long current, long maximum, int percent)
        {
            Assert.Equal(percent, Browser.GetPercent(current, maximum));
        }
    }
}
