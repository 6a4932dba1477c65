/*
 * Both public ShowDialog overloads lead to ShowMessage, which builds a fresh dialog and fills in
 * the heading, message, detail and button texts. It hides each part whose text is null or empty,
 * shows the dialog modally over the owner and disposes it on return. The Error overload takes the
 * message from Description and the detail box from Detail.
 */
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Dalnelio.WebFillerLite.Contract;

namespace Dalnelio.WebFillerLite.UI
{
    /// <summary>
    /// A message with a heading, an icon, an optional detail box and up to two buttons; a button
    /// shows only when it has text.
    /// </summary>
    public class MessageDialog : KryptonForm
    {
        public enum DialogIcon
        {
            Error
        }

        private PictureBox picIcon;
        private Label lblHeading;
        private Label lblMessage;
        private TextBox txtDetail;
        private Button btnOk;
        private Button btnCancel;

        public MessageDialog()
        {
            InitializeComponent();
        }

        public static DialogResult ShowDialog(IWin32Window owner, string title, string heading, string message, string cancelText, string okText, DialogIcon icon)
        {
            return ShowMessage(owner, title, heading, message, null, cancelText, okText, icon);
        }

        public static DialogResult ShowDialog(IWin32Window owner, string title, string heading, Error error, string cancelText, string okText, DialogIcon icon)
        {
            // error must not be null, since its fields are read before any dialog exists.
            return ShowMessage(owner, title, heading, error.Description, error.Detail, cancelText, okText, icon);
        }

        private static DialogResult ShowMessage(IWin32Window owner, string title, string heading, string message, string detail, string cancelText, string okText, DialogIcon icon)
        {
            using (MessageDialog dialog = new MessageDialog())
            {
                dialog.Text = title;
                dialog.lblHeading.Text = heading;
                dialog.lblMessage.Text = message;
                dialog.txtDetail.Text = detail;
                dialog.txtDetail.Visible = !string.IsNullOrEmpty(detail);
                dialog.btnOk.Text = okText;
                // For example, a null cancelText with okText "OK" leaves one visible OK button,
                // which returns DialogResult.OK.
                dialog.btnOk.Visible = !string.IsNullOrEmpty(okText);
                dialog.btnCancel.Text = cancelText;
                dialog.btnCancel.Visible = !string.IsNullOrEmpty(cancelText);
                // DialogIcon has the one member Error.
                dialog.picIcon.Image = SystemIcons.Error.ToBitmap();
                // The result is the clicked button's DialogResult, set in InitializeComponent, and
                // the using block disposes the dialog once it closes.
                return dialog.ShowDialog(owner);
            }
        }

        private void InitializeComponent()
        {
            this.picIcon = new PictureBox();
            this.lblHeading = new Label();
            this.lblMessage = new Label();
            this.txtDetail = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // picIcon
            //
            this.picIcon.Location = new Point(12, 12);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new Size(32, 32);
            //
            // lblHeading
            //
            this.lblHeading.Font = new Font(this.Font, FontStyle.Bold);
            this.lblHeading.Location = new Point(56, 12);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new Size(360, 20);
            //
            // lblMessage
            //
            this.lblMessage.Location = new Point(56, 36);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(360, 40);
            //
            // txtDetail
            //
            this.txtDetail.Location = new Point(12, 80);
            this.txtDetail.Multiline = true;
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = ScrollBars.Vertical;
            this.txtDetail.Size = new Size(404, 120);
            //
            // btnOk
            //
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(260, 210);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(341, 210);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            //
            // MessageDialog
            //
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(428, 245);
            this.Controls.AddRange(new Control[] { this.picIcon, this.lblHeading, this.lblMessage, this.txtDetail, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
