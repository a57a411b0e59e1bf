using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Media;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using solrilin.locators.common.hardware;
using solrilin.locators.common.hardware.impl;
using solrilin.locators.common.ui;
using solrilin.locators.neon.hardware;

namespace solrilin.locators.neon.ui
{
    /// <summary>
    /// NeonAppForm implements the main application window for the Room Locator
    /// Utility.
    /// </summary>
    public partial class NeonAppForm : Form
    {
        /// <summary>
        /// Firmware whose numeric version sorts below this string, compared as text, triggers the
        /// forced-upgrade prompt on connect outside manufacturing mode. For example "1.29" is below
        /// it and "1.30" is not.
        /// </summary>
        private const string NoPromptUpgradeMinFWVersion = "1.30";

        /// <summary>
        /// Application resources (product name, etc.)
        /// </summary>
        private static ResourceManager __appResources =
            new ResourceManager( "solrilin.locators.LocatorProperties.Resources", Assembly.GetExecutingAssembly() );

        /// <summary>
        /// Application settings.  These are persisted to an XML settings
        /// file that is stored in the AppData folder.
        /// </summary>
        private ApplicationSettings
            _appSettings = new ApplicationSettings( DeviceType.RoomLocator, "RoomLocator" );

        /// <summary>
        /// Rfid Locator settings.  This corresponds to the in-memory settings
        /// of the Locator hardware.
        /// </summary>
        private DeviceSettings _devSettings = new NeonDeviceSettings();

        /// <summary>
        /// Processes communications with the Locator hardware.  There can
        /// only be one to prevent conflicting port access.
        /// </summary>
        private NeonProcessor _neonProc = new NeonProcessor();

        // On-color for the NEON image display is a parameter that is not
        // persisted or exposed via any user interface.  If someone really
        // wants it changed this is the way.

        private Color _onColor = Color.FromArgb( 180, 60, 60 );

        /// <summary>
        /// Timer that is used for periodic processing.  The device state machine
        /// is run, and status, splash screen and popups are handled by the timer.
        /// </summary>
        System.Windows.Forms.Timer _periodicTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Constructor
        /// </summary>
        public NeonAppForm()
        {
            // data files are stored in a different path

            Constants.SettingsDir += "/" + __appResources.GetString( "PRODUCT_NAME_NEON" );
            // Both paths are extended on every construction, so a second NeonAppForm in the same
            // process would append the product name again.
            Constants.DefaultLogDir += "/" + __appResources.GetString( "PRODUCT_NAME_NEON" );

            // performs the designer generated creation and setup for all controls.

            InitializeComponent();

            Stream s;

            // get the SolriLin icon out of the library

            string fname = "solrilin.locators.common.img.rfcodeswooshall.ico";
            // A missing resource yields null, and the form keeps its default icon.
            s = Assembly.GetExecutingAssembly().GetManifestResourceStream( fname );
            if( s != null )
            {
                Icon = new Icon( s );
            }

            // get the SolriLin logo out of the library - store as a bitmap and specify not to scale

            fname = "solrilin.locators.common.img.SolriLinLogo240x42.png";
            s = Assembly.GetExecutingAssembly().GetManifestResourceStream( fname );
            if( s != null )
            {
                _logoPictureBox.Image = new Bitmap( s );
                // Zoom scales the bitmap to fit the box while keeping its aspect ratio.
                _logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            }

            // set the product name appropriately on these menu items

            _aboutAppToolStripMenuItem.Text = "&About " + __appResources.GetString( "PRODUCT_NAME_NEON" ) + "...";

            // populate the tag type combobox.
            // need to do this before reading/painting device settings to ensure the settings
            // are represented properly in the UI.

            _tagTypeComboBox.Items.Add( "IR Series 1 & 2" );
            // Item order is the IRP encoding. Index 0 is IRP 1 and index 1 is IRP 2 (Series 2
            // only), because the tag type handler stores SelectedIndex + 1.
            _tagTypeComboBox.Items.Add( "IR Series 2 Only" );

            // populate the role selection combobox

            _roleComboBox.Items.Add( "Team Member 1" );
            // Index + 1 is the "S" role value, so these seven entries limit team roles to 1..7. S
            // = 0 means standalone and selects no entry.
            _roleComboBox.Items.Add( "Team Member 2" );
            _roleComboBox.Items.Add( "Team Member 3" );
            _roleComboBox.Items.Add( "Team Member 4" );
            _roleComboBox.Items.Add( "Team Member 5" );
            _roleComboBox.Items.Add( "Team Member 6" );
            _roleComboBox.Items.Add( "Team Member 7" );

            // clear status

            _statusBarLabel.Text = String.Empty;

            // compose the UI up to this point, including setting default values
            // for all displayed data.

            _updateControls( true );

            // set up the timer to call us every 100ms.  The timer is not started
            // until the window shown event.

            _periodicTimer.Interval = 100;
            // The interval also serves as elapsed time: it is passed to StateProcess and
            // subtracted from the status bar countdown on each tick.
            _periodicTimer.Tick += new EventHandler( this._periodicTimer_Tick );
        }

