/*
 * Serves as the main window of a Rack Locator configuration utility: the controls edit a
 * device-settings object, and a processor object exchanges those settings with the connected
 * device. A 100 ms WinForms timer drives the whole form. On each tick it advances the processor's
 * state machine and refreshes the connection status, then handles one pending item: closing the
 * splash, showing a queued message box, or the upgrade/read prompt that follows a connection.
 * Processor events and the callbacks of asynchronous device operations mostly set flags or queue a
 * message, and the timer acts on them later. The calls run in a fixed order: the constructor
 * builds the controls, Load reads command-line switches, and Shown loads the application settings,
 * hooks the processor events, starts the timer and shows the splash.
 */
using System;
using System.Windows.Forms;
using System.Media;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Resources;
using solrilin.locators.common.ui;
using solrilin.locators.common.hardware;
using solrilin.locators.common.hardware.impl;
using solrilin.locators.lightning.hardware;

namespace solrilin.locators.lightning.ui
{
    public partial class LightningAppForm : Form
    {
        /// <summary>
        /// Minimum numeric firmware version that avoids the forced-upgrade prompt. The timer tick
        /// compares the device's VersionNumeric against it with String.Compare, so "0.95" sorts
        /// before "1.00" and triggers the prompt, while "1.00" itself does not.
        /// </summary>
        private const string NoPromptUpgradeMinFWVersion = "1.00";

        /// <summary>
        /// Application-level preferences, including the auto-read choice shown in the Device menu.
        /// FormClosing writes them back only when Dirty is set.
        /// </summary>
        private ApplicationSettings _appSettings = new ApplicationSettings(DeviceType.RackLocator,"RackLocator");
        /// <summary>
        /// Settings currently being edited. After a successful read from the device,
        /// _getDeviceSettingsCallback replaces this reference with the processor's DevSettings
        /// object.
        /// </summary>
        private DeviceSettings _devSettings = new LightningDeviceSettings();
        /// <summary>
        /// Talks to the device. It only advances when the timer tick calls StateProcess, so
        /// disabling the timer freezes its state machine.
        /// </summary>
        private LightningProcessor _lightningProc = new LightningProcessor();
        /// <summary>
        /// Milliamp bounds used only in manufacturing mode, overridable with /low= and /high=. Both
        /// bounds count as passing: with the defaults, 200 and 300 show PASS, 199 shows LOW and 301
        /// shows HIGH.
        /// </summary>
        private int _lowThresh = 200;
        private int _highThresh = 300;
        /// <summary>
        /// Set by the serial-number and reset-to-defaults callbacks. The next timer tick clears it
        /// and restarts communication, so the device is contacted afresh after the change.
        /// </summary>
        private bool _lightningReinit = false;
        /// <summary>
        /// Interval is set to 100 ms in the constructor. Dialogs that take over the processor
        /// disable the timer while they are open.
        /// </summary>
        private System.Windows.Forms.Timer _periodicTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Set by /manufacturing. It reveals the serial-number and reset menu items and the mA
        /// labels, shows the full version string, skips the forced-upgrade prompt, and allows
        /// applying settings with no bank enabled.
        /// </summary>
        private bool _manufacturing = false;
        /// <summary>
        /// Set by /repeatupgrade and passed to the firmware dialog as RepeatUpgradeAllowed.
        /// </summary>
        private bool _repeatUpgrade = false;

        /// <summary>
        /// Splash window opened in Shown. While it is non-null, the timer skips popups and prompts,
        /// and the AccessDenied state does not open the password dialog.
        /// </summary>
        private Form _splash = null;
        /// <summary>
        /// DateTime ticks at which the splash was shown. The timer closes the splash once more than
        /// 2000 ms have passed since then.
        /// </summary>
        private long _splashTicks;

        /// <summary>
        /// Message queued for the timer to show. Callbacks write here instead of calling MessageBox
        /// directly. A null caption becomes the product name and an icon of None becomes Asterisk
        /// when the message is shown.
        /// </summary>
        private string _popUpMessage = null;
        private string _popUpCaption = null;
        private MessageBoxIcon _popUpIcon = MessageBoxIcon.None;
        /// <summary>
        /// Guards against re-entry. MessageBox.Show runs a modal message loop in which timer ticks
        /// keep firing, and those ticks must not open a second box or start the read prompt.
        /// </summary>
        private bool _popUpShowing = false;

        /// <summary>
        /// True while _updateControls pushes settings into the controls. The TextChanged and
        /// SelectedIndexChanged handlers check it so those programmatic changes are not written
        /// back as user edits.
        /// </summary>
        private bool _updatingControls = false;
        /// <summary>
        /// Raised when the device reaches Started or a newly selected device is connected. The
        /// timer then decides between the upgrade prompt, the read prompt, an automatic read, or
        /// nothing.
        /// </summary>
        private bool _promptToReadDeviceConfiguration = false;
        /// <summary>
        /// Records a status change that arrived while the timer was disabled, so the next tick
        /// performs a full refresh with statusChanged set to true.
        /// </summary>
        private bool _deferredStatusUpdate = false;
        /// <summary>
        /// Milliseconds left before the status-bar text is cleared. It is set to 2000 and reduced
        /// by 100 per tick, so the text clears after 20 ticks.
        /// </summary>
        private int _statusBarClearTimer = 0;
        /// <summary>
        /// Last dirty state seen by the timer. The title is rebuilt only when this value changes.
        /// </summary>
        private bool _configDirty = false;
        /// <summary>
        /// Version of the firmware bundled in the assembly, read in Shown and handed to the upgrade
        /// dialog.
        /// </summary>
        private string _fwVersion;

        public LightningAppForm()
        {
            // Appends a subdirectory named after the product, taken from the resource table, to
            // the shared settings and log directory paths.
            Constants.SettingsDir += "/" + __appResources.GetString("PRODUCT_NAME_LIGHTNING");
            Constants.DefaultLogDir += "/" + __appResources.GetString("PRODUCT_NAME_LIGHTNING");

            InitializeComponent();

            // Icon loaded from an embedded resource. If the resource is absent the stream is null
            // and the form keeps its default icon.
            string resourceName = "solrilin.locators.common.img.rfcodeswooshall.ico";
            Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            if (iconStream != null)
            {
                Icon = new Icon(iconStream);
            }
            // Logo loaded the same way. Zoom scales it to the picture box while keeping its aspect
            // ratio.
            resourceName = "solrilin.locators.common.img.SolriLinLogo240x42.png";
            Stream logoStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            if (logoStream != null)
            {
                _logoPictureBox.Image = new Bitmap(logoStream);
                _logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            }
            _aboutAppToolStripMenuItem.Text = "&About " + __appResources.GetString("PRODUCT_NAME_LIGHTNING") + "...";

            // Item order matters: _updateControls sets SelectedIndex to IRP minus 1, so index 0
            // stands for IRP 1 and index 1 for IRP 2.
            _tagTypeComboBox.Items.Add("IR Series 1 & 2");
            _tagTypeComboBox.Items.Add("IR Series 2 Only");
            // Clearing to empty does not arm the status-bar countdown, because
            // _statusBarLabel_TextChanged only starts it for non-empty text.
            _statusBarLabel.Text = string.Empty;
            // Shows the default settings. Dirty and out-of-sync are then cleared so the start
            // state counts as unmodified, whatever populating the controls did to the settings.
            _updateControls();
            _devSettings.setDirty(false);
            _devSettings.setOutOfSync(false);
            // The timer is configured here but only enabled in Shown.
            _periodicTimer.Interval = 100;
            _periodicTimer.Tick += _periodicTimer_Tick;
        }

