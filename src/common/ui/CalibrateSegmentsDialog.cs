/*
 * Runs a timer-driven calibration exchange with a LightningProcessor. Clicking Calibrate sends the
 * two bank segment counts. The reply handler then either finishes at once, when both counts are
 * zero, or starts calibration. After the device accepts, each tick adds elapsed time, and every
 * second a results query is sent until a "=CAL," reply arrives. In manufacturing mode that reply
 * is parsed and checked to show PASS or FAIL. Every tick also forwards elapsed time to the
 * processor's StateProcess. The handlers and the tick share _state and _stateTimer to track the
 * current step and to enforce timeouts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using solrilin.locators.lightning.hardware;
using solrilin.locators.common.hardware;

namespace solrilin.locators.common.ui
{
    public class CalibrateSegmentsDialog : Form
    {
        /// <summary>
        /// Used as the progress bar maximum, with one step per second of waiting for results.
        /// </summary>
        private const int TypicalCalibrateTime = 24;

        private IContainer components = null;
        private Label _infoLabel;
        private Button _calButton;
        private Button _closeButton;
        private ProgressBar _progressBar;
        private Label _passFailLabel;
        private TextBox _statusLabel;
        private Label _b0SegLabel;
        private Label _b1SegLabel;
        private TextBox _b0SegTextBox;
        private TextBox _b1SegTextBox;
        private GroupBox _segGroupBox;
        private LightningProcessor _lightningProcessor;
        /// <summary>
        /// A Windows Forms timer, so ticks run on the UI thread that owns the controls.
        /// </summary>
        private Timer _timer = new Timer();
        private CalStates _state;
        /// <summary>
        /// Milliseconds spent in the current state, grown by 100 per tick and zeroed on each
        /// transition.
        /// </summary>
        private int _stateTimer;
        /// <summary>
        /// Turns on the pass/fail check of the results and widens the dialog.
        /// </summary>
        private bool _manufacturing;

        private enum CalStates
        {
            Reset = 0,
            SendSegCounts,
            WaitSegCountsOK,
            SendCal,
            WaitOK,
            WaitCalResults,
            Done
        }

        /// <summary>
        /// Ticks every 100 ms, but the timer only starts when the dialog is shown.
        /// </summary>
        public CalibrateSegmentsDialog()
        {
            InitializeComponent();

            _timer.Interval = 100;
            _timer.Tick += new EventHandler(_timer_Tick);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CalibrateSegmentsDialog));
            _infoLabel = new Label();
            _calButton = new Button();
            _closeButton = new Button();
            _progressBar = new ProgressBar();
            _passFailLabel = new Label();
            _statusLabel = new TextBox();
            _b0SegLabel = new Label();
            _b1SegLabel = new Label();
            _b0SegTextBox = new TextBox();
            _b1SegTextBox = new TextBox();
            _segGroupBox = new GroupBox();
            _segGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _infoLabel
            // 
            _infoLabel.AutoSize = true;
            _infoLabel.Location = new Point(9, 9);
            _infoLabel.Name = "_infoLabel";
            _infoLabel.Size = new Size(271, 91);
            _infoLabel.TabIndex = 0;
            _infoLabel.Text = resources.GetString("_infoLabel.Text");
            // 
            // _calButton
            // 
            _calButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _calButton.Location = new Point(114, 208);
            _calButton.Name = "_calButton";
            _calButton.Size = new Size(80, 30);
            _calButton.TabIndex = 9;
            _calButton.Text = "Calibrate";
            _calButton.UseVisualStyleBackColor = true;
            _calButton.Click += new EventHandler(_calButton_Click);
            // 
            // _closeButton
            // 
            _closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _closeButton.DialogResult = DialogResult.Cancel;
            _closeButton.Location = new Point(197, 208);
            _closeButton.Name = "_closeButton";
            _closeButton.Size = new Size(80, 30);
            _closeButton.TabIndex = 10;
            _closeButton.Text = "Close";
            _closeButton.UseVisualStyleBackColor = true;
            // 
            // _progressBar
            // 
            _progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _progressBar.Location = new Point(12, 165);
            _progressBar.Name = "_progressBar";
            _progressBar.Size = new Size(266, 23);
            _progressBar.TabIndex = 6;
            // 
            // _passFailLabel
            // 
            _passFailLabel.AutoSize = true;
            _passFailLabel.Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            _passFailLabel.ForeColor = Color.Green;
            _passFailLabel.Location = new Point(6, 208);
            _passFailLabel.Name = "_passFailLabel";
            _passFailLabel.Size = new Size(102, 37);
            _passFailLabel.TabIndex = 8;
            _passFailLabel.Text = "PASS";
            _passFailLabel.Visible = false;
            // 
            // _statusLabel
            // 
            _statusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _statusLabel.BackColor = SystemColors.Control;
            _statusLabel.BorderStyle = BorderStyle.None;
            _statusLabel.Location = new Point(12, 194);
            _statusLabel.Name = "_statusLabel";
            _statusLabel.ReadOnly = true;
            _statusLabel.Size = new Size(266, 13);
            _statusLabel.TabIndex = 7;
            _statusLabel.TabStop = false;
            _statusLabel.Text = "<status>";
            _statusLabel.WordWrap = false;
            // 
            // _b0SegLabel
            // 
            _b0SegLabel.AutoSize = true;
            _b0SegLabel.Location = new Point(6, 22);
            _b0SegLabel.Name = "_b0SegLabel";
            _b0SegLabel.Size = new Size(44, 13);
            _b0SegLabel.TabIndex = 2;
            _b0SegLabel.Text = "Bank 1:";
            // 
            // _b1SegLabel
            // 
            _b1SegLabel.AutoSize = true;
            _b1SegLabel.Location = new Point(142, 22);
            _b1SegLabel.Name = "_b1SegLabel";
            _b1SegLabel.Size = new Size(44, 13);
            _b1SegLabel.TabIndex = 4;
            _b1SegLabel.Text = "Bank 2:";
            // 
            // _b0SegTextBox
            // 
            _b0SegTextBox.Location = new Point(56, 19);
            _b0SegTextBox.MaxLength = 2;
            _b0SegTextBox.Name = "_b0SegTextBox";
            _b0SegTextBox.Size = new Size(20, 20);
            _b0SegTextBox.TabIndex = 3;
            _b0SegTextBox.Text = "5";
            _b0SegTextBox.KeyPress += new KeyPressEventHandler(_bSegTextBox_KeyPress);
            // 
            // _b1SegTextBox
            // 
            _b1SegTextBox.Location = new Point(192, 19);
            _b1SegTextBox.MaxLength = 2;
            _b1SegTextBox.Name = "_b1SegTextBox";
            _b1SegTextBox.Size = new Size(20, 20);
            _b1SegTextBox.TabIndex = 5;
            _b1SegTextBox.Text = "5";
            _b1SegTextBox.KeyPress += new KeyPressEventHandler(_bSegTextBox_KeyPress);
            // 
            // _segGroupBox
            // 
            _segGroupBox.Controls.Add(_b1SegLabel);
            _segGroupBox.Controls.Add(_b1SegTextBox);
            _segGroupBox.Controls.Add(_b0SegLabel);
            _segGroupBox.Controls.Add(_b0SegTextBox);
            _segGroupBox.Location = new Point(12, 112);
            _segGroupBox.Name = "_segGroupBox";
            _segGroupBox.Size = new Size(265, 47);
            _segGroupBox.TabIndex = 1;
            _segGroupBox.TabStop = false;
            _segGroupBox.Text = "Segment Counts";
            // 
            // CalibrateSegmentsDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = _closeButton;
            this.ClientSize = new Size(289, 247);
            this.ControlBox = false;
            this.Controls.Add(_segGroupBox);
            this.Controls.Add(_statusLabel);
            this.Controls.Add(_passFailLabel);
            this.Controls.Add(_progressBar);
            this.Controls.Add(_closeButton);
            this.Controls.Add(_calButton);
            this.Controls.Add(_infoLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(305, 285);
            this.Name = "CalibrateSegmentsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calibrate Segment Counts";
            this.FormClosed += new FormClosedEventHandler(CalibrateSegmentsDialog_FormClosed);
            this.Shown += new EventHandler(CalibrateSegmentsDialog_Shown);
            _segGroupBox.ResumeLayout(false);
            _segGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// While this or its Info is null, each tick just forces the state back to Reset.
        /// </summary>
        public LightningProcessor NeonProc
        {
            get { return _lightningProcessor; }
            set { _lightningProcessor = value; }
        }

        public bool Manufacturing
        {
            get { return _manufacturing; }
            set { _manufacturing = value; }
        }

        private void CalibrateSegmentsDialog_Shown(object sender, EventArgs e)
        {
            _statusLabel.Text = String.Empty;

            _progressBar.Maximum = TypicalCalibrateTime;

            _timer.Enabled = true;

            if (_manufacturing)
            {
                this.Width += 200;
            }
        }

        /// <summary>
        /// Stops ticks so nothing keeps driving the processor after the dialog closes.
        /// </summary>
        private void CalibrateSegmentsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            _timer.Enabled = false;
        }

        /// <summary>
        /// Handles the reply to SetSegments. Any reply other than "OK", with null meaning no reply,
        /// ends the run and re-enables both buttons.
        /// </summary>
        private void _setSegHandler(string response)
        {
            if (response == @"OK")
            {
                // Both banks at zero means there is nothing to calibrate, so the run ends here
                // with a full bar and StartCal is never sent.
                if (int.Parse(_b0SegTextBox.Text) == 0 && int.Parse(_b1SegTextBox.Text) == 0)
                {
                    _statusLabel.Text = "Calibration complete";
                    _progressBar.Value = _progressBar.Maximum;
                    _state = CalStates.Reset;
                    _closeButton.Enabled = true;
                }
                else
                {
                    _lightningProcessor.StartCal(new ResponseHandler(_startCalHandler));
                    _state = CalStates.WaitOK;
                    _stateTimer = 0;
                }
            }
            else
            {
                if (response == null)
                {
                    _statusLabel.Text = @"Timeout error";
                }
                else if (response != @"OK")
                {
                    _statusLabel.Text = @"Error: " + response;
                }
                _state = CalStates.Reset;
                _progressBar.Value = 0;
                _calButton.Enabled = true;
                _closeButton.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the reply to StartCal. On "OK" the timer is zeroed, so the first results query
        /// goes out one second later.
        /// </summary>
        private void _startCalHandler(string response)
        {
            if (response == @"OK")
            {
                _statusLabel.Text = @"Calibration in progress...";
                _state = CalStates.WaitCalResults;
                _stateTimer = 0;
            }
            else
            {
                if (response == null)
                {
                    _statusLabel.Text = @"Timeout error";
                }
                else if (response == @"E,20")
                {
                    _statusLabel.Text = @"Error: Power supply not connected";
                }
                else if (response != @"OK")
                {
                    _statusLabel.Text = @"Error: " + response;
                }
                _state = CalStates.Reset;
                _progressBar.Value = 0;
                _calButton.Enabled = true;
                _closeButton.Enabled = true;
            }
        }

        /// <summary>
        /// Handles each results query reply. "OK" and a bare "=CAL" change nothing, so the state
        /// stays WaitCalResults and the next tick queries again; any other reply that starts with
        /// neither "E," nor "=CAL," is also ignored.
        /// </summary>
        private void _queryCalHandler(string response)
        {
            if (response == null)
            {
                _statusLabel.Text = @"Timeout error";
                _state = CalStates.Reset;
                _calButton.Enabled = true;
                _closeButton.Enabled = true;
            }
            else if (response != @"OK" && response != @"=CAL")
            {
                if (response.StartsWith("E,"))
                {
                    _statusLabel.Text = @"Error: " + response;
                    _state = CalStates.Reset;
                    _calButton.Enabled = true;
                    _closeButton.Enabled = true;
                }
                else if (response.StartsWith("=CAL,"))
                {
                    if (_manufacturing)
                    {
                        bool fail = false;

                        try
                        {
                            // The reply is "=CAL" followed by two values per clock, bank 1 then
                            // bank 2. Clock i is at S[2i+1] and S[2i+2], so clock 3 reads S[7] and
                            // S[8], and 10 clocks need 21 fields.
                            string[] S = response.Split(new char[] { ',' });
                            if (S.Length >= 21)
                            {
                                const int NBanks = 2;
                                const int NClocks = 10;

                                int[,] T = new int[NBanks, NClocks];

                                for (int i = 0; i < NClocks; ++i)
                                {
                                    T[0, i] = int.Parse(S[i * NBanks + 1]);
                                    T[1, i] = int.Parse(S[i * NBanks + 2]);

                                    //Check Sanity of 1st and 10th clocks. 
                                    //1st: Bank 1 and Bank 2 should be between 10 and 150
                                    //10th: Bank 1 and Bank 2 should be >= 240 and <= 400

                                    if (i == 0)
                                    {
                                        if (T[0, 0] < 10 || T[1, 0] < 10 || T[0, 0] > 150 || T[1, 0] > 150)
                                        {
                                            fail = true;
                                        }
                                    }

                                    if (i > 0)
                                    {
                                        //Check sanity of other clocks with respect to earlier, they should count up strictly in an increasing seq.
                                        if (T[0, i] <= T[0, i - 1] || T[1, i] <= T[1,  i - 1])
                                        {
                                            fail = true;
                                        }
                                    }

                                    // Once fail is set it stays set, and the loop still parses
                                    // every clock, so a bad value anywhere is caught by the catch
                                    // below.
                                    if (i == 9)
                                    {
                                        if (T[0, 9] < 240 || T[1, 9] < 240 || T[0, 9] > 400 || T[1, 9] > 400)
                                        {
                                            fail = true;
                                        }
                                    }
                                }

                                if (fail)
                                {
                                    _passFailLabel.Text = @"FAIL";
                                    _passFailLabel.ForeColor = Color.Red;
                                }
                                else
                                {
                                    _passFailLabel.Text = @"PASS";
                                    _passFailLabel.ForeColor = Color.Green;
                                }
                                _progressBar.Value = _progressBar.Maximum;
                                // Shows the raw reply so the operator can read all twenty counts.
                                _statusLabel.Text = response;
                                _passFailLabel.Visible = true;
                            }
                        }
                        catch
                        {
                            // ignore
                        }
                    }
                    else
                    {
                        _statusLabel.Text = "Calibration complete";
                        _progressBar.Value = _progressBar.Maximum;
                    }

                    // Reached for every "=CAL," reply, including one with fewer than 21 fields or
                    // an unparsable value; in those cases no PASS/FAIL is shown.
                    _state = CalStates.Reset;
                    _closeButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Blank boxes become "0" before parsing. Both buttons stay disabled until a handler or a
        /// timeout ends the run.
        /// </summary>
        private void _calButton_Click(object sender, EventArgs e)
        {
            int[] segmentCounts = new int[2];

            if (_b0SegTextBox.Text.Length == 0)
            {
                _b0SegTextBox.Text = @"0";
            }
            if (_b1SegTextBox.Text.Length == 0)
            {
                _b1SegTextBox.Text = @"0";
            }

            segmentCounts[0] = int.Parse(_b0SegTextBox.Text);
            segmentCounts[1] = int.Parse(_b1SegTextBox.Text);

            _lightningProcessor.SetSegments(segmentCounts, new ResponseHandler(_setSegHandler));
            _state = CalStates.WaitSegCountsOK;

            _stateTimer = 0;
            _progressBar.Value = 1;
            _statusLabel.Text = String.Empty;
            _calButton.Enabled = false;
            _closeButton.Enabled = false;
            _passFailLabel.Visible = false;
        }

        /// <summary>
        /// Drives the processor and the timeouts together, using the tick interval as elapsed time.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            if (_lightningProcessor == null || _lightningProcessor.Info == null)
            {
                _state = CalStates.Reset;
                return;
            }
            _lightningProcessor.StateProcess(_timer.Interval);
            _stateTimer += _timer.Interval;

            switch (_state)
            {
                case CalStates.Reset:
                    this.UseWaitCursor = false;
                    break;
                case CalStates.WaitSegCountsOK:
                case CalStates.WaitOK:
                    // 5000 ms is 50 ticks without an "OK" to SetSegments or StartCal.
                    if (_stateTimer >= 5000)
                    {
                        _statusLabel.Text = @"Timeout error";
                        _state = CalStates.Reset;
                        _progressBar.Value = 0;
                        _calButton.Enabled = true;
                        _closeButton.Enabled = true;
                        _stateTimer = 0;
                    }
                    break;
                case CalStates.WaitCalResults:
                    // Every 1000 ms, which is 10 ticks, the bar may advance and another results
                    // query is sent.
                    if (_stateTimer >= 1000)
                    {
                        _stateTimer = 0;
                        // The bar climbs only while below 90% of the maximum. With 24 that is
                        // 21.6, so it goes from 21 to 22 and then waits there until the results
                        // arrive.
                        if (_progressBar.Value < _progressBar.Maximum * 0.9)
                        {
                            _progressBar.Value++;
                        }
                        _lightningProcessor.QueryCal(new ResponseHandler(_queryCalHandler));
                    }
                    break;
            }
        }

        /// <summary>
        /// Only digits and backspace pass. With MaxLength 2, typed counts range from 0 to 99.
        /// </summary>
        private void _bSegTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
            {
                e.Handled = true;
            }
        }

    }
}
