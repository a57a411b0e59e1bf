/*
 * Runs a device firmware upgrade from a stream of hex records as a timer-driven state machine. The
 * 15 ms timer pumps the processor's StateProcess and advances _state, while each device command is
 * asynchronous and takes a callback that moves to the next step. After Start the order is: enter
 * the boot loader, wait one second, erase, program each data record in turn, write a final
 * two-byte word, compare the device checksum with a locally summed one, then run the application.
 * Any failure returns to Reset, and _allowUpgradeRetry rewinds the stream so a retry starts from
 * the first record.
 */
using System;
using System.Windows.Forms;
using System.IO;
using solrilin.locators.common.hardware;

namespace solrilin.locators.common.ui {
	/// <summary>
	/// Class to handle dialogs for device's firmware upgrade process
	/// </summary>
	public class FirmwareUpgradeDialog : System.Windows.Forms.Form {
		#region Constants
		/// <summary>
		/// Size of the application area; bytes not written by any record are counted as 0xFF when
		/// the expected checksum is completed.
		/// </summary>
		private const int FIRMWARE_PROG_SIZE = Constants.NeonAppFlashSize;
		private const int MAX_RETRIES = 5;
		#endregion


		#region Member variables
		private Processor _neonProc;
		private Timer _timer = new Timer();
		private UpgradeStates _state = UpgradeStates.Reset;
		private int _stateTimer = 0;
		private System.IO.StreamReader _sReader;
		private string _upgradeVersion;

		/// <summary>
		/// Address, length and hex text of the record in flight, set by _parseHex and resent
		/// unchanged when a write is retried.
		/// </summary>
		private int _startAddr;
		private int _byteCount;
		private string _hexBytes;
		/// <summary>
		/// Running byte sum and byte count of every record sent since the last rewind.
		/// </summary>
		private int _fullChecksum;
		private int _fullByteCount;
		private int _errorCount;
		/// <summary>
		/// Set once the erase succeeds, so cancelling after that point asks for confirmation first.
		/// </summary>
		private bool _erased = false;

		private bool _repeatUpgrade = false;

		private Stream _firmwareHexStream;

		private System.ComponentModel.IContainer components;
		private ProgressBar _progressBar;
		private Label _progressLabel;
		private Button _startButton;
		private ComboBox _fileSelectComboBox;
		private Button _cancelButton;
		#endregion


		#region Constructors
		public FirmwareUpgradeDialog(Stream firmwareHexStream) : base() {
			InitializeComponent();
			_timer.Interval = 15; // 15 ticks == 15 milliseconds
			_timer.Tick += new EventHandler(_timer_Tick);

			_firmwareHexStream = firmwareHexStream;
		}
		#endregion


		#region Properties

		public Processor NeonProc {
			get { return _neonProc; }
			set { _neonProc = value; }
		}

		public bool RepeatUpgradeAllowed {
			set { _repeatUpgrade = value; }
		}

		public string UpgradeVersion {
			set { _upgradeVersion = value; }
		}
		#endregion