        /// <summary>
        /// Scans the process arguments; the first one is the executable path and matches no switch.
        /// The flag switches compare case-insensitively, but "/low=" and "/high=" are matched with
        /// a case-sensitive StartsWith. For example, "/low=180" splits on '=' into "/low" and
        /// "180", giving 180. A non-numeric value makes int.Parse throw.
        /// </summary>
        private void MainAppForm_Load(object sender, System.EventArgs e)
        {
            string[] argStrings = System.Environment.GetCommandLineArgs();
            foreach (string parmLine in argStrings)
            {
                if ( string.Compare(parmLine,"/manufacturing",true) == 0 )
                {
                    _manufacturing = true;
                }
                else if (string.Compare(parmLine, "/repeatupgrade", true) == 0)
                {
                    _repeatUpgrade = true;
                }
                else if ( string.Compare(parmLine,"/discon",true) == 0 )
                {
                    _disconnectButton.Visible = true;
                }
                else if ( parmLine.StartsWith("/low=") )
                {
                    string[] args = parmLine.Split('=');
                    _lowThresh = int.Parse(args[1]);
                }
                else if ( parmLine.StartsWith("/high=") )
                {
                    string[] args = parmLine.Split('=');
                    _highThresh = int.Parse(args[1]);
                }
            }
        }

        /// <summary>
        /// Runs once when the form first appears, after Load has applied the command-line switches.
        /// </summary>
        private void MainAppForm_Shown(object sender, System.EventArgs e)
        {
            // Fills the status labels and sets which device actions are enabled before the
            // processor is wired up.
            _updateRackLocatorStatus(true);
            _fwVersion = _getUpgradeFWVersionInfo();
            
            // Loads the saved application settings and connection info. The processor is then
            // given that info and the same settings object the form edits.
            _appSettings.ReadExistingConfig();
            _appSettings.FindNeon();
            _lightningProc.Info = _appSettings.NeonInfo;
            _lightningProc.DevSettings = _devSettings;

            // Shows the manufacturing-only items. The extra 50 pixels of width make room for the
            // mA readouts.
            if ( _manufacturing )
            {
                _setSerialnumberToolStripMenuItem.Visible = true;
                _resetToDefaultSettingsToolStripMenuItem.Visible = true;
                _bank0mAlabel.Visible = true;
                _bank1mAlabel.Visible = true;
                Width += 50;
            }
            // Checks the menu item that matches the saved choice; any value other than Always or
            // Never checks Prompt.
            if ( _appSettings.AutoReadDevSettings == ReadDeviceSettings.Always )
            {
                _autoReadAlwaysToolStripMenuItem.Checked = true;
            }
            else if ( _appSettings.AutoReadDevSettings == ReadDeviceSettings.Never )
            {
                _autoReadNeverToolStripMenuItem.Checked = true;
            }
            else
            {
                _autoReadPromptToolStripMenuItem.Checked = true;
            }

            // Both handlers act only while the timer is enabled, so they are subscribed just
            // before enabling it.
            _lightningProc.StatusChange += new StatusChange(_lightningStatusChangeHandler);
            _lightningProc.SegmentStatusChange += new SegmentStatusChange(_lightningSegmentChangeHandler);
            _periodicTimer.Enabled = true;

            // While the splash is open the timer ticks but does not prompt; the tick that closes
            // it also refreshes the controls. Refresh paints the splash at once, without waiting
            // for the message loop.
            _splash = new SplashForm("solrilin.locators.lightning.img.racklocatorutility_splash_320x240.jpg");
            _splashTicks = DateTime.Now.Ticks;
            _splash.Show();
            _splash.Refresh();


        }

        /// <summary>
        /// Prompts only for a user close or an Application.Exit call, which is what the Exit menu
        /// item does. A negative result from the check cancels the close. Other close reasons skip
        /// the prompt but still save changed application settings and detach the processor's info.
        /// </summary>
        private void MainAppForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Check to see if the user is aborting the close, and if so then
            // check with the user if the configuration needs to be saved or applied
            if (e.CloseReason == CloseReason.ApplicationExitCall ||
                e.CloseReason == CloseReason.UserClosing)
            {
                if (_checkForSaveOrApplyExisting() < 0)
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (_appSettings.Dirty)
            {
                _appSettings.SaveCurrentConfig();
            }
            _lightningProc.Info = null;
        }

        /// <summary>
        /// Reads the embedded VersionInfo text line by line and returns the value of the first line
        /// that splits on '=' into exactly two parts with a key of "version", in any case. For
        /// example, "version=1.05" yields "1.05". A missing resource or no matching line yields
        /// "0.00".
        /// </summary>
        private string _getUpgradeFWVersionInfo()
        {
            Stream versionInfoStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.lightning.firmware.VersionInfo");
            if (versionInfoStream != null)
            {
                StreamReader versionInfoReader = new StreamReader(versionInfoStream);
                string line;
                while ((line = versionInfoReader.ReadLine()) != null)
                {
                    string[] vData = line.Split('=');
                    if (vData.Length == 2 && string.Compare(vData[0], "version", true) == 0)
                    {
                        versionInfoReader.Close();
                        return vData[1];
                    }
                }
                versionInfoReader.Close();
            }
            return "0.00";
        }


        /// <summary>
        /// With no file name the title is just the product name. Otherwise it reads "product -
        /// name.rlc", with a '*' appended while the settings are dirty.
        /// </summary>
        private void _determineFormTitle()
        {
            if (_devSettings.getFilename() == null || _devSettings.getFilename().Length == 0)
            {
                Text = __appResources.GetString("PRODUCT_NAME_LIGHTNING");
            }
            else
            {
                if (_devSettings.getDirty())
                {
                    Text = __appResources.GetString("PRODUCT_NAME_LIGHTNING") + " - " + Path.GetFileName(_devSettings.getFilename()) + '*';
                }
                else
                {
                    Text = __appResources.GetString("PRODUCT_NAME_LIGHTNING") + " - " + Path.GetFileName(_devSettings.getFilename());
                }
            }
        }