        /// <summary>
        /// Invoked immediately after form is loaded, which happens prior to being
        /// shown.  Used to initialize the configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainAppForm_Load( object sender, EventArgs e )
        {
            // parse the command line to see if any options were specified that
            // effect our initialization of the UI.

            string[] args = System.Environment.GetCommandLineArgs();
            // Element 0 is the executable path and matches no switch. Switches compare
            // case-insensitively, and unknown arguments are ignored.
            foreach( string s in args )
            {
                // /manufacturing specifies that we are starting up in manufacturing
                //  mode, which provides extra UI components (useless for normal operation)

                if( 0 == String.Compare( s, "/manufacturing", true ) )
                {
                    _manufacturing = true;
                }

                // /repeatupgrade specifies that products can be upgraded regardless
                // of the existing or target FW version (for manufacturing use)

                else if( 0 == String.Compare( s, "/repeatupgrade", true ) )
                {
                    _repeatUpgrade = true;
                }

                // /discon specifies that we display the disconnect button

                else if( 0 == String.Compare( s, "/discon", true ) )
                {
                    _disconnectButton.Visible = true;
                }
            }
        }

        /// <summary>
        /// This function is invoked after the form loads and is shown.  This is
        /// where we do things like configure the UI, set up event handlers, and
        /// perform other initialization operations that need to occur before any
        /// processing of global events occurs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainAppForm_Shown( object sender, EventArgs e )
        {
            // refresh status

            _updateRoomLocatorStatus( true );

            // get the upgrade fw version number

            _fwVersion = _getUpgradeFWVersionInfo();

            // read the existing configuration settings file.  If settings
            // are not available it merely changes the AppSettings
            // so they are in an initialized (dirty) state.

            _appSettings.ReadExistingConfig();

            // search for the NeonInfo to configure the processor (if location
            // is already known, it will find it within a second or two.

            _appSettings.FindNeon();

            // prepopulate NeonInfo, 

            _neonProc.Info = _appSettings.NeonInfo;

            // if we are in manufacturing mode, the serial number UI is enabled and
            // the reset to default settings options are exposed.

            if( _manufacturing )
            {
                // These items stay hidden unless /manufacturing was given. Their Enabled state
                // still follows the connection status.
                _setSerialnumberToolStripMenuItem.Visible = true;
                _resetToDefaultSettingsToolStripMenuItem.Visible = true;

                // widen the form so the _disconnectButton doesn't overlap status
                // components

                Width += 50;
            }

            // decompose the auto-read mode into the radio button UI

            if( _appSettings.AutoReadDevSettings == ReadDeviceSettings.Always )
            {
                _autoReadAlwaysToolStripMenuItem.Checked = true;
            }
            else if( _appSettings.AutoReadDevSettings == ReadDeviceSettings.Never )
            {
                _autoReadNeverToolStripMenuItem.Checked = true;
            }
            else
            {
                // Any AutoReadDevSettings value other than Always or Never is treated as Prompt.
                _autoReadPromptToolStripMenuItem.Checked = true;
            }

            // hook up event handlers for NEON hardware monitoring

            _neonProc.StatusChange += new StatusChange( _neonStatusChangeHandler );

            // tickle the periodic timer into operation 

            _periodicTimer.Enabled = true;

            // Show splash screen.  The activity above is intended to occur BEFORE
            // the splash screen appears (we want it to appear as soon as its to appear).

            _splash = new SplashForm( "solrilin.locators.neon.img.roomlocatorutility_splash_320x240.jpg" );
            // The timer is already running when the splash opens. While _splash is non-null, the
            // tick holds back popups, the read prompt and the login dialog, and it closes the
            // splash after 2 s.
            _splashTicks = DateTime.Now.Ticks;
            _splash.Show();
            _splash.Refresh(); // to ensure its drawn completely
        }

