using System;
using System.IO;
using System.Media;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using solrilin.locators.common.hardware;
using solrilin.locators.common.hardware.impl;
using solrilin.locators.common.ui;
using solrilin.locators.neon.hardware;

namespace solrilin.locators.neon.ui
{
    /// <summary>
    /// Partial class for event handling for the main application form
    /// </summary>
    public partial class NeonAppForm : Form
    {
        // restart communication on the next timer tick

        private bool _neonReinit = false;

        // manufacturing mode (extra UI components)

        private bool _manufacturing = false;

        //repeat upgrade always allowed in upgrade mode (manufacturing option)

        private bool _repeatUpgrade = false;

        // we use this to keep track of when we are fiddling with the regions
        // so we can blank out regions covered when in "drag mode"
        // true if we are setting a region on, false if we are clearing a
        // region off.

        private bool _setOn = false;

        // used to reduce the rate of region setting as we drag the mouse

        private int _ignoreMouseMove = 0;
        /// <summary>
        /// Set by Resize. The tick then repaints the whole panel once, since Panel does not fully
        /// redraw on resize by default.
        /// </summary>
        private bool _resizeRegionDisplayPanel = false;

        // Splash screen handling

        private Form _splash = null;
        /// <summary>
        /// DateTime ticks (100 ns units) taken when the splash was shown.
        /// </summary>
        private long _splashTicks = 0;

        // Popup message handling

        private string _popUpMessage = null;
        /// <summary>
        /// A null caption becomes the product name, and MessageBoxIcon.None becomes Asterisk, when
        /// the popup is shown.
        /// </summary>
        private string _popUpCaption = null;
        private MessageBoxIcon _popUpIcon = MessageBoxIcon.None;
        /// <summary>
        /// This guards against re-entry. The timer keeps ticking while a modal MessageBox is open,
        /// and a nested tick must not open a second box.
        /// </summary>
        private bool _popUpShowing = false;

        // if set, disable all events so we can manipulate the UI without triggering event handlers

        private bool _updatingControls = false;

        // Set this to defer the prompt for read the device from the status poll

        private bool _promptToReadDeviceConfiguration = false;

        // countdown to blank the status bar message

        private int _statusBarClearTimer = 0;

        // our version of the dirty bit, updated on detection

        private bool _configDirty = false;

        // our upgrade FW version

        private string _fwVersion = null;

        #region Key, Mouse and UI Control Event Handlers

