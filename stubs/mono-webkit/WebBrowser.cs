// Stand-in for a browser engine, which Mono on Debian lacks. Mono's WebBrowser loads it from the
// program's folder when MONO_BROWSER_ENGINE=webkit. It fetches each page over HTTP (one cookie
// container, redirects followed), parses it with HtmlAgilityPack and raises the load events on the
// UI thread. It draws nothing and runs no script; what this program never reaches throws
// NotSupportedException.
using System;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Web;
using HtmlAgilityPack;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser
    {
        private readonly CookieContainer m_cookies = new CookieContainer();
        private System.Windows.Forms.Control m_control;
        private IDocument m_document;

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event LoadStartedEventHandler LoadStarted;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;

        public bool Load(IntPtr handle, int width, int height)
        {
            m_control = System.Windows.Forms.Control.FromHandle(handle);
            return true;
        }

        public bool Initialized => m_control != null;
        public IDocument Document => m_document;
        public INavigation Navigation => Dom.Over<INavigation>(this);
        public bool Offline { get => false; set => throw new NotSupportedException(); }
        public IWindow Window => throw new NotSupportedException();

        // Nothing is drawn, so focus and size need no work.
        public void Activate() { }
        public void Deactivate() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }
        public void ExecuteScript(string script) => throw new NotSupportedException();
        public void Render(byte[] data) => throw new NotSupportedException();
        public void Render(string html) => throw new NotSupportedException();
        public void Render(string html, string uri, string contentType) => throw new NotSupportedException();

        /// <summary>
        /// INavigation.Go: loads the page later on the UI thread, as an engine does.
        /// </summary>
        public void Go(string url) => m_control.BeginInvoke(new Action<string>(Open), url);

        /// <summary>
        /// INavigation.Reload: Mono's WebBrowser asks for it whenever its form is enabled or
        /// disabled, as around a modal dialog, to repaint; nothing is drawn, so nothing is done.
        /// </summary>
        public void Reload(ReloadOption option)
        {
        }

        private void Open(string url)
        {
            LoadStartedEventArgs started = new LoadStartedEventArgs(url, null);
            LoadStarted?.Invoke(this, started);
            if (started.Cancel)
            {
                return;
            }
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(0, 100));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = m_cookies;
            HtmlDocument page = new HtmlDocument();
            Uri address = request.RequestUri;
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    address = response.ResponseUri;
                    page.Load(response.GetResponseStream());
                }
            }
            catch (WebException e)
            {
                // An error page, as a browser shows one: the site's own, or the failure's message.
                if (e.Response == null)
                {
                    page.LoadHtml("<html><body>" + HttpUtility.HtmlEncode(e.Message) + "</body></html>");
                }
                else
                {
                    page.Load(e.Response.GetResponseStream());
                }
            }
            m_document = Dom.Over<IDocument>(new Document(m_cookies, address, page));
            LoadCommited?.Invoke(this, new LoadCommitedEventArgs(m_document.Url));
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(100, 100));
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(m_document.Url));
        }
    }

    /// <summary>
    /// Hands the calls of a DOM interface on to the like-named public members of a plain object;
    /// those it lacks throw NotSupportedException.
    /// </summary>
    internal class Dom : RealProxy
    {
        private readonly object m_target;

        private Dom(Type type, object target)
            : base(type)
        {
            m_target = target;
        }

        public static T Over<T>(object target) => (T)new Dom(typeof(T), target).GetTransparentProxy();

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            MethodInfo method = m_target.GetType().GetMethod(call.MethodName, (Type[])call.MethodSignature);
            if (method == null)
            {
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
            return new ReturnMessage(method.Invoke(m_target, call.Args), null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// The parsed page (IDocument); its cookies are the engine's, for the page's address.
    /// </summary>
    internal class Document
    {
        private readonly CookieContainer m_cookies;
        private readonly Uri m_address;
        private readonly HtmlDocument m_page;

        public Document(CookieContainer cookies, Uri address, HtmlDocument page)
        {
            m_cookies = cookies;
            m_address = address;
            m_page = page;
        }

        public string Url => m_address.ToString();
        // A cookie set without a path belongs to the page's folder, as in a browser.
        public string Cookie { get => m_cookies.GetCookieHeader(m_address); set => m_cookies.SetCookies(new Uri(m_address, "."), value); }

        public IElement GetElementById(string id)
        {
            HtmlNode node = m_page.GetElementbyId(id);
            return node == null ? null : Dom.Over<IElement>(new Element(node));
        }
    }

    /// <summary>
    /// An element of the parsed page (IElement); attributes are read and written on the page itself.
    /// </summary>
    internal class Element
    {
        private readonly HtmlNode m_node;

        public Element(HtmlNode node)
        {
            m_node = node;
        }

        public string GetAttribute(string name) => m_node.GetAttributeValue(name, string.Empty);
        public void SetAttribute(string name, string value) => m_node.SetAttributeValue(name, value);
    }
}
