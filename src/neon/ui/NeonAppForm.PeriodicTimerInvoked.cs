using System;
using System.Text;
using System.Windows.Forms;
using solrilin.locators.common.hardware;
using solrilin.locators.common.ui;
using solrilin.locators.neon.hardware;

namespace solrilin.locators.neon.ui
{
    /// <summary>
    /// This partial class selects the subset of the NeonAppForm that deals with code called at regular intervals from
    /// a periodic timer.  THIS IS ALSO WHERE THE NEON PROCESSOR STATE IS PROCESSED.THIS TIMER INVOKES THE NPROC.
    /// </summary>
    public partial class NeonAppForm : Form
    {
        /// <summary>
        /// This function is invoked at a period determined by the _periodicTimer object (usually 100ms).
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameters</param>
        private void _periodicTimer_Tick( object sender, EventArgs e )
        {
            // The restart happens here, outside the response callbacks, and before the state
            // machine runs.
            if( _neonReinit )
            {
                _neonReinit = false;
                _neonProc.RestartCommunication();
            }

            // run the state machine with the current timer interval

            _neonProc.StateProcess( _periodicTimer.Interval );

            // update window title if dirty changed

            if( _devSettings.getDirty() != _configDirty )
            {
                // The title is recomputed only when the dirty flag changes, not on every tick.
                _configDirty = _devSettings.getDirty();
                _determineFormTitle();
            }

            // force image of regions to be repainted on resize of the panel

            if( _resizeRegionDisplayPanel )
            {
                _resizeRegionDisplayPanel = false;
                _regionDisplayPanel.Refresh();
            }

            // we do this in the event of any leftover activity due to asynchronous events
            // and changes in states that do not generate events.

            _updateRoomLocatorStatus( false );

            // handle splash screen for intro

            if( _splash != null )
            {
                // the splash screen is shown for 2s
                long delay = ( long )2 * 10 * 1000 * 1000;  //100ns*20M=2s

                // Popups and the read prompt wait until the splash is gone, and only one of them
                // is handled per tick.
                if( ( DateTime.Now.Ticks - _splashTicks ) > delay )
                {
                    _splash.Close();
                    _splash.Dispose();
                    _splash = null;

                    // now configure the UI from the nproc...
                    _updateControls( false );
                }
            }

                // handle popup when states indicate a need for it.

            else if( _popUpMessage != null && !_popUpShowing )
            {
                // Set before the modal box opens, because ticks keep arriving while it is open.
                _popUpShowing = true;
                if( _popUpCaption == null )
                {
                    _popUpCaption = __appResources.GetString( "PRODUCT_NAME_NEON" );
                }
                if( _popUpIcon == MessageBoxIcon.None )
                {
                    _popUpIcon = MessageBoxIcon.Asterisk;
                }
                MessageBox.Show( _popUpMessage, _popUpCaption, MessageBoxButtons.OK, _popUpIcon );

                // reset for the next popup
                _popUpMessage = _popUpCaption = null;
                _popUpIcon = MessageBoxIcon.None;

                _popUpShowing = false;
            }
            else if( _promptToReadDeviceConfiguration && !_popUpShowing )
            {
                bool forceUpgrade = false;
                bool readConfig = false;

                _promptToReadDeviceConfiguration = false;

                _popUpShowing = true;

                // A version starting with 'B' forces the upgrade prompt outside manufacturing
                // mode.
                if( _neonProc.Info.Version.Length > 0 &&
                    _neonProc.Info.Version[0] == 'B' )
                {
                    // very old card, no fw version string...
                    if( !_manufacturing )
                    {
                        forceUpgrade = true;
                    }
                }
                else if( !_manufacturing && _neonProc.Info.Version.Length > 0 &&
                    String.Compare( _neonProc.Info.VersionNumeric, NoPromptUpgradeMinFWVersion ) < 0 )
                {
                    // firmware older than the minimum version requires an upgrade as well
                    forceUpgrade = true;
                }
                else if( _appSettings.AutoReadDevSettings ==
                         ReadDeviceSettings.Prompt )
                {
                    // selected connected device
                    string msbox =
                        String.Format( "Would you like to read the existing configuration settings" +
                                       "\rfrom the connected Room Locator ({0})?", _neonProc.Info.SerialNum
                            );

                    // prompt to transfer settings to app

                    readConfig = ( DialogResult.Yes ==
                                   MessageBox.Show(
                                       msbox,
                                       __appResources.GetString( "PRODUCT_NAME_NEON" ),
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Question
                                       ) );
                }
                else if( _appSettings.AutoReadDevSettings ==
                         ReadDeviceSettings.Always )
                {
                    readConfig = true;
                }
                // A required upgrade takes precedence over reading settings. Cancelling it does
                // neither.
                if( forceUpgrade )
                {
                    if( DialogResult.OK == MessageBox.Show( "This Room Locator requires a firmware upgrade",
                        __appResources.GetString( "PRODUCT_NAME_NEON" ), MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Asterisk ) )
                    {
                        _upgradeDeviceFirmwareToolStripMenuItem_Click(
                            _upgradeDeviceFirmwareToolStripMenuItem, new EventArgs() );
                    }
                }
                else if( readConfig )
                {
                    // invoke reading the device into the app settings

                    _readSettingsFromDeviceToolStripMenuItem_Click( _readSettingsFromDeviceToolStripMenuItem, new EventArgs() );
                }
                _popUpShowing = false;
            }

            // update statusbar text, count down so as to clear message after a while...

            if( _statusBarClearTimer != 0 )
            {
                // This counts down in milliseconds; the start value is set in
                // _statusBarLabel_TextChanged.
                _statusBarClearTimer -= _periodicTimer.Interval;
                if( _statusBarClearTimer <= 0 )
                {
                    _statusBarClearTimer = 0;
                    _statusBarLabel.Text = String.Empty;
                }
            }

            // disable mouse moves for a while, prevents clicks from marking
            // entries

            if( _ignoreMouseMove > 0 )
            {
                _ignoreMouseMove--;
            }
        }
    }
}