        /// <summary>
        /// Handles UI for alternative data input (Plus/minus keys to modify location code, 
        /// so the user doesn't have to type any numbers in!)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _locationCodeTextBox_KeyDown( object sender, KeyEventArgs e )
        {
            // we map the up and down arrow keys to plus and minus
            if( e.KeyCode == Keys.Up )
            {
                // Handled stops the arrow key from also moving the caret after the value has been
                // stepped.
                _locationCodeTextBox_KeyPress( sender, new KeyPressEventArgs( '+' ) );
                e.Handled = true;
            }
            else if( e.KeyCode == Keys.Down )
            {
                _locationCodeTextBox_KeyPress( sender, new KeyPressEventArgs( '-' ) );
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles manual entry of values into the location code textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _locationCodeTextBox_KeyPress( object sender, KeyPressEventArgs e )
        {
            // check if we are configured for decimal or octal

            IrTagSupport tagType =
                (IrTagSupport)_devSettings.getEnum( typeof(IrTagSupport), "IRP" );

            // 8 is backspace; it and the digits fall through to normal text entry. Every other key
            // is swallowed, and only '+' and '-' change the value.
            if( !Char.IsDigit( e.KeyChar ) && e.KeyChar != 8 )
            {
                // intercept ability to enter anything other than numbers and backspace and
                // handle plus/minus keys

                e.Handled = true;
                // The text is parsed as decimal. Empty or non-numeric text throws and is reset to
                // 1 in the catch below.
                try
                {
                    // convert entered plus or minus keys to increment or decrement the
                    // current loc code

                    int lc = Convert.ToInt32( _locationCodeTextBox.Text );

                    // check upper range

                    int maxval; // don't increment or decrement beyond maxval
                    // getEnum reads the same IRP value the combobox writes. Only Series2 is
                    // decimal.
                    if( tagType == IrTagSupport.Series2 )
                    {
                        maxval = 9999;
                    }
                    else
                    {
                        maxval = 757;
                    }

                    // At maxval '+' does nothing, so 9999 (Series 2) or 757 stays as it is.
                    if( e.KeyChar == '+' && lc < maxval )
                    {
                        lc++;

                        // decimal just does the inc/dec by 1, which octal
                        // skips every code with an 8 or 9 in any digit.

                        if( tagType == IrTagSupport.Series2 )
                        {
                            _locationCodeTextBox.Text =
                                Convert.ToString( lc ).PadLeft( 4, '0' );
                        }
                        else
                        {
                            // Octal codes skip an 8 or 9 in any digit. For example 077 + 1 is
                            // shown as "100".
                            while( lc.ToString().IndexOfAny( new char[] { '8', '9' } ) >= 0 )
                            {
                                lc++;
                            }

                            _locationCodeTextBox.Text =
                                Convert.ToString( lc ).PadLeft( 3, '0' );
                        }
                    }
                        // lower range check

                    else if( e.KeyChar == '-' && lc > 1 )
                    {
                        lc--;
                        if( tagType == IrTagSupport.Series2 )
                        {
                            _locationCodeTextBox.Text =
                                Convert.ToString( lc ).PadLeft( 4, '0' );
                        }
                        else
                        {
                            // Decrement mirrors this: 100 - 1 is shown as "077".
                            while( lc.ToString().IndexOfAny( new char[] { '8', '9' } ) >= 0 )
                            {
                                lc--;
                            }

                            _locationCodeTextBox.Text =
                                Convert.ToString( lc ).PadLeft( 3, '0' );
                        }
                    }
                }
                catch
                {
                    // there are scenarios in which the conversion of text
                    // to an int can fail....

                    // if we can't parse as integer the stuff in the loc code, reset
                    // it to 1

                    _locationCodeTextBox.Text =
                        ( tagType == IrTagSupport.Series2 ) ? "1" : "001";
                }
            }
            else if( tagType != IrTagSupport.Series2 && Char.IsDigit( e.KeyChar ) && e.KeyChar > '7' )
            {
                // we are supposed to be digits 0-7 in IR3c tags...
                SystemSounds.Beep.Play();
                // Digits 8 and 9 are rejected with a beep when the code is octal.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles location code change events, transferring the textbox value into
        /// the device settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _locationCodeTextBox_TextChanged( object sender, EventArgs e )
        {
            // Event occasionally triggered from our own updating of the controls.  This
            // avoids calling ourselves again and again...

            if( _updatingControls )
            {
                // Skipped while _updateControls writes the text, so the displayed value is not
                // written back into LOC during that update.
                return;
            }

            IrTagSupport tagType =
                (IrTagSupport)_devSettings.getEnum( typeof(IrTagSupport), "IRP" );

            // this can fail if the saved value is not within range,
            // the numbers are only supposed to be digits 0-7

            int val = -1;

            try
            {
                // Empty or non-numeric text throws and leaves val at -1, which stores LOC 1 below.
                val = Int32.Parse( _locationCodeTextBox.Text );
            }
            catch
            {
            }

            // clean up the case where there is no valid int from text conversion

            if( val <= 0 )
            {
                // Stored ranges are 1..9999 for Series2 and 1..757 otherwise. Out-of-range text is
                // stored clamped, but the box keeps its text until Leave reformats it.
                _devSettings.setValue( "LOC", 1 );
            }
            else if( tagType == IrTagSupport.Series2 && val > 9999 )
            {
                _devSettings.setValue( "LOC", 9999 );
            }
            else if( tagType != IrTagSupport.Series2 && val > 757 )
            {
                _devSettings.setValue( "LOC", 757 );
            }

            // ok

            else
            {
                _devSettings.setValue( "LOC", val );
            }
        }

        /// <summary>
        /// Invoked when the location code textbox loses focus.  This is used to
        /// pad the value with leading zeros.
        /// </summary>
        /// <param name="sender">The event source UI component</param>
        /// <param name="e">The event parameters</param>
        private void _locationCodeTextBox_Leave( object sender, EventArgs e )
        {
            IrTagSupport tagType =
                (IrTagSupport)_devSettings.getEnum( typeof(IrTagSupport), "IRP" );
            if( tagType == IrTagSupport.Series2 )
            {
                // LOC is redisplayed from the settings, so a clamped value replaces what was
                // typed, e.g. 0 becomes "0001" (Series 2) or "001".
                _locationCodeTextBox.Text = _devSettings.getString( "LOC" ).PadLeft( 4, '0' );
            }
            else
            {
                _locationCodeTextBox.Text =
                    _devSettings.getString( "LOC" ).ToString().PadLeft( 3, '0' );
            }
        }

        /// <summary>
        /// Handles changes to the tag type drop down, including updating the UI
        /// and range checking the location code
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tagTypeComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            // again, disable processing if we are updating the UI

            if( _updatingControls )
            {
                return;
            }

            // adjust the loc code for dec or oct range limits

            _devSettings.setValue( "IRP", _tagTypeComboBox.SelectedIndex + 1 );

            // check for IR3C limit on location code range

            _locationCodeTextBox_TextChanged( sender, e );

            // update the UI

            _updateControls( false );
        }

        /// <summary>
        /// Handles sync mode radio button state changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _syncModeRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            // if the team mode radio button is selected, we adjust
            // the availability of the role selection combobox

            int role = _devSettings.getInt( "S" );
            // Only the Team Member button has this handler. Because the two buttons share a group,
            // it fires whenever either one becomes checked.
            if( _teamModeRadioButton.Checked )
            {
                _roleComboBox.Enabled = true;
                if( role > 0 )
                {
                    // Setting SelectedIndex raises _roleComboBox_SelectedIndexChanged, which
                    // writes S. A previous role is restored; otherwise role 1 is selected.
                    _roleComboBox.SelectedIndex = role - 1;
                }
                else
                {
                    _roleComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                _roleComboBox.Enabled = false;
                _roleComboBox.SelectedItem = null;
                _devSettings.setValue( "S", 0 );
            }
        }

        /// <summary>
        /// Handles role configuration for team sync
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _roleComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            // adjust the settings according to the selected value

            if( _roleComboBox.SelectedIndex >= 0 )
            {
                // Indexes 0..6 map to S values 1..7. No selection means standalone, S = 0.
                _devSettings.setValue( "S", _roleComboBox.SelectedIndex + 1 );
            }
            else
            {
                _devSettings.setValue( "S", 0 );
            }
        }

        /// <summary>
        /// Handles painting of the IR Pattern UI - drawing the components and colors.
        /// This is re-entrant, it can be called as needed by windows.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _regionDisplayPanel_Paint( object sender, PaintEventArgs e )
        {
            // get a configured brush for the ON intensity setting

            SolidBrush onIntensityBrush = new SolidBrush(
                ( _regionDisplayPanel.Enabled ) ? _intensityColor() : _regionDisplayPanel.BackColor
                );

            // off intensity is always backcolor
            SolidBrush offIntensityBrush = new SolidBrush( _regionDisplayPanel.BackColor );

            // draw border
            SolidBrush borderBrush = new SolidBrush( Color.Black );

            // black pen for drawing borders
            Pen borderPen = new Pen( Brushes.Black );

            // determine a rectangle to draw in
            Rectangle bounds = _neonDisplayRectangle();
            // The center disc spans the middle third of the square, matching the width/6 radius
            // test in _determineClickRegion.
            Rectangle smallBounds = new Rectangle( bounds.Left + bounds.Width / 3, bounds.Top +
                bounds.Height / 3, bounds.Width / 3, bounds.Height / 3 );

            // retrieve pattern from setting
            int pattern = _devSettings.getInt( "PAT" );

            // paint each region the appropriate brush according to (x) pattern
            e.Graphics.FillPie( ( 0 != ( pattern & 0x01 ) ) ? onIntensityBrush : offIntensityBrush,
                bounds, -112.5F, 45F );
            // Each slice is outlined after it is filled, so its border stays visible. Bit 0x01 is
            // the top slice, and the bits run clockwise in 45° steps up to 0x80 at the upper left;
            // 0x100 is the center disc.
            e.Graphics.DrawPie( borderPen, bounds, -112.5F, 45F );
            e.Graphics.FillPie( ( 0 != ( pattern & 0x02 ) ) ? onIntensityBrush : offIntensityBrush,
                bounds, -67.5F, 45F );
            e.Graphics.DrawPie( borderPen, bounds, -67.5F, 45F );
            e.Graphics.FillPie( ( 0 != ( pattern & 0x04 ) ) ? onIntensityBrush : offIntensityBrush,
                bounds, -22.5F, 45F );
            e.Graphics.DrawPie( borderPen, bounds, -22.5F, 45F );
            e.Graphics.FillPie( ( 0 != ( pattern & 0x08 ) ) ? onIntensityBrush : offIntensityBrush,
                bounds, 22.5F, 45F );
            e.Graphics.DrawPie( borderPen, bounds, 22.5F, 45F );
            e.Graphics.FillPie( ( 0 != ( pattern & 0x10 ) ) ? onIntensityBrush : offIntensityBrush,
                bounds, 67.5F, 45F );
            e.Graphics.DrawPie( borderPen, bounds, 67.5F, 45F );
            e.Graphics.FillPie( ( 0 != ( pattern & 0x20 ) ) ? onIntensityBrush : offIntensityBrush,
                bounds, 112.5F, 45F );
            e.Graphics.DrawPie( borderPen, bounds, 112.5F, 45F );
            e.Graphics.FillPie( ( 0 != ( pattern & 0x40 ) ) ? onIntensityBrush : offIntensityBrush,
                bounds, 157.5F, 45F );
            e.Graphics.DrawPie( borderPen, bounds, 157.5F, 45F );
            e.Graphics.FillPie( ( 0 != ( pattern & 0x80 ) ) ? onIntensityBrush : offIntensityBrush,
                bounds, 202.5F, 45F );
            e.Graphics.DrawPie( borderPen, bounds, 202.5F, 45F );
            e.Graphics.FillEllipse( ( 0 != ( pattern & 0x100 ) ) ? onIntensityBrush : offIntensityBrush,
                smallBounds );
            e.Graphics.DrawEllipse( borderPen, smallBounds );
            // The USB marker is a fixed rectangle at the bottom center, a tenth of the width wide.
            // Clicks there are not a region.
            Rectangle miniBounds = new Rectangle(
                bounds.Left + ( bounds.Width ) / 2 - bounds.Width / 20,
                bounds.Top + bounds.Height - bounds.Height / 20 - bounds.Height / 50,
                ( int )Math.Ceiling( bounds.Width / ( decimal )10 ),
                ( int )Math.Ceiling( bounds.Height / ( decimal )20 ) );
            e.Graphics.FillRectangle( offIntensityBrush, miniBounds );
            e.Graphics.DrawRectangle( borderPen, miniBounds );
            Font usbFont = new Font( Font.FontFamily, 6.5f );
            e.Graphics.DrawString(
                "USB",
                usbFont,
                borderBrush,
                miniBounds.X + miniBounds.Width / 2 - 10,
                miniBounds.Y + miniBounds.Height / 2 - 5 );
            // Font, brushes and pen are created on every paint and released here, since Paint runs
            // on every Refresh.
            usbFont.Dispose();

            onIntensityBrush.Dispose();
            offIntensityBrush.Dispose();
            borderBrush.Dispose();
            borderPen.Dispose();
        }

        /// <summary>
        /// Invoked to handle mouse down cursor events in the IR Pattern and
        /// intensity UI control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _regionDisplayPanel_MouseDown( object sender, MouseEventArgs e )
        {
            // middle button enables/disables color button

            if( e.Button == MouseButtons.Middle )
            {
                Button b = _colorPickButton;
                // Middle-click shows or hides the color button, which the designer hides. The
                // color affects only the display.
                b.Visible = !b.Visible;
            }

            // left button enables/disables IR output regions

            else if( e.Button == MouseButtons.Left )
            {
                // determine which region of the circle we are clicking on
                int clickTag = _determineClickRegion( e.X, e.Y );

                // if it corresponds to one of the the IR regions,
                // flip the enabled status

                if( 0 != clickTag )
                {
                    // XOR toggles just the clicked bit. The resulting state becomes the drag
                    // direction stored in _setOn.
                    _devSettings.setValue( "PAT", _devSettings.getInt( "PAT" ) ^ clickTag );

                    // determine if this region was turned off or turned on....
                    _setOn = ( 0 != ( _devSettings.getInt( "PAT" ) & clickTag ) );

                    // redraw the panel with the new enabled/disabled region
                    _regionDisplayPanel.Refresh();
                }
            }
        }

        /// <summary>
        /// Invoked to handle mouse move events in the IR Pattern, which allows mouse dragging
        /// to check/uncheck boxes quickly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _regionDisplayPanel_MouseMove( object sender, MouseEventArgs e )
        {
            // Set to 2 after Open and counted down once per tick, so about 200 ms of mouse moves
            // are ignored.
            if( _ignoreMouseMove > 0 )
            {
                return;
            }

            if( e.Button == MouseButtons.Left )
            {
                // determine which region of the circle we are clicking on
                int clickTag = _determineClickRegion( e.X, e.Y );

                // if it corresponds to one of the the IR regions,
                // flip the enabled status

                if( 0 != clickTag )
                {
                    bool regionIsSet = ( 0 != ( _devSettings.getInt( "PAT" ) & clickTag ) );
                    // Dragging only brings regions to the state set by the initial click, so
                    // passing back over a region does not flip it again.
                    if( regionIsSet != _setOn )
                    {
                        _devSettings.setValue( "PAT", _devSettings.getInt( "PAT" ) ^ clickTag );

                        // redraw the panel with the new enabled/disabled region
                        _regionDisplayPanel.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Called to handle resize events of the IR Pattern panel, we need to
        /// flag this so our timer can update the contents of the panel when refreshing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _regionDisplayPanel_Resize( object sender, EventArgs e )
        {
            _resizeRegionDisplayPanel = true;
        }

        /// <summary>
        /// Invoked to handle the color pick button - this allows user to select any
        /// color they care to for display color of the ON region.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _colorPickButton_Click( object sender, EventArgs e )
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = _onColor;
            // CustomColors takes 0x00BBGGRR values. This one is R 180, G 60, B 60, the default
            // _onColor.
            dialog.CustomColors = new int[] { 0x3C3CB4 };
            DialogResult dResult = dialog.ShowDialog();
            if( dResult == DialogResult.OK )
            {
                // The chosen color is kept only in memory.
                _onColor = dialog.Color;
                _regionDisplayPanel.Refresh();
            }
        }

        /// <summary>
        /// Handles change in the trackbar value for the intensity output - sets
        /// the color, updates the percentage label, and refreshes the main IR
        /// pattern UI component.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _irIntensityTrackBar_ValueChanged( object sender, EventArgs e )
        {
            // Steps 0..9 map to 10%..100%, e.g. step 4 gives 50%.
            int intensityPct = _irIntensityTrackBar.Value * 10 + 10;
            _devSettings.setValue( "BRT", _irIntensityTrackBar.Value );
            _irIntensityDisplayLabel.Text = intensityPct.ToString() + "%";

            // need to refresh the display with the numeric value above it

            _regionDisplayPanel.Refresh();
        }

        /// <summary>
        /// This handler is invoked in response to the user clicking on the disconnect button (only visible with
        /// /discon command line option).
        /// 
        /// This toggles the disconnected state of the connection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _disconnectButton_Click( object sender, EventArgs e )
        {
            // The button text names the action the next click will perform.
            if( _neonProc.UserClosed )
            {
                _neonProc.UserClosed = false;
                _disconnectButton.Text = "Disconnect";
            }
            else
            {
                _neonProc.UserClosed = true;
                _disconnectButton.Text = "Auto Connect";
            }
        }

        /// <summary>
        /// This is triggered when the status label text changes to {re}start the timer
        /// that clears the text we are about to display.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _statusBarLabel_TextChanged( object sender, EventArgs e )
        {
            if( _statusBarLabel.Text != String.Empty )
            {
                // Milliseconds, counted down by the tick interval: 2000 ms is 20 ticks at 100 ms.
                // Clearing the text does not restart the countdown.
                _statusBarClearTimer = 2000;
            }
        }
        #endregion


        #region Menu Item Event Handlers

        /// <summary>
        /// Called for new.  Basically discards all configuration changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _newToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Checked first, so a cancelled prompt leaves the current settings untouched.
            if( 0 > _checkForSaveOrApplyExisting() )
            {
                return;
            }

            _devSettings.ReadConfig( null ); // clears the config w/disk file

            _updateControls( true );
        }

        /// <summary>
        /// Invoked in response to "Open" menu item, this loads a device configuration
        /// file, updating the UI to reflect new settings.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _openToolStripMenuItem_Click( object sender, EventArgs e )
        {
            OpenFileDialog dialog = new OpenFileDialog();

            // Checked before the file dialog opens, so pending changes are handled while the old
            // configuration is still loaded.
            if( 0 > _checkForSaveOrApplyExisting() )
            {
                return;
            }

            // filter to just .rlc files (plus option for all else)

            dialog.Filter = "Room Locator Configuration (*.rlc)|*.rlc|All files (*.*)|*.*";
            dialog.Title = "Open Device Configuration File";
            if( DialogResult.OK == dialog.ShowDialog() )
            {
                _devSettings.ReadConfig( dialog.FileName );
                _updateControls( true );

                // ignore mouse moves (workaround for menu item selection resulting in bogus mouse event)

                if( MouseButtons == MouseButtons.Left )
                {
                    // Two ticks at 100 ms each.
                    _ignoreMouseMove = 2;
                }
            }
        }

        /// <summary>
        /// Invoked in response to the Save menu item, this saves over the current Configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _saveToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // A null or empty file name routes to Save As, where cancelling saves nothing.
            if( null == _devSettings.getFilename() ||
                0 == _devSettings.getFilename().Length )
            {
                _saveAsToolStripMenuItem_Click( sender, e );
            }
            else
            {
                _devSettings.SaveConfig();
            }
        }

        /// <summary>
        /// Invoked in response to the Save As... menu item, this triggers a Save As
        /// dialog and saves the configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _saveAsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            SaveFileDialog dialog = new SaveFileDialog();

            // filter to just .rlc files (plus option for all else)

            dialog.Filter = "Room Locator Configuration (*.rlc)|*.rlc|All files (*.*)|*.*";
            dialog.Title = "Save Device Configuration File";
            if( DialogResult.OK == dialog.ShowDialog() )
            {
                _devSettings.SaveConfig( dialog.FileName );
            }
        }

        /// <summary>
        /// Invoked in response to Exit on the File Menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _exitToolStripMenuItem_Click( object sender, EventArgs e )
        {
            Application.Exit();
        }

        /// <summary>
        /// Handles user request to select a device from Actions/Select Device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _selectDeviceToolStripMenuItem_Click( object sender, EventArgs e )
        {
            SelectDeviceDialog d = new SelectDeviceDialog( DeviceType.RoomLocator,
                "Select Room Locator", "Room Locator:", false );
            // The old address is compared after the dialog to detect a different device. The timer
            // is stopped meanwhile, so StateProcess does not run alongside the dialog and status
            // events are ignored.
            string oldAddress = null;

            // disable our own status polling

            _periodicTimer.Enabled = false;

            // set up the dialog and have it do its thing...

            if( _neonProc.Info != null )
            {
                oldAddress = _neonProc.Info.Address;
            }
            d.Processor = _neonProc;
            d.ShowDialog();

            // detect if new processor is entered and handle it

            if( _neonProc.Info != null && _neonProc.Info.Address != oldAddress )
            {
                if( _neonProc.State == DeviceState.Started )
                {
                    // Only a different device that is already started triggers the read prompt,
                    // which runs on the next tick.
                    _promptToReadDeviceConfiguration = true;
                }
            }

            // Clearing the label also resets the "Login required" latch, so a device that denies
            // access prompts for a password again.
            _statusDisplayLabel.Text = String.Empty;

            // (re)start the polling timer

            _periodicTimer.Enabled = true;
        }


        /// <summary>
        /// Invoked in response to Application/Read Settings From Device, this instructs the Neon Device Proxy
        /// to read the settings from the connected Room Locator.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event Parameters</param>
        private void _readSettingsFromDeviceToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // A negative return means the request was not sent. The callback is then called with
            // null, so the failure is reported and the settings UI stays enabled.
            if( 0 > _neonProc.GetDeviceSettings( new ResponseHandler( _getDeviceSettingsCallback ) ) )
            {
                // avoid it hanging the UI if error occurs in the time window 
                // between existing check and the send operation
                _getDeviceSettingsCallback( null );
            }
            else
            {
                // disable the settings UI until the cmd ack is received

                _settingsGroupBox.Enabled = false;
                UseWaitCursor = true;
                Focus();
            }
        }

        /// <summary>
        /// Invoked in response to Apply Settings, sends the UI display settings to the neon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _applySettingsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // An all-off pattern (PAT 0) is refused except in manufacturing mode.
            if( 0 == _devSettings.getInt( "PAT" ) && !_manufacturing )
            {
                _popUpMessage =
                    "At least one region of the IR output must be enabled";
                _popUpIcon = MessageBoxIcon.Hand;
                return;
            }
            bool commInProgress = false;

            if( _locationCodeTextBox.ContainsFocus )
            {
                _locationCodeTextBox.Parent.Focus(); //force update of loc code settings from text box
            }

            if( sender == _applySettingsAndIncrementToolStripMenuItem ||
                sender == _applyIncButton )
            {
                // Apply-and-increment is refused unless auto-read is set to Never. Nothing is
                // sent, and only the message is shown.
                if( _appSettings.AutoReadDevSettings != ReadDeviceSettings.Never )
                {
                    _popUpMessage =
                        "You must configure the \"Automatically read settings from device\"" +
                        "\roption" + " in the Device menu to \"Never\" in " +
                        "order to use this feature.";
                }
                else if( !_neonProc.SendDeviceSettings( _devSettings,
                    new ResponseHandler( _sendDeviceSettingsIncrementCallback ) ) )
                {
                    // false means nothing was sent, and the failure path reports it.
                    _sendDeviceSettingsIncrementCallback( null );
                }
                else
                {
                    // flag as communication in progress
                    commInProgress = true;
                }
            }
            else if( !_neonProc.SendDeviceSettings( _devSettings,
                new ResponseHandler( _sendDeviceSettingsCallback ) ) )
            {
                _sendDeviceSettingsCallback( null );
            }
            else
            {
                // flag as communication in progress
                commInProgress = true;
            }

            // if we have communications launched, configure the UI to disensitized

            if( commInProgress )
            {
                // Re-enabled only by the response callback.
                _settingsGroupBox.Enabled = false;
                UseWaitCursor = true;
                Focus();
            }
        }

