/*
 * Shows a fixed-size modal dialog whose label is filled after the designer layout with the product
 * name, a line break and the version; OK closes it through its dialog result.
 */
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dalnelio.WebFillerLite.UI
{
    /// <summary>
    /// The program's product name and version.
    /// </summary>
    public class About : KryptonForm
    {
        private Label lblProduct;
        private Button btnOk;

        public About()
        {
            InitializeComponent();
            lblProduct.Text = string.Format("{0}{1}Version {2}", Application.ProductName, System.Environment.NewLine, Application.ProductVersion);
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            //
            // lblProduct
            //
            this.lblProduct.Location = new Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new Size(268, 40);
            //
            // btnOk
            //
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(205, 60);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            //
            // About
            //
            this.AcceptButton = this.btnOk;
            this.ClientSize = new Size(292, 95);
            this.Controls.AddRange(new Control[] { this.lblProduct, this.btnOk });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
