using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Dalnelio.WebFillerLite.Logic;
using Dalnelio.WebFillerLite.UI;
using Xunit;

namespace Dalnelio.WebFillerLite.Tests
{
    /// <summary>
    /// The site stand-in (stubs/host) for the web tests, with the requests it printed.
    /// </summary>
    public sealed class Site : IDisposable
    {
        private readonly List<string> m_requests = new List<string>();
        private readonly Process m_process;

        public Site()
        {
            // The test run's own config file holds HostUrl and TestHostUrl. Passing it makes the
            // host listen on the addresses the program uses.
            string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            m_process = Process.Start(new ProcessStartInfo("mono", "host.exe \"" + config + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            });
            // OutputDataReceived fires off the UI thread, hence the lock, which Requests shares
            // when it copies the list.
            m_process.OutputDataReceived += (sender, e) => { lock (m_requests) m_requests.Add(e.Data); };
            m_process.BeginOutputReadLine();
            // The host prints its "Listening on" line after its listener starts, so waiting for
            // the first line keeps tests from navigating too early.
            Run.Pump(() => Requests.Any());
        }

        public string[] Requests
        {
            get { lock (m_requests) return m_requests.ToArray(); }
        }

        public void Dispose()
        {
            // WaitForExit makes sure the host process has ended before Dispose returns.
            m_process.Kill();
            m_process.WaitForExit();
        }
    }

    /// <summary>
    /// Logging in, filling the page and writing its reference back, on the browser-engine and site
    /// stand-ins.
    /// </summary>
    public class WebTests : IClassFixture<Site>, IDisposable
    {
        /// <summary>
        /// Used both to compare page addresses and to set Browser.HostUrl.
        /// </summary>
        private static readonly string HostUrl = ConfigurationManager.AppSettings["HostUrl"];
        private readonly Site m_site;

        public WebTests(Site site)
        {
            m_site = site;
            // xUnit creates a new instance for each test, so the variable is set for every test
            // here and cleared in Dispose. Tests in other classes run without it.
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", null);
        }

        private static HtmlDocument Page(MainWin mainWin)
        {
            // Document is null until a page has loaded, so the Pump conditions check for null
            // first.
            return Run.Field<WebBrowser>(Run.Field<Browser>(mainWin, "browser"), "webBrowser").Document;
        }

        private static string Value(MainWin mainWin, string id)
        {
            // The stub's Element returns "" for a missing attribute. The host's inputs carry no
            // value attribute, so "" means the field was not filled.
            return Page(mainWin).GetElementById(id).GetAttribute("value");
        }

        private static MainWin OrderPage(MainWin mainWin)
        {
            // A login goes through Login.ashx, which redirects to the entry point, so earlier
            // pages are passed over until /Order.aspx.
            Run.Pump(() => Page(mainWin) != null && Page(mainWin).Url.AbsolutePath == "/Order.aspx");
            return mainWin;
        }

        [Fact]
        public void LoginShowsTheOrderPageFilledFromTheRequest()
        {
            // The expected values come from the example request. Vendor2 and BatchTitleReference2
            // show that second entries go into the fields numbered 2.
            MainWin mainWin = OrderPage(Run.LogIn());

            Assert.Equal("demo", Run.Field<ToolStripStatusLabel>(mainWin, "lblUser").Text);
            Assert.Equal(100, Run.Field<ToolStripProgressBar>(mainWin, "pbBrowserProgess").Value);
            Assert.Equal("CLIENT-042", Value(mainWin, "ClientReference"));
            Assert.Equal("12/SP3456", Value(mainWin, "TitleReference"));
            Assert.Equal("1 Example Street, Sampletown", Value(mainWin, "Address"));
            Assert.Equal("Bob Vendor", Value(mainWin, "Vendor2"));
            Assert.Equal("Carol Purchaser", Value(mainWin, "Purchaser1"));
            Assert.Equal("Dan Individual", Value(mainWin, "Individual1"));
            Assert.Equal("Example Holdings Pty Ltd", Value(mainWin, "Organisation1"));
            Assert.Equal("8/DP1234", Value(mainWin, "BatchTitleReference2"));
            mainWin.Close();
        }