        /// <summary>
        /// Invoked immediately prior to the form closing.  Used to save any pending
        /// configuration changes to the user's app settings file.  The AppSettings
        /// class uses a "dirty" flag to determine if there are pending changes.
        /// This dirty flag is not available to other processing units, so the
        /// App Settings are written before the application closes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainAppForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            // when application exit is initiated (user action closing the main window) we first
            // check for possible unsaved or unapplied changes to the configuration.  This prompts
            // to save configuration changes if dirty, and to apply them to the Room Locator. In the
            // event that we are not able to close at this moment, the event is canceled.

            if( e.CloseReason == CloseReason.ApplicationExitCall || e.CloseReason == CloseReason.UserClosing )
            {
                // A negative result means the user cancelled or an apply was just started
                // asynchronously. Either way the close is cancelled and has to be repeated. Other
                // close reasons skip these prompts.
                if( 0 > _checkForSaveOrApplyExisting() )
                {
                    e.Cancel = true;
                    return;
                }
            }

            // now take the opportunity to save app settings.

            if( _appSettings.Dirty )
            {
                _appSettings.SaveCurrentConfig();
            }

            // break association to nproc.

            _neonProc.Info = null;
        }

        /// <summary>
        /// Helper function to locate the current firmware version string from the
        /// embedded resource that corresponds to the loadable firmware that
        /// accompanies this SW release.
        /// </summary>
        /// <returns></returns>
        private string _getUpgradeFWVersionInfo()
        {
            // The resource is read as "key=value" lines. The first line whose key is "version"
            // (any case) supplies the value, and lines without exactly one '=' are skipped.
            Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "solrilin.locators.neon.firmware.VersionInfo"
                );

            if( s != null )
            {
                StreamReader r = new StreamReader( s );
                String line;
                while( ( line = r.ReadLine() ) != null )
                {
                    string[] tokens = line.Split( '=' );
                    if( tokens.Length == 2 &&
                        0 == String.Compare( tokens[0], "version", true ) )
                    {
                        r.Close();
                        return tokens[1];
                    }
                }
                r.Close();
            }

