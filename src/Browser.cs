/*
 * Wraps one WebBrowser and turns its three events into this control's own. m_document is the state
 * they share: a completion stores the new document first, then sets each Cookies entry on it when
 * its address starts with HostUrl, and only then tells subscribers. OnNavigating therefore
 * receives null until the first page has completed. HostUrl and Cookies are read on every
 * completion, so changes to them take effect from the next page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Dalnelio.OnlineServices.Contract;

namespace Dalnelio.WebFillerLite.UI
{
    /// <summary>
    /// The site's view: a WebBrowser that reports progress as a percent, writes Cookies into pages
    /// under HostUrl, and hands on the last completed page when it navigates away.
    /// </summary>
    public class Browser : UserControl
    {
        private WebBrowser webBrowser;
        private HtmlDocument m_document;
        private Dictionary<string, string> m_cookies = new Dictionary<string, string>();

        public delegate void ProgressHandler(int progress);
        public delegate void DocumentChangedHandler(HtmlDocument document, Uri url);

        public event ProgressHandler OnProgressChanged;
        public event DocumentChangedHandler OnDocumentCompleted;
        public event DocumentChangedHandler OnNavigating;

        public Browser()
        {
            InitializeComponent();
        }

        public string HostUrl { get; set; }

        public Dictionary<string, string> Cookies
        {
            get { return m_cookies; }
        }

        public bool IsWebBrowserContextMenuEnabled
        {
            get { return webBrowser.IsWebBrowserContextMenuEnabled; }
            set { webBrowser.IsWebBrowserContextMenuEnabled = value; }
        }

        public void Navigate(string url)
        {
            Trace.WriteLine("Navigating to " + url, TraceCategories.Trace);
            webBrowser.Navigate(url);
        }

        /// <summary>
        /// The progress as a percent within 0 to 100; 0 while the maximum is unknown.
        /// </summary>
        internal static int GetPercent(long current, long maximum)
        {
            if (maximum <= 0)
            {
                return 0;
            }
            // Integer division truncates before clamping: 512 of 1024 gives 50 and 1023 of 1024
            // gives 99. A current above maximum gives 100, and a negative current gives 0.
            return (int)Math.Max(0, Math.Min(100, current * 100 / maximum));
        }

        private void webBrowser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            if (OnProgressChanged != null)
            {
                OnProgressChanged(GetPercent(e.CurrentProgress, e.MaximumProgress));
            }
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // The browser has no document while it navigates, so the last completed one is handed on.
            if (OnNavigating != null)
            {
                OnNavigating(m_document, e.Url);
            }
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            Trace.WriteLine("Completed " + e.Url, TraceCategories.Trace);
            // Stored before any check so that a later OnNavigating hands on this page; the value
            // can be null, which skips the cookie step but still raises the event.
            m_document = webBrowser.Document;
            // The prefix test ignores case, and an empty or null HostUrl writes no cookies on any
            // page.
            if (m_document != null && !string.IsNullOrEmpty(HostUrl) && e.Url.ToString().StartsWith(HostUrl, StringComparison.OrdinalIgnoreCase))
            {
                foreach (KeyValuePair<string, string> cookie in m_cookies)
                {
                    // Each assignment goes through the document's cookie setter one name=value
                    // pair at a time, so every entry is written in turn rather than the last
                    // replacing the rest.
                    m_document.Cookie = cookie.Key + "=" + cookie.Value;
                }
            }
            if (OnDocumentCompleted != null)
            {
                OnDocumentCompleted(m_document, e.Url);
            }
        }

        private void InitializeComponent()
        {
            this.webBrowser = new WebBrowser();
            this.SuspendLayout();
            //
            // webBrowser
            //
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ProgressChanged += new WebBrowserProgressChangedEventHandler(this.webBrowser_ProgressChanged);
            this.webBrowser.Navigating += new WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            //
            // Browser
            //
            this.Controls.Add(this.webBrowser);
            this.Name = "Browser";
            this.ResumeLayout(false);
        }
    }
}
