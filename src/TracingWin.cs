/*
 * A tool window that shows trace output in a rich text box filling the form. Its constructor swaps
 * every registered Trace listener for one listener, whose events append each message to the box
 * and are marshalled to the UI thread when needed. Disposing the form removes that listener again.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Dalnelio.WebFillerLite.Utilities;

namespace Dalnelio.WebFillerLite.UI
{
    public class TracingWin : KryptonForm
    {
        private IContainer components;
        private RichTextBox txtTrace;
        private OnlineServicesTraceListener listener;

        /// <summary>
        /// Control.Invoke needs a delegate type; this one matches AppendText so a single message
        /// string can be passed.
        /// </summary>
        private delegate void AppendTextDelegate(string text);

        public TracingWin()
        {
            InitializeComponent();
            listener = new OnlineServicesTraceListener("tracer");
            listener.OnTraceEvent += new OnlineServicesTraceListener.TraceEventDelegate(listener_OnTraceEvent);
            // Clearing drops every existing listener, including the default one, so while this
            // window exists trace output goes only to this listener.
            Trace.Listeners.Clear();
            Trace.Listeners.Add(listener);
        }

        private void listener_OnTraceEvent(TraceArgs args)
        {
            // Trace events can arrive on any thread; Invoke runs the append on the UI thread and
            // blocks the caller until it finishes. Before the handle exists there is nothing to invoke on.
            if (txtTrace.InvokeRequired)
            {
                txtTrace.Invoke(new AppendTextDelegate(AppendText), new object[] { args.Message });
            }
            else
            {
                AppendText(args.Message);
            }
        }

        private void AppendText(string text)
        {
            txtTrace.ScrollToCaret();
            txtTrace.AppendText(text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Removing the listener stops later trace events from trying to write to a
                // disposed text box; Dispose removes only this listener and adds none back.
                Trace.Listeners.Remove(listener);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtTrace = new RichTextBox();
            this.SuspendLayout();
            //
            // txtTrace
            //
            this.txtTrace.Dock = DockStyle.Fill;
            this.txtTrace.Location = new Point(0, 0);
            this.txtTrace.Name = "txtTrace";
            this.txtTrace.Size = new Size(464, 473);
            this.txtTrace.TabIndex = 0;
            this.txtTrace.Text = "";
            //
            // TracingWin
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(464, 473);
            this.Controls.Add(this.txtTrace);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TracingWin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "TracingWin";
            this.ResumeLayout(false);
        }
    }
}