        /// <summary>
        /// Invoked in response to Application/Read IR Data menu item, this opens
        /// up the dialog that has the data for team mode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _readIRDataToolStripMenuItem_Click( object sender, EventArgs e )
        {
            NeonIrDataDialog dialog = new NeonIrDataDialog();
            dialog.Neon = _neonProc;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Invoked in response to any of the autoread selections, this empowers
        /// checkbox controlled state behavior (but only one radio-button like selection).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _autoReadSelectionToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Clicking the item that is already checked does nothing, so exactly one item stays
            // checked.
            ToolStripMenuItem m = sender as ToolStripMenuItem;
            if( m != null && !m.Checked )
            {
                // unselect all (0..2 inclusive)
                foreach( ToolStripMenuItem mi in _autoReadSettingsFromDeviceToolStripMenuItem.DropDownItems )
                {
                    // Every drop-down entry must be a ToolStripMenuItem, because the foreach cast
                    // throws InvalidCastException on any other item type.
                    mi.Checked = false;
                }

                // set the menu item for the item we just clicked to "on" state
                m.Checked = true;

                if( m == _autoReadAlwaysToolStripMenuItem )
                {
                    _appSettings.AutoReadDevSettings = ReadDeviceSettings.Always;
                }
                else if( m == _autoReadNeverToolStripMenuItem )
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
        /// Invoked in response to "Actions/Login..." menu item, allows user to enter
        /// %password used to change the settings lock on the Room Locator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _loginToolStripMenuItem_Click( object sender, EventArgs e )
        {
            EnterPasswordDialog dialog = new EnterPasswordDialog();
            if( DialogResult.OK == dialog.ShowDialog() )
            {
                // The new password takes effect when communication restarts. The outcome shows up
                // as the next state change.
                _neonProc.Info.Password = dialog.Password;
                _neonProc.RestartCommunication();
            }
        }

        /// <summary>
        /// Invoked in response to "Actions/Change Password..." menu item, allows user to enter
        /// %password used to change the settings lock on the Room Locator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _changePasswordToolStripMenuItem_Click( object sender, EventArgs e )
        {
            ChangePasswordDialog dialog = new ChangePasswordDialog();
            if( DialogResult.OK == dialog.ShowDialog() )
            {
                // The result arrives asynchronously in _changePasswordCallback.
                _neonProc.ChangePassword( dialog.Password,
                    new ResponseHandler( _changePasswordCallback ) );
            }
        }

        /// <summary>
        /// Invoked in response to "Actions/Turn Off LED" - instructs the Room Locator
        /// to turn the power status LED off (or on)
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameters</param>
        private void _turnOnOffPowerLEDToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // This requests the opposite of the stored LED state. The setting itself flips only
            // after the device confirms.
            _neonProc.SetLEDEnabled( !( _devSettings.getBool( "LED" ) ), new ResponseHandler( _turnOnOffPowerLEDCallback ) );
        }

        /// <summary>
        /// Invoked in response to "Actions/Set Serial Number" menu item - allows user to
        /// overwrite the serial number with a new alpha-numeric string.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _setSerialnumberToolStripMenuItem_Click( object sender, EventArgs e )
        {
            ChangeSerialNumDialog dialog = new ChangeSerialNumDialog();

            if( _neonProc.Info != null && _neonProc.Info.SerialNum != null )
            {
                dialog.SerialNum = _neonProc.Info.SerialNum;
            }

            if( DialogResult.OK == dialog.ShowDialog() )
            {
                // The result is handled in _setSerialNumCallback, which restarts communication on
                // success.
                _neonProc.SetSerialNum( dialog.SerialNum, new ResponseHandler( _setSerialNumCallback ) );
            }
        }

        /// <summary>
        /// Invoked in response to "Actions/Reset to Default Settings" menu item - resets the Room Locator
        /// to the factory configuration, contingent upon no passwords set.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _resetToDefaultSettingsToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // The result is handled in _resetToDefaultsCallback. The settings shown in the form
            // are not changed here.
            _neonProc.ResetToDefaults( new ResponseHandler( _resetToDefaultsCallback ) );
        }

