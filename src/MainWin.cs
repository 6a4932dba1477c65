/*
 * Runs the main window that hosts the embedded browser and drives start-up, login and form
 * filling. On start it parses the command-line arguments, loads the request file into the shared
 * static m_request and checks credentials. A login then raises OnLoggedIn, which builds a login
 * URL from the stored settings and request fields and points the browser at it. Each completed
 * page outside the secure area is filled from m_request, and each navigation away from such a page
 * writes values back into it. Window size and position are saved to the settings and restored from
 * them across runs.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using System.IO;
using Dalnelio.WebFillerLite.Utilities;
using Dalnelio.WebFillerLite.UI.Properties;
using Dalnelio.WebFillerLite.Logic;
using Dalnelio.WebFillerLite.Contract;
using System.Web;
namespace Dalnelio.WebFillerLite.UI
{
    public partial class MainWin : KryptonForm
    {
        #region Data Members

        /// <summary>
        /// Shared request, null until OnStart loads it and left null if loading fails. Exposed
        /// through the static Request property.
        /// </summary>
        private static Request m_request;

        #endregion

        #region Constructor

        /// <summary>
        /// Event handlers are attached here, before any application event can fire. They carry the
        /// start-up flow: OnStart leads to CheckCredentials, which raises LoggedIn or LoginFail.
        /// </summary>
        public MainWin()
        {
            //wire up to the required event

            InitializeComponent();

            _Application.OnQuit += new _Application.QuitHandler(_Application_OnQuit);
            _Application.OnLoggedIn += new EventHandler(_Application_OnLoggedIn);
            _Application.OnStart += new _Application.StartHandler(_Application_OnStart);
            _Application.OnLoginFailed += new EventHandler(_Application_OnLoginFailed);

            // Browser events report load progress, page completion (form filling) and navigation
            // (reading values back).
            browser.OnProgressChanged += new Browser.ProgressHandler(browser_OnProgressChanged);
            browser.OnDocumentCompleted += new Browser.DocumentChangedHandler(browser_OnDocumentCompleted);
            browser.OnNavigating += new Browser.DocumentChangedHandler(browser_OnNavigating);
            browser.IsWebBrowserContextMenuEnabled = false;

            // Size and location are restored inside a suspended layout, so the window is laid out
            // once with its final bounds.
            this.SuspendLayout();

            LoadFormSettings();

            this.ResumeLayout();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the request object
        /// </summary>
        public static  Request Request
        {
            // Returns null before OnStart has run, or when the request file could not be loaded.
            get { return MainWin.m_request; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised when the app is started
        /// </summary>
        void _Application_OnStart(string[] args)
        {
            // Saves the bounds restored in the constructor straight away. Width and height below
            // the default size are raised to it when stored.
            SaveFormSettings();

            // Null args skip parsing, leaving ApplicationArguments as they are. On a parse failure
            // DisplayFatalError quits, and the return stops the rest of start-up.
            if (args != null && !Parser.ParseArgumentsWithUsage(args, _Application.ApplicationArguments))
            {
                Error error = new Error();
                error.Description = "Invalid command-line arguments";

                DisplayFatalError(error);
                return;
            }

            // The Debug menu is hidden in the designer and only shown when the debug argument is
            // set.
            if (_Application.ApplicationArguments.Debug)
            {
                miDebug.Visible = true;

                TracingWin tracingWin = new TracingWin();
                tracingWin.Show(this);
            }


            // The browser stays hidden until a page other than the login page finishes loading.
            browser.Hide();

            // LoadRequest has already shown the fatal error and quit when it returns null, so
            // credentials are not checked then.
            m_request = LoadRequest();

            if (m_request != null)
            {
                this.Text = string.IsNullOrEmpty(m_request.BrandingTitle) ? "Skyline Searching" : m_request.BrandingTitle;

                CheckCredentials();
            }


        }

        /// <summary>
        /// A missing file and any other failure get separate error descriptions. Both end in
        /// DisplayFatalError, and null is returned.
        /// </summary>
        private Request LoadRequest()
        {
            try
            {
                return RequestManager.ProcessRequest(_Application.ApplicationArguments.RequestPath);

            }
            catch (FileNotFoundException ex)
            {
                Error error = new Error();
                error.Description = "The request file path is invalid";
                error.Detail = ex.ToString();

                DisplayFatalError(error);
            }
            catch (Exception ex)
            {
                Error error = new Error();
                error.Description = "Invalid request XML";
                error.Detail = string.Format("Path: {0}\r\n\r\n{1}", _Application.ApplicationArguments.RequestPath, ex);

                DisplayFatalError(error);
            }

            return null;
        }

        private void CheckCredentials()
        {
            //check the credentials if exists
            bool storedCredentials = !String.IsNullOrEmpty(_Application.Settings.GetSetting<string>(Preferences.Username)) || !String.IsNullOrEmpty(_Application.Settings.GetSetting<string>(Preferences.Password));
            // storedCredentials is read before argument credentials are copied into settings. In
            // both checks a username or a password alone is enough.
            bool arguedCredentials = !String.IsNullOrEmpty(_Application.ApplicationArguments.Username) || !String.IsNullOrEmpty(_Application.ApplicationArguments.Password);

            if (arguedCredentials)
            {
				// Both values are overwritten together, so an argument giving only a username
				// stores a null password.
				_Application.Settings.SetSetting(Preferences.Username, _Application.ApplicationArguments.Username);
                _Application.Settings.SetSetting(Preferences.Password, _Application.ApplicationArguments.Password);
                _Application.Settings.Save();                
                // stored once, so credentials typed after a failed login are not replaced by them
                _Application.ApplicationArguments.Username = null;
                _Application.ApplicationArguments.Password = null;
            }

            // Credentials are only checked here for being present. A server rejection comes back
            // as Login.aspx and is handled in browser_OnDocumentCompleted.
            if ( storedCredentials  || arguedCredentials)
            {
                _Application.LoggedIn(this, EventArgs.Empty);
            }
            else
            {
                // Raises OnLoginFailed, which opens the credentials dialog.
                _Application.LoginFail(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// called when login failed
        /// </summary>
        void _Application_OnLoginFailed(object sender, EventArgs e)
        {
            // On OK the check runs again. The argument credentials were cleared on the first pass,
            // so only stored settings are used. Cancel quits the application.
            using (Credentials credentials = new Credentials())
            {
                credentials.Location = GetOpenWindowCoordinates(credentials.Size);
                if (credentials.ShowDialog(this) == DialogResult.OK)
                {
                    CheckCredentials();
                }
                else
                {
                    _Application.Quit();
                }
            }
        }

        /// <summary>
        /// Raised when a user has logged in
        /// </summary>
        void _Application_OnLoggedIn(object sender, EventArgs e)
        {
            // The Test argument switches the base address to TestHostUrl.
            string formUrl = ConfigurationManager.AppSettings["HostUrl"];
            if (_Application.ApplicationArguments.Test)
            {
                formUrl = ConfigurationManager.AppSettings["TestHostUrl"];
            }
            lblUser.Text = _Application.Settings.GetSetting<string>(Preferences.Username);

            // Without an entry point, a client reference becomes the orders page. The result is
            // kept in m_request, so later re-logins reuse it. A reference "A B" gives
            // "SecurePages/MyOrders.aspx?clientRef=A+B".
            if (String.IsNullOrEmpty(m_request.EntryPoint) && !String.IsNullOrEmpty(m_request.ClientReference))
            {
                m_request.EntryPoint = String.Format("SecurePages/MyOrders.aspx?clientRef={0}",HttpUtility.UrlEncode(m_request.ClientReference));
            }
            string entryPoint = String.IsNullOrEmpty(m_request.EntryPoint) ? "" : m_request.EntryPoint;
            // The whole entry point is encoded again so it travels as one query value.
            // "SecurePages/MyOrders.aspx?clientRef=A+B" becomes
            // "SecurePages%2fMyOrders.aspx%3fclientRef%3dA%2bB".
            entryPoint = HttpUtility.UrlEncode(entryPoint);
            string loginUrlFormat =
                formUrl +
                "/Login.ashx?Username={0}&Password={1}&EntryPoint={2}&RetailerReference={3}";
            // Every query value is URL-encoded. A missing retailer reference is sent as an empty
            // value.
            string loginUrl = String.Format(loginUrlFormat, HttpUtility.UrlEncode(_Application.Settings.GetSetting<string>(Preferences.Username)), HttpUtility.UrlEncode(_Application.Settings.GetSetting<string>(Preferences.Password)), entryPoint, string.IsNullOrEmpty(m_request.RetailerReference)?"":HttpUtility.UrlEncode(m_request.RetailerReference));

            browser.HostUrl = formUrl;


            // Cookie counts are filled in before navigation begins.
            SetCookies(browser);
            browser.Navigate(loginUrl);
        }

        /// <summary>
        /// Only the first property detail is counted, and a null Vendors, Purchasers or Proprietors
        /// list gives "0". A null Individuals, Organisations or BatchTitleReferences list writes no
        /// cookie, so any earlier value stays.
        /// </summary>
        private void SetCookies(Browser b)
        {
            if (m_request != null)
            {
                //update the summary information for the cookies
                // we need this information client side
                if (m_request.PropertyDetails != null && m_request.PropertyDetails.Count >0)
                {
                    SetCookieValue(b, "Vendors", m_request.PropertyDetails[0].Vendors == null ? "0" : m_request.PropertyDetails[0].Vendors.Count.ToString());
                    SetCookieValue(b, "Purchasers", m_request.PropertyDetails[0].Purchasers == null ? "0" : m_request.PropertyDetails[0].Purchasers.Count.ToString());
                    SetCookieValue(b, "Proprietors", m_request.PropertyDetails[0].Proprietors == null ? "0" : m_request.PropertyDetails[0].Proprietors.Count.ToString());
                }
                if (m_request.Individuals != null)
                {
                    SetCookieValue(b, "Individuals", m_request.Individuals == null ? "0" : m_request.Individuals.Count.ToString());
                }
                if (m_request.Organisations != null)
                {
                    SetCookieValue(b, "Organisations", m_request.Organisations == null ? "0" : m_request.Organisations.Count.ToString());
                }

                if (m_request.BatchTitleReferences !=null)
                {
                    SetCookieValue(b, "BatchTitleReferences", m_request.BatchTitleReferences == null ? "0" : m_request.BatchTitleReferences.Count.ToString());
                }

            }
        }

        /// <summary>
        /// Checks for the name first, so repeated logins replace a value instead of adding the same
        /// name twice.
        /// </summary>
        private void SetCookieValue(Browser b, string name, string value)
        {
            if (b.Cookies.ContainsKey(name))
            {
                b.Cookies[name] = value;
            }
            else
            {
                b.Cookies.Add(name, value);
            }
        }

        /// <summary>
        /// Raised whenever the progress has changed
        /// </summary>
        void browser_OnProgressChanged(int progress)
        {
            // The designer leaves the bar at its default range of 0 to 100, so progress has to
            // fall inside it.
            pbBrowserProgess.Value = progress;
        }

        /// <summary>
        /// Called before before navigating away from the current page
        /// </summary>
        /// <param name="url"></param>
        void browser_OnNavigating(HtmlDocument document, Uri url)
        {
            //make sure the user isn't viewing their orders
            //we don't want to send back anything if he's viewing the orders like a normal search
            if (url.ToString().Contains("/SecurePages/") == false)
            {
                //when browser is about to navigate away they where an order or cancelling an order
                //update the xml
                FieldMappings.UpdateReference(document, m_request);
            }

        }

        /// <summary>
        /// Raised when the document has been available
        /// </summary>
        void browser_OnDocumentCompleted(HtmlDocument document, Uri url)
        {
            // Landing on Login.aspx means the server rejected the credentials. LoginFail reopens
            // the credentials dialog, so the user can retry until they cancel.
            if (url.ToString().Contains("Login.aspx"))
            {
                browser.Hide();

                MessageDialog.ShowDialog(this, "Invalid Username/Password", "Invalid Username/Password", "Your username and/or password is incorrect", null, "OK", MessageDialog.DialogIcon.Error);
                _Application.LoginFail(this, null);
            }
            else
            {
                browser.Show();

                //make sure the user isn't viewing their orders
                //we don't want to send back anything if he's viewing the orders like a normal search
                if (url.ToString().Contains("/SecurePages/") == false)
                {
                    //add the selcted/modified information to the web page
                    FieldMappings.PopulateFormValues(document, m_request);
                }
            }
        }

        /// <summary>
        /// Load the form's previous settings
        /// </summary>
        private void LoadFormSettings()
        {
            // Maximized bounds are limited to the primary screen's working area. A stored
            // maximized state sets these bounds without changing WindowState.
            this.MaximizedBounds = new Rectangle(0, 0, Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);

            if (_Application.Settings.GetSetting<FormWindowState>(Preferences.WindowState) != FormWindowState.Maximized)
            {
                int width = this.Width;
                int height = this.Height;

                // A stored width or height of zero or less keeps the designer size.
                int value = _Application.Settings.GetSetting<int>(Preferences.WindowWidth);
                if (value > 0)
                {
                    width = value;
                }

                value = _Application.Settings.GetSetting<int>(Preferences.WindowHeight);
                if (value > 0)
                {
                    height = value;
                }


                // If either side is below the default, both sides are reset. With a 1080x758
                // default, a stored 900x800 becomes 1080x758.
                if (width < Properties.Settings.Default.DefaultWindowsSize.Width || height < Properties.Settings.Default.DefaultWindowsSize.Height)
                {
                    width = Properties.Settings.Default.DefaultWindowsSize.Width;
                    height = Properties.Settings.Default.DefaultWindowsSize.Height;
                }

                int xPos = _Application.Settings.GetSetting<int>(Preferences.WindowPositionX);
                int yPos = _Application.Settings.GetSetting<int>(Preferences.WindowPositionY);

                this.Size = new Size(width, height);

                // A position of (0,0) counts as never saved and centres the window. The designer
                // sets StartPosition to Manual, so any other stored Location is used as given.
                if (xPos == 0 && yPos == 0)
                {
                    this.CenterToScreen();

                }
                else
                {
                    this.Location = new Point(xPos, yPos);
                }
            }
            else
            {
                this.SetBounds(0, 0, this.MaximizedBounds.Width, this.MaximizedBounds.Height);
            }
        }

        /// <summary>
        /// A maximized window saves only its state, so the last normal size and position stay
        /// stored for the next run.
        /// </summary>
        private void SaveFormSettings()
        {
            _Application.Settings.SetSetting(Preferences.WindowState, this.WindowState);

            if (this.WindowState != FormWindowState.Maximized)
            {
                _Application.Settings.SetSetting(Preferences.WindowWidth, this.Width < Properties.Settings.Default.DefaultWindowsSize.Width ? Properties.Settings.Default.DefaultWindowsSize.Width : this.Width);
                _Application.Settings.SetSetting(Preferences.WindowHeight, this.Height < Properties.Settings.Default.DefaultWindowsSize.Height ? Properties.Settings.Default.DefaultWindowsSize.Height : this.Height);
                _Application.Settings.SetSetting(Preferences.WindowPositionX, this.Location.X);
                _Application.Settings.SetSetting(Preferences.WindowPositionY, this.Location.Y);
            }

            _Application.Settings.Save();
        }

        /// <summary>
        /// Raised when the quit command is issued
        /// </summary>
        void _Application_OnQuit()
        {
            // Closing raises FormClosing, which saves the window settings before exit.
            this.Close();
        }

        /// <summary>
        /// Gets the coordinates to open the window for the wanted size
        /// </summary>
        /// <param name="windowSize"></param>
        /// <returns></returns>
        public Point GetOpenWindowCoordinates(Size windowSize)
        {
            // Centres a window of the given size over this one, using integer division. With this
            // window at (100,50) sized 1080x758 and a 400x300 dialog, the result is (440,279). A
            // dialog larger than this window gives negative offsets.
            int positionWidth = 0;
            int positionHeight = 0;

            positionWidth = (this.Size.Width - windowSize.Width) / 2;
            positionHeight = (this.Size.Height - windowSize.Height) / 2;

            return new Point(positionWidth + this.Location.X, positionHeight + this.Location.Y);
        }
        #endregion

        private void MainWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the one caused by _Application.Quit through OnQuit.
            SaveFormSettings();
        }



        /// <summary>
        /// Display a MessageDialog() and then exit the application
        /// </summary>
        /// <param name="error"></param>
        private void DisplayFatalError(Error error)
        {
            // Error.xml in the startup folder is overwritten on each fatal error and written
            // before the dialog is shown.
            string errorFile = Path.Combine(Application.StartupPath, "Error.xml");

            File.WriteAllText(errorFile, SerializationHelper.Serialize(error));

            MessageDialog.ShowDialog(this, "WebFiller - Fatal Error", "A Fatal error has occured. The application will now close.", error, "", "Ok", MessageDialog.DialogIcon.Error);
            
            // Quit raises OnQuit, which closes this form.
            _Application.Quit();
        }

        #region Event Handlers

        private void miExit_Click(object sender, EventArgs e)
        {
            _Application.Quit();
        }

        private void miOptions_Click(object sender, EventArgs e)
        {
            // A username or password change in the dialog re-runs the login through
            // OnChangeUsernamePassword.
            using (Credentials credentials = new Credentials())
            {
                credentials.OnChangeUsernamePassword += new EventHandler(OnChangeUsernamePassword);
                credentials.Location = GetOpenWindowCoordinates(credentials.Size);
                credentials.ShowDialog(this);
            }
        }

        /// <summary>
        /// Raises LoggedIn again, so OnLoggedIn rebuilds the login URL from the current stored
        /// settings and navigates to it.
        /// </summary>
        void OnChangeUsernamePassword(object sender, EventArgs e)
        {
            // "re-login"
            _Application.LoggedIn(sender, e);
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            using (About about = new About())
            {
                about.ShowDialog(this);
            }
        }


        private void miViewXml_Click(object sender, EventArgs e)
        {
            // When no request has been loaded, an empty Request is shown instead of null.
            DataView dataView = new DataView(m_request == null ? new Request() : m_request);

            dataView.Show(this);
        }

        private void miOpenTrace_Click(object sender, EventArgs e)
        {
            // Each click opens a new trace window owned by this form. It is shown modeless, like
            // the one opened at start-up in debug mode.
            TracingWin tracingWin = new TracingWin();
            tracingWin.Show(this);
        }

        private void browser_Load(object sender, EventArgs e)
        {
        }


        #endregion

        
    }
}
