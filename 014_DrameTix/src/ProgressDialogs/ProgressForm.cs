/*
 * Runs one action on a thread-pool thread while the dialog shows a message and a marquee bar, then
 * closes itself. Start stores the message and the action and must come before the form is shown,
 * because OnShown queues DoWork. DoWork runs the action, reports any exception in a message box on
 * the UI thread, and always ends with Complete. Complete sets the shared completed flag and closes
 * the form through Invoke. Until that flag is set, OnFormClosing refuses every close request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ProgressDialogs
{
    class ProgressForm : Form
    {
        MethodInvoker action;
        /// <summary>
        /// Written on the worker thread and read on the UI thread during closing, hence volatile.
        /// </summary>
        volatile bool completed;
        IContainer components;
        Label lbMessage;
        ProgressBar pbProgress;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProgressForm()
        {
            InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Start(string message, MethodInvoker action)
        {
            lbMessage.Text = message;
            this.action = action;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
            // Reset each time the form is shown, so a reused form blocks closing again until its
            // new run finishes.
            completed = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(DoWork));
            base.OnShown(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!completed)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DoWork(object state)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // Catching here stops the exception from escaping the thread-pool thread; the
                // message box shows the full exception text, including the stack trace.
                ShowError(ex);
            }
            finally
            {
                Complete();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Complete()
        {
            // Must be set before CloseForm runs, or OnFormClosing would cancel the close and the
            // dialog would stay open.
            completed = true;
            MethodInvoker mi = new MethodInvoker(CloseForm);
            // Invoke blocks the worker until the form has been closed on the UI thread.
            Invoke(mi);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowError(Exception error)
        {
            MethodInvoker mi = () =>
            {
                MessageBox.Show(this, error.ToString(), ResourceStrings.StringTable.GetResource(6480), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            };
            // Invoke waits until the message box is dismissed, so Complete and the close follow
            // only after the user has read the error.
            Invoke(mi);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        lbMessage = new System.Windows.Forms.Label();
        pbProgress = new System.Windows.Forms.ProgressBar();
        this.SuspendLayout();
        // 
        // lbMessage
        // 
        this.lbMessage.Location = new System.Drawing.Point(16, 16);
        this.lbMessage.Name = ResourceStrings.StringTable.GetResource(1352);
        this.lbMessage.Size = new System.Drawing.Size(385, 23);
        this.lbMessage.TabIndex = 0;
        this.lbMessage.Text = ResourceStrings.StringTable.GetResource(1370);
        this.lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // pbProgress
        // 
        this.pbProgress.Location = new System.Drawing.Point(16, 48);
        this.pbProgress.Name = ResourceStrings.StringTable.GetResource(1382);
        this.pbProgress.Size = new System.Drawing.Size(399, 22);
        this.pbProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        this.pbProgress.TabIndex = 1;
        // 
        // ProgressForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(431, 94);
        this.Controls.Add(this.pbProgress);
        this.Controls.Add(this.lbMessage);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.StringTable.GetResource(1408);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ResourceStrings.StringTable.GetResource(1440);
        this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Runs on the UI thread through Complete; Close raises OnFormClosing, which now lets the
        /// close through.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CloseForm()
        {
            Close();
        }
    }
}