        [Fact]
        public void ClientReferenceWithoutEntryPointShowsItsOrdersUnfilled()
        {
            Run.StoreCredentials("demo", "secret");
            // With no EntryPoint the program is expected to open MyOrders.aspx for the client
            // reference. That page's ClientReference input is left without a value.
            MainWin mainWin = Run.Start("/requestpath:" + Run.RequestFile(request => request.EntryPoint = null));
            Run.Pump(() => Page(mainWin) != null);

            Assert.Equal(HostUrl + "/SecurePages/MyOrders.aspx?clientRef=CLIENT-042", Page(mainWin).Url.ToString());
            Assert.Equal("", Value(mainWin, "ClientReference"));
            mainWin.Close();
        }

        [Fact]
        public void WrongPasswordIsReportedThenAskedFor()
        {
            // The host rejects demo/wrong and redirects to Login.aspx. A MessageDialog with that
            // heading, then the credentials dialog, must follow, and both answers are queued
            // before the start.
            Run.StoreCredentials("demo", "wrong");
            string heading = null;
            Run.WhenShown<MessageDialog>(dialog =>
            {
                heading = Run.Find(dialog, "lblHeading").Text;
                Run.Click(dialog, "btnOk");
            });
            Run.WhenShown<Credentials>(credentials => Run.Answer(credentials, "demo", "secret"));
            MainWin mainWin = OrderPage(Run.Start("/requestpath:" + Run.RequestFile()));

            Assert.Equal("Invalid Username/Password", heading);
            mainWin.Close();
        }

        [Fact]
        public void LeavingTheOrderPageWritesItsReferenceAndSendsTheCounts()
        {
            MainWin mainWin = OrderPage(Run.LogIn());
            // FilePath is the temp copy made by RequestFile. The reference is read while the order
            // page is still shown; the host numbers new orders WF plus five digits.
            string path = MainWin.Request.FilePath;
            string reference = Value(mainWin, "RetailerReference");

            Run.WhenShown<Credentials>(credentials => Run.Answer(credentials, "tester", "tested"));
            // The options path asks for credentials again. Leaving the order page must write the
            // reference into the request file and send the filled counts as cookies with the new
            // login.
            Run.Click(mainWin, "miOptions");
            Run.Pump(() => Page(mainWin) != null);

            Assert.StartsWith("WF", reference);
            Assert.Equal(reference, RequestManager.ProcessRequest(path).RetailerReference);
            string login = m_site.Requests.Last(line => line.Contains("Username=tester"));
            // The counts match the filled fields: Vendor1-2 gives 2, Purchaser1 gives 1, no
            // proprietors gives 0, Individual1 gives 1, Organisation1 gives 1 and
            // BatchTitleReference1-2 gives 2.
            foreach (string cookie in new[] { "Vendors=2", "Purchasers=1", "Proprietors=0", "Individuals=1", "Organisations=1", "BatchTitleReferences=2" })
            {
                Assert.Contains(cookie, login);
            }
            mainWin.Close();
        }

        [Fact]
        public void TestArgumentLogsInAtTheTestHost()
        {
            // /test must log in at TestHostUrl instead of HostUrl.
            MainWin mainWin = OrderPage(Run.LogIn("/test"));

            Assert.StartsWith(ConfigurationManager.AppSettings["TestHostUrl"], Page(mainWin).Url.ToString());
            mainWin.Close();
        }

        [Fact]
        public void CookiesAreWrittenOnlyIntoPagesUnderHostUrl()
        {
            // A Browser on its own, outside MainWin, with a cookie set before any navigation.
            Browser browser = new Browser { HostUrl = HostUrl };
            browser.Cookies["Vendors"] = "2";
            HtmlDocument page = null;
            browser.OnDocumentCompleted += (document, url) => page = document;

            browser.Navigate(ConfigurationManager.AppSettings["TestHostUrl"] + "/Login.aspx");
            Run.Pump(() => page != null);
            // The test host's page gets no cookies, but the page under HostUrl sees Vendors=2.
            // This relies on the config giving the two hosts different addresses.
            Assert.Equal("", page.Cookie);

            page = null;
            browser.Navigate(HostUrl + "/Login.aspx");
            Run.Pump(() => page != null);
            Assert.Equal("Vendors=2", page.Cookie);
            browser.Dispose();
        }
    }
}
