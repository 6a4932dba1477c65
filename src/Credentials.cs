/*
 * Loads the stored user name and password into the boxes and remembers that loaded pair. On OK it
 * writes both back, saves the settings file, and only then compares the boxes with the remembered
 * pair to decide whether to raise the change event, before closing with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dalnelio.WebFillerLite.UI
{
    /// <summary>
    /// Edits the stored user name and password; OK stores them, the password encrypted.
    /// </summary>
    public class Credentials : KryptonForm
    {
        private Label lblUsername;
        private Label lblPassword;
        private TextBox txtUsername;
        private TextBox txtPassword;
        private Button btnOk;
        private Button btnCancel;
        private string m_username;
        private string m_password;

        /// <summary>
        /// Raised on OK when the user name or the password has changed.
        /// </summary>
        public event EventHandler OnChangeUsernamePassword;

        public Credentials()
        {
            InitializeComponent();
            txtUsername.Text = _Application.Settings.GetSetting<string>(Preferences.Username);
            txtPassword.Text = _Application.Settings.GetSetting<string>(Preferences.Password);
            // The pair is kept so that OK can tell whether anything was edited; a missing setting
            // reads as null, which the text box turns into empty text.
            m_username = txtUsername.Text;
            m_password = txtPassword.Text;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            _Application.Settings.SetSetting(Preferences.Username, txtUsername.Text);
            _Application.Settings.SetSetting(Preferences.Password, txtPassword.Text, true);
            _Application.Settings.Save();

            // The settings are saved even when nothing changed; only a differing user name or
            // password raises the event.
            if ((txtUsername.Text != m_username || txtPassword.Text != m_password) && OnChangeUsernamePassword != null)
            {
                OnChangeUsernamePassword(this, EventArgs.Empty);
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblUsername = new Label();
            this.lblPassword = new Label();
            this.txtUsername = new TextBox();
            this.txtPassword = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblUsername
            //
            this.lblUsername.Location = new Point(12, 15);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new Size(80, 20);
            this.lblUsername.Text = "User name:";
            //
            // lblPassword
            //
            this.lblPassword.Location = new Point(12, 45);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(80, 20);
            this.lblPassword.Text = "Password:";
            //
            // txtUsername
            //
            this.txtUsername.Location = new Point(100, 12);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new Size(200, 20);
            //
            // txtPassword
            //
            this.txtPassword.Location = new Point(100, 42);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(200, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            //
            // btnOk
            //
            this.btnOk.Location = new Point(144, 78);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(225, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            //
            // Credentials
            //
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(312, 113);
            this.Controls.AddRange(new Control[] { this.lblUsername, this.lblPassword, this.txtUsername, this.txtPassword, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Credentials";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Configuration";
            this.ResumeLayout(false);
        }
    }
}
