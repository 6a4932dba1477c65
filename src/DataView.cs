/*
 * Serializes the given request once, at construction, into a read-only, scrollable, unwrapped text
 * box, so later changes to the request do not show.
 */
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Dalnelio.WebFillerLite.Contract;
using Dalnelio.WebFillerLite.Utilities;

namespace Dalnelio.WebFillerLite.UI
{
    /// <summary>
    /// The request as XML, read-only.
    /// </summary>
    public class DataView : KryptonForm
    {
        private TextBox txtData;

        public DataView(Request request)
        {
            InitializeComponent();
            txtData.Text = SerializationHelper.Serialize(request);
        }

        private void InitializeComponent()
        {
            this.txtData = new TextBox();
            this.SuspendLayout();
            //
            // txtData
            //
            this.txtData.Dock = DockStyle.Fill;
            this.txtData.Multiline = true;
            this.txtData.Name = "txtData";
            this.txtData.ReadOnly = true;
            this.txtData.ScrollBars = ScrollBars.Both;
            this.txtData.WordWrap = false;
            //
            // DataView
            //
            this.ClientSize = new Size(464, 473);
            this.Controls.Add(this.txtData);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "DataView";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Request XML";
            this.ResumeLayout(false);
        }
    }
}
