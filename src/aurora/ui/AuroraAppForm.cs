/*
 * Main window for configuring a locator device. The constructor registers three USB boot-loader
 * identifiers with the shared BSL430 object and binds each numeric setting key to an up-down
 * control. After the form is shown, a 100 ms UI timer drives the device processor's state machine
 * and refreshes the status display. The same tick closes the splash, shows popup messages that
 * callbacks leave behind, and asks whether to read the device configuration. Device commands reply
 * through callbacks that only set fields, and the timer acts on those fields later. Firmware
 * upgrade chains three modal progress dialogs: prepareDevice, waitForDevice and installFirmware.
 * Before a new file, an open, or closing the form, unsaved or unapplied settings are checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Drawing;
using System.Reflection;
using solrilin.locators.common.hardware;
using solrilin.locators.common.ui;
using solrilin.locators.aurora.hardware;

namespace solrilin.locators.aurora.ui {

/// <summary>
/// Implements SystemMessageSource: delegates added through addSystemMessageDelegate are called from
/// WndProc with every window message this form receives.
/// </summary>
public class AuroraAppForm : Form, SystemMessageSource {
	/// <summary>
	/// Order matters here: directories and boot-loader setup come first, then InitializeComponent
	/// creates the controls, and only after that can the field list, decorateUI and _updateControls
	/// refer to them.
	/// </summary>
	public AuroraAppForm()
	{
		// Name, text, other resources are product specific.
		Constants.SettingsDir = Constants.SettingsDir + "/" +
			__appResources.GetString("PRODUCT_NAME_AURORA");
		Constants.DefaultLogDir = Constants.DefaultLogDir + "/" +
			__appResources.GetString("PRODUCT_NAME_AURORA");
		// One BSL430 instance is shared through getSingleton; bslDeviceStatusChanged receives its
		// status codes, and code 1 starts the automatic firmware prompt.
		_bsl = BSL430.getSingleton(this);
		_bsl.addBSLDeviceStatusDelegate(bslDeviceStatusChanged);
		// The three identifiers share vendor ID SolriLinUsbVid and differ only in product ID;
		// installFirmware later queries 0x05f4 directly when the model is unknown.
		BSL430.HIDIdentifier hid;
		hid = new BSL430.HIDIdentifier();
		hid.VID = Constants.SolriLinUsbVid;
		hid.PID = 0x05f4;
		hid.password = __appResources.GetString("Purposefully_Wrong_Password");
		_bsl.addHIDIdentifier(hid);
		hid = new BSL430.HIDIdentifier();
		hid.VID = Constants.SolriLinUsbVid;
		hid.PID = 0x05f2;
		hid.password = __appResources.GetString("Purposefully_Wrong_Password");
		_bsl.addHIDIdentifier(hid);
		hid = new BSL430.HIDIdentifier();
		hid.VID = Constants.SolriLinUsbVid;
		hid.PID = 0x05f3;
		hid.password = __appResources.GetString("Purposefully_Wrong_Password");
		_bsl.addHIDIdentifier(hid);
		// Asks for the current boot-loader state once at startup; _disconnectButton_Click repeats
		// this call when automatic connection is turned back on.
		_bsl.checkDeviceReadyState();
		// The NumericSettingField entries below take control references, which are null until this
		// call creates them.
		InitializeComponent();
		// Create the control/field connection bits.
		_numericFields.Add(new NumericSettingField("Location", "LOC", 1, 9999, 1, 4, _locationCodeTextBox));
        _numericFields.Add(new NumericSettingField("XTAL Capacitance", "XCAP", 1, 255, 1, -1, _xtalCapacitanceTextBox));
        _numericFields.Add(new NumericSettingField("Combined Minimum to Compete", "MINRSSI", 1, 511, 1, -1, _cssiMinTextBox));
        _numericFields.Add(new NumericSettingField("Combined Minimum for Immediate Success", "GTDRSSI", 1, 511, 1, -1, _cssiWinTextBox));
        _numericFields.Add(new NumericSettingField("Maximum Successful Cycles", "CYCMIN", 1, 255, 1, -1, _tagCycleMinTextBox));
        _numericFields.Add(new NumericSettingField("Maximum Communication Attempts", "CYCMAX", 1, 255, 1, -1, _tagCycleMaxTextBox));
        _numericFields.Add(new NumericSettingField("Minimum at Tag to Compete", "TAGSSI", 1, 511, 1, -1, _tagNotificationThresholdTextBox));
        _numericFields.Add(new NumericSettingField("Clear Channel Threshold", "PRSSI", 1, 511, 1, -1, _clearChannelThresholdTextBox));
        _numericFields.Add(new NumericSettingField("Low Battery Threshold", "BATT", 1, 255, 1, -1, _lowBatteryThresholdTextBox));
		// Runs after InitializeComponent so the embedded icon, logo and About text replace the
		// designer defaults.
		decorateUI();
		// Empty text does not arm the status-bar clear countdown, because
		// _statusBarLabel_TextChanged starts it only for non-empty text.
		_statusBarLabel.Text = string.Empty;
		// Fills the controls from the initial AuroraDeviceSettings before MainAppForm_Shown
		// assigns _processor.Info.
		_updateControls();
        // The interval is also the elapsed time passed to StateProcess and the step subtracted
        // from _statusBarClearTimer on each tick. The timer is enabled only in MainAppForm_Shown.
        _periodicTimer.Interval = 100;
		_periodicTimer.Tick += new EventHandler(_periodicTimer_Tick);
	}


	/// <summary>
	/// Loads the icon and logo from manifest resources; if a stream is missing, the designer's icon
	/// and image stay in place.
	/// </summary>
	private void decorateUI()
	{
		Stream strm;
		strm = Assembly.GetExecutingAssembly().GetManifestResourceStream(__iconResourcePath);
		if (strm != null) {
			Icon = new Icon(strm);
		}
		strm = Assembly.GetExecutingAssembly().GetManifestResourceStream(__logoResourcePath);
		if (strm != null) {
			_logoPictureBox.Image = new Bitmap(strm);
			_logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
		}
		_aboutAppToolStripMenuItem.Text = "&About " + __appResources.GetString("PRODUCT_NAME_AURORA") + "...";
	}

	#region bslDeviceStatusChanged
	/// <summary>
	/// Handles boot-loader status reports. Reports are ignored while the processor is marked
	/// UserClosed, which waitForDevice and installFirmware set during an upgrade.
	/// _installingFirmware stops a second prompt while one prompt or install is active. Answering
	/// No clears the flag so the next "ready for firmware" report prompts again.
	/// </summary>
	public void bslDeviceStatusChanged(int deviceStatus, string deviceMessage) {
		if (!_processor.UserClosed) {
			if (deviceStatus == BSLStatusReadyForFirmware && !_installingFirmware) {
				_installingFirmware = true;
                DialogResult result;
					string message = "The connected Proximity Locator does not have valid firmware installed\n";
					message += "and will not operate properly until it has been updated.\n\n";
					message += "Please click Yes to update the firmware on the Proximity Locator device now.\n\n";
					message += "* Do not unplug the USB cable during the upgrade process.";
					result = MessageBox.Show(message, "Firmware Upgrade Required", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (result == DialogResult.Yes) {
						// installFirmware runs inside the modal dialog and clears
						// _installingFirmware when it finishes.
						ProgressDialog dialog1 = new ProgressDialog(new ProgressDialog.ProgressDialogDelegate(installFirmware),
							"Installing firmware, please wait...", true);
						dialog1.ShowDialog(this);
					} else {
						_installingFirmware = false;
					}
			}
		}
	}
	#endregion

    #region waitForDevice
    /// <summary>
    /// Runs inside a modal ProgressDialog after prepareDevice. It waits a fixed 10 s, then checks
    /// the boot-loader status up to 10 times with 2 s sleeps between checks, so a device that never
    /// becomes ready takes 10 + 20 = 30 s. An OK DialogResult lets
    /// _upgradeDeviceFirmwareToolStripMenuItem_Click go on to installFirmware, and Abort stops the
    /// chain.
    /// </summary>
    private void waitForDevice(ProgressDialog dialog)
    {
        Thread.Sleep(10000);
        // Marking the processor UserClosed keeps it from reconnecting and makes
        // bslDeviceStatusChanged ignore the ready report that this wait is looking for.
        _processor.UserClosed = true;
        for (int i = 0; i < 10; ++i)
        {
            if (_bsl.DeviceStatus == BSLStatusReadyForFirmware)
            {
                break;
            }
            else
            {
                Thread.Sleep(2000);
            }
        }
        // Checked once more after the loop, so a device that becomes ready during the last check
        // still counts as success.
        if (_bsl.DeviceStatus != BSLStatusReadyForFirmware)
        {
            MessageBox.Show("An error occurred preparing the device for new firmware.",
                    "Firmware upgrade error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            _processor.UserClosed = false;
            dialog.DialogResult = DialogResult.Abort;
        }
        else
        {
            dialog.DialogResult = DialogResult.OK;
        }
    }
    #endregion

    #region
    /// <summary>
    /// Installs firmware bundled for the connected model. The model comes from _processor.Info, or
    /// from the USB device version for product ID 0x05f4 when Info has none. Each model has two
    /// embedded hex files, a core image and a RAM bootstrap image, and both are passed to
    /// BSL430.installFirmware. The install is tried at most twice. An IOException on the first try
    /// shows reconnect instructions, and dismissing that box starts the second try. At the end the
    /// processor's UserClosed and _installingFirmware are cleared.
    /// </summary>
    private void installFirmware(ProgressDialog dialog)
    {
        Stream strm = null;
        Stream strm2 = null;
        string modelNumber = null;
        // Keeps the processor disconnected while the boot loader owns the device.
        _processor.UserClosed = true;
        if (_processor.Info != null)
        {
            modelNumber = _processor.Info.Model;
        }
        if (modelNumber == null || modelNumber.Length == 0)
        {
            modelNumber = BSL430.GetBSLUSBDeviceVersion(Constants.SolriLinUsbVid, 0x05f4);
        }
        if (modelNumber != null)
        {
            // Only A760, A761 and A762 have bundled images; any other model leaves strm null.
            if (modelNumber == "A760")
            {
                strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A760.A760.hex");
                strm2 = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A760.A760rambsl.hex");
            }
            else if (modelNumber == "A761")
            {
                strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A761.A761.hex");
                strm2 = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A761.A761rambsl.hex");
            }
            else if (modelNumber == "A762")
            {
                strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A762.A762.hex");
                strm2 = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A762.A762rambsl.hex");
            }
        }
        // Returning here leaves the dialog's DialogResult unset.
        if (strm == null)
        {
            MessageBox.Show("Unknown or unsupported model.\n", "Installation difficulty", MessageBoxButtons.OK, MessageBoxIcon.Error);
            _processor.UserClosed = false;
            _installingFirmware = false;
            return;
        }
        // strm2 is read without its own null check; both streams are chosen in the same branch, so
        // a known model sets both.
        string firmwareCore = (new StreamReader(strm)).ReadToEnd();
        string firmwareBootstrap = (new StreamReader(strm2)).ReadToEnd();
        try
        {
            strm.Close();
            strm2.Close();
        }
        catch
        {
        }

        bool successfulUpdate = false;
        // Runs exactly once. The loop gives break a target when the first install succeeds.
        for (int loop = 0; loop < 1; ++loop)
        {
            try
            {
                if (_bsl.installFirmware(firmwareBootstrap, firmwareCore))
                {
                    successfulUpdate = true;
                    break;
                }
            }
            catch (IOException ioe)
            {
                Console.WriteLine("Error:  " + ioe.Message);
                // The A760 instructions add removing and later reinstalling the batteries to the
                // reconnect steps.
                if (modelNumber == "A760")
                {
                    MessageBox.Show("The Proximity Locator has lost connection and failed to complete\n" +
                        "the device firmware upgrade process.\n\n" +
                        "To complete the device firmware upgrade:\n" +
                        "-    Remove the batteries from the Proximity Locator device.\n" +
                        "-    Unplug the USB cable from the device, wait 5 seconds.\n" +
                        "-    Reconnect the USB cable and press OK on this dialog to continue the upgrade.\n" +
                        "-    After upgrade is complete, reinstall the device batteries."
                        , "Installation difficulty", MessageBoxButtons.OK, MessageBoxIcon.Error
                        );
                }
                else
                {
                    MessageBox.Show("The Proximity Locator has lost connection and failed to complete\n" +
                        "the device firmware upgrade process.\n\n" +
                        "To complete the device firmware upgrade:\n" +
                        "-    Unplug the USB cable, wait 5 seconds.\n" +
                        "-    Reconnect the USB cable and press OK on this dialog to continue the upgrade."
                        , "Installation difficulty", MessageBoxButtons.OK, MessageBoxIcon.Error
                        );
                }
            }
        }
        // Second and final attempt, made only when the first one failed or threw.
        if (!successfulUpdate)
        {
            for (int loop = 0; loop < 1; ++loop)
            {
                try
                {
                    if (_bsl.installFirmware(firmwareBootstrap, firmwareCore))
                    {
                        successfulUpdate = true;
                        break;
                    }
                }
                catch (IOException ioe)
                {
                    Console.WriteLine("Error:  " + ioe.Message);
                    if (loop == 0)
                    {
                        MessageBox.Show("An error occurred during firmware installation:\r\r"
                                + "\"" + ioe.Message + "\"" + "\r\r"
                                + "Please check the device connection and try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Abort closes the progress dialog as failed. If installFirmware returns false
                    // without throwing, no DialogResult is set here.
                    dialog.DialogResult = DialogResult.Abort;
                }
            }
        }
        if (successfulUpdate)
        {
            dialog.DialogResult = DialogResult.OK;
        }
        // Lets the processor reconnect to the newly flashed device and lets bslDeviceStatusChanged
        // prompt again on later reports.
        _processor.UserClosed = false;
        _installingFirmware = false;
    }
    #endregion

	#region Form startup, shutdown methods
    #region MainAppForm_Load
    /// <summary>
    /// Reads command-line switches case-insensitively. /manufacturing shows the serial-number and
    /// reset menus, displays the full version string and skips the automatic upgrade prompts.
    /// /repeatupgrade skips the "already upgraded" check. /discon shows the Disconnect button. The
    /// executable path is also in args but matches none of the switches.
    /// </summary>
    private void MainAppForm_Load(object sender, EventArgs e)
    {
        String[] args = Environment.GetCommandLineArgs();
        foreach (String arg in args)
        {
            if (String.Compare(arg, "/manufacturing", true) == 0)
            {
                _manufacturing = true;
            }
            else if (String.Compare(arg, "/repeatupgrade", true) == 0)
            {
                _repeatUpgrade = true;
            }
			else if (String.Compare(arg, "/discon", true) == 0)
			{
				_disconnectButton.Visible = true;
			}
        }
    }
    #endregion

    public void addSystemMessageDelegate(SystemMessageDelegate messageDelegate) {
        _messageDelegates.Add(messageDelegate);
    }

    /// <summary>
    /// Every registered delegate sees each message before the base Form handles it.
    /// </summary>
    protected override void WndProc(ref Message m) {
        foreach (SystemMessageDelegate messageDelegate in _messageDelegates) {
            messageDelegate(m);
        }
        base.WndProc(ref m);
    }

    /// <summary>
    /// Runs once when the form first appears. The saved configuration is read and the device search
    /// run before _processor.Info is assigned. The StatusChange subscription and the timer come
    /// only after that, so StateProcess never runs before Info exists. The splash is shown last,
    /// and _periodicTimer_Tick closes it after 2 s.
    /// </summary>
    private void MainAppForm_Shown(object sender, EventArgs e)
	{
		_updateProximityLocatorStatus(true);
		_appSettings.ReadExistingConfig();
		_appSettings.FindNeon();
		_processor.Info = _appSettings.NeonInfo;
		if (_manufacturing)
		{
			_setSerialnumberToolStripMenuItem.Visible = true;
			_resetToDefaultSettingsToolStripMenuItem.Visible = true;
			Width += 50;
		}
		// Checks the submenu item that matches the saved auto-read mode; any value other than
		// Always or Never checks Prompt.
		if (_appSettings.AutoReadDevSettings == ReadDeviceSettings.Always)
		{
			_autoReadAlwaysToolStripMenuItem.Checked = true;
		}
		else if (_appSettings.AutoReadDevSettings == ReadDeviceSettings.Never)
		{
			_autoReadNeverToolStripMenuItem.Checked = true;
		}
		else
		{
			_autoReadPromptToolStripMenuItem.Checked = true;
		}
		_processor.StatusChange += new StatusChange(_auroraStatusChangeHandler);
		_periodicTimer.Enabled = true;
		_splash = new SplashForm("solrilin.locators.aurora.img.proximitylocatorutility_splash_320x240.jpg");
		// DateTime ticks are 100 ns units; the timer compares against this start value.
		_splashTicks = DateTime.Now.Ticks;
		_splash.Show();
        _splash.Refresh();
	}

	/// <summary>
	/// Only a user close or Application.Exit runs the save/apply check; other close reasons, such
	/// as a system shutdown, skip it. _checkForSaveOrApplyExisting also returns -1 after the user
	/// picks Yes to apply, so the close is cancelled while the apply runs and the user closes again
	/// afterwards. Dirty application settings are saved in every close that goes ahead.
	/// </summary>
	private void MainAppForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		if ((e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.UserClosing) &&
			_checkForSaveOrApplyExisting() < 0)
		{
			e.Cancel = true;
		}
		else
		{
			if (_appSettings.Dirty)
			{
				_appSettings.SaveCurrentConfig();
			}
			_processor.Info = null;
		}
    }

	/// <summary>
	/// Returns the firmware version bundled for a model. It reads the model's embedded VersionInfo
	/// resource line by line as key=value and returns the value of the first line whose key is
	/// "version" in any case. For example, "Version=1.05" gives "1.05". A line that does not split
	/// into exactly two parts, such as "a=b=c", is skipped. A null or unknown model, a missing
	/// resource or a missing version line gives "0.00".
	/// </summary>
	private string _getUpgradeFWVersionInfo(string model)
	{
		Stream strm = null;
		if (model != null)
		{
			if (model == "A760")
			{
				strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A760.VersionInfo");
			}
			else if (model == "A761")
			{
				strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A761.VersionInfo");
			}
			else if (model == "A762")
			{
				strm = Assembly.GetExecutingAssembly().GetManifestResourceStream("solrilin.locators.aurora.firmware.A762.VersionInfo");
			}
			if (strm != null)
			{
				StreamReader sr = new StreamReader(strm);
				string lineIn;
				while ((lineIn = sr.ReadLine()) != null)
				{
					string[] fields = lineIn.Split('=');
					if (fields.Length == 2)
					{
						if (String.Compare(fields[0], "version", true) == 0)
						{
							sr.Close();
							return fields[1];
						}
					}
				}
				sr.Close();
			
			}
		}
		return "0.00";
	}

	/// <summary>
	/// True when the bundled version sorts after the device's VersionNumeric under String.Compare,
	/// a text comparison. With same-width strings it follows the digits: bundled "1.05" against
	/// device "1.04" gives true, and against "1.05" gives false. A null info or an empty Version
	/// string always gives false.
	/// </summary>
	private bool _deviceEligibleForFWUpgrade(StreamDeviceInfo info)
	{
		if (info != null && info.Version.Length > 0 &&
			String.Compare(_getUpgradeFWVersionInfo(info.Model), info.VersionNumeric) > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the device's numeric version sorts before the per-model minimum. For A760 the
	/// minimum is "1.04", so "1.03" needs an upgrade and "1.04" does not. Any other model keeps
	/// "0.00" as the minimum, and info with an empty Version gives false.
	/// </summary>
	private bool _deviceRequiresFWUpgrade(StreamDeviceInfo info)
	{
		if (info != null && info.Version.Length > 0)
		{
			string minVersionwoUpgradePrompt = "0.00";
			if (info.Model == "A760")
			{
				minVersionwoUpgradePrompt = A760NoPromptUpgradeMinFWVersion;
			}
			else if (info.Model == "A761")
			{
				minVersionwoUpgradePrompt = A761NoPromptUpgradeMinFWVersion;
			}
			else if (info.Model == "A762")
			{
				minVersionwoUpgradePrompt = A762NoPromptUpgradeMinFWVersion;
			}
			return String.Compare(info.VersionNumeric, minVersionwoUpgradePrompt) < 0;
		}
		return false;
	}

	/// <summary>
	/// Minimum versions that do not trigger the automatic upgrade prompt in _periodicTimer_Tick.
	/// </summary>
	private const string A760NoPromptUpgradeMinFWVersion = "1.04";
	private const string A761NoPromptUpgradeMinFWVersion = "1.05";
	private const string A762NoPromptUpgradeMinFWVersion = "1.05";

	#endregion

	#region Build title method


	/// <summary>
	/// Appends '*' to the title while the device settings are dirty; the timer calls this again
	/// whenever the dirty flag changes.
	/// </summary>
	private void _determineFormTitle()
	{
		Text = __appResources.GetString("PRODUCT_NAME_AURORA");
		if (_devSettings.getDirty())
		{
			Text += '*';
		}
	}
	#endregion

	#region Update control methods

	// True if NEON status events should be pushed through to the form display as they'e received.  Otherwise they should be repainted
	// only when form is not in active modeless dialog state.
	private void _updateProximityLocatorStatus(bool statusChanged)
	{
		// The statusChanged argument decides the refresh: true rewrites the model, version and
		// serial labels, and false only fills labels that are empty. deviceDetailsValid stays true
		// for Starting, Started and AccessDenied, and these states read _processor.Info. The boot
		// loader is enabled only when no serial session is starting or started.
		bool denied = false, connected = false, deviceDetailsValid = true;
		if (_processor.State == DeviceState.Starting)
		{
			_bsl.Enabled = false;
			_statusDisplayLabel.Text = Constants.LocatorStatusInitializing;
		}
		else if (_processor.State == DeviceState.Started)
		{
			_bsl.Enabled = false;
			_statusDisplayLabel.Text = Constants.LocatorStatusConnected;
			connected = true;
		}
		else if (_processor.State == DeviceState.InUse)
		{
			_bsl.Enabled = true;
			_statusDisplayLabel.Text = Constants.LocatorStatusPortInUse;
			deviceDetailsValid = false;
		}
		else if (_processor.State == DeviceState.AccessDenied)
		{
			_bsl.Enabled = true;
			// Prompts for a password only once per denial. The label then stays "Login required",
			// so later ticks set denied, which shows the Login menu instead. No prompt appears
			// while the splash is open.
			if (_statusDisplayLabel.Text != Constants.LocatorStatusAccessDenied && _splash == null)
			{
				EnterPasswordDialog passwordDialog = new EnterPasswordDialog();
				_statusDisplayLabel.Text = Constants.LocatorStatusAccessDenied;
				if (passwordDialog.ShowDialog(this) == DialogResult.OK)
				{
					_processor.Info.Password = passwordDialog.Password;
					_processor.RestartCommunication();
					// Resetting the label means a further denial after this login prompts again.
					_statusDisplayLabel.Text = Constants.LocatorStatusInitializing;
				}
			}
			else
			{
				denied = true;
			}
		}
		else
		{
			_bsl.Enabled = true;
			_statusDisplayLabel.Text = Constants.LocatorStatusDisconnected;
			deviceDetailsValid = false;
		}
		if (deviceDetailsValid)
		{
			if (statusChanged || _modelDisplayLabel.Text.Length == 0)
			{
				_modelDisplayLabel.Text = _processor.Info.Model;
			}
			if (statusChanged || _versionDisplayLabel.Text.Length == 0)
			{
				// Manufacturing mode shows the full Version string; normal mode shows only
				// VersionNumeric.
				if (_manufacturing)
				{
					_versionDisplayLabel.Text = _processor.Info.Version;
				}
				else
				{
					_versionDisplayLabel.Text = _processor.Info.VersionNumeric;
				}
			}
			if (statusChanged || _serNumDisplayLabel.Text.Length == 0)
			{
				_serNumDisplayLabel.Text = _processor.Info.SerialNum;
			}
		}
		else
		{
			_modelDisplayLabel.Text = string.Empty;
			_versionDisplayLabel.Text = string.Empty;
			_serNumDisplayLabel.Text = string.Empty;
		}
		// Every device action needs a Started connection; the Login item is visible only after a
		// denied prompt.
		_readSettingsFromDeviceToolStripMenuItem.Enabled = connected;
		_applySettingsToolStripMenuItem.Enabled = connected;
		_applySettingsAndIncrementToolStripMenuItem.Enabled = connected;
		_setSerialnumberToolStripMenuItem.Enabled = connected;
		_resetToDefaultSettingsToolStripMenuItem.Enabled = connected;
		_upgradeDeviceFirmwareToolStripMenuItem.Enabled = connected;
		_diagnosticsToolStripMenuItem.Enabled = connected;
		_applyButton.Enabled = connected;
		_applyIncButton.Enabled = connected;
		_loginToolStripMenuItem.Visible = denied;
	}

	// Should only be called by code with complete control of the GUI thread, no other events
	// should ever arrive to call into this method.
	private void _updateControls()
	{
		// Should be called only from the UI thread. It copies _devSettings into every bound
		// control, the beep checkbox and the battery status. Battery status is worked out only for
		// A760. A BATT_VAL of 0 gives "Not Detected", a value below BATT gives "Low" (for example
		// BATT 20 and BATT_VAL 18), and anything else gives "OK". Other models show "N/A".
		foreach (NumericSettingField field in _numericFields)
		{
			field.syncWithSettings(_devSettings);
		}
		_batteryCurrentValueTextBox.Text = _devSettings.getString("BATT_VAL");
		// Setting Checked raises CheckedChanged, which writes the same 0 or 1 back to TAGBEEP.
		_tagConfirmationBeepCheckBox.Checked = _devSettings.getInt("TAGBEEP") != 0;
		if (_processor.Info != null && _processor.Info.Model == "A760")
		{
			if (_devSettings.getInt("BATT_VAL") == 0)
			{
				_batteryStatusLabel.Text = "Not Detected";
				_batteryStatusLabel.ForeColor = Color.Red;
			}
			else if (_devSettings.getInt("BATT_VAL") < _devSettings.getInt("BATT"))
			{
				_batteryStatusLabel.Text = "Low";
				_batteryStatusLabel.ForeColor = Color.Red;
			}
			else
			{
				_batteryStatusLabel.Text = "OK";
				_batteryStatusLabel.ForeColor = Color.Green;
			}
		}
		else
		{
			_batteryStatusLabel.Text = "N/A";
			_batteryStatusLabel.ForeColor = Color.Green;
		}

		_determineFormTitle();
	}
	#endregion


	#region Application persistent data read/write methods

	// Returns -1 if user selected "cancel", 0 otherwise.
	private int _checkForSaveOrApplyExisting()
	{
		// Returns -1 to cancel or 0 to continue, in two stages. The save question is asked when
		// the settings are dirty and either came from a file or cannot be applied because no
		// device is Started. Yes saves, going through Save As when there is no filename, and a
		// cancelled Save As returns -1. The apply
		// question is asked when the settings differ from a Started device. Yes starts an
		// asynchronous apply and still returns -1, so the caller stops and the user repeats the
		// action after it completes. Example: dirty unsaved settings with a device connected give
		// only the apply question.
		string question = null;
		DialogResult dialogResult;
		if (_devSettings.getDirty())
		{
			if (_devSettings.getFilename() != null ||
				(_devSettings.getOutOfSync() && _processor.State != DeviceState.Started))
			{
				if (_devSettings.getFilename() != null)
				{
					question = "Do you want to save changes to " + Path.GetFileName(_devSettings.getFilename()) + "?";
				}
				else
				{
					question = "Do you want to save changes to this configuration?";
				}
				dialogResult = MessageBox.Show(question, "Configuration modified", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (dialogResult == DialogResult.Cancel)
				{
					return -1;
				}
				else if (dialogResult == DialogResult.Yes)
				{
					_saveToolStripMenuItem_Click(_saveToolStripMenuItem, new EventArgs());
					// Still dirty when the Save As dialog was cancelled.
					if (_devSettings.getDirty()) return -1;
				}
			}
		}
		if (_devSettings.getOutOfSync() && _processor.State == DeviceState.Started)
		{
			question = "Device settings have not been applied to this device.\rDo you want to apply the settings at this time?";
			dialogResult = MessageBox.Show(question, "Settings not applied to device", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (dialogResult == DialogResult.Cancel)
			{
				return -1;
			}
			else if (dialogResult == DialogResult.Yes)
			{
				_applySettingsToolStripMenuItem_Click(_applySettingsToolStripMenuItem, new EventArgs());
				return -1;
			}
		}
		return 0;
	}
	#endregion


	#region Window command processing

	/// <summary>
	/// While the timer is disabled, such as during the modal Select Device dialog, the event is
	/// only recorded; the next tick then redraws labels with statusChanged true. On Started it sets
	/// the flag that makes the timer ask about reading the device configuration.
	/// </summary>
	private void _auroraStatusChangeHandler(Processor nProc, DeviceState state)
	{
		if (_periodicTimer.Enabled)
		{
			_updateProximityLocatorStatus(true);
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
	/// Read-settings callback. It re-enables the controls that
	/// _readSettingsFromDeviceToolStripMenuItem_Click disabled. On "OK" the form takes the
	/// processor's DevSettings object as its own. A failure leaves a popup message for the timer to
	/// show instead of opening a message box inside the callback.
	/// </summary>
	private void _getDeviceSettingsCallback(string response)
	{
		UseWaitCursor = false;
		Focus();
		_settingsGroupBox.Enabled = true;
		if (response != null && response == "OK")
		{
			_devSettings = _processor.DevSettings;
			_updateControls();
			_statusBarLabel.Text = "Device settings have been read";
		}
		else
		{
			_popUpMessage = "Unable to read settings from the device";
			_popUpIcon = MessageBoxIcon.Error;
		}
	}

	/// <summary>
	/// Apply callback with the same cleanup and deferred error popup as the read callback. On
	/// success it only refreshes the controls from the current settings.
	/// </summary>
	private void _sendDeviceSettingsCallback(string response)
	{
		UseWaitCursor = false;
		Focus();
		_settingsGroupBox.Enabled = true;
		if (response != null && response == "OK")
		{
			_updateControls();
			_statusBarLabel.Text = "Device settings have been applied";
		}
		else
		{
			_popUpMessage = "Unable to apply settings to the device";
			_popUpIcon = MessageBoxIcon.Error;
		}
	}

	/// <summary>
	/// Runs the apply callback first so its _updateControls redraws the applied values, then steps
	/// the location code on the screen. The code wraps from Maximum back to Minimum: with the
	/// designer range 1–7167, 42 becomes 43 and 7167 becomes 1.
	/// </summary>
	private void _sendDeviceSettingsIncrementCallback(string response)
	{
		_sendDeviceSettingsCallback(response);
		if (response != null && response == "OK")
		{
			if (_locationCodeTextBox.Value < _locationCodeTextBox.Maximum)
			{
				_locationCodeTextBox.Value += 1;
			}
			else
			{
				_locationCodeTextBox.Value = _locationCodeTextBox.Minimum;
			}
		}
	}

	private void _changePasswordCallback(string response)
	{
		if (response != null && response == "OK")
		{
			_statusBarLabel.Text = "Password successfully changed";
		}
		else
		{
			_popUpMessage = "Password change failed";
			_popUpIcon = MessageBoxIcon.Error;
		}
	}

	/// <summary>
	/// Success sets _auroraReinit, so the next tick restarts communication and the new serial number
	/// is read back.
	/// </summary>
	private void _setSerialNumCallback(string response)
	{
		if (response != null && response == "OK")
		{
			_statusBarLabel.Text = "Serial Number successfully changed";
			_auroraReinit = true;
		}
		else
		{
			_popUpMessage = "Serial Number change failed";
			_popUpIcon = MessageBoxIcon.Error;
		}
	}

	/// <summary>
	/// As with the serial number, success makes the next tick restart communication so the device's
	/// reset values are read back.
	/// </summary>
	private void _resetToDefaultsCallback(string response)
	{
		if (response != null && response == "OK")
		{
			_statusBarLabel.Text = "Device settings reset to default values";
			_auroraReinit = true;
		}
		else
		{
			_popUpMessage = "Reset to default values failed";
			_popUpIcon = MessageBoxIcon.Error;
		}
	}

	/// <summary>
	/// Each tick does the following in order: a pending restart, one StateProcess step, the title
	/// refresh when the dirty flag flips, the status-label refresh, then at most one of closing the
	/// splash, showing a popup, or handling the read-configuration prompt. Popups and prompts wait
	/// until the splash is gone. _popUpShowing stops another tick from re-entering while a message
	/// box runs its own message loop, because the timer keeps firing during it.
	/// </summary>
	private void _periodicTimer_Tick(object sender, EventArgs e)
	{
		if (_auroraReinit)
		{
			// Restart *after* clearing any potentially stale command responses.
			_auroraReinit = false;
			// The flag is cleared first, so a restart is requested only once even if a message box
			// later lets another tick run.
			_processor.RestartCommunication();
		}
		_processor.StateProcess(_periodicTimer.Interval);
		if (_devSettings.getDirty() != _configDirty)
		{
			_configDirty = _devSettings.getDirty();
			_determineFormTitle();
		}
		// For post-modal dialog connection status event process.
		_updateProximityLocatorStatus(_deferredStatusUpdate);
		_deferredStatusUpdate = false;
		if (_splash != null)
		{
			// 20,000,000 ticks of 100 ns each keep the splash up for 2 s.
			long waitTicks = 20000000;
			if ((DateTime.Now.Ticks - _splashTicks) > waitTicks)
			{
				_splash.Close();
				_splash.Dispose();
				_splash = null;
				// Refreshes the controls after the splash closes; Info may have changed during
				// those first 2 s.
				_updateControls();
			}
		}

		else if (_popUpMessage != null && !_popUpShowing)
		{
			_popUpShowing = true;
			// Callbacks set only the message, so the caption falls back to the product name and
			// the icon to Information.
			if (_popUpCaption == null)
			{
				_popUpCaption = __appResources.GetString("PRODUCT_NAME_AURORA");
			}
			if (_popUpIcon == MessageBoxIcon.None)
			{
				_popUpIcon = MessageBoxIcon.Information;
			}
			MessageBox.Show(_popUpMessage, _popUpCaption, MessageBoxButtons.OK, _popUpIcon);
			_popUpMessage = _popUpCaption = null;
			_popUpIcon = MessageBoxIcon.None;
			_popUpShowing = false;
		}
		else if (_promptToReadDeviceConfiguration && !_popUpShowing)
		{
			bool doReadFromDevBeforeDialog = false;
			bool doReadFromDev = false;
			_promptToReadDeviceConfiguration = false;
			_popUpShowing = true;
			// Outside manufacturing mode, a Version starting with 'B' or a version below the model
			// minimum leads to the upgrade question and no settings read. Otherwise the auto-read
			// mode decides: Prompt asks, Always reads, and Never does nothing.
			if (_processor.Info.Version.Length > 0 && _processor.Info.Version[0] == 'B')
			{
				if (!_manufacturing)
				{
					doReadFromDevBeforeDialog = true;
				}
			}
			else if (!_manufacturing && _deviceRequiresFWUpgrade(_processor.Info))
			{
				doReadFromDevBeforeDialog = true;
			}
			else if (_appSettings.AutoReadDevSettings == ReadDeviceSettings.Prompt)
			{
				string question = "Would you like to read the existing configuration settings\r" +
					"from the connected Proximity Locator (" + _processor.Info.SerialNum + ")?";
				doReadFromDev = (MessageBox.Show(question, __appResources.GetString("PRODUCT_NAME_AURORA"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
			}
			else if (_appSettings.AutoReadDevSettings == ReadDeviceSettings.Always)
			{
				doReadFromDev = true;
			}
			if (doReadFromDevBeforeDialog)
			{
				if (MessageBox.Show("This Proximity Locator requires a firmware upgrade",
					__appResources.GetString("PRODUCT_NAME_AURORA"), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
				{
					_upgradeDeviceFirmwareToolStripMenuItem_Click(_upgradeDeviceFirmwareToolStripMenuItem, new EventArgs());
				}
			}
			else if (doReadFromDev)
			{
				_readSettingsFromDeviceToolStripMenuItem_Click(_readSettingsFromDeviceToolStripMenuItem, new EventArgs());
			}
			_popUpShowing = false;
		}
		// The countdown starts at 2000 ms and loses 100 ms per tick, so a status message clears
		// after 20 ticks.
		if (_statusBarClearTimer != 0)
		{
			_statusBarClearTimer -= _periodicTimer.Interval;
			if (_statusBarClearTimer <= 0)
			{
				_statusBarClearTimer = 0;
				_statusBarLabel.Text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Toggles the manual disconnect. Turning automatic connection back on also asks the boot
	/// loader for its state again, so a device waiting for firmware can still be caught.
	/// </summary>
	private void _disconnectButton_Click(object sender, EventArgs e)
	{
		if (_processor.UserClosed)
		{
			_processor.UserClosed = false;
			_disconnectButton.Text = "Disconnect";
			_bsl.checkDeviceReadyState();
		}
		else
		{
			_processor.UserClosed = true;
			_disconnectButton.Text = "Auto Connect";
		}
	}

	private void _statusBarLabel_TextChanged(object sender, EventArgs e)
	{
		if (_statusBarLabel.Text != string.Empty)
		{
			// Each non-empty message restarts the 2 s countdown that _periodicTimer_Tick runs.
			_statusBarClearTimer = 2000;
		}
	}

	/// <summary>
	/// Unlocks the factory threshold control for the rest of the session; the button is then
	/// disabled, so nothing locks the control again.
	/// </summary>
	private void _overrideMinToCompeteThresholdButton_Click(object sender, EventArgs e)
	{
		bool override_ = MessageBox.Show("This is a factory-configured setting.\nTo modify this setting select \"Yes\".  Otherwise select \"No\"",
			"Override Factory Setting?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		if (override_)
		{
			_tagNotificationThresholdTextBox.Enabled = true;
			_tagNotificationThresholdTextBox.BackColor = Color.White;
			_overrideMinToCompeteThresholdButton.Enabled = false;
		}
	}

	private void _overrideCCThreshButton_Click(object sender, EventArgs e)
	{
		bool override_ = MessageBox.Show("This is a factory-configured setting.\nTo modify this setting select \"Yes\".  Otherwise select \"No\"",
			"Override Factory Setting?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		if (override_)
		{
			_clearChannelThresholdTextBox.Enabled = true;
			_clearChannelThresholdTextBox.BackColor = Color.White;
			_overrideCCThreshButton.Enabled = false;
		}
	}

	/// <summary>
	/// Writes the beep setting as 1 or 0, the same encoding _updateControls reads.
	/// </summary>
	private void _tagConfirmationBeepCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		_devSettings.setValue("TAGBEEP", _tagConfirmationBeepCheckBox.Checked ? 1 : 0);
	}

	/// <summary>
	/// Continues only when the save/apply check returns 0; ReadConfig gets a null filename, and the
	/// controls are refreshed afterwards.
	/// </summary>
	private void _newToolStripMenuItem_Click(object sender, System.EventArgs e)
	{
		if (_checkForSaveOrApplyExisting() >= 0)
		{
			_devSettings.ReadConfig(null);
			_updateControls();
		}
	}

	/// <summary>
	/// The file dialog is created before the check, but it is shown only when the check allows
	/// continuing.
	/// </summary>
	private void _openToolStripMenuItem_Click(object sender, EventArgs e)
	{
		OpenFileDialog openFileDialog = new OpenFileDialog();
		if (_checkForSaveOrApplyExisting() >= 0)
		{
			openFileDialog.Filter = "Proximity Locator Configuration (*.rlc)|*.rlc|All files (*.*)|*.*";
			openFileDialog.Title = "Open Device Configuration File";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				_devSettings.ReadConfig(openFileDialog.FileName);
				_updateControls();
			}
		}
	}

	/// <summary>
	/// Settings with no filename yet go through Save As.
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
		}
	}

	private void _saveAsToolStripMenuItem_Click(object sender, EventArgs e)
	{
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		saveFileDialog.Filter = "Proximity Locator Configuration (*.rlc)|*.rlc|All files (*.*)|*.*";
		saveFileDialog.Title = "Save Device Configuration File";
		if (saveFileDialog.ShowDialog() == DialogResult.OK)
		{
			_devSettings.SaveConfig(saveFileDialog.FileName);
		}
	}

	private void _exitToolStripMenuItem_Click(object sender, EventArgs e)
	{
		Application.Exit();
	}

	/// <summary>
	/// The timer is paused while the modal selection dialog runs, so status events are deferred
	/// through _auroraStatusChangeHandler. The read prompt is raised only when a different address
	/// ends up Started. Clearing the status label lets a following AccessDenied state show the
	/// password prompt again.
	/// </summary>
	private void _selectDeviceToolStripMenuItem_Click(object sender, EventArgs e)
	{
		SelectDeviceDialog dialog = new SelectDeviceDialog(DeviceType.ProximityLocator, "Select Proximity Locator", "Proximity Locator:", true);
		string prevAddress = null;
		_periodicTimer.Enabled = false;
		if (_processor.Info != null)
		{
			prevAddress = _processor.Info.Address;
		}
		dialog.Processor = _processor;
		dialog.ShowDialog();
		if (_processor.Info != null && _processor.Info.Address != prevAddress &&
			_processor.State == DeviceState.Started)
		{
			_promptToReadDeviceConfiguration = true;
		}
		_statusDisplayLabel.Text = string.Empty;
		_periodicTimer.Enabled = true;
	}

	/// <summary>
	/// A negative return means the request was not sent, so the callback runs at once with null to
	/// report the failure. Otherwise the settings controls stay disabled until the callback fires.
	/// </summary>
	private void _readSettingsFromDeviceToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (_processor.GetDeviceSettings(new ResponseHandler(_getDeviceSettingsCallback)) < 0)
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
	/// Checks run in order and stop at the first failure, which focuses the control at fault.
	/// CYCMIN 5 against CYCMAX 3 fails the first check. GTDRSSI 100 against MINRSSI 120 fails the
	/// second. The third uses integer division: MINRSSI 121 halves to 60, so TAGSSI 61 fails and 60
	/// passes.
	/// </summary>
	private void _applySettingsToolStripMenuItem_Click(object sender, EventArgs e)
	{
		if (_devSettings.getInt("CYCMIN") > _devSettings.getInt("CYCMAX"))
		{
			MessageBox.Show("\"Maximum Successful Cycles\" cannot be more than \"Maximum Communication Attempts\"\n\n" +
				"Please adjust the values then apply them to the device", "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			_tagCycleMinTextBox.Focus();
		}
		else if (_devSettings.getInt("GTDRSSI") < _devSettings.getInt("MINRSSI"))
		{
			MessageBox.Show("\"Combined Minimum for Immediate Success\" cannot be less than \"Combined Minimum to Compete\"\n\n" +
				"Please adjust the values then apply them to the device", "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			_cssiWinTextBox.Focus();
		}
		else if (_devSettings.getInt("TAGSSI") > (_devSettings.getInt("MINRSSI") / 2))
		{
			MessageBox.Show("\"Minimum at Tag to Compete\" cannot be more than half the value of \"Combined Minimum to Compete\"\n\n" +
				"Please adjust the values then apply them to the device", "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			_tagNotificationThresholdTextBox.Focus();
		}
		else
		{
			// MUST force a text box validation update, regardless of whether results are known/proper...
			bool commandSent = false;
			// Moving focus off the location control makes it commit typed text before the settings
			// are sent.
			if (_locationCodeTextBox.ContainsFocus)
			{
				_locationCodeTextBox.Parent.Focus();
			}
			// The increment variant, from its menu item or button, sends settings only when
			// auto-read is Never; otherwise it leaves an explanatory popup and sends nothing.
			if (sender == _applySettingsAndIncrementToolStripMenuItem || sender == _applyIncButton)
			{
				if (_appSettings.AutoReadDevSettings != ReadDeviceSettings.Never)
				{
					_popUpMessage = "You must configure the \"Automatically read settings from device\"\r" +
						"option in the Device menu to \"Never\" in order to use this feature.";
				}
				else if (!_processor.SendDeviceSettings(_devSettings, new ResponseHandler(_sendDeviceSettingsIncrementCallback)))
				{
					_sendDeviceSettingsIncrementCallback(null);
				}
				else
				{
					commandSent = true;
				}
			}
			else if (!_processor.SendDeviceSettings(_devSettings, new ResponseHandler(_sendDeviceSettingsCallback)))
			{
				_sendDeviceSettingsCallback(null);
			}
			else
			{
				commandSent = true;
			}
			// Controls are disabled and the wait cursor shown only when a command actually went
			// out; its callback undoes both.
			if (commandSent)
			{
				_settingsGroupBox.Enabled = false;
				UseWaitCursor = true;
				Focus();
			}
		}
	}

	/// <summary>
	/// Makes the three auto-read items act as a radio group and stores the choice in the
	/// application settings. Clicking the item already checked changes nothing.
	/// </summary>
	private void _autoReadSelectionToolStripMenuItem_Click(object sender, EventArgs e)
	{
		ToolStripMenuItem ti = sender as ToolStripMenuItem;
		if (ti != null && !ti.Checked)
		{
			foreach (ToolStripMenuItem sti in _autoReadSettingsFromDeviceToolStripMenuItem.DropDownItems)
			{
				sti.Checked = false;
			}
			ti.Checked = true;
			if (ti == _autoReadAlwaysToolStripMenuItem)
			{
				_appSettings.AutoReadDevSettings = ReadDeviceSettings.Always;
			}
			else if (ti == _autoReadNeverToolStripMenuItem)
			{
				_appSettings.AutoReadDevSettings = ReadDeviceSettings.Never;
			}
			else
			{
				_appSettings.AutoReadDevSettings = ReadDeviceSettings.Prompt;
			}
		}
	}

	private void _diagnosticsToolStripMenuItem_Click(object sender, EventArgs e)
	{
		AuroraInventoryDialog dialog = new AuroraInventoryDialog(_processor);
		dialog.ShowDialog(this);
	}

	/// <summary>
	/// The new password goes into the processor's device info before the restart, so the next
	/// connection uses it.
	/// </summary>
	private void _loginToolStripMenuItem_Click(object sender, EventArgs e)
	{
		EnterPasswordDialog passwordDialog = new EnterPasswordDialog();
		if (passwordDialog.ShowDialog() == DialogResult.OK)
		{
			_processor.Info.Password = passwordDialog.Password;
			_processor.RestartCommunication();
		}
	}

	/// <summary>
	/// The password change is asynchronous; _changePasswordCallback reports the result on the
	/// status bar or in a popup.
	/// </summary>
	private void _changePasswordToolStripMenuItem_Click(object sender, EventArgs e)
	{
		ChangePasswordDialog passwordDialog = new ChangePasswordDialog();
		if (passwordDialog.ShowDialog() == DialogResult.OK)
		{
			_processor.ChangePassword(passwordDialog.Password, new ResponseHandler(_changePasswordCallback));
		}
	}

	/// <summary>
	/// The dialog starts with the current serial number when one is known.
	/// </summary>
	private void _setSerialnumberToolStripMenuItem_Click(object sender, EventArgs e)
	{
		ChangeSerialNumDialog serialNumDialog = new ChangeSerialNumDialog();
		if (_processor.Info != null && _processor.Info.SerialNum != null)
		{
			serialNumDialog.SerialNum = _processor.Info.SerialNum;
		}
		if (serialNumDialog.ShowDialog() == DialogResult.OK)
		{
			_processor.SetSerialNum(serialNumDialog.SerialNum, new ResponseHandler(_setSerialNumCallback));
		}
	}

	private void _resetToDefaultSettingsToolStripMenuItem_Click(object sender, EventArgs e)
	{
		_processor.ResetToDefaults(new ResponseHandler(_resetToDefaultsCallback));
	}

    /// <summary>
    /// First step of the manual upgrade: sends two commands with no response handlers, then closes
    /// the dialog with OK so waitForDevice runs next.
    /// </summary>
    private void prepareDevice(ProgressDialog dialog)
    {
        _processor.SendCommand("login,SOLRILIN", null, null);
        _processor.SendCommand("bootm", null, null);
        dialog.DialogResult = DialogResult.OK;
    }

	/// <summary>
	/// Chains three modal progress dialogs, and each runs only when the previous one ended with OK.
	/// _installingFirmware is set first so the automatic prompt in bslDeviceStatusChanged stays
	/// quiet. Unless /repeatupgrade was given, a device that is not eligible gets a cancel-only
	/// "already upgraded" dialog.
	/// </summary>
	private void _upgradeDeviceFirmwareToolStripMenuItem_Click(object sender, EventArgs e)
	{
		_installingFirmware = true;
		ProgressDialog prepareDialog = new ProgressDialog(new ProgressDialog.ProgressDialogDelegate(prepareDevice),
			"Press start to begin firmware installation...", false);
		if (!_repeatUpgrade && _processor != null &&
			!_deviceEligibleForFWUpgrade(_processor.Info))
		{
			prepareDialog.displayOnlyCancel("Firmware has already been upgraded");
		}
		DialogResult result = prepareDialog.ShowDialog(this);
		if (result == DialogResult.OK)
		{
			ProgressDialog waitDialog = new ProgressDialog(new ProgressDialog.ProgressDialogDelegate(waitForDevice),
				"Preparing device to receive firmware, please wait...", true);
			result = waitDialog.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				ProgressDialog installDialog = new ProgressDialog(new ProgressDialog.ProgressDialogDelegate(installFirmware),
					"Installing firmware, please wait...", true);
				result = installDialog.ShowDialog(this);
			}
		}
		// Cleared once the chain ends, however far it got.
		_installingFirmware = false;
	}

	private void _aboutAppToolStripMenuItem_Click(object sender, EventArgs e)
	{
		AboutDialog dialog = new AboutDialog();
		dialog.ShowDialog();
	}

	#endregion

	#region Windows Form Designer generated code

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout. The control limits set here also bound what users can enter: location
	/// 1–7167, cycle counts 1–10, and the two factory thresholds start disabled until their
	/// Override buttons are used.
	/// </summary>
	private void InitializeComponent()
	{
		this._menuStrip = new System.Windows.Forms.MenuStrip();
		this._fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this._exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._selectDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._readSettingsFromDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._applySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._applySettingsAndIncrementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._autoReadSettingsFromDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._autoReadAlwaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._autoReadNeverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._autoReadPromptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this._diagnosticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._loginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._setSerialnumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._resetToDefaultSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._upgradeDeviceFirmwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._aboutAppToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._settingsGroupBox = new System.Windows.Forms.GroupBox();
		this.panel5 = new System.Windows.Forms.Panel();
		this.panel6 = new System.Windows.Forms.Panel();
		this._applyIncButton = new System.Windows.Forms.Button();
		this._tagConfirmationBeepCheckBox = new System.Windows.Forms.CheckBox();
		this._applyButton = new System.Windows.Forms.Button();
		this.panel7 = new System.Windows.Forms.Panel();
		this.panel8 = new System.Windows.Forms.Panel();
		this.panel10 = new System.Windows.Forms.Panel();
		this.panel11 = new System.Windows.Forms.Panel();
		this.groupBox4 = new System.Windows.Forms.GroupBox();
		this._overrideMinToCompeteThresholdButton = new System.Windows.Forms.Button();
		this.label9 = new System.Windows.Forms.Label();
		this._tagNotificationThresholdTextBox = new System.Windows.Forms.NumericUpDown();
		this.groupBox3 = new System.Windows.Forms.GroupBox();
		this._overrideCCThreshButton = new System.Windows.Forms.Button();
		this._cssiWinTextBox = new System.Windows.Forms.NumericUpDown();
		this._cssiMinTextBox = new System.Windows.Forms.NumericUpDown();
		this._clearChannelThresholdTextBox = new System.Windows.Forms.NumericUpDown();
		this.label6 = new System.Windows.Forms.Label();
		this.label7 = new System.Windows.Forms.Label();
		this.label11 = new System.Windows.Forms.Label();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this._tagCycleMaxTextBox = new System.Windows.Forms.NumericUpDown();
		this._tagCycleMinTextBox = new System.Windows.Forms.NumericUpDown();
		this.label1 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.panel4 = new System.Windows.Forms.Panel();
		this._lowBatteryThresholdTextBox = new System.Windows.Forms.NumericUpDown();
		this._batteryCurrentValueTextBox = new System.Windows.Forms.NumericUpDown();
		this._lowBatteryThresholdLabel = new System.Windows.Forms.Label();
		this._xtalCapacitanceLabel = new System.Windows.Forms.Label();
		this._xtalCapacitanceTextBox = new System.Windows.Forms.NumericUpDown();
		this._locationCodeLabel = new System.Windows.Forms.Label();
		this._locationCodeTextBox = new System.Windows.Forms.NumericUpDown();
		this.groupBox2 = new System.Windows.Forms.GroupBox();
		this.label2 = new System.Windows.Forms.Label();
		this._deviceDetailsGroupBox = new System.Windows.Forms.GroupBox();
		this._serNumDisplayLabel = new System.Windows.Forms.TextBox();
		this._versionDisplayLabel = new System.Windows.Forms.TextBox();
		this._modelDisplayLabel = new System.Windows.Forms.TextBox();
		this._versionLabel = new System.Windows.Forms.Label();
		this._serNumLabel = new System.Windows.Forms.Label();
		this._modelLabel = new System.Windows.Forms.Label();
		this.panel2 = new System.Windows.Forms.Panel();
		this._batteryStatusLabel = new System.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this._logoPictureBox = new System.Windows.Forms.PictureBox();
		this._statusDisplayLabel = new System.Windows.Forms.TextBox();
		this._statusLabel = new System.Windows.Forms.Label();
		this._disconnectButton = new System.Windows.Forms.Button();
		this.panel3 = new System.Windows.Forms.Panel();
		this._menuLogoPanel = new System.Windows.Forms.Panel();
		this.panel12 = new System.Windows.Forms.Panel();
		this._statusStrip = new System.Windows.Forms.StatusStrip();
		this._statusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
		this._menuStrip.SuspendLayout();
		this._settingsGroupBox.SuspendLayout();
		this.panel5.SuspendLayout();
		this.panel6.SuspendLayout();
		this.panel7.SuspendLayout();
		this.panel8.SuspendLayout();
		this.panel10.SuspendLayout();
		this.panel11.SuspendLayout();
		this.groupBox4.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._tagNotificationThresholdTextBox)).BeginInit();
		this.groupBox3.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._cssiWinTextBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._cssiMinTextBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._clearChannelThresholdTextBox)).BeginInit();
		this.groupBox1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._tagCycleMaxTextBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._tagCycleMinTextBox)).BeginInit();
		this.panel4.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._lowBatteryThresholdTextBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._batteryCurrentValueTextBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._xtalCapacitanceTextBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this._locationCodeTextBox)).BeginInit();
		this._deviceDetailsGroupBox.SuspendLayout();
		this.panel2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this._logoPictureBox)).BeginInit();
		this.panel3.SuspendLayout();
		this._menuLogoPanel.SuspendLayout();
		this.panel12.SuspendLayout();
		this._statusStrip.SuspendLayout();
		this.SuspendLayout();
		// 
		// _menuStrip
		// 
		this._menuStrip.BackColor = System.Drawing.Color.Transparent;
		this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._fileToolStripMenuItem,
			this._deviceToolStripMenuItem,
			this._aboutToolStripMenuItem});
		this._menuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
		this._menuStrip.Location = new System.Drawing.Point(11, 0);
		this._menuStrip.Name = "_menuStrip";
		this._menuStrip.Size = new System.Drawing.Size(258, 24);
		this._menuStrip.TabIndex = 0;
		this._menuStrip.Text = "menuStrip1";
		// 
		// _fileToolStripMenuItem
		// 
		this._fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._newToolStripMenuItem,
			this._openToolStripMenuItem,
			this._saveToolStripMenuItem,
			this._saveAsToolStripMenuItem,
			this.toolStripSeparator2,
			this._exitToolStripMenuItem});
		this._fileToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
		this._fileToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
		this._fileToolStripMenuItem.Name = "_fileToolStripMenuItem";
		this._fileToolStripMenuItem.Size = new System.Drawing.Size(38, 20);
		this._fileToolStripMenuItem.Text = "&File";
		// 
		// _newToolStripMenuItem
		// 
		this._newToolStripMenuItem.Name = "_newToolStripMenuItem";
		this._newToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
		this._newToolStripMenuItem.Text = "&New";
		this._newToolStripMenuItem.Click += new System.EventHandler(this._newToolStripMenuItem_Click);
		// 
		// _openToolStripMenuItem
		// 
		this._openToolStripMenuItem.Name = "_openToolStripMenuItem";
		this._openToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
		this._openToolStripMenuItem.Text = "&Open...";
		this._openToolStripMenuItem.Click += new System.EventHandler(this._openToolStripMenuItem_Click);
		// 
		// _saveToolStripMenuItem
		// 
		this._saveToolStripMenuItem.Name = "_saveToolStripMenuItem";
		this._saveToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
		this._saveToolStripMenuItem.Text = "&Save";
		this._saveToolStripMenuItem.Click += new System.EventHandler(this._saveToolStripMenuItem_Click);
		// 
		// _saveAsToolStripMenuItem
		// 
		this._saveAsToolStripMenuItem.Name = "_saveAsToolStripMenuItem";
		this._saveAsToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
		this._saveAsToolStripMenuItem.Text = "Save &As...";
		this._saveAsToolStripMenuItem.Click += new System.EventHandler(this._saveAsToolStripMenuItem_Click);
		// 
		// toolStripSeparator2
		// 
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new System.Drawing.Size(125, 6);
		// 
		// _exitToolStripMenuItem
		// 
		this._exitToolStripMenuItem.Name = "_exitToolStripMenuItem";
		this._exitToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
		this._exitToolStripMenuItem.Text = "E&xit";
		this._exitToolStripMenuItem.Click += new System.EventHandler(this._exitToolStripMenuItem_Click);
		// 
		// _deviceToolStripMenuItem
		// 
		this._deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._selectDevicesToolStripMenuItem,
			this._readSettingsFromDeviceToolStripMenuItem,
			this._applySettingsToolStripMenuItem,
			this._applySettingsAndIncrementToolStripMenuItem,
			this._autoReadSettingsFromDeviceToolStripMenuItem,
			this.toolStripSeparator1,
			this._diagnosticsToolStripMenuItem,
			this._loginToolStripMenuItem,
			this._changePasswordToolStripMenuItem,
			this._setSerialnumberToolStripMenuItem,
			this._resetToDefaultSettingsToolStripMenuItem,
			this._upgradeDeviceFirmwareToolStripMenuItem});
		this._deviceToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
		this._deviceToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
		this._deviceToolStripMenuItem.Name = "_deviceToolStripMenuItem";
		this._deviceToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
		this._deviceToolStripMenuItem.Text = "&Device";
		// 
		// _selectDevicesToolStripMenuItem
		// 
		this._selectDevicesToolStripMenuItem.Name = "_selectDevicesToolStripMenuItem";
		this._selectDevicesToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._selectDevicesToolStripMenuItem.Text = "&Select device...";
		this._selectDevicesToolStripMenuItem.Click += new System.EventHandler(this._selectDeviceToolStripMenuItem_Click);
		// 
		// _readSettingsFromDeviceToolStripMenuItem
		// 
		this._readSettingsFromDeviceToolStripMenuItem.Name = "_readSettingsFromDeviceToolStripMenuItem";
		this._readSettingsFromDeviceToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._readSettingsFromDeviceToolStripMenuItem.Text = "&Read settings from device";
		this._readSettingsFromDeviceToolStripMenuItem.Click += new System.EventHandler(this._readSettingsFromDeviceToolStripMenuItem_Click);
		// 
		// _applySettingsToolStripMenuItem
		// 
		this._applySettingsToolStripMenuItem.Name = "_applySettingsToolStripMenuItem";
		this._applySettingsToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._applySettingsToolStripMenuItem.Text = "&Apply settings to device";
		this._applySettingsToolStripMenuItem.Click += new System.EventHandler(this._applySettingsToolStripMenuItem_Click);
		// 
		// _applySettingsAndIncrementToolStripMenuItem
		// 
		this._applySettingsAndIncrementToolStripMenuItem.Name = "_applySettingsAndIncrementToolStripMenuItem";
		this._applySettingsAndIncrementToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._applySettingsAndIncrementToolStripMenuItem.Text = "A&pply settings and increment Proximity Code";
		this._applySettingsAndIncrementToolStripMenuItem.Click += new System.EventHandler(this._applySettingsToolStripMenuItem_Click);
		// 
		// _autoReadSettingsFromDeviceToolStripMenuItem
		// 
		this._autoReadSettingsFromDeviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._autoReadAlwaysToolStripMenuItem,
			this._autoReadNeverToolStripMenuItem,
			this._autoReadPromptToolStripMenuItem});
		this._autoReadSettingsFromDeviceToolStripMenuItem.Name = "_autoReadSettingsFromDeviceToolStripMenuItem";
		this._autoReadSettingsFromDeviceToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._autoReadSettingsFromDeviceToolStripMenuItem.Text = "Auto&matically read settings from device";
		// 
		// _autoReadAlwaysToolStripMenuItem
		// 
		this._autoReadAlwaysToolStripMenuItem.Name = "_autoReadAlwaysToolStripMenuItem";
		this._autoReadAlwaysToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
		this._autoReadAlwaysToolStripMenuItem.Text = "&Always";
		this._autoReadAlwaysToolStripMenuItem.Click += new System.EventHandler(this._autoReadSelectionToolStripMenuItem_Click);
		// 
		// _autoReadNeverToolStripMenuItem
		// 
		this._autoReadNeverToolStripMenuItem.Name = "_autoReadNeverToolStripMenuItem";
		this._autoReadNeverToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
		this._autoReadNeverToolStripMenuItem.Text = "&Never";
		this._autoReadNeverToolStripMenuItem.Click += new System.EventHandler(this._autoReadSelectionToolStripMenuItem_Click);
		// 
		// _autoReadPromptToolStripMenuItem
		// 
		this._autoReadPromptToolStripMenuItem.Name = "_autoReadPromptToolStripMenuItem";
		this._autoReadPromptToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
		this._autoReadPromptToolStripMenuItem.Text = "&Prompt";
		this._autoReadPromptToolStripMenuItem.Click += new System.EventHandler(this._autoReadSelectionToolStripMenuItem_Click);
		// 
		// toolStripSeparator1
		// 
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(326, 6);
		// 
		// _diagnosticsToolStripMenuItem
		// 
		this._diagnosticsToolStripMenuItem.Name = "_diagnosticsToolStripMenuItem";
		this._diagnosticsToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._diagnosticsToolStripMenuItem.Text = "Dia&gnostics...";
		this._diagnosticsToolStripMenuItem.Click += new System.EventHandler(this._diagnosticsToolStripMenuItem_Click);
		// 
		// _loginToolStripMenuItem
		// 
		this._loginToolStripMenuItem.Name = "_loginToolStripMenuItem";
		this._loginToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._loginToolStripMenuItem.Text = "&Login...";
		this._loginToolStripMenuItem.Visible = false;
		this._loginToolStripMenuItem.Click += new System.EventHandler(this._loginToolStripMenuItem_Click);
		// 
		// _changePasswordToolStripMenuItem
		// 
		this._changePasswordToolStripMenuItem.Name = "_changePasswordToolStripMenuItem";
		this._changePasswordToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._changePasswordToolStripMenuItem.Text = "&Change password...";
		this._changePasswordToolStripMenuItem.Visible = false;
		this._changePasswordToolStripMenuItem.Click += new System.EventHandler(this._changePasswordToolStripMenuItem_Click);
		// 
		// _setSerialnumberToolStripMenuItem
		// 
		this._setSerialnumberToolStripMenuItem.Name = "_setSerialnumberToolStripMenuItem";
		this._setSerialnumberToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._setSerialnumberToolStripMenuItem.Text = "Set serial &number...";
		this._setSerialnumberToolStripMenuItem.Visible = false;
		this._setSerialnumberToolStripMenuItem.Click += new System.EventHandler(this._setSerialnumberToolStripMenuItem_Click);
		// 
		// _resetToDefaultSettingsToolStripMenuItem
		// 
		this._resetToDefaultSettingsToolStripMenuItem.Name = "_resetToDefaultSettingsToolStripMenuItem";
		this._resetToDefaultSettingsToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._resetToDefaultSettingsToolStripMenuItem.Text = "Reset to &default settings";
		this._resetToDefaultSettingsToolStripMenuItem.Visible = false;
		this._resetToDefaultSettingsToolStripMenuItem.Click += new System.EventHandler(this._resetToDefaultSettingsToolStripMenuItem_Click);
		// 
		// _upgradeDeviceFirmwareToolStripMenuItem
		// 
		this._upgradeDeviceFirmwareToolStripMenuItem.Name = "_upgradeDeviceFirmwareToolStripMenuItem";
		this._upgradeDeviceFirmwareToolStripMenuItem.Size = new System.Drawing.Size(329, 22);
		this._upgradeDeviceFirmwareToolStripMenuItem.Text = "&Upgrade device firmware...";
		this._upgradeDeviceFirmwareToolStripMenuItem.Click += new System.EventHandler(this._upgradeDeviceFirmwareToolStripMenuItem_Click);
		// 
		// _aboutToolStripMenuItem
		// 
		this._aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._aboutAppToolStripMenuItem});
		this._aboutToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
		this._aboutToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
		this._aboutToolStripMenuItem.Name = "_aboutToolStripMenuItem";
		this._aboutToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
		this._aboutToolStripMenuItem.Text = "&About";
		// 
		// _aboutAppToolStripMenuItem
		// 
		this._aboutAppToolStripMenuItem.Name = "_aboutAppToolStripMenuItem";
		this._aboutAppToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
		this._aboutAppToolStripMenuItem.Text = "&About...";
		this._aboutAppToolStripMenuItem.Click += new System.EventHandler(this._aboutAppToolStripMenuItem_Click);
		// 
		// _settingsGroupBox
		// 
		this._settingsGroupBox.BackColor = System.Drawing.Color.Transparent;
		this._settingsGroupBox.Controls.Add(this.panel5);
		this._settingsGroupBox.Controls.Add(this.panel4);
		this._settingsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
		this._settingsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this._settingsGroupBox.Location = new System.Drawing.Point(10, 5);
		this._settingsGroupBox.Name = "_settingsGroupBox";
		this._settingsGroupBox.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
		this._settingsGroupBox.Size = new System.Drawing.Size(493, 387);
		this._settingsGroupBox.TabIndex = 3;
		this._settingsGroupBox.TabStop = false;
		this._settingsGroupBox.Text = "Settings";
		// 
		// panel5
		// 
		this.panel5.Controls.Add(this.panel6);
		this.panel5.Controls.Add(this.panel7);
		this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel5.Location = new System.Drawing.Point(10, 39);
		this.panel5.Name = "panel5";
		this.panel5.Size = new System.Drawing.Size(473, 338);
		this.panel5.TabIndex = 8;
		// 
		// panel6
		// 
		this.panel6.Controls.Add(this._applyIncButton);
		this.panel6.Controls.Add(this._tagConfirmationBeepCheckBox);
		this.panel6.Controls.Add(this._applyButton);
		this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel6.Location = new System.Drawing.Point(0, 272);
		this.panel6.Name = "panel6";
		this.panel6.Size = new System.Drawing.Size(473, 66);
		this.panel6.TabIndex = 7;
		// 
		// _applyIncButton
		// 
		this._applyIncButton.BackColor = System.Drawing.SystemColors.Control;
		this._applyIncButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this._applyIncButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this._applyIncButton.Location = new System.Drawing.Point(379, 6);
		this._applyIncButton.Name = "_applyIncButton";
		this._applyIncButton.Size = new System.Drawing.Size(91, 52);
		this._applyIncButton.TabIndex = 22;
		this._applyIncButton.Text = "Apply Settings and Increment Proximity Code";
		this._applyIncButton.UseVisualStyleBackColor = false;
		this._applyIncButton.Click += new System.EventHandler(this._applySettingsToolStripMenuItem_Click);
		// 
		// _tagConfirmationBeepCheckBox
		// 
		this._tagConfirmationBeepCheckBox.AutoSize = true;
		this._tagConfirmationBeepCheckBox.Location = new System.Drawing.Point(7, 4);
		this._tagConfirmationBeepCheckBox.Name = "_tagConfirmationBeepCheckBox";
		this._tagConfirmationBeepCheckBox.Size = new System.Drawing.Size(120, 17);
		this._tagConfirmationBeepCheckBox.TabIndex = 20;
		this._tagConfirmationBeepCheckBox.Text = "Winning Tag Beeps";
		this._tagConfirmationBeepCheckBox.UseVisualStyleBackColor = true;
		this._tagConfirmationBeepCheckBox.CheckedChanged += new System.EventHandler(this._tagConfirmationBeepCheckBox_CheckedChanged);
		// 
		// _applyButton
		// 
		this._applyButton.BackColor = System.Drawing.SystemColors.Control;
		this._applyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this._applyButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this._applyButton.Location = new System.Drawing.Point(278, 6);
		this._applyButton.Name = "_applyButton";
		this._applyButton.Size = new System.Drawing.Size(91, 52);
		this._applyButton.TabIndex = 21;
		this._applyButton.Text = "Apply Settings";
		this._applyButton.UseVisualStyleBackColor = false;
		this._applyButton.Click += new System.EventHandler(this._applySettingsToolStripMenuItem_Click);
		// 
		// panel7
		// 
		this.panel7.Controls.Add(this.panel8);
		this.panel7.Controls.Add(this.groupBox1);
		this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel7.Location = new System.Drawing.Point(0, 0);
		this.panel7.Name = "panel7";
		this.panel7.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
		this.panel7.Size = new System.Drawing.Size(473, 338);
		this.panel7.TabIndex = 8;
		// 
		// panel8
		// 
		this.panel8.Controls.Add(this.panel10);
		this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel8.Location = new System.Drawing.Point(0, 83);
		this.panel8.Name = "panel8";
		this.panel8.Size = new System.Drawing.Size(473, 245);
		this.panel8.TabIndex = 7;
		// 
		// panel10
		// 
		this.panel10.Controls.Add(this.panel11);
		this.panel10.Controls.Add(this.groupBox3);
		this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel10.Location = new System.Drawing.Point(0, 0);
		this.panel10.Name = "panel10";
		this.panel10.Size = new System.Drawing.Size(473, 245);
		this.panel10.TabIndex = 0;
		// 
		// panel11
		// 
		this.panel11.Controls.Add(this.groupBox4);
		this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel11.Location = new System.Drawing.Point(0, 113);
		this.panel11.Name = "panel11";
		this.panel11.Size = new System.Drawing.Size(473, 132);
		this.panel11.TabIndex = 7;
		// 
		// groupBox4
		// 
		this.groupBox4.Controls.Add(this._overrideMinToCompeteThresholdButton);
		this.groupBox4.Controls.Add(this.label9);
		this.groupBox4.Controls.Add(this._tagNotificationThresholdTextBox);
		this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
		this.groupBox4.Location = new System.Drawing.Point(0, 0);
		this.groupBox4.Name = "groupBox4";
		this.groupBox4.Size = new System.Drawing.Size(473, 70);
		this.groupBox4.TabIndex = 6;
		this.groupBox4.TabStop = false;
		this.groupBox4.Text = "Tag Signal Strength Thresholds";
		// 
		// _overrideMinToCompeteThresholdButton
		// 
		this._overrideMinToCompeteThresholdButton.Location = new System.Drawing.Point(309, 23);
		this._overrideMinToCompeteThresholdButton.Name = "_overrideMinToCompeteThresholdButton";
		this._overrideMinToCompeteThresholdButton.Size = new System.Drawing.Size(60, 21);
		this._overrideMinToCompeteThresholdButton.TabIndex = 19;
		this._overrideMinToCompeteThresholdButton.Text = "Override";
		this._overrideMinToCompeteThresholdButton.UseVisualStyleBackColor = true;
		this._overrideMinToCompeteThresholdButton.Click += new System.EventHandler(this._overrideMinToCompeteThresholdButton_Click);
		// 
		// label9
		// 
		this.label9.AutoSize = true;
		this.label9.Location = new System.Drawing.Point(95, 26);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(147, 13);
		this.label9.TabIndex = 16;
		this.label9.Text = "Minimum At Tag To Compete:";
		// 
		// _tagNotificationThresholdTextBox
		// 
		this._tagNotificationThresholdTextBox.BackColor = System.Drawing.SystemColors.Control;
		this._tagNotificationThresholdTextBox.Enabled = false;
		this._tagNotificationThresholdTextBox.Location = new System.Drawing.Point(247, 23);
		this._tagNotificationThresholdTextBox.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
		this._tagNotificationThresholdTextBox.Name = "_tagNotificationThresholdTextBox";
		this._tagNotificationThresholdTextBox.Size = new System.Drawing.Size(52, 20);
		this._tagNotificationThresholdTextBox.TabIndex = 17;
		this._tagNotificationThresholdTextBox.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
		// 
		// groupBox3
		// 
		this.groupBox3.Controls.Add(this._overrideCCThreshButton);
		this.groupBox3.Controls.Add(this._cssiWinTextBox);
		this.groupBox3.Controls.Add(this._cssiMinTextBox);
		this.groupBox3.Controls.Add(this._clearChannelThresholdTextBox);
		this.groupBox3.Controls.Add(this.label6);
		this.groupBox3.Controls.Add(this.label7);
		this.groupBox3.Controls.Add(this.label11);
		this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
		this.groupBox3.Location = new System.Drawing.Point(0, 0);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Size = new System.Drawing.Size(473, 113);
		this.groupBox3.TabIndex = 6;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "Proximity Locator Signal Strength Thresholds";
		// 
		// _overrideCCThreshButton
		// 
		this._overrideCCThreshButton.Location = new System.Drawing.Point(309, 68);
		this._overrideCCThreshButton.Name = "_overrideCCThreshButton";
		this._overrideCCThreshButton.Size = new System.Drawing.Size(60, 21);
		this._overrideCCThreshButton.TabIndex = 18;
		this._overrideCCThreshButton.Text = "Override";
		this._overrideCCThreshButton.UseVisualStyleBackColor = true;
		this._overrideCCThreshButton.Click += new System.EventHandler(this._overrideCCThreshButton_Click);
		// 
		// _cssiWinTextBox
		// 
		this._cssiWinTextBox.BackColor = System.Drawing.Color.White;
		this._cssiWinTextBox.Location = new System.Drawing.Point(248, 22);
		this._cssiWinTextBox.Maximum = new decimal(new int[] {
			511,
			0,
			0,
			0});
		this._cssiWinTextBox.Name = "_cssiWinTextBox";
		this._cssiWinTextBox.Size = new System.Drawing.Size(52, 20);
		this._cssiWinTextBox.TabIndex = 11;
		this._cssiWinTextBox.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
		// 
		// _cssiMinTextBox
		// 
		this._cssiMinTextBox.BackColor = System.Drawing.Color.White;
		this._cssiMinTextBox.Location = new System.Drawing.Point(248, 45);
		this._cssiMinTextBox.Maximum = new decimal(new int[] {
			511,
			0,
			0,
			0});
		this._cssiMinTextBox.Name = "_cssiMinTextBox";
		this._cssiMinTextBox.Size = new System.Drawing.Size(52, 20);
		this._cssiMinTextBox.TabIndex = 13;
		this._cssiMinTextBox.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
		// 
		// _clearChannelThresholdTextBox
		// 
		this._clearChannelThresholdTextBox.BackColor = System.Drawing.SystemColors.Control;
		this._clearChannelThresholdTextBox.Enabled = false;
		this._clearChannelThresholdTextBox.Location = new System.Drawing.Point(248, 68);
		this._clearChannelThresholdTextBox.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
		this._clearChannelThresholdTextBox.Name = "_clearChannelThresholdTextBox";
		this._clearChannelThresholdTextBox.Size = new System.Drawing.Size(52, 20);
		this._clearChannelThresholdTextBox.TabIndex = 15;
		this._clearChannelThresholdTextBox.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
		// 
		// label6
		// 
		this.label6.AutoSize = true;
		this.label6.Location = new System.Drawing.Point(28, 25);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(214, 13);
		this.label6.TabIndex = 10;
		this.label6.Text = "Combined Minimum For Immediate Success:";
		// 
		// label7
		// 
		this.label7.AutoSize = true;
		this.label7.Location = new System.Drawing.Point(80, 48);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(162, 13);
		this.label7.TabIndex = 12;
		this.label7.Text = "Combined Minimum To Compete:";
		// 
		// label11
		// 
		this.label11.AutoSize = true;
		this.label11.Location = new System.Drawing.Point(115, 72);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(126, 13);
		this.label11.TabIndex = 14;
		this.label11.Text = "Clear Channel Threshold:";
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this._tagCycleMaxTextBox);
		this.groupBox1.Controls.Add(this._tagCycleMinTextBox);
		this.groupBox1.Controls.Add(this.label1);
		this.groupBox1.Controls.Add(this.label3);
		this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
		this.groupBox1.Location = new System.Drawing.Point(0, 0);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(473, 83);
		this.groupBox1.TabIndex = 6;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Proximity Cycles";
		// 
		// _tagCycleMaxTextBox
		// 
		this._tagCycleMaxTextBox.BackColor = System.Drawing.Color.White;
		this._tagCycleMaxTextBox.Location = new System.Drawing.Point(247, 20);
		this._tagCycleMaxTextBox.Maximum = new decimal(new int[] {
			10,
			0,
			0,
			0});
		this._tagCycleMaxTextBox.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
		this._tagCycleMaxTextBox.Name = "_tagCycleMaxTextBox";
		this._tagCycleMaxTextBox.Size = new System.Drawing.Size(53, 20);
		this._tagCycleMaxTextBox.TabIndex = 7;
		this._tagCycleMaxTextBox.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
		// 
		// _tagCycleMinTextBox
		// 
		this._tagCycleMinTextBox.BackColor = System.Drawing.Color.White;
		this._tagCycleMinTextBox.Location = new System.Drawing.Point(247, 43);
		this._tagCycleMinTextBox.Maximum = new decimal(new int[] {
			10,
			0,
			0,
			0});
		this._tagCycleMinTextBox.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
		this._tagCycleMinTextBox.Name = "_tagCycleMinTextBox";
		this._tagCycleMinTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this._tagCycleMinTextBox.Size = new System.Drawing.Size(53, 20);
		this._tagCycleMinTextBox.TabIndex = 9;
		this._tagCycleMinTextBox.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(69, 23);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(173, 13);
		this.label1.TabIndex = 6;
		this.label1.Text = "Maximum Communication Attempts:";
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(98, 46);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(143, 13);
		this.label3.TabIndex = 8;
		this.label3.Text = "Maximum Successful Cycles:";
		// 
		// panel4
		// 
		this.panel4.Controls.Add(this._lowBatteryThresholdTextBox);
		this.panel4.Controls.Add(this._batteryCurrentValueTextBox);
		this.panel4.Controls.Add(this._lowBatteryThresholdLabel);
		this.panel4.Controls.Add(this._xtalCapacitanceLabel);
		this.panel4.Controls.Add(this._xtalCapacitanceTextBox);
		this.panel4.Controls.Add(this._locationCodeLabel);
		this.panel4.Controls.Add(this._locationCodeTextBox);
		this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel4.Location = new System.Drawing.Point(10, 13);
		this.panel4.Name = "panel4";
		this.panel4.Size = new System.Drawing.Size(473, 26);
		this.panel4.TabIndex = 7;
		// 
		// _lowBatteryThresholdTextBox
		// 
		this._lowBatteryThresholdTextBox.BackColor = System.Drawing.Color.White;
		this._lowBatteryThresholdTextBox.Location = new System.Drawing.Point(418, 3);
		this._lowBatteryThresholdTextBox.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
		this._lowBatteryThresholdTextBox.Name = "_lowBatteryThresholdTextBox";
		this._lowBatteryThresholdTextBox.Size = new System.Drawing.Size(52, 20);
		this._lowBatteryThresholdTextBox.TabIndex = 5;
		this._lowBatteryThresholdTextBox.Visible = false;
		// 
		// _batteryCurrentValueTextBox
		// 
		this._batteryCurrentValueTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
		this._batteryCurrentValueTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this._batteryCurrentValueTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this._batteryCurrentValueTextBox.Location = new System.Drawing.Point(194, 49);
		this._batteryCurrentValueTextBox.Name = "_batteryCurrentValueTextBox";
		this._batteryCurrentValueTextBox.ReadOnly = true;
		this._batteryCurrentValueTextBox.Size = new System.Drawing.Size(33, 20);
		this._batteryCurrentValueTextBox.TabIndex = 2;
		// 
		// _lowBatteryThresholdLabel
		// 
		this._lowBatteryThresholdLabel.AutoSize = true;
		this._lowBatteryThresholdLabel.Location = new System.Drawing.Point(297, 7);
		this._lowBatteryThresholdLabel.Name = "_lowBatteryThresholdLabel";
		this._lowBatteryThresholdLabel.Size = new System.Drawing.Size(116, 13);
		this._lowBatteryThresholdLabel.TabIndex = 4;
		this._lowBatteryThresholdLabel.Text = "Low Battery Threshold:";
		this._lowBatteryThresholdLabel.Visible = false;
		// 
		// _xtalCapacitanceLabel
		// 
		this._xtalCapacitanceLabel.Location = new System.Drawing.Point(168, 6);
		this._xtalCapacitanceLabel.Name = "_xtalCapacitanceLabel";
		this._xtalCapacitanceLabel.Size = new System.Drawing.Size(63, 15);
		this._xtalCapacitanceLabel.TabIndex = 2;
		this._xtalCapacitanceLabel.Text = "XTAL Cap.:";
		this._xtalCapacitanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this._xtalCapacitanceLabel.Visible = false;
		// 
		// _xtalCapacitanceTextBox
		// 
		this._xtalCapacitanceTextBox.BackColor = System.Drawing.Color.White;
		this._xtalCapacitanceTextBox.Location = new System.Drawing.Point(235, 3);
		this._xtalCapacitanceTextBox.Maximum = new decimal(new int[] {
			7167,
			0,
			0,
			0});
		this._xtalCapacitanceTextBox.Name = "_xtalCapacitanceTextBox";
		this._xtalCapacitanceTextBox.Size = new System.Drawing.Size(52, 20);
		this._xtalCapacitanceTextBox.TabIndex = 3;
		this._xtalCapacitanceTextBox.Visible = false;
		// 
		// _locationCodeLabel
		// 
		this._locationCodeLabel.Location = new System.Drawing.Point(4, 6);
		this._locationCodeLabel.Name = "_locationCodeLabel";
		this._locationCodeLabel.Size = new System.Drawing.Size(82, 15);
		this._locationCodeLabel.TabIndex = 0;
		this._locationCodeLabel.Text = "Proximity Code:";
		this._locationCodeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// _locationCodeTextBox
		// 
		this._locationCodeTextBox.BackColor = System.Drawing.Color.White;
		this._locationCodeTextBox.Location = new System.Drawing.Point(89, 3);
		this._locationCodeTextBox.Maximum = new decimal(new int[] {
			7167,
			0,
			0,
			0});
		this._locationCodeTextBox.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
		this._locationCodeTextBox.Name = "_locationCodeTextBox";
		this._locationCodeTextBox.Size = new System.Drawing.Size(71, 20);
		this._locationCodeTextBox.TabIndex = 1;
		this._locationCodeTextBox.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
		// 
		// groupBox2
		// 
		this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.groupBox2.Location = new System.Drawing.Point(12, 517);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new System.Drawing.Size(258, 130);
		this.groupBox2.TabIndex = 6;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = "Battery";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(130, 323);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(105, 16);
		this.label2.TabIndex = 9;
		this.label2.Text = "XTAL Capacitance:";
		this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// _deviceDetailsGroupBox
		// 
		this._deviceDetailsGroupBox.BackColor = System.Drawing.Color.Transparent;
		this._deviceDetailsGroupBox.Controls.Add(this._serNumDisplayLabel);
		this._deviceDetailsGroupBox.Controls.Add(this._versionDisplayLabel);
		this._deviceDetailsGroupBox.Controls.Add(this._modelDisplayLabel);
		this._deviceDetailsGroupBox.Controls.Add(this._versionLabel);
		this._deviceDetailsGroupBox.Controls.Add(this._serNumLabel);
		this._deviceDetailsGroupBox.Controls.Add(this._modelLabel);
		this._deviceDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this._deviceDetailsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
		this._deviceDetailsGroupBox.Location = new System.Drawing.Point(11, 24);
		this._deviceDetailsGroupBox.Name = "_deviceDetailsGroupBox";
		this._deviceDetailsGroupBox.Size = new System.Drawing.Size(258, 75);
		this._deviceDetailsGroupBox.TabIndex = 1;
		this._deviceDetailsGroupBox.TabStop = false;
		this._deviceDetailsGroupBox.Text = "Device Details";
		// 
		// _serNumDisplayLabel
		// 
		this._serNumDisplayLabel.BackColor = System.Drawing.SystemColors.Control;
		this._serNumDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this._serNumDisplayLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this._serNumDisplayLabel.Location = new System.Drawing.Point(88, 35);
		this._serNumDisplayLabel.Name = "_serNumDisplayLabel";
		this._serNumDisplayLabel.ReadOnly = true;
		this._serNumDisplayLabel.Size = new System.Drawing.Size(158, 13);
		this._serNumDisplayLabel.TabIndex = 3;
		this._serNumDisplayLabel.TabStop = false;
		this._serNumDisplayLabel.Text = "<serial number>";
		// 
		// _versionDisplayLabel
		// 
		this._versionDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this._versionDisplayLabel.BackColor = System.Drawing.SystemColors.Control;
		this._versionDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this._versionDisplayLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this._versionDisplayLabel.Location = new System.Drawing.Point(88, 56);
		this._versionDisplayLabel.Name = "_versionDisplayLabel";
		this._versionDisplayLabel.ReadOnly = true;
		this._versionDisplayLabel.Size = new System.Drawing.Size(150, 13);
		this._versionDisplayLabel.TabIndex = 2;
		this._versionDisplayLabel.TabStop = false;
		this._versionDisplayLabel.Text = "<firmware version>";
		// 
		// _modelDisplayLabel
		// 
		this._modelDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this._modelDisplayLabel.BackColor = System.Drawing.SystemColors.Control;
		this._modelDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this._modelDisplayLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this._modelDisplayLabel.Location = new System.Drawing.Point(88, 14);
		this._modelDisplayLabel.Name = "_modelDisplayLabel";
		this._modelDisplayLabel.ReadOnly = true;
		this._modelDisplayLabel.Size = new System.Drawing.Size(150, 13);
		this._modelDisplayLabel.TabIndex = 1;
		this._modelDisplayLabel.TabStop = false;
		this._modelDisplayLabel.Text = "<model>";
		// 
		// _versionLabel
		// 
		this._versionLabel.Location = new System.Drawing.Point(-4, 56);
		this._versionLabel.Name = "_versionLabel";
		this._versionLabel.Size = new System.Drawing.Size(86, 14);
		this._versionLabel.TabIndex = 0;
		this._versionLabel.Text = "FW Version:";
		this._versionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// _serNumLabel
		// 
		this._serNumLabel.Location = new System.Drawing.Point(-4, 35);
		this._serNumLabel.Name = "_serNumLabel";
		this._serNumLabel.Size = new System.Drawing.Size(86, 14);
		this._serNumLabel.TabIndex = 0;
		this._serNumLabel.Text = "Serial Number:";
		this._serNumLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// _modelLabel
		// 
		this._modelLabel.Location = new System.Drawing.Point(-4, 14);
		this._modelLabel.Name = "_modelLabel";
		this._modelLabel.Size = new System.Drawing.Size(86, 14);
		this._modelLabel.TabIndex = 0;
		this._modelLabel.Text = "Model:";
		this._modelLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// panel2
		// 
		this.panel2.Controls.Add(this._batteryStatusLabel);
		this.panel2.Controls.Add(this.label5);
		this.panel2.Controls.Add(this._logoPictureBox);
		this.panel2.Controls.Add(this._statusDisplayLabel);
		this.panel2.Controls.Add(this._statusLabel);
		this.panel2.Controls.Add(this._disconnectButton);
		this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
		this.panel2.Location = new System.Drawing.Point(272, 0);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(241, 99);
		this.panel2.TabIndex = 20;
		// 
		// _batteryStatusLabel
		// 
		this._batteryStatusLabel.BackColor = System.Drawing.SystemColors.Control;
		this._batteryStatusLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this._batteryStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this._batteryStatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this._batteryStatusLabel.Location = new System.Drawing.Point(49, 78);
		this._batteryStatusLabel.Name = "_batteryStatusLabel";
		this._batteryStatusLabel.ReadOnly = true;
		this._batteryStatusLabel.Size = new System.Drawing.Size(114, 13);
		this._batteryStatusLabel.TabIndex = 21;
		this._batteryStatusLabel.TabStop = false;
		// 
		// label5
		// 
		this.label5.BackColor = System.Drawing.Color.Transparent;
		this.label5.Cursor = System.Windows.Forms.Cursors.PanSW;
		this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label5.ForeColor = System.Drawing.Color.SteelBlue;
		this.label5.Location = new System.Drawing.Point(4, 77);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(47, 13);
		this.label5.TabIndex = 20;
		this.label5.Text = "Battery:";
		this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// _logoPictureBox
		// 
		this._logoPictureBox.BackColor = System.Drawing.Color.Transparent;
		this._logoPictureBox.Image = global::solrilin.locators.LocatorProperties.Resources.SolriLinLogo240x42;
		this._logoPictureBox.Location = new System.Drawing.Point(11, 9);
		this._logoPictureBox.Name = "_logoPictureBox";
		this._logoPictureBox.Size = new System.Drawing.Size(227, 40);
		this._logoPictureBox.TabIndex = 19;
		this._logoPictureBox.TabStop = false;
		// 
		// _statusDisplayLabel
		// 
		this._statusDisplayLabel.BackColor = System.Drawing.SystemColors.Control;
		this._statusDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this._statusDisplayLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this._statusDisplayLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this._statusDisplayLabel.Location = new System.Drawing.Point(49, 62);
		this._statusDisplayLabel.Name = "_statusDisplayLabel";
		this._statusDisplayLabel.ReadOnly = true;
		this._statusDisplayLabel.Size = new System.Drawing.Size(115, 13);
		this._statusDisplayLabel.TabIndex = 0;
		this._statusDisplayLabel.TabStop = false;
		this._statusDisplayLabel.Text = "<connection status>";
		// 
		// _statusLabel
		// 
		this._statusLabel.BackColor = System.Drawing.Color.Transparent;
		this._statusLabel.Cursor = System.Windows.Forms.Cursors.PanSW;
		this._statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this._statusLabel.ForeColor = System.Drawing.Color.SteelBlue;
		this._statusLabel.Location = new System.Drawing.Point(8, 62);
		this._statusLabel.Name = "_statusLabel";
		this._statusLabel.Size = new System.Drawing.Size(47, 13);
		this._statusLabel.TabIndex = 0;
		this._statusLabel.Text = "Status:";
		this._statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// _disconnectButton
		// 
		this._disconnectButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this._disconnectButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this._disconnectButton.Location = new System.Drawing.Point(166, 58);
		this._disconnectButton.Name = "_disconnectButton";
		this._disconnectButton.Size = new System.Drawing.Size(70, 21);
		this._disconnectButton.TabIndex = 0;
		this._disconnectButton.TabStop = false;
		this._disconnectButton.Text = "Disconnect";
		this._disconnectButton.UseVisualStyleBackColor = true;
		this._disconnectButton.Click += new System.EventHandler(this._disconnectButton_Click);
		// 
		// panel3
		// 
		this.panel3.Controls.Add(this._settingsGroupBox);
		this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel3.Location = new System.Drawing.Point(0, 99);
		this.panel3.Name = "panel3";
		this.panel3.Padding = new System.Windows.Forms.Padding(10, 5, 10, 10);
		this.panel3.Size = new System.Drawing.Size(513, 420);
		this.panel3.TabIndex = 11;
		// 
		// _menuLogoPanel
		// 
		this._menuLogoPanel.Controls.Add(this.panel2);
		this._menuLogoPanel.Controls.Add(this.panel12);
		this._menuLogoPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this._menuLogoPanel.Location = new System.Drawing.Point(0, 0);
		this._menuLogoPanel.Name = "_menuLogoPanel";
		this._menuLogoPanel.Size = new System.Drawing.Size(513, 99);
		this._menuLogoPanel.TabIndex = 4;
		// 
		// panel12
		// 
		this.panel12.Controls.Add(this._deviceDetailsGroupBox);
		this.panel12.Controls.Add(this._menuStrip);
		this.panel12.Dock = System.Windows.Forms.DockStyle.Left;
		this.panel12.Location = new System.Drawing.Point(0, 0);
		this.panel12.Name = "panel12";
		this.panel12.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
		this.panel12.Size = new System.Drawing.Size(269, 99);
		this.panel12.TabIndex = 0;
		// 
		// _statusStrip
		// 
		this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._statusBarLabel});
		this._statusStrip.Location = new System.Drawing.Point(0, 497);
		this._statusStrip.Name = "_statusStrip";
		this._statusStrip.Size = new System.Drawing.Size(513, 22);
		this._statusStrip.SizingGrip = false;
		this._statusStrip.TabIndex = 12;
		this._statusStrip.Text = "statusStrip";
		// 
		// _statusBarLabel
		// 
		this._statusBarLabel.Name = "_statusBarLabel";
		this._statusBarLabel.Size = new System.Drawing.Size(88, 17);
		this._statusBarLabel.Text = "_statusBarLabel";
		this._statusBarLabel.TextChanged += new System.EventHandler(this._statusBarLabel_TextChanged);
		// 
		// AuroraAppForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(513, 519);
		this.Controls.Add(this._statusStrip);
		this.Controls.Add(this.panel3);
		this.Controls.Add(this.groupBox2);
		this.Controls.Add(this.label2);
		this.Controls.Add(this._menuLogoPanel);
		this.MainMenuStrip = this._menuStrip;
		this.MinimumSize = new System.Drawing.Size(529, 557);
		this.Name = "AuroraAppForm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "RF Code Proximity Locator";
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainAppForm_FormClosing);
		this.Load += new System.EventHandler(this.MainAppForm_Load);
		this.Shown += new System.EventHandler(this.MainAppForm_Shown);
		this._menuStrip.ResumeLayout(false);
		this._menuStrip.PerformLayout();
		this._settingsGroupBox.ResumeLayout(false);
		this.panel5.ResumeLayout(false);
		this.panel6.ResumeLayout(false);
		this.panel6.PerformLayout();
		this.panel7.ResumeLayout(false);
		this.panel8.ResumeLayout(false);
		this.panel10.ResumeLayout(false);
		this.panel11.ResumeLayout(false);
		this.groupBox4.ResumeLayout(false);
		this.groupBox4.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this._tagNotificationThresholdTextBox)).EndInit();
		this.groupBox3.ResumeLayout(false);
		this.groupBox3.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this._cssiWinTextBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._cssiMinTextBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._clearChannelThresholdTextBox)).EndInit();
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this._tagCycleMaxTextBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._tagCycleMinTextBox)).EndInit();
		this.panel4.ResumeLayout(false);
		this.panel4.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this._lowBatteryThresholdTextBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._batteryCurrentValueTextBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._xtalCapacitanceTextBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this._locationCodeTextBox)).EndInit();
		this._deviceDetailsGroupBox.ResumeLayout(false);
		this._deviceDetailsGroupBox.PerformLayout();
		this.panel2.ResumeLayout(false);
		this.panel2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this._logoPictureBox)).EndInit();
		this.panel3.ResumeLayout(false);
		this._menuLogoPanel.ResumeLayout(false);
		this.panel12.ResumeLayout(false);
		this.panel12.PerformLayout();
		this._statusStrip.ResumeLayout(false);
		this._statusStrip.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private System.ComponentModel.IContainer components = null;
	private System.Windows.Forms.MenuStrip _menuStrip;
	private System.Windows.Forms.ToolStripMenuItem _fileToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _exitToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _aboutToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _aboutAppToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _saveToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _saveAsToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _newToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _openToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _deviceToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _selectDevicesToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _upgradeDeviceFirmwareToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _readSettingsFromDeviceToolStripMenuItem;
	private System.Windows.Forms.GroupBox _settingsGroupBox;
	private System.Windows.Forms.Label _locationCodeLabel;
	private System.Windows.Forms.ToolStripMenuItem _changePasswordToolStripMenuItem;
	private System.Windows.Forms.Button _applyButton;
	private System.Windows.Forms.ToolStripMenuItem _applySettingsToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _loginToolStripMenuItem;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
	private System.Windows.Forms.NumericUpDown _locationCodeTextBox;
	private System.Windows.Forms.ToolStripMenuItem _setSerialnumberToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _resetToDefaultSettingsToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _autoReadSettingsFromDeviceToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _autoReadAlwaysToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _autoReadNeverToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _autoReadPromptToolStripMenuItem;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.NumericUpDown _tagCycleMaxTextBox;
	private System.Windows.Forms.NumericUpDown _tagCycleMinTextBox;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.GroupBox groupBox2;
	private System.Windows.Forms.NumericUpDown _lowBatteryThresholdTextBox;
	private System.Windows.Forms.NumericUpDown _batteryCurrentValueTextBox;
	private System.Windows.Forms.Label _lowBatteryThresholdLabel;
	private System.Windows.Forms.NumericUpDown _tagNotificationThresholdTextBox;
	private System.Windows.Forms.Label label9;
	private System.Windows.Forms.ToolStripMenuItem _diagnosticsToolStripMenuItem;
	private System.Windows.Forms.Panel panel5;
	private System.Windows.Forms.Panel panel7;
	private System.Windows.Forms.Panel panel8;
	private System.Windows.Forms.Panel panel6;
	private System.Windows.Forms.Panel panel4;
	private System.Windows.Forms.GroupBox _deviceDetailsGroupBox;
	private System.Windows.Forms.TextBox _serNumDisplayLabel;
	private System.Windows.Forms.TextBox _versionDisplayLabel;
	private System.Windows.Forms.TextBox _modelDisplayLabel;
	private System.Windows.Forms.Label _versionLabel;
	private System.Windows.Forms.Label _serNumLabel;
	private System.Windows.Forms.Label _modelLabel;
	private System.Windows.Forms.Panel panel2;
	private System.Windows.Forms.TextBox _statusDisplayLabel;
	private System.Windows.Forms.Label _statusLabel;
	private System.Windows.Forms.PictureBox _logoPictureBox;
	private System.Windows.Forms.Button _disconnectButton;
	private System.Windows.Forms.Panel panel3;
	private System.Windows.Forms.Label _xtalCapacitanceLabel;
	private System.Windows.Forms.NumericUpDown _xtalCapacitanceTextBox;
	private System.Windows.Forms.TextBox _batteryStatusLabel;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.Panel panel10;
	private System.Windows.Forms.Panel panel11;
	private System.Windows.Forms.GroupBox groupBox4;
	private System.Windows.Forms.Button _overrideCCThreshButton;
	private System.Windows.Forms.Button _overrideMinToCompeteThresholdButton;
	private System.Windows.Forms.NumericUpDown _clearChannelThresholdTextBox;
	private System.Windows.Forms.Label label11;
	private System.Windows.Forms.GroupBox groupBox3;
	private System.Windows.Forms.NumericUpDown _cssiWinTextBox;
	private System.Windows.Forms.NumericUpDown _cssiMinTextBox;
	private System.Windows.Forms.Label label6;
	private System.Windows.Forms.Label label7;
	private System.Windows.Forms.Panel _menuLogoPanel;
	private System.Windows.Forms.Panel panel12;
	private System.Windows.Forms.CheckBox _tagConfirmationBeepCheckBox;
	private System.Windows.Forms.Button _applyIncButton;
	private System.Windows.Forms.ToolStripMenuItem _applySettingsAndIncrementToolStripMenuItem;
	private System.Windows.Forms.StatusStrip _statusStrip;
	private System.Windows.Forms.ToolStripStatusLabel _statusBarLabel;

	#endregion

	#region Data members

	// Boot loader device status reported when the device waits for new firmware.
	private const int BSLStatusReadyForFirmware = BSL430.DEVICE_CONNECTED;

	/// <summary>
	/// Set by the serial-number and reset callbacks; the next tick restarts communication and
	/// clears this flag.
	/// </summary>
	private bool _auroraReinit = false;
	/// <summary>
	/// Set by /manufacturing; it shows extra menus and the full version, and it suppresses
	/// automatic upgrade prompts.
	/// </summary>
	private bool _manufacturing = false;
	private bool _repeatUpgrade = false;

	/// <summary>
	/// Persistent application preferences such as the auto-read mode; they are saved on close when
	/// dirty.
	/// </summary>
	private ApplicationSettings _appSettings = new ApplicationSettings(DeviceType.ProximityLocator, "ProximityLocator");
	/// <summary>
	/// Settings being edited. A successful device read replaces this object with
	/// _processor.DevSettings.
	/// </summary>
	private DeviceSettings _devSettings = new AuroraDeviceSettings();
	private Processor _processor = new AuroraProcessor();
	/// <summary>
	/// A Windows Forms timer ticks on the UI thread, so its handler can update controls directly.
	/// </summary>
	private System.Windows.Forms.Timer _periodicTimer = new System.Windows.Forms.Timer();
	/// <summary>
	/// Non-null while the splash is open; popups and read prompts wait until it is closed.
	/// </summary>
	private Form _splash = null;
	private long _splashTicks = 0;
	/// <summary>
	/// Milliseconds left before the status bar text is cleared; 0 means no countdown.
	/// </summary>
	private int _statusBarClearTimer = 0;
	/// <summary>
	/// Deferred popup. Callbacks fill these fields and the timer shows the message and then clears
	/// them.
	/// </summary>
	private string _popUpMessage = null, _popUpCaption = null;
	private MessageBoxIcon _popUpIcon = MessageBoxIcon.None;
	private bool _popUpShowing = false;
	private bool _promptToReadDeviceConfiguration = false;
	/// <summary>
	/// Set when a status event arrived while the timer was paused; the next tick forces a full
	/// label refresh.
	/// </summary>
	private bool _deferredStatusUpdate = false;
	/// <summary>
	/// Last dirty state seen by the timer, used to refresh the title only when it changes.
	/// </summary>
	private bool _configDirty = false;
	private List<NumericSettingField> _numericFields = new List<NumericSettingField>();
	private List<SystemMessageDelegate> _messageDelegates = new List<SystemMessageDelegate>();
    private BSL430 _bsl;
    /// <summary>
    /// True while an upgrade prompt or install is in progress; it blocks repeated automatic
    /// prompts.
    /// </summary>
    private bool _installingFirmware = false;
	#endregion


	// Resource manager for strings, etc. that are product specific (i.e. names, image paths, ...)
	private static System.Resources.ResourceManager __appResources =
		new System.Resources.ResourceManager("solrilin.locators.LocatorProperties.Resources", Assembly.GetExecutingAssembly());
	private static string __iconResourcePath = "solrilin.locators.common.img.rfcodeswooshall.ico";
	private static string __logoResourcePath = "solrilin.locators.common.img.SolriLinLogo240x42.png";

}
}