        /// <summary>
        /// Maps the processor state to the status text. Only Started counts as connected and
        /// enables the device actions. InUse and any state not tested here count as unreported,
        /// which blanks the model, version and serial fields. Called from every tick with
        /// statusChanged false, and with true on a real change.
        /// </summary>
        private void _updateRackLocatorStatus(bool statusChanged)
        {
            bool needLogin = false;
            bool connected = false;
            bool statusReported = true;
            if (_lightningProc.State == DeviceState.Starting)
            {
                _statusDisplayLabel.Text = Constants.LocatorStatusInitializing;
            }
            else if (_lightningProc.State == DeviceState.Started)
            {
                _statusDisplayLabel.Text = Constants.LocatorStatusConnected;
                connected = true;
            }
            else if (_lightningProc.State == DeviceState.InUse)
            {
                _statusDisplayLabel.Text = Constants.LocatorStatusPortInUse;
                statusReported = false;
            }
            else if (_lightningProc.State == DeviceState.AccessDenied)
            {
                // Shows the password dialog only when the label does not already read
                // access-denied and the splash is gone. OK restarts communication and sets the
                // label back to initializing, so a later denial prompts again. Cancel leaves the
                // label as access-denied, so later calls fall to the else branch, which makes the
                // Login menu item visible.
                if (_statusDisplayLabel.Text != Constants.LocatorStatusAccessDenied && _splash == null)
                {
                    EnterPasswordDialog dlg = new EnterPasswordDialog();
                    _statusDisplayLabel.Text = Constants.LocatorStatusAccessDenied;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        _lightningProc.Info.Password = dlg.Password;
                        _lightningProc.RestartCommunication();
                        _statusDisplayLabel.Text = Constants.LocatorStatusInitializing;
                    }
                }
                else
                {
                    needLogin = true;
                }
            }
            else
            {
                _statusDisplayLabel.Text = Constants.LocatorStatusDisconnected;
                statusReported = false;
            }
            if (statusReported)
            {
                // Identity fields are rewritten only on a status change or while they are empty,
                // so ordinary ticks leave them alone. Manufacturing mode shows the full version
                // string; otherwise the numeric form is shown.
                if (statusChanged || _modelDisplayLabel.Text.Length == 0)
                {
                    _modelDisplayLabel.Text = _lightningProc.Info.Model;
                }
                if (statusChanged || _versionDisplayLabel.Text.Length == 0)
                {
                    if (_manufacturing)
                    {
                        _versionDisplayLabel.Text = _lightningProc.Info.Version;
                    }
                    else
                    {
                        _versionDisplayLabel.Text = _lightningProc.Info.VersionNumeric;
                    }
                }
                if (statusChanged || _serNumDisplayLabel.Text.Length == 0)
                {
                    _serNumDisplayLabel.Text = _lightningProc.Info.SerialNum;
                }
            }
            else
            {
                _modelDisplayLabel.Text = string.Empty;
                _versionDisplayLabel.Text = string.Empty;
                _serNumDisplayLabel.Text = string.Empty;
            }
            if (statusChanged)
            {
                // Detected segment counts are refreshed here only on a change; between changes the
                // segment event handler keeps them current.
                _updateSegDetected();
            }
            _readSettingsFromDeviceToolStripMenuItem.Enabled = connected;
            _applySettingsToolStripMenuItem.Enabled = connected;
            _applySettingsAndIncrementToolStripMenuItem.Enabled = connected;
            _calibrateSegCountsToolStripMenuItem.Enabled = connected;
            _setSerialnumberToolStripMenuItem.Enabled = connected;
            _resetToDefaultSettingsToolStripMenuItem.Enabled = connected;
            _upgradeDeviceFirmwareToolStripMenuItem.Enabled = connected;
            _applyButton.Enabled = connected;
            _applyIncButton.Enabled = connected;
            // The Login item is visible only after a denied password prompt was dismissed, or
            // while the splash blocks the prompt.
            _loginToolStripMenuItem.Visible = needLogin;
        }

