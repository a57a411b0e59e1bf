/*
 * Shows a prompt with Start and Cancel buttons and a progress bar, and runs a caller-supplied
 * callback on a background worker. Loading the form starts the worker. Unless autoStart is set,
 * the worker waits on an event until a click sets a flag and signals it. Start runs the callback
 * with the dialog itself, Cancel ends with Cancel without running it, and completion hides and
 * disposes the form.
 */
using System;
using System.Threading;
using System.Windows.Forms;


namespace solrilin.locators.common.ui
{
    public class ProgressDialog : Form
    {
        #region Public interface -----
        public delegate void ProgressDialogDelegate(ProgressDialog dialog);
        /// <summary>
        /// With autoStart true both buttons are disabled at once, and the worker skips the wait and
        /// calls the callback as soon as the form loads.
        /// </summary>
        public ProgressDialog(ProgressDialogDelegate callback, string message, bool autoStart)
        {
            _callback = callback;
            _sync = new AutoResetEvent(false);
            _autoStart = autoStart;
            _startButtonPressed = false;
            _cancelButtonPressed = false;
            InitializeComponent();
            _promptLabel.Text = message;
            if (autoStart)
            {
                disableInteraction();
                _progressBar.Style = ProgressBarStyle.Marquee;
            }
        }

        /// <summary>
        /// Only Start is disabled, so Cancel still lets the user end the wait without running the
        /// callback.
        /// </summary>
        public void displayOnlyCancel(string message)
        {
            _startButton.Enabled = false;
            _promptLabel.Text = message;
        }
        #endregion

        #region Private Members -----
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this.progressDialogWorker = new System.ComponentModel.BackgroundWorker();
            this._promptLabel = new System.Windows.Forms.Label();
            this._cancelButton = new System.Windows.Forms.Button();
            this._startButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this._progressBar.Location = new System.Drawing.Point(12, 25);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(320, 20);
            this._progressBar.Step = 5;
            this._progressBar.TabIndex = 0;
            this._progressBar.TabStop = false;
            this._progressBar.UseWaitCursor = true;

            this.progressDialogWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.progressDialogWorker_DoWork);
            this.progressDialogWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.progressDialogWorker_RunWorkerCompleted);

            this._promptLabel.AutoSize = true;
            this._promptLabel.Location = new System.Drawing.Point(12, 6);
            this._promptLabel.Name = "_promptLabel";
            this._promptLabel.Size = new System.Drawing.Size(217, 13);
            this._promptLabel.TabIndex = 1;
            this._promptLabel.Text = "To begin the firmware upgrade, press \"Start\"";

            this._cancelButton.Location = new System.Drawing.Point(256, 52);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);

            this._startButton.Location = new System.Drawing.Point(175, 52);
            this._startButton.Name = "_startButton";
            this._startButton.Size = new System.Drawing.Size(75, 23);
            this._startButton.TabIndex = 3;
            this._startButton.Text = "Start";
            this._startButton.UseVisualStyleBackColor = true;
            this._startButton.Click += new System.EventHandler(this._startButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 85);
            this.ControlBox = false;
            this.Controls.Add(this._startButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._promptLabel);
            this.Controls.Add(this._progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ProgressDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Firmware Upgrade";
            this.Load += new System.EventHandler(this.ProgressDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ProgressDialogDelegate _callback;
        /// <summary>
        /// Created unsignaled, so the worker blocks until a click.
        /// </summary>
        private AutoResetEvent _sync;
        private bool _autoStart;
        /// <summary>
        /// Set by the click handlers on the UI thread and read by DoWork on the worker thread.
        /// </summary>
        private bool _startButtonPressed;
        private bool _cancelButtonPressed;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar _progressBar;
        private System.ComponentModel.BackgroundWorker progressDialogWorker;
        private System.Windows.Forms.Label _promptLabel;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _startButton;

        private void ProgressDialog_Load(object sender, System.EventArgs e)
        {
            progressDialogWorker.RunWorkerAsync();
        }

        private void progressDialogWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (!_autoStart)
            {
                // Both flags are re-checked after each wake, so the worker leaves the wait only
                // once a click has set one.
                while (!_startButtonPressed && !_cancelButtonPressed)
                {
                    _sync.WaitOne();
                }
                if (_cancelButtonPressed)
                {
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }
            }
            // Runs on the worker thread; an exception thrown here reaches RunWorkerCompleted as
            // e.Error.
            _callback(this);
        }

        private void progressDialogWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the task or a cancel. The form is disposed here, so it
            // cannot be shown again. A task that threw is reported and ends as Abort.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
            Hide();
            Dispose();
        }

        private void disableInteraction()
        {
            _startButton.Enabled = false;
            _cancelButton.Enabled = false;
        }

        private void _startButton_Click(object sender, System.EventArgs e)
        {
            // Disabling both buttons means only the first click takes effect.
            disableInteraction();
            _progressBar.Style = ProgressBarStyle.Marquee;
            // The flag is set before the signal, so the woken worker sees it when it re-checks.
            _startButtonPressed = true;
            _sync.Set();
        }

        private void _cancelButton_Click(object sender, System.EventArgs e)
        {
            disableInteraction();
            _cancelButtonPressed = true;
            _sync.Set();
        }
        #endregion
    }
}