		#region Window event handlers
		private void FirmwareUpgradeDialog_Shown(object sender, EventArgs e) {

			if (_firmwareHexStream == null) {
				MessageBox.Show("Missing embedded firmware image", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				DialogResult = DialogResult.Cancel;
				return;
			}

			if ((_upgradeVersion == null) || (_upgradeVersion == "0.00")) {
				MessageBox.Show("Unknown embedded firmware version", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				DialogResult = DialogResult.Cancel;
				return;
			}

			_sReader = new StreamReader(_firmwareHexStream);
			_progressBar.Minimum = 0;
			// The bar tracks the reader's byte position in the stream, which moves in jumps as the
			// StreamReader fills its buffer.
			_progressBar.Maximum = (int)_firmwareHexStream.Length;

			// Versions are compared as strings, not numbers; when the embedded one sorts at or
			// before the device's and repeats are not allowed, the timer is never started, so the
			// state machine stays idle.
			if ((_neonProc != null) && (_neonProc.Info != null) && (string.Compare(_upgradeVersion, _neonProc.Info.VersionNumeric) <= 0) && (_repeatUpgrade == false)) {
				_progressLabel.Text = "Firmware has already been upgraded";
				_startButton.Enabled = false;
			}
			else {
				_progressLabel.Text = "To begin the firmware upgrade, press \"Start\"";
				_timer.Enabled = true;
			}
		}

		private void FirmwareUpgradeDialog_FormClosed(object sender, FormClosedEventArgs e) {
			_timer.Enabled = false;
		}

		private void _startButton_Click(object sender, EventArgs e) {
			_startButton.Enabled = false;
			_state = UpgradeStates.Start;
		}

		private void _cancelButton_Click(object sender, EventArgs e) {
			if (_timer.Enabled && (_neonProc != null)) {
				if (_neonProc.State == DeviceState.Started) {
					if (_erased) {
						if (MessageBox.Show("The firmware upgrade has not completed sucessfully.\rAre you sure you want to cancel?", "Confirm cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
							return;
						}
					}
					// A zero return means the run command was sent; the dialog then waits for
					// _bootmodeCancelHandler instead of closing now, otherwise it falls through
					// and closes at once.
					if (_neonProc.RunApp(_bootmodeCancelHandler) == 0) {
						_cancelButton.Enabled = false;
						return;
					}
				}
				else {
					_neonProc.Info = null;
				}
			}
			DialogResult = DialogResult.Cancel;
		}

		private void _bootmodeCancelHandler(string response) {
			if ((response != null) && (response == "OK")) {
				// The Cancelled tick case closes the dialog once 500 ms have passed from here.
				_state = UpgradeStates.Cancelled;
				_stateTimer = 0;
				this.UseWaitCursor = true;
				this.Focus();
			}
			else {
				DialogResult = DialogResult.Cancel;
			}
		}

		private void _bootmodeSwitchHandler(string response) {
			if (response == null) {
				_progressLabel.Text = "Unable to switch to bootmode";
				_state = UpgradeStates.Reset;
			}
			else {
				_cancelButton.Enabled = false;
				// _stateTimer restarts so BootmodeDelay waits a full 1000 ms from this reply.
				_state = UpgradeStates.BootmodeDelay;
				_stateTimer = 0;
			}
		}

		private void _eraseAppHandler(string response) {
			if ((response != null) && (response == "OK")) {
				_state = UpgradeStates.EraseFlashComplete;
				_erased = true;
				// Calling the program handler with "OK" starts the first record, as if a previous
				// write had succeeded.
				_programAppHandler("OK");
			}
			else {
				_progressLabel.Text = "Unable to erase flash";
				_state = UpgradeStates.Reset;
				_cancelButton.Enabled = true;
			}
		}

		private void _programAppHandler(string response) {
			if ((response == null) || (response != "OK")) {
				// The post-increment gives up only on the sixth failure in a row: with the count
				// at 0 to 4 the same record is resent, and a failure seen with the count at 5 ends
				// the attempt.
				if (_errorCount++ >= MAX_RETRIES) {
					if (response == null) {
						_progressLabel.Text = "Timeout error writing to flash at 0x" + _startAddr.ToString("X4");
					}
					else {
						_progressLabel.Text = "Error writing to flash at 0x" + _startAddr.ToString("X4");
					}
					_allowUpgradeRetry();
				}
				else {
					if (_neonProc.ProgramApp(_startAddr, _byteCount, _hexBytes, _programAppHandler) != 0) {
						_progressLabel.Text = "Device communication error";
						_cancelButton.Enabled = true;
						_state = UpgradeStates.Reset;
					}
				}
			}
			else {
				string line;
				_errorCount = 0;
				// Lines that are not valid data records, such as other record types or lines
				// failing their checksum, are skipped until one parses.
				while ((line = _sReader.ReadLine()) != null) {
					if (_parseHex(line)) { break; }
				}

				if (line != null) {
					// Sending next line
					if (_neonProc.ProgramApp(_startAddr, _byteCount, _hexBytes, _programAppHandler) != 0) {
						_progressLabel.Text = "Device communication error";
						_cancelButton.Enabled = true;
						_state = UpgradeStates.Reset;
					}
				}
				else {
					// Last line has been sent, send reset vector
					_startAddr = 0x39FE;
					_byteCount = 2;
					_hexBytes = "C0DE";
					_fullByteCount += 2;
					_fullChecksum += 0xC0 + 0xDE;

					if (_neonProc.ProgramApp(_startAddr, _byteCount, _hexBytes, _writeLastWordHandler) != 0) {
						_progressLabel.Text = "Device communication error";
						_cancelButton.Enabled = true;
						_state = UpgradeStates.Reset;
					}
				}
			}
		}

		private void _writeLastWordHandler(string response) {
			if ((response == null) || (response != "OK")) {
				if (response == null) {
					_progressLabel.Text = "Timeout error writing to flash at 0x" + _startAddr.ToString("X4");
				}
				else {
					_progressLabel.Text = "Error writing to flash at 0x" + _startAddr.ToString("X4");
				}
				_allowUpgradeRetry();
			}
			else {
				_state = UpgradeStates.VerifyChecksum;

				_neonProc.CheckApp(_verifyChecksumHandler);
			}
		}

		private void _verifyChecksumHandler(string response) {
			if ((response == null) || (response.StartsWith("=CHKAPP,") != true)) {
				_progressLabel.Text = "Unable to verify device checksum";
				_allowUpgradeRetry();
			}
			else {
				response = response.Substring(8);
				// The expected sum counts every unwritten byte of the area as 0xFF. Example: with
				// a 16-byte area and 3 bytes written summing 0x100, the value is 0x100 + 13 * 0xFF
				// = 0xDF3, masked to 16 bits and compared as "0DF3" against the four hex digits
				// after the prefix.
				_fullChecksum += (FIRMWARE_PROG_SIZE - _fullByteCount) * 0xFF;
				_fullChecksum &= 0xFFFF;
				if ((response.Length >= 4) && (response.Substring(0, 4) == _fullChecksum.ToString("X4"))) {
					if (_neonProc.RunApp(_runAppHandler) != 0) {
						_progressLabel.Text = "Device communication error";
						_cancelButton.Enabled = true;
						_state = UpgradeStates.Reset;
					}
				}
				else {
					_progressLabel.Text = "Incorrect device checksum";
					_allowUpgradeRetry();
				}
			}
		}

		private void _runAppHandler(string response) {
			if ((response == null) || (response != "OK")) {
				_progressLabel.Text = "Unable to reboot device";
				_allowUpgradeRetry();
			}
			else {
				_state = UpgradeStates.VerifyChecksumComplete;
			}
		}
		#endregion


		#region Timer event handler
		private void _timer_Tick(object sender, EventArgs e) {
			if ((_neonProc == null) || (_neonProc.Info == null)) {
				// The timer continues to tick for a while after the connection is lost, so don't
				// attempt to do any progress.  When a new connection is established during an
				// upgrade, the state will be set to Start automatically so we can resume; idle
				// before Start or after Done it stays put.
				if ((_state != UpgradeStates.Reset) && (_state != UpgradeStates.Done)) {
					_state = UpgradeStates.Start;
				}
			}
			else {
				_neonProc.StateProcess(_timer.Interval);

				_stateTimer += _timer.Interval;

				switch (_state) {
					case UpgradeStates.Reset:
						this.UseWaitCursor = false;
						break;

					case UpgradeStates.Start:
						_progressBar.Value = 0;
						if (_neonProc.State == DeviceState.Started) {
							_state = UpgradeStates.BootmodeSwitch;
							_progressLabel.Text = "Erasing flash...";
							_neonProc.EnterBootLoader(_bootmodeSwitchHandler);
						}
						else {
							_progressLabel.Text = "Unable to communicate with device";
							_state = UpgradeStates.Reset;
						}
						break;

					case UpgradeStates.BootmodeDelay:
						// Waits for the boot loader after the switch; _stateTimer was zeroed by
						// _bootmodeSwitchHandler.
						if (_stateTimer >= 1000) {
							// Erase flash
							_state = UpgradeStates.EraseFlash;
							if (_neonProc.EraseApplication(_eraseAppHandler) != 0) {
								_progressLabel.Text = "Device communication error";
								_cancelButton.Enabled = true;
								_state = UpgradeStates.Reset;
							}
						}
						break;

					case UpgradeStates.EraseFlashComplete:
						_progressLabel.Text = "Sending data...";
						_state = UpgradeStates.SendLines;
						break;

					case UpgradeStates.SendLines:
						_progressBar.Value = (int)_sReader.BaseStream.Position;
						break;

					case UpgradeStates.VerifyChecksumComplete:
						_progressLabel.Text = "Upgrade complete";
						_state = UpgradeStates.Done;
						_stateTimer = 0;
						break;

					case UpgradeStates.Cancelled:
						if (_stateTimer >= 500) {
							_neonProc.Info = null;
							this.UseWaitCursor = false;
							this.Focus();
							DialogResult = DialogResult.Cancel;
						}
						break;

					case UpgradeStates.Done:
						if (_stateTimer >= 500) {
							_cancelButton.Text = "Done";
							_cancelButton.Enabled = true;
							this.UseWaitCursor = false;
							this.Focus();
							_neonProc.Info = null;
						}
						break;
				}
			}
		}
		#endregion


		#region Helper Functoins
		/// <summary>
		/// Checks a line as an Intel HEX record: after ':' every two characters are a byte, and the
		/// record is valid only if the bytes sum to zero modulo 256 where the line ends. Example:
		/// ":0100000041BE" has bytes 01, 00, 00, 00, 41, BE summing to 0x100, so it passes and is
		/// read as one data byte 0x41 at address 0x0000, with 0x41 added to the running sum. Only
		/// record type 00 returns true.
		/// </summary>
		private bool _parseHex(string data) {
			// Fewer than 13 characters means no data byte, so records without data are rejected
			// here as well.
			if ((data.Length < 13) || (data[0] != ':')) return false;		// not enough data to be a complete packet
			try {
				int checksum = 0;
				for (int i = 1; i < 256; i += 2) {
					if (data.Length == i) {
						if ((checksum & 0xFF) == 0) break;					// this was a valid packet
						return false;
					}
					if (data.Length < i + 2) return false;					// not enough data to be a complete packet
					checksum += System.Convert.ToInt32(data.Substring(i, 2), 16);
				}
			}
			catch {
				return false;												// any parsing error, give up
			}
			try {
				int recordType = System.Convert.ToInt32(data.Substring(7, 2), 16);
				if (recordType != 0) return false;						// this is not a data record
				_byteCount = System.Convert.ToInt32(data.Substring(1, 2), 16);
				_startAddr = System.Convert.ToInt32(data.Substring(3, 4), 16);
				_hexBytes = data.Substring(9, _byteCount * 2);
				for (int i = 0; i < _hexBytes.Length - 1; i += 2) {
					_fullChecksum += System.Convert.ToInt32(_hexBytes.Substring(i, 2), 16);
				}
				_fullByteCount += _byteCount;
			}
			catch {
				return false;												// any parsing error, give up
			}
			return true;
		}

		private void _allowUpgradeRetry() {
			_startButton.Text = "Retry";
			_startButton.Enabled = true;
			_cancelButton.Enabled = true;
			_state = UpgradeStates.Reset;

			// Sums are cleared so the next attempt recounts from the first record.
			_fullByteCount = 0;
			_fullChecksum = 0;
			// Discarding the buffered data after the seek keeps the reader from returning lines it
			// buffered before the rewind.
			_sReader.BaseStream.Seek(0, SeekOrigin.Begin);
			_sReader.DiscardBufferedData();
		}
		#endregion


		#region Embedded class and types
		private enum UpgradeStates {
			Reset,
			Start,
			BootmodeSwitch,
			BootmodeDelay,
			EraseFlash,
			EraseFlashComplete,
			SendLines,
			VerifyChecksum,
			VerifyChecksumComplete,
			Cancelled,
			Done
		}
		#endregion

		private void FirmwareUpgradeDialog_Load(object sender, EventArgs e) {
			this.Text = "Firmware Upgrade";
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this._progressLabel = new System.Windows.Forms.Label();
			this._startButton = new System.Windows.Forms.Button();
			this._fileSelectComboBox = new System.Windows.Forms.ComboBox();
			this._cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _progressBar
			// 
			this._progressBar.Location = new System.Drawing.Point(13, 29);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(319, 21);
			this._progressBar.TabIndex = 0;
			// 
			// _progressLabel
			// 
			this._progressLabel.Location = new System.Drawing.Point(12, 9);
			this._progressLabel.Name = "_progressLabel";
			this._progressLabel.Size = new System.Drawing.Size(320, 17);
			this._progressLabel.TabIndex = 1;
			this._progressLabel.Text = "Progress";
			// 
			// _startButton
			// 
			this._startButton.Location = new System.Drawing.Point(176, 56);
			this._startButton.Name = "_startButton";
			this._startButton.Size = new System.Drawing.Size(75, 23);
			this._startButton.TabIndex = 2;
			this._startButton.Text = "Start";
			this._startButton.UseVisualStyleBackColor = true;
			this._startButton.Click += new System.EventHandler(this._startButton_Click);
			// 
			// _fileSelectComboBox
			// 
			this._fileSelectComboBox.FormattingEnabled = true;
			this._fileSelectComboBox.Location = new System.Drawing.Point(13, 58);
			this._fileSelectComboBox.Name = "_fileSelectComboBox";
			this._fileSelectComboBox.Size = new System.Drawing.Size(130, 21);
			this._fileSelectComboBox.TabIndex = 3;
			this._fileSelectComboBox.Visible = false;
			// 
			// _cancelButton
			// 
			this._cancelButton.Location = new System.Drawing.Point(257, 56);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 4;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
			// 
			// FirmwareUpgradeDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(343, 92);
			this.ControlBox = false;
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._fileSelectComboBox);
			this.Controls.Add(this._startButton);
			this.Controls.Add(this._progressLabel);
			this.Controls.Add(this._progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FirmwareUpgradeDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Firmware Upgrade";
			this.Load += new System.EventHandler(this.FirmwareUpgradeDialog_Load);
			this.Shown += new System.EventHandler(this.FirmwareUpgradeDialog_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FirmwareUpgradeDialog_FormClosed);
			this.ResumeLayout(false);

		}

		#endregion

	}
}