        /// <summary>
        /// Fills the detected-segment boxes from the SEG array, which needs at least six entries: 0
        /// and 1 hold the expected counts, 2 and 3 the detected counts, and 4 and 5 the currents
        /// for the two banks. PAT bit 1 enables the first bank and bit 2 the second. A value is
        /// flagged red and bold when it is out of range, or when an enabled bank does not match
        /// what is expected.
        /// </summary>
        private void _updateSegDetected()
        {
            bool redBank0 = false;
            bool redBank1 = false;
            if (_lightningProc.State == DeviceState.Started)
            {
                int[] segs = _devSettings.getObject("SEG") as int[];
                int pat = _devSettings.getInt("PAT");
                // A negative detected count means overload and always shows "OL" in red. When an
                // expected count is set, which _updateControls shows by enabling its box, the
                // detected count is shown as a number; for example, expected 4, detected 3 with
                // PAT 1 shows a red "3". With no expected count only presence is shown, and "N"
                // turns red if the bank is enabled.
                if (segs[2] < 0)
                {
                    _bank0SegDetTextBox.Text = "OL";
                    redBank0 = true;
                }
                else if (_bank0SegExpTextBox.Enabled)
                {
                    _bank0SegDetTextBox.Text = segs[2].ToString();
                    if ((pat & 1) != 0 && segs[2] != segs[0])
                    {
                        redBank0 = true;
                    }
                }
                else
                {
                    if (segs[2] == 0)
                    {
                        _bank0SegDetTextBox.Text = "N";
                        if ((pat & 1) != 0)
                        {
                            redBank0 = true;
                        }
                    }
                    else
                    {
                        _bank0SegDetTextBox.Text = "Y";
                    }
                }
                if (segs[3] < 0)
                {
                    _bank1SegDetTextBox.Text = "OL";
                    redBank1 = true;
                }
                else if (_bank1SegExpTextBox.Enabled)
                {
                    _bank1SegDetTextBox.Text = segs[3].ToString();
                    if ((pat & 2) != 0 && segs[3] != segs[1])
                    {
                        redBank1 = true;
                    }
                }
                else
                {
                    if (segs[3] == 0)
                    {
                        _bank1SegDetTextBox.Text = "N";
                        if ((pat & 2) != 0)
                        {
                            redBank1 = true;
                        }
                    }
                    else
                    {
                        _bank1SegDetTextBox.Text = "Y";
                    }
                }
                // A new Font is built from the current one each time, so only the style changes.
                if (redBank0)
                {
                    _bank0SegDetTextBox.ForeColor = Color.Red;
                    _bank0SegDetTextBox.Font = new Font(_bank0SegDetTextBox.Font, FontStyle.Bold);
                }
                else
                {
                    _bank0SegDetTextBox.ForeColor = SystemColors.WindowText;
                    _bank0SegDetTextBox.Font = new Font(_bank0SegDetTextBox.Font, FontStyle.Regular);
                }
                if (redBank1)
                {
                    _bank1SegDetTextBox.ForeColor = Color.Red;
                    _bank1SegDetTextBox.Font = new Font(_bank1SegDetTextBox.Font, FontStyle.Bold);
                }
                else
                {
                    _bank1SegDetTextBox.ForeColor = SystemColors.WindowText;
                    _bank1SegDetTextBox.Font = new Font(_bank1SegDetTextBox.Font, FontStyle.Regular);
                }
                // Each bank's current is labelled LOW, HIGH or PASS against the thresholds and
                // colored red or green.
                if (_manufacturing)
                {
                    if (segs[4] < _lowThresh)
                    {
                        _bank0mAlabel.Text = "LOW "+segs[4]+"mA";
                        _bank0mAlabel.ForeColor = Color.Red;
                    }
                    else if (segs[4] > _highThresh)
                    {
                        _bank0mAlabel.Text = "HIGH " + segs[4] + "mA";
                        _bank0mAlabel.ForeColor = Color.Red;
                    }
                    else
                    {
                        _bank0mAlabel.Text = "PASS " + segs[4] + "mA";
                        _bank0mAlabel.ForeColor = Color.Green;
                    }
                    if (segs[5] < _lowThresh)
                    {
                        _bank1mAlabel.Text = "LOW " + segs[5] + "mA";
                        _bank1mAlabel.ForeColor = Color.Red;
                    }
                    else if (segs[5] > _highThresh)
                    {
                        _bank1mAlabel.Text = "HIGH " + segs[5] + "mA";
                        _bank1mAlabel.ForeColor = Color.Red;
                    }
                    else
                    {
                        _bank1mAlabel.Text = "PASS " + segs[5] + "mA";
                        _bank1mAlabel.ForeColor = Color.Green;
                    }
                }
            }
            else
            {
                // When the device is not connected the detected boxes are emptied, while their
                // colors are left as they were.
                _bank0SegDetTextBox.Text = string.Empty;
                _bank1SegDetTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Copies the settings into the controls, clamping the location code to the range for the
        /// tag type. Setting values here raises the control events; the trackbar and bank checkbox
        /// handlers write the same values back, while the others are muted by _updatingControls.
        /// </summary>
        private void _updateControls()
        {
            _updatingControls = true;

            _tagTypeComboBox.SelectedIndex = _devSettings.getInt("IRP") - 1;
            int locVal = _devSettings.getInt("LOC");
            // IRP 2 allows 1 to 9999, shown as four digits, so 42 is shown as "0042".
            if (_devSettings.getInt("IRP") == 2)
            {
                if (locVal > 9999)
                {
                    _devSettings.setValue("LOC", 9999);
                }
                else if (locVal < 1)
                {
                    _devSettings.setValue("LOC", 1);
                }
                _locationCodeTextBox.Text = _devSettings.getInt("LOC").ToString().PadLeft(4, '0');
                _locationCodeTextBox.MaxLength = 4;
            }
            else
            {
                // Other tag types allow 1 to 757, and the code's digits must read as octal.
                // Convert.ToInt32 with base 8 throws on an 8 or 9, leaving -1, which resets LOC to
                // 1. For example, 58 becomes 1, while 57 is shown as "057".
                int octalValue = -1;
                if (locVal > 757)
                {
                    _devSettings.setValue("LOC", 757);
                }
                else if (locVal < 1)
                {
                    _devSettings.setValue("LOC", 1);
                }
                try { octalValue = Convert.ToInt32(locVal.ToString(), 8); }
                catch { }
                if (octalValue < 0)
                {
                    _devSettings.setValue("LOC", 1);
                }
                _locationCodeTextBox.Text = _devSettings.getInt("LOC").ToString().PadLeft(3, '0');
                _locationCodeTextBox.MaxLength = 3;
            }

            // BRT feeds the trackbar, whose range is 0 to 9; its ValueChanged handler then updates
            // the percentage label.
            _irIntensityTrackBar.Value = _devSettings.getInt("BRT");
            int pat = _devSettings.getInt("PAT");
            // Setting Checked raises bank_CheckChanged, which rebuilds PAT from both boxes and
            // refreshes the detected display.
            _bank0CheckBox.Checked = (pat & 1) != 0;
            _bank1CheckBox.Checked = (pat & 2) != 0;
            int[] segs = _devSettings.getObject("SEG") as int[];
            // An expected count of zero disables the expected box. _updateSegDetected reads that
            // Enabled state to choose between a count and a Y/N display.
            if (segs[0] == 0)
            {
               _bank0SegExpTextBox.Text = string.Empty;
                _bank0SegExpLabel.Enabled = false;
                _bank0SegExpTextBox.Enabled = false;
            }
            else
            {
                _bank0SegExpLabel.Enabled = true;
                _bank0SegExpTextBox.Enabled = true;
                _bank0SegExpTextBox.Text = segs[0].ToString();
            }
            if (segs[1] == 0)
            {
                _bank1SegExpTextBox.Text = string.Empty;
                _bank1SegExpLabel.Enabled = false;
                _bank1SegExpTextBox.Enabled = false;
            }
            else
            {
                _bank1SegExpLabel.Enabled = true;
                _bank1SegExpTextBox.Enabled = true;
                _bank1SegExpTextBox.Text = segs[1].ToString();
            }
            _updateSegDetected();
            _determineFormTitle();
            _updatingControls = false;
        }

        /// <summary>
        /// Each tick performs any requested restart, advances the processor by one interval,
        /// updates the title when the dirty state flips, and refreshes the status. It then handles
        /// at most one of: closing the splash, a queued popup, or the post-connection prompt.
        /// Finally it counts down the status-bar text.
        /// </summary>
        private void _periodicTimer_Tick(object sender, EventArgs e)
        {
            if ( _lightningReinit )
            {
                _lightningReinit = false;
                _lightningProc.RestartCommunication();
            }
            _lightningProc.StateProcess(_periodicTimer.Interval);
            if ( _devSettings.getDirty() != _configDirty )
            {
                _configDirty = _devSettings.getDirty();
                _determineFormTitle();
            }
            _updateRackLocatorStatus(_deferredStatusUpdate);
            _deferredStatusUpdate = false;
            if ( _splash != null )
            {
                // 2000 ms expressed in DateTime ticks, at 10,000 ticks per millisecond.
                const long splashDisplayTicks = 2000 * TimeSpan.TicksPerMillisecond;
                if ( DateTime.Now.Ticks - _splashTicks > splashDisplayTicks )
                {
                    _splash.Close();
                    _splash.Dispose();
                    _splash = null;
                    _updateControls();
                }
            }
            else if ( _popUpMessage != null && !_popUpShowing )
            {
                // The flag is raised before MessageBox.Show because ticks keep arriving during the
                // modal box. The queue is cleared only after the box is closed.
                _popUpShowing = true;
                if ( _popUpCaption == null )
                {
                    _popUpCaption = __appResources.GetString("PRODUCT_NAME_LIGHTNING");
                }
                if ( _popUpIcon == MessageBoxIcon.None )
                {
                    _popUpIcon = MessageBoxIcon.Asterisk;
                }
                MessageBox.Show(_popUpMessage, _popUpCaption, MessageBoxButtons.OK, _popUpIcon);
                _popUpMessage = null;
                _popUpCaption = null;
                _popUpIcon = MessageBoxIcon.None;
                _popUpShowing = false;
            }
            else if ( _promptToReadDeviceConfiguration && !_popUpShowing )
            {
                bool readSettings = false;
                bool upgradeRequired = false;
                _promptToReadDeviceConfiguration = false;
                _popUpShowing = true;
                // A version string starting with 'B' forces the upgrade prompt outside
                // manufacturing mode. A numeric version ordered before "1.00" does the same.
                // Otherwise the auto-read preference decides: Prompt asks, Always reads, Never
                // does nothing. The upgrade prompt takes precedence, so the settings are not read
                // in that case.
                if ( _lightningProc.Info.Version.Length > 0 && _lightningProc.Info.Version[0] == 'B' )
                {
                    if ( !_manufacturing )
                    {
                        upgradeRequired = true;
                    }
                }
                else if ( !_manufacturing && _lightningProc.Info.Version.Length > 0 && String.Compare(_lightningProc.Info.VersionNumeric,NoPromptUpgradeMinFWVersion) < 0 )
                {
                    upgradeRequired = true;
                }
                else if ( _appSettings.AutoReadDevSettings == ReadDeviceSettings.Prompt )
                {
                    string msg = string.Format("Would you like to read the existing configuration settings\rfrom the connected Rack Locator ({0})?", _lightningProc.Info.SerialNum);
                    readSettings = (MessageBox.Show(msg, __appResources.GetString("PRODUCT_NAME_LIGHTNING"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                }
                else if ( _appSettings.AutoReadDevSettings == ReadDeviceSettings.Always )
                {
                    readSettings = true;
                }
                if ( upgradeRequired )
                {
                    if ( MessageBox.Show("This Rack Locator requires a firmware upgrade",
                                 __appResources.GetString("PRODUCT_NAME_LIGHTNING"),
                                 MessageBoxButtons.OKCancel,
                                 MessageBoxIcon.Asterisk) == DialogResult.OK )
                    {
                        // The upgrade handler is called directly, as if the menu item had been
                        // clicked.
                        _upgradeDeviceFirmwareToolStripMenuItem_Click(_upgradeDeviceFirmwareToolStripMenuItem, new EventArgs());
                    }
                }
                else if ( readSettings )
                {
                    _readSettingsFromDeviceToolStripMenuItem_Click(_readSettingsFromDeviceToolStripMenuItem, new EventArgs());
                }
                _popUpShowing = false;
            }
            // Reduced by the 100 ms interval each tick; the label is cleared once the count
            // reaches zero or below.
            if ( _statusBarClearTimer != 0 )
            {
                _statusBarClearTimer -= _periodicTimer.Interval;
                if ( _statusBarClearTimer <= 0 )
                {
                    _statusBarClearTimer = 0;
                    _statusBarLabel.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Returns -1 to tell the caller to stop, or 0 to go ahead. The save prompt appears when
        /// the settings are dirty and either have a file name, or are out of sync with no device
        /// connected. Choosing Yes saves; if Save As was cancelled the settings stay dirty and the
        /// result is -1. Out-of-sync settings with a connected device then raise the apply prompt.
        /// </summary>
        private int _checkForSaveOrApplyExisting()
        {
            string msg = null;
            if ( _devSettings.getDirty() )
            {
                if (_devSettings.getFilename() != null ||
                    (_devSettings.getOutOfSync() && _lightningProc.State != DeviceState.Started))
                {
                    if (_devSettings.getFilename() != null)
                    {
                        msg = "Do you want to save changes to " + Path.GetFileName(_devSettings.getFilename()) + '?';
                    }
                    else
                    {
                        msg = "Do you want to save changes to this configuration?";
                    }
                    // Yes saves, No goes on without saving, and Cancel stops the caller.
                    DialogResult dRes = MessageBox.Show(msg, "Configuration modified", MessageBoxButtons.YesNoCancel,
                                           MessageBoxIcon.Question);
                    if (dRes == DialogResult.Cancel)
                    {
                        return -1;
                    }
                    if (dRes == DialogResult.Yes)
                    {
                        _saveToolStripMenuItem_Click(_saveToolStripMenuItem, new EventArgs());
                        // Still dirty when the Save As dialog was cancelled.
                        if (_devSettings.getDirty()) return -1;
                    }
                }
            }
            if (_devSettings.getOutOfSync() && _lightningProc.State == DeviceState.Started)
            {
                msg = "Device settings have not been applied to this device.\rDo you want to apply the settings at this time?";
                DialogResult dRes = MessageBox.Show(msg, "Settings not applied to device", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dRes == DialogResult.Cancel)
                {
                    return -1;
                }
                if (dRes == DialogResult.Yes)
                {
                    // Applying runs asynchronously, so Yes starts it and still returns -1; the
                    // user repeats the original action once the apply has finished.
                    _applySettingsToolStripMenuItem_Click(_applySettingsToolStripMenuItem, new EventArgs());
                    return -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Raised by the processor on a state change. While the timer runs the status is refreshed
        /// at once, and reaching Started queues the post-connection prompt. While a dialog has the
        /// timer disabled, only a deferred refresh is recorded and no prompt is queued.
        /// </summary>
        private void _lightningStatusChangeHandler(Processor nProc, DeviceState state)
        {
            if (_periodicTimer.Enabled)
            {
                _updateRackLocatorStatus(true);
                if (state == DeviceState.Started)
                {
                    _promptToReadDeviceConfiguration = true;
                }
            }
            else
            {
                _deferredStatusUpdate = true;
            }
        }

        /// <summary>
        /// Skipped while the timer is disabled, because a dialog then owns the processor.
        /// </summary>
        private void _lightningSegmentChangeHandler(Processor nProc)
        {
            if (_periodicTimer.Enabled)
            {
                _updateSegDetected();
            }
        }

        /// <summary>
        /// Completion of a settings read. The settings panel and cursor are restored in every case.
        /// On "OK" the form adopts the processor's settings object and redraws the controls from
        /// it; any other response, including null, queues an error popup.
        /// </summary>
        private void _getDeviceSettingsCallback(string response)
        {
            UseWaitCursor = false;
            Focus();
            _settingsGroupBox.Enabled = true;
            if (response != null && response == "OK")
            {
                _devSettings = _lightningProc.DevSettings;
                _updateControls();
            }
            else
            {
                _popUpMessage = "Unable to read settings from the device";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// Completion of a settings send. Success is reported in the status bar, which clears after
        /// two seconds, and failure queues an error popup.
        /// </summary>
        private void _sendDeviceSettingsCallback(string response)
        {
            UseWaitCursor = false;
            Focus();
            _settingsGroupBox.Enabled = true;
            if (response != null && response == "OK")
            {
                _statusBarLabel.Text = "Device settings have been applied";
            }
            else
            {
                _popUpMessage = "Unable to apply settings to the device";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// After the normal handling, a successful send steps the location code up by a simulated
        /// '+' keypress; the resulting TextChanged stores the new LOC. For example, "0041" becomes
        /// "0042", and the octal code "077" becomes "100".
        /// </summary>
        private void _sendDeviceSettingsIncrementCallback(string response)
        {
            _sendDeviceSettingsCallback(response);
            if (response != null && response == "OK")
            {
                _locationCodeTextBox_KeyPress(_locationCodeTextBox, new KeyPressEventArgs('+'));
            }
        }

        /// <summary>
        /// Completion of a password change: success goes to the status bar, failure to a queued
        /// popup.
        /// </summary>
        private void _changePasswordCallback(string response)
        {
            if (response != null && response == "OK")
            {
                _statusBarLabel.Text = "Password successfully changed";
            }
            else
            {
                _popUpMessage = "Password change failed";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// Completion of a serial-number change. On success a restart is requested, so the next
        /// tick reconnects.
        /// </summary>
        private void _setSerialNumCallback(string response)
        {
            if (response != null && response == "OK")
            {
                _statusBarLabel.Text = "Serial Number successfully changed";
                _lightningReinit = true;
            }
            else
            {
                _popUpMessage = "Serial Number change failed";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// Completion of a reset to defaults. Success also requests a restart on the next tick.
        /// </summary>
        private void _resetToDefaultsCallback(string response)
        {
            if (response != null && response == "OK")
            {
                _statusBarLabel.Text = "Device settings reset to default values";
                _lightningReinit = true;
            }
            else
            {
                _popUpMessage = "Reset to default values failed";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// Maps the Up and Down arrows to '+' and '-' presses. Marking them handled keeps the
        /// default key handling from also acting on them.
        /// </summary>
        private void _locationCodeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                _locationCodeTextBox_KeyPress(sender, new KeyPressEventArgs('+'));
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                _locationCodeTextBox_KeyPress(sender, new KeyPressEventArgs('-'));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Filters typing in the location box. Every character other than a digit or backspace is
        /// swallowed. '+' and '-' step the current value within 1 and the tag type's limit, and any
        /// other such character changes nothing. Non-Series 2 codes also reject the digits 8 and 9
        /// with a beep.
        /// </summary>
        private void _locationCodeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            IrTagSupport tagSupport = (IrTagSupport)_devSettings.getEnum(typeof(IrTagSupport), "IRP");

            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back)
            {
                e.Handled = true;
                try
                {
                    int val = Convert.ToInt32(_locationCodeTextBox.Text);

                    int limit;

                    /* Series 2 tags only: limit maximum value to 9999, else limit maximum value to 757 */
                    if (tagSupport == IrTagSupport.Series2)
                    {
                        limit = 9999;
                    }
                    else
                    {
                        limit = 757;
                    }

                    // At the limit or at 1 the step is ignored, so 757 plus 1 stays 757.
                    if (e.KeyChar == '+' && val < limit)
                    {
                        val++;
                        if (tagSupport == IrTagSupport.Series2)
                        {
                            _locationCodeTextBox.Text = Convert.ToString(val).PadLeft(4, '0');
                        }
                        else
                        {
                            // This skips values with an 8 or 9 in any digit, so the code stays
                            // octal. For example, 077 plus 1 is shown as "100".
                            while (val.ToString().IndexOfAny(new char[] { '8', '9' }) >= 0)
                            {
                                val++;
                            }
                            _locationCodeTextBox.Text = Convert.ToString(val).PadLeft(3, '0');
                        }
                    }
                    else if (e.KeyChar == '-' && val > 1)
                    {
                        val--;
                        if (tagSupport == IrTagSupport.Series2)
                        {
                            _locationCodeTextBox.Text = Convert.ToString(val).PadLeft(4, '0');
                        }
                        else
                        {
                            // Stepping down skips the same digits. For example, 100 minus 1 is
                            // shown as "077".
                            while (val.ToString().IndexOfAny(new char[] { '8', '9' }) >= 0)
                            {
                                val--;
                            }
                            _locationCodeTextBox.Text = Convert.ToString(val).PadLeft(3, '0');
                        }
                    }
                }
                catch
                {
                    // Text that will not parse, such as an empty box, resets to the lowest code in
                    // that tag type's format.
                    _locationCodeTextBox.Text = tagSupport == IrTagSupport.Series2 ? "1" : "001";
                }
            }
            else
            {
                if (tagSupport != IrTagSupport.Series2 && char.IsDigit(e.KeyChar) && e.KeyChar > '7')
                {
                    SystemSounds.Beep.Play();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Stores the typed code into LOC, clamped to the tag type's range, without rewriting the
        /// box itself. Unparsable text or zero stores 1. The Leave handler later reformats the box,
        /// so typing "12" in Series 2 stores 12 and then shows "0012".
        /// </summary>
        private void _locationCodeTextBox_TextChanged(object sender, EventArgs e)
        {
            IrTagSupport tagSupport = (IrTagSupport)_devSettings.getInt("IRP");
            if (!_updatingControls)
            {
                int val = -1;
                try
                {
                    val = Convert.ToInt32(_locationCodeTextBox.Text);
                }
                catch { }
                if (val <= 0)
                {
                    _devSettings.setValue("LOC", 1);
                }
                else if (tagSupport == IrTagSupport.Series2 && val > 9999)
                {
                    _devSettings.setValue("LOC", 9999);
                }
                else if (tagSupport != IrTagSupport.Series2 && val > 757)
                {
                    _devSettings.setValue("LOC", 757);
                }
                else
                {
                    _devSettings.setValue("LOC", val);
                }
            }
        }

        /// <summary>
        /// Rewrites the box from the stored LOC padded to the tag type's width, so the box shows
        /// the clamped value. For example, "000" typed in three-digit mode becomes "001".
        /// </summary>
        private void _locationCodeTextBox_Leave(object sender, EventArgs e)
        {
            IrTagSupport tagSupport = (IrTagSupport)_devSettings.getEnum(typeof(IrTagSupport), "IRP");

            if (tagSupport == IrTagSupport.Series2)
            {
                _locationCodeTextBox.Text = _devSettings.getString("LOC").PadLeft(4, '0');
            }
            else
            {
                _locationCodeTextBox.Text = _devSettings.getString("LOC").PadLeft(3, '0');
            }
        }

        /// <summary>
        /// Stores the new tag type as the index plus 1. It then redraws the controls, which clamps
        /// and reformats the location code for the new range.
        /// </summary>
        private void _tagTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IrTagSupport tagSupport = (IrTagSupport)_devSettings.getEnum(typeof(IrTagSupport), "IRP");

            if (!_updatingControls)
            {
                _devSettings.setValue("IRP", _tagTypeComboBox.SelectedIndex + 1);
                _updateControls();
            }
        }

        /// <summary>
        /// Maps trackbar positions 0 to 9 to 10% to 100%; position 4 shows "50%".
        /// </summary>
        private void _irIntensityTrackBar_ValueChanged(object sender, EventArgs e)
        {
            int percent = (_irIntensityTrackBar.Value * 10) + 10;

            _devSettings.setValue("BRT", _irIntensityTrackBar.Value);
            _irIntensityDisplayLabel.Text = percent.ToString() + '%';
        }

        /// <summary>
        /// Rebuilds PAT from both boxes: 0 means no bank, 1 the first bank, 2 the second, 3 both.
        /// The detected display is then refreshed, since its red marking depends on PAT.
        /// </summary>
        private void bank_CheckChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            int pat = 0;
            if (_bank0CheckBox.Checked)
                pat |= 1;
            if (_bank1CheckBox.Checked)
                pat |= 2;
            _devSettings.setValue("PAT", pat);
            _updateSegDetected();
        }

        /// <summary>
        /// Toggles the processor's UserClosed flag; the button caption names the action the next
        /// click will take. The button is only visible with /discon.
        /// </summary>
        private void _disconnectButton_Click(object sender, EventArgs e)
        {
            if ( _lightningProc.UserClosed )
            {
                _lightningProc.UserClosed = false;
                _disconnectButton.Text = "Disconnect";
            }
            else
            {
                _lightningProc.UserClosed = true;
                _disconnectButton.Text = "Auto Connect";
            }
        }

        /// <summary>
        /// Any non-empty message arms the 2000 ms countdown that the timer uses to clear it.
        /// </summary>
        private void _statusBarLabel_TextChanged(object sender, EventArgs e)
        {
            if (_statusBarLabel.Text != String.Empty)
            {
                _statusBarClearTimer = 2000;
            }
        }

        /// <summary>
        /// Proceeds only if the save/apply check allows it, then loads settings from a null path
        /// and redraws the controls.
        /// </summary>
        private void _newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_checkForSaveOrApplyExisting() >= 0)
            {
                _devSettings.ReadConfig(null);
                _updateControls();
            }
        }

        /// <summary>
        /// After the check and a file choice, loads the file and redraws the controls. Dirty is
        /// cleared afterwards, so the title shows no '*'.
        /// </summary>
        private void _openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofDlg = new OpenFileDialog();

            if (_checkForSaveOrApplyExisting() >= 0)
            {
                ofDlg.Filter = "Rack Locator Configuration (*.rlc)|*.rlc|All files (*.*)|*.*";
                ofDlg.Title = "Open Device Configuration File";
                if (ofDlg.ShowDialog() == DialogResult.OK)
                {
                    _devSettings.ReadConfig(ofDlg.FileName);
                    _updateControls();
                    _devSettings.setDirty(false);
                    _determineFormTitle();
                }
            }
        }

        /// <summary>
        /// Settings with no file name fall through to Save As.
        /// </summary>
        private void _saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_devSettings.getFilename() == null || _devSettings.getFilename().Length == 0)
            {
                _saveAsToolStripMenuItem_Click(sender, e);
            }
            else
            {
                _devSettings.SaveConfig();
                _devSettings.setDirty(false);
                _determineFormTitle();
            }
        }

        /// <summary>
        /// Cancelling the dialog leaves the settings dirty, which is how
        /// _checkForSaveOrApplyExisting detects a cancelled save.
        /// </summary>
        private void _saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfDlg = new SaveFileDialog();

            sfDlg.Filter = "Rack Locator Configuration (*.rlc)|*.rlc|All files (*.*)|*.*";
            sfDlg.Title = "Save Device Configuration File";
            if (sfDlg.ShowDialog() == DialogResult.OK)
            {
                _devSettings.SaveConfig(sfDlg.FileName);
                _devSettings.setDirty(false);
                _determineFormTitle();
            }
        }

        /// <summary>
        /// Application.Exit raises FormClosing with ApplicationExitCall, so the save/apply prompts
        /// still run.
        /// </summary>
        private void _exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// The timer is stopped while the selection dialog drives the processor, and status events
        /// during that time are only deferred. The address is compared before and after so the read
        /// prompt is queued only for a different device that is connected. Clearing the status
        /// label also means an access-denied state will prompt for a password again.
        /// </summary>
        private void _selectDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectDeviceDialog dlg = new SelectDeviceDialog(DeviceType.RackLocator, "Select Rack Locator", "Rack Locator:", false);
            string oldAddress = null;

            _periodicTimer.Enabled = false;
            if (_lightningProc.Info != null)
            {
                oldAddress = _lightningProc.Info.Address;
            }
            dlg.Processor = _lightningProc;
            dlg.ShowDialog();
            if (_lightningProc.Info != null && _lightningProc.Info.Address != oldAddress && _lightningProc.State == DeviceState.Started)
            {
                _promptToReadDeviceConfiguration = true;
            }
            _statusDisplayLabel.Text = string.Empty;
            _periodicTimer.Enabled = true;
        }

        /// <summary>
        /// GetDeviceSettings returns a negative value when the read cannot start; the callback is
        /// then called with null to report the failure. Otherwise the settings panel stays
        /// disabled, with a wait cursor, until the callback runs.
        /// </summary>
        private void _readSettingsFromDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_lightningProc.GetDeviceSettings(_getDeviceSettingsCallback) < 0)
            {
                _getDeviceSettingsCallback(null);
            }
            else
            {
                _settingsGroupBox.Enabled = false;
                UseWaitCursor = true;
                Focus();
            }
        }

        /// <summary>
        /// Applying with no bank enabled is refused outside manufacturing mode. Focus is moved off
        /// the location box first so its Leave handler reformats the text from LOC. The increment
        /// variant is recognised by its sender and runs only when auto-read is set to Never;
        /// otherwise a message is queued with the default icon. On a successful start the settings
        /// panel is locked until the callback.
        /// </summary>
        private void _applySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_devSettings.getInt("PAT") == 0 && !_manufacturing)
            {
                _popUpMessage = "At least one bank of the IR output must be enabled";
                _popUpIcon = MessageBoxIcon.Hand;
            }
            else
            {
                bool success = false;
                if (_locationCodeTextBox.ContainsFocus)
                {
                    _locationCodeTextBox.Parent.Focus();
                }
                if (sender == _applySettingsAndIncrementToolStripMenuItem || sender == _applyIncButton)
                {
                    if (_appSettings.AutoReadDevSettings != ReadDeviceSettings.Never)
                    {
                        _popUpMessage = "You must configure the \"Automatically read settings from device\"\roption in the Device menu to \"Never\" in order to use this feature.";
                    }
                    else
                    {
                        if (_lightningProc.SendDeviceSettings(_devSettings, _sendDeviceSettingsIncrementCallback))
                        {
                            success = true;
                        }
                        else
                        {
                            _sendDeviceSettingsIncrementCallback(null);
                        }
                    }
                }
                else
                {
                    if (_lightningProc.SendDeviceSettings(_devSettings, _sendDeviceSettingsCallback))
                    {
                        success = true;
                    }
                    else
                    {
                        _sendDeviceSettingsCallback(null);
                    }
                }
                if (success)
                {
                    _settingsGroupBox.Enabled = false;
                    UseWaitCursor = true;
                    Focus();
                }
            }
        }

        /// <summary>
        /// Makes the three auto-read items act like radio buttons; clicking the item that is
        /// already checked does nothing. The choice is stored in _appSettings, which FormClosing
        /// saves when it is dirty.
        /// </summary>
        private void _autoReadSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            if (mi != null && !mi.Checked)
            {
                foreach (ToolStripMenuItem mi2 in _autoReadSettingsFromDeviceToolStripMenuItem.DropDownItems)
                {
                    mi2.Checked = false;
                }
                mi.Checked = true;
                if (mi == _autoReadAlwaysToolStripMenuItem)
                {
                    _appSettings.AutoReadDevSettings = ReadDeviceSettings.Always;
                }
                else if (mi == _autoReadNeverToolStripMenuItem)
                {
                    _appSettings.AutoReadDevSettings = ReadDeviceSettings.Never;
                }
                else
                {
                    _appSettings.AutoReadDevSettings = ReadDeviceSettings.Prompt;
                }
            }
        }

        /// <summary>
        /// A new password is stored in the connection info and communication is restarted so it is
        /// used on the next connection attempt.
        /// </summary>
        private void _loginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnterPasswordDialog dlg = new EnterPasswordDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _lightningProc.Info.Password = dlg.Password;
                _lightningProc.RestartCommunication();
            }
        }

        /// <summary>
        /// Sends the password change asynchronously; the result arrives in _changePasswordCallback.
        /// </summary>
        private void _changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangePasswordDialog dlg = new ChangePasswordDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _lightningProc.ChangePassword(dlg.Password, _changePasswordCallback);
            }
        }

        /// <summary>
        /// The timer is off while the calibration dialog drives the processor. The settings are
        /// read back afterwards so the controls show the new counts.
        /// </summary>
        private void _calibrateSegCountsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CalibrateSegmentsDialog dlg = new CalibrateSegmentsDialog();

            _periodicTimer.Enabled = false;
            dlg.NeonProc = _lightningProc;
            dlg.Manufacturing = _manufacturing;
            dlg.ShowDialog();
            _periodicTimer.Enabled = true;
            _readSettingsFromDeviceToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// The dialog is pre-filled with the current serial number when one is known; the change
        /// runs asynchronously.
        /// </summary>
        private void _setSerialnumberToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeSerialNumDialog dlg = new ChangeSerialNumDialog();
            if (_lightningProc.Info != null && _lightningProc.Info.SerialNum != null)
            {
                dlg.SerialNum = _lightningProc.Info.SerialNum;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _lightningProc.SetSerialNum(dlg.SerialNum, _setSerialNumCallback);
            }
        }

        /// <summary>
        /// Runs asynchronously; the callback requests a restart on success.
        /// </summary>
        private void _resetToDefaultSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _lightningProc.ResetToDefaults(_resetToDefaultsCallback);
        }

        /// <summary>
        /// Passes the embedded firmware image, which may be a null stream, and the bundled version
        /// to the upgrade dialog, with the timer off. Afterwards the stream is closed, the
        /// connection info is restored from the application settings if the processor was left
        /// without it, and the timer is restarted.
        /// </summary>
        private void _upgradeDeviceFirmwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Stream fwStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.lightning.firmware.lightning.hex");
            FirmwareUpgradeDialog dlg = new FirmwareUpgradeDialog(fwStream);
            _periodicTimer.Enabled = false;
            dlg.NeonProc = _lightningProc;
            dlg.UpgradeVersion = this._fwVersion;
            dlg.RepeatUpgradeAllowed = _repeatUpgrade;
            dlg.ShowDialog();
            dlg.Dispose();
            if (fwStream != null) fwStream.Close();
            if (_lightningProc.Info == null)
            {
                _lightningProc.Info = _appSettings.NeonInfo;
            }
            _periodicTimer.Enabled = true;
        }

        /// <summary>
        /// Shows the modal About box.
        /// </summary>
        private void _aboutAppToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutDialog dlg = new AboutDialog();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Resource table shared by all instances; it supplies the product name used in titles,
        /// captions, menu text and directory names.
        /// </summary>
        private static ResourceManager __appResources = new ResourceManager("solrilin.locators.LocatorProperties.Resources",
            System.Reflection.Assembly.GetExecutingAssembly());
    }
}