            // Returned when the resource is missing or has no version line.
            return "0.00"; // should never happen
        }

        /// <summary>
        /// Helper function to determine the title that the form displays.
        /// </summary>
        private void _determineFormTitle()
        {
            // A file name gets a trailing '*' while dirty. With no file name only the product name
            // shows, dirty or not.
            if( null == _devSettings.getFilename() ||
                0 == _devSettings.getFilename().Length )
            {
                Text = __appResources.GetString( "PRODUCT_NAME_NEON" );
            }
            else if( _devSettings.getDirty() )
            {
                Text = __appResources.GetString( "PRODUCT_NAME_NEON" ) + " - "
                    + Path.GetFileName( _devSettings.getFilename() ) + '*';
            }
            else
            {
                Text = __appResources.GetString( "PRODUCT_NAME_NEON" ) + " - "
                    + Path.GetFileName( _devSettings.getFilename() );
            }
        }

        /// <summary>
        /// This function is called in repsonse to connection status changes from the
        /// Locator hardware.  It adjusts the controls in the status pane according to
        /// various states.
        /// </summary>
        /// <param name="statusChanged">true if actual state has changed</param>
        private void _updateRoomLocatorStatus( bool statusChanged )
        {
            // canAccess is true only in Started and enables every device command. passwordAccess
            // enables Login only.
            bool passwordAccess = false;
            bool canAccess = false;
            bool haveModel = true;

            // we check for processor conditions to discern start up, running,
            // unavailable port (InUse), and an Error conditions

            if( _neonProc.State == DeviceState.Starting )
            {
                _statusDisplayLabel.Text = Constants.LocatorStatusInitializing;
            }
            else if( _neonProc.State == DeviceState.Started )
            {
                _statusDisplayLabel.Text = Constants.LocatorStatusConnected;
                canAccess = true;
            }
            else if( _neonProc.State == DeviceState.InUse )
            {
                _statusDisplayLabel.Text = Constants.LocatorStatusPortInUse;
                haveModel = false;
            }
            else if( _neonProc.State == DeviceState.AccessDenied )
            {
                // The status text doubles as a latch. It is set before ShowDialog, so ticks that
                // run during the modal dialog, and later ticks in the same AccessDenied state,
                // take the else branch instead of opening a second dialog. The dialog also waits
                // until the splash has closed.
                if( _statusDisplayLabel.Text != Constants.LocatorStatusAccessDenied && _splash == null )
                {
                    EnterPasswordDialog epd = new EnterPasswordDialog();
                    _statusDisplayLabel.Text = Constants.LocatorStatusAccessDenied;
                    if( epd.ShowDialog( this ) == DialogResult.OK )
                    {
                        _neonProc.Info.Password = epd.Password;
                        // If the dialog is cancelled the label stays "Login required", which
                        // enables the Login menu item on the next pass.
                        _neonProc.RestartCommunication();
                        _statusDisplayLabel.Text = Constants.LocatorStatusInitializing;
                    }
                }
                else
                {
                    passwordAccess = true;
                }
            }
            else
            {
                _statusDisplayLabel.Text = Constants.LocatorStatusDisconnected;
                haveModel = false;
            }

            // update this only on error or a status change.
            if( haveModel )
            {
                // Starting and AccessDenied still show model, version and serial. Each field is
                // refreshed on a state change or when it is empty.
                if( statusChanged || _modelDisplayLabel.Text.Length == 0 )
                {
                    _modelDisplayLabel.Text = _neonProc.Info.Model;
                }
                if( statusChanged || _versionDisplayLabel.Text.Length == 0 )
                {
                    if( _manufacturing )
                    {
                        // Manufacturing mode shows the full version string; otherwise only the
                        // numeric form is shown.
                        _versionDisplayLabel.Text = _neonProc.Info.Version;
                    }
                    else
                    {
                        _versionDisplayLabel.Text = _neonProc.Info.VersionNumeric;
                    }
                }
                if( statusChanged || _serNumDisplayLabel.Text.Length == 0 )
                {
                    _serNumDisplayLabel.Text = _neonProc.Info.SerialNum;
                }
            }
            else
            {
                _modelDisplayLabel.Text = String.Empty;
                _versionDisplayLabel.Text = String.Empty;
                _serNumDisplayLabel.Text = String.Empty;
            }

            // Set the enabling states of various menu items.

            _readSettingsFromDeviceToolStripMenuItem.Enabled = canAccess;
            _applySettingsToolStripMenuItem.Enabled = canAccess;
            _applySettingsAndIncrementToolStripMenuItem.Enabled = canAccess;
            _readIRDataToolStripMenuItem.Enabled = canAccess;
            _changePasswordToolStripMenuItem.Enabled = canAccess;
            _turnOnOffPowerLEDToolStripMenuItem.Enabled = canAccess;
            _setSerialnumberToolStripMenuItem.Enabled = canAccess;
            _resetToDefaultSettingsToolStripMenuItem.Enabled = canAccess;
            _upgradeDeviceFirmwareToolStripMenuItem.Enabled = canAccess;
            _applyButton.Enabled = canAccess;
            _applyIncButton.Enabled = canAccess;

            // login is only possible if we encountered a password error

            _loginToolStripMenuItem.Enabled = passwordAccess;
        }

        /// <summary>
        /// Called to update the UI according to the current settings
        /// in the device settings (configuration file)
        /// </summary>
        /// <param name="paintIrPattern">True if the IR output pattern is to be redrawn</param>
        private void _updateControls( bool paintIrPattern )
        {
            // This suppresses the location code TextChanged and tag type handlers while controls
            // are set from _devSettings. It must be cleared at the end, or those handlers stop
            // reacting.
            _updatingControls = true;

            // fix up the device type combo UI and the range
            // of the location code.

            int tagType = _devSettings.getInt( "IRP" );

            // .. and the location code

            int loc = _devSettings.getInt( "LOC" );

            // IRP 2 is Series 2 only. Its location code is decimal, 1..9999, shown as four digits,
            // e.g. 42 becomes "0042".
            if( tagType == 2 )
            {
                // series 2 only has 4 digits displayed, decimal
                _tagTypeComboBox.SelectedIndex = 1;
                if( loc > 9999 )
                {
                    _devSettings.setValue( "LOC", 9999 );
                }
                else if( loc < 1 )
                {
                    _devSettings.setValue( "LOC", 1 );
                }
                _locationCodeTextBox.Text = _devSettings.getInt( "LOC" ).ToString().PadLeft( 4, '0' );
                _locationCodeTextBox.MaxLength = 4;
            }

            // series 1 or 2

            else
            {
                // tag type IR3c, displayed in OCTAL, always.

                _tagTypeComboBox.SelectedIndex = 0;

                // Other IRP values use a three-digit octal code stored as a decimal integer whose
                // digits are octal digits. So 757 is the maximum, and the digits 8 and 9 may not
                // appear.
                int octloc = -1;

                // adjust upper and lower range

                if( loc > 757 )
                {
                    _devSettings.setValue( "LOC", 757 );
                }
                else if( loc < 1 )
                {
                    _devSettings.setValue( "LOC", 1 );
                }

                // check that the digits form a valid octal number

                try
                {
                    // Parsing the decimal digits as base 8 throws FormatException on a digit 8 or
                    // 9 (e.g. 128). octloc then stays -1, and LOC is reset to 1.
                    octloc = Convert.ToInt32( loc.ToString(), 8 );
                }
                catch
                {
                }
                if( octloc < 0 )
                {
                    _devSettings.setValue( "LOC", 1 );
                }

                // IR3c has 3 digits displayed

                _locationCodeTextBox.Text = _devSettings.getInt( "LOC" ).ToString().PadLeft( 3, '0' );
                _locationCodeTextBox.MaxLength = 3;
            }

            // fix up the role selection combo and radio button

            int role = _devSettings.getInt( "S" );
            // S = 0 is standalone. 1..7 selects a team member role, and larger values are shown as
            // the last role.
            if( role == 0 )
            {
                _standaloneRadioButton.Checked = true;
                _roleComboBox.SelectedItem = null;
            }
            else
            {
                _teamModeRadioButton.Checked = true;
                if( role > _roleComboBox.Items.Count )
                {
                    role = _roleComboBox.Items.Count;
                }
                _roleComboBox.SelectedIndex = role - 1;
            }

            // fix up the IR Intensity track bar

            int intensity = _devSettings.getInt( "BRT" );
            // BRT is a trackbar step from 0 to 9; values above 9 are shown as 9.
            if( intensity <= _irIntensityTrackBar.Maximum )
            {
                _irIntensityTrackBar.Value = intensity;
            }
            else
            {
                _irIntensityTrackBar.Value = _irIntensityTrackBar.Maximum;
            }

            // repaint the IR output pattern UI control (don't want to when term bits 
            // change)

            if( paintIrPattern )
            {
                // Refresh repaints synchronously, so the pattern reflects the updated PAT and BRT.
                _regionDisplayPanel.Refresh();
            }

            // fix up text of power led on/off menu item.

            _turnOnOffPowerLEDToolStripMenuItem.Text =
                ( _devSettings.getBool( "LED" ) ) ? "&Turn off power LED" : "&Turn on power LED";

            // adjust the status display component

            _determineFormTitle();

            _updatingControls = false;
        }

        /// <summary>
        /// Compute the intensity color using the intensity map
        /// </summary>
        /// <returns>Color as blended</returns>
        private Color _intensityColor()
        {
            // determines the blended color of the ON and OFF (backcolor) for the
            // selected intensity.  The floating point value 0=~background color,
            // 1=_onColor

            float pct = ( 1F - ( float )( _irIntensityTrackBar.Value )
                / ( float )( _irIntensityTrackBar.Maximum ) ) * .8F;

            // pct is the fraction of the way from _onColor toward the background. Step 9 gives 0
            // (pure _onColor), step 0 gives 0.8, and step 3 gives (1 - 3/9) * 0.8 ≈ 0.53. The 0.8
            // cap keeps even the lowest step distinct from an off region.
            Color backg = _regionDisplayPanel.BackColor; // the OFF color
            float red = ( backg.R - _onColor.R ) * pct + _onColor.R;
            float grn = ( backg.G - _onColor.G ) * pct + _onColor.G;
            float blu = ( backg.B - _onColor.B ) * pct + _onColor.B;

            // Channels are truncated, not rounded. Each stays within 0..255 because it lies
            // between two valid channel values.
            return Color.FromArgb( ( int )red, ( int )grn, ( int )blu );
        }

        /// <summary>
        /// Determines the display rectangle for the 
        /// NEON Device display.
        /// </summary>
        /// <returns>Rectangle in which the IR display is drawn</returns>
        private Rectangle _neonDisplayRectangle()
        {
            // use display rectangle, reduce it by 1pix both directions

            Rectangle r = Rectangle.Inflate( _regionDisplayPanel.DisplayRectangle, -1, -1 );

            // Force the rectangle to be square
            if( r.Height > r.Width )
            {
                // Squaring keeps the top-left corner and trims the longer side, so the pies and
                // the ellipse draw as circles. Hit testing uses the same rectangle.
                r.Height = r.Width;
            }
            else if( r.Width > r.Height )
            {
                r.Width = r.Height;
            }
            return r;
        }

        /// <summary>
        /// Determines which region the passed set of coordinates falls into.
        /// The displayed region for the NEON Device is divided into 8
        /// outer regions plus a center region, relying on method
        ///( _neonDisplayRectangle() ) to obtain the drawing area.  From this we
        /// determine the center which allows us to compute slopes, etc. in order
        /// to delineate the regions.
        /// </summary>
        /// <param name="x">The x coordinate of the point to test</param>
        /// <param name="y">The y coordinate of the point to test</param>
        /// <returns>Value indicating which region the test point falls in</returns>
        private int _determineClickRegion( int x, int y )
        {
            // get the display region and the center point
            Rectangle bounds = _neonDisplayRectangle();
            Point center = new Point( bounds.Width / 2, bounds.Height / 2 );

            // determine angular distance from center of bounds rectangle to the
            // test point.
            Point cfix = Point.Subtract( new Point( x, y ), new Size( center ) );

            // calculate the distance from the center point to the test point
            // to see if its in the center (then its <= 1.3" radius) - one third
            // of the radius
            double distance = Math.Sqrt( Math.Pow( cfix.X, 2 ) + Math.Pow( cfix.Y, 2 ) );
            // Integer division sets the radii. With a 216-pixel square the center disc has radius
            // 36, a third of the 108 outer radius, and points beyond 108 return 0, meaning no
            // region.
            if( distance <= bounds.Width / 6 )
            {
                return 0x100;
            }

            // if the distance is greater than the radius of the graphiic, its
            // outside the area.
            else if( distance > bounds.Width / 2 )
            {
                return 0;
            }

            // ok, we need to figure out which slice the point is in.  We calculate
            // the angular location with atan(), convert to degrees, and configure as
            // suits.

            double angle = Math.Atan2( cfix.Y, cfix.X ) * ( 180.0 / Math.PI );
            // Atan2 with screen Y pointing down gives clockwise angles from the positive X axis,
            // the same convention as Graphics.FillPie. These bands therefore match the painted
            // slices: 0x01 at the top (-112.5..-67.5), then 0x02, 0x04 and so on clockwise.
            if( angle > 157.5 || angle < -157.5 )
            {
                return 0x40;
            }
            else if( angle > 112.5 )
            {
                return 0x20;
            }
            else if( angle > 67.5 )
            {
                return 0x10;
            }
            else if( angle > 22.5 )
            {
                return 0x08;
            }
            else if( angle < -112.5 )
            {
                return 0x80;
            }
            else if( angle < -67.5 )
            {
                return 0x01;
            }
            else if( angle < -22.5 )
            {
                return 0x02;
            }
            else
            {
                return 0x04;
            }
        }

        /// <summary>
        /// Checks for any unsaved or saved-but-unapplied changes to the NEON device
        /// settings in response to major events.  For unsaved changes we prompt to
        /// save changes, for unapplied changes we prompt to apply.
        /// </summary>
        /// <returns>0 to allow major event to proceed, negative to cancel</returns>
        private int _checkForSaveOrApplyExisting()
        {
            string msg = null;
            DialogResult result;

            // check for dirty settings, if found, prompt to save.

            if( _devSettings.getDirty() )
            {
                // for modified configs, allow save to current
                // file or to a different file

                if( _devSettings.getFilename() != null ||
                    ( _devSettings.getOutOfSync() && _neonProc.State != DeviceState.Started ) 
                    )
                {
                    // This prompt is reached only for settings tied to a file, or for out-of-sync
                    // settings with no connected device. Out-of-sync settings with a device
                    // connected are handled by the apply prompt below.
                    if( _devSettings.getFilename() != null )
                    {
                        msg = "Do you want to save changes to "
                            + Path.GetFileName( _devSettings.getFilename() ) + '?';
                    }
                    else
                    {
                        msg = "Do you want to save changes to this configuration?";
                    }

                    result = MessageBox.Show( msg, "Configuration modified",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );

                    if( result == DialogResult.Cancel )
                    {
                        return -1;
                    }
                    else if( result == DialogResult.Yes )
                    {
                        // With no file name, Save goes through the Save As dialog.
                        _saveToolStripMenuItem_Click( _saveToolStripMenuItem, new EventArgs() );

                        // still dirty when the Save As dialog was cancelled

                        if( _devSettings.getDirty() )
                        {
                            return -1;
                        }
                    }
                }
            }

            // check for unapplied settings, prompt to apply.

            if( _devSettings.getOutOfSync() && _neonProc.State == DeviceState.Started )
            {
                msg = "Device settings have not been applied to this device.\r" +
                    "Do you want to apply the settings at this time?";

                result = MessageBox.Show( msg, "Settings not applied to device",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );

                if( result == DialogResult.Cancel )
                {
                    return -1;
                }
                else if( result == DialogResult.Yes )
                {
                    _applySettingsToolStripMenuItem_Click( _applySettingsToolStripMenuItem,
                        new EventArgs() );

                    // can't continue at this point, there's further communications
                    // - in the event that calls us we should invoke it again after
                    // the settings are sent (provided user hasn't canceled the
                    // send operation)

                    return -1;
                }
            }

            // ok

            return ( 0 );
        }

        /// <summary>
        /// Invoked by the NEON processor when its connection state changes.
        /// </summary>
        /// <param name="nProc">The processor reporting the change</param>
        /// <param name="state">The new device state</param>
        private void _neonStatusChangeHandler( Processor nProc, DeviceState state )
        {
            // only react while periodic processing is active

            if( _periodicTimer.Enabled )
            {
                // The timer is off during the Select Device and firmware upgrade dialogs, so
                // changes raised then are ignored here. Those handlers check the device themselves
                // afterwards.
                _updateRoomLocatorStatus( true );

                // a newly started connection leads to the read configuration prompt

                if( state == DeviceState.Started )
                {
                    // The prompt is handled on the next tick rather than here, so no dialog opens
                    // inside the processor's event.
                    _promptToReadDeviceConfiguration = true;
                }
            }
        }

        /// <summary>
        /// Invoked when the device answers the request to read its settings.
        /// </summary>
        /// <param name="response">The device response, null on failure</param>
        private void _getDeviceSettingsCallback( string response )
        {
            // re-enable the settings UI

            UseWaitCursor = false;
            Focus();
            _settingsGroupBox.Enabled = true;

            // Only the exact reply "OK" counts as success. Null is passed locally when the request
            // could not be sent.
            if( response != null && response == "OK" )
            {
                // Settings read from the device replace the edited ones, and unsaved edits are not
                // kept.
                _devSettings = _neonProc.DevSettings;
                _updateControls( true );
            }
            else
            {
                // Failures are queued for the periodic tick to show, so no message box opens
                // inside the callback.
                _popUpMessage = "Unable to read settings from the device";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// Invoked when the device answers the request to apply the settings.
        /// </summary>
        /// <param name="response">The device response, null on failure</param>
        private void _sendDeviceSettingsCallback( string response )
        {
            // re-enable the settings UI

            UseWaitCursor = false;
            Focus();
            _settingsGroupBox.Enabled = true;

            if( response != null && response == "OK" )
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
        /// Invoked when the device answers the request to apply the settings,
        /// incrementing the location code on success.
        /// </summary>
        /// <param name="response">The device response, null on failure</param>
        private void _sendDeviceSettingsIncrementCallback( string response )
        {
            _sendDeviceSettingsCallback( response );

            if( response != null && response == "OK" )
            {
                // This reuses the keyboard '+' path, so the octal digit skip and range limits
                // apply, and the resulting TextChanged stores the new LOC. The step happens only
                // after the device confirmed the apply.
                _locationCodeTextBox_KeyPress( _locationCodeTextBox, new KeyPressEventArgs( '+' ) );
            }
        }

        /// <summary>
        /// Invoked when the device answers the password change request.
        /// </summary>
        /// <param name="response">The device response, null on failure</param>
        private void _changePasswordCallback( string response )
        {
            if( response != null && response == "OK" )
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
        /// Invoked when the device answers the power LED on/off request.
        /// </summary>
        /// <param name="response">The device response, null on failure</param>
        private void _turnOnOffPowerLEDCallback( string response )
        {
            if( response != null && response == "OK" )
            {
                // the LED change is already applied to the device, so it must
                // not mark the settings as out of sync by itself

                bool outOfSync = _devSettings.getOutOfSync();
                _statusBarLabel.Text = "Power LED setting changed";
                // The stored LED state flips only after the device confirms, and the menu text
                // follows it through _updateControls(false).
                _devSettings.setValue( "LED", !_devSettings.getBool( "LED" ) );
                if( !outOfSync )
                {
                    _devSettings.setOutOfSync( false );
                }
                _updateControls( false );
            }
            else
            {
                _popUpMessage = "Power LED command failed";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// Invoked when the device answers the serial number change request.
        /// </summary>
        /// <param name="response">The device response, null on failure</param>
        private void _setSerialNumCallback( string response )
        {
            if( response != null && response == "OK" )
            {
                _statusBarLabel.Text = "Serial Number successfully changed";
                // Communication restarts on the next tick, so the changed device info is read
                // again.
                _neonReinit = true;
            }
            else
            {
                _popUpMessage = "Serial Number change failed";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }

        /// <summary>
        /// Invoked when the device answers the reset to defaults request.
        /// </summary>
        /// <param name="response">The device response, null on failure</param>
        private void _resetToDefaultsCallback( string response )
        {
            if( response != null && response == "OK" )
            {
                _statusBarLabel.Text = "Device settings reset to default values";
                // This uses the same deferred restart as the serial number change.
                _neonReinit = true;
            }
            else
            {
                _popUpMessage = "Reset to default values failed";
                _popUpIcon = MessageBoxIcon.Hand;
            }
        }
    }
}