        /// <summary>
        /// Invoked in response to "Actions/Upgrade Firmware" menu item,
        /// which opens the firmware upgrade UI and orchestrates the process.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameters</param>
        private void _upgradeDeviceFirmwareToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Get the UI for firmware upgrade,
            // enveloped by param(s) to decouple SW from HW firmware

            // This is the Neon firmware upgrade

            Stream firmwareHex = Assembly.GetExecutingAssembly()
                .GetManifestResourceStream( "solrilin.locators.neon.firmware.neon.hex" );

            // The embedded firmware image goes to the dialog, together with the version read at
            // start-up and the repeat-upgrade flag. Polling stays off while the modal dialog runs.
            FirmwareUpgradeDialog dialog = new FirmwareUpgradeDialog( firmwareHex );

            // disable processor's polling

            _periodicTimer.Enabled = false;

            // set up the form

            dialog.NeonProc = _neonProc;
            dialog.UpgradeVersion = _fwVersion;
            dialog.RepeatUpgradeAllowed = _repeatUpgrade;

            // invoke the dialog, bail out when it completes (blocking call)

            dialog.ShowDialog();
            dialog.Dispose();
            if( firmwareHex != null )
            {
                firmwareHex.Close();
            }

            // exhibit caution, configure the info for the neonproc to match the
            // app settings info

            if( _neonProc.Info == null )
            {
                // The dialog may leave Info null, so it is restored from the app settings before
                // polling resumes.
                _neonProc.Info = _appSettings.NeonInfo;
            }

            // restart polling

            _periodicTimer.Enabled = true;
        }

        /// <summary>
        /// Called to handle the About Neon... menu item invocation, shows the
        /// about dialog box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _aboutAppToolStripMenuItem_Click( object sender, EventArgs e )
        {
            AboutDialog dialog = new AboutDialog();
            dialog.ShowDialog();
        }
        #endregion
    }
}
