using System;
using solrilin.locators.common.hardware.impl;
using solrilin.locators.aurora.hardware;

namespace solrilin.locators.common.hardware
{
    /// <summary>
    /// Processor for devices whose settings are the keys of AuroraDeviceSettings.Settings. XCAP and
    /// BATT are read but never sent.
    /// </summary>
    public class AuroraProcessor : Processor
    {
        #region Private Member Vars
        private string _lastSetting;

        private ResponseHandler _sentSettingHandler;
        private int _numSentSettings;
        #endregion

        #region Overrides
        protected override void performPeriodicCommand()
        {
            SendEmptyCommand(null);
        }

        protected override bool firmwareIsCompatible(DeviceSettings settings)
        {
            // Versions are compared as text, not as numbers. "1.04" and "1.05" pass, while "1.03"
            // fails.
            if ( String.Compare(Device.Info.VersionNumeric, "1.04") < 0 )
                return false;
            return true;
        }

        protected override bool isDeviceSpecificSetting(string name)
        {
            return name.Equals("XCAP") || name.Equals("BATT");
        }

        protected override bool sendDeviceSpecificSettings(DeviceSettings settings, ResponseHandler handler)
        {
            lock (this)
            {
                // The handler and the counter are kept so that processSentSetting can report once
                // every queued setting has been acknowledged.
                _sentSettingHandler = handler;
                _numSentSettings = 0;

                // Get the generic device-specific device setting
                if (!base.sendDeviceSpecificSettings(settings, handler))
                    return false;

                // Send the reader-specific device settings
                foreach (string setting in AuroraDeviceSettings.Settings.Keys)
                {
                    // Base-class settings were already sent by the base call. XCAP and BATT are
                    // not written to the device.
                    if (!base.isDeviceSpecificSetting(setting) && !setting.Equals("XCAP") && !setting.Equals("BATT"))
                    {
                        if (!applySetting(setting, settings.getInt(setting), processSentSetting))
                        {
                            _numSentSettings = 0;
                            return false;
                        }
                        // Counts the settings queued in this batch. Each "OK" reply counts one
                        // off.
                        _numSentSettings++;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Receives the Set Setting responses from the device. If all of the settings that
        /// were set during the Send Settings operation are acknowledged with an "OK", then
        /// this function will clear the Dirty and OutOfSync flags on the DeviceSettings.
        /// </summary>
        /// <param name="response"></param>
        protected void processSentSetting(string response)
        {
            lock (this)
            {
                // A reply other than "OK" zeroes the count, so the remaining "OK" replies of this
                // batch cannot clear the flags. The handler gets the failing reply.
                if (response != "OK")
                {
                    _numSentSettings = 0;
                    _sentSettingHandler(response);
                }

                if (_numSentSettings > 0)
                {
                    _numSentSettings--;
                    if (_numSentSettings == 0)
                    {
                        Settings.setOutOfSync(false);
                        Settings.setDirty(false);
                        _sentSettingHandler("OK");
                    }
                }
            }
        }

        protected override bool getDeviceSpecificSettings()
        {
            // Request the list of device-specific settings
            string lastSetting = null;
            // One read is queued per key. The key read last is remembered so the reply handler
            // knows when the fetch is complete.
            foreach (string setting in AuroraDeviceSettings.Settings.Keys)
            {
                lastSetting = setting;
                if (!readSetting(setting, _processGetSettings))
                    return false;
            }

            // The last setting is determined by the _settings dictionary ordering, so when we detect
            //  the right setting in response to the GS command, the processing is done.
            _lastSetting = lastSetting;
            return true;
        }

        protected override bool processDeviceSpecificSettings(string[] tokens)
        {
            // A BATT reply carries two numbers. Token 2 is stored as BATT and token 1 as BATT_VAL.
            if (tokens[0].Equals("BATT"))
            {
                Settings.setValue(tokens[0], Int32.Parse(tokens[2]));
                Settings.setValue("BATT_VAL", Int32.Parse(tokens[1]));
            }
            else if (AuroraDeviceSettings.Settings.ContainsKey(tokens[0]))
            {
                Settings.setValue(tokens[0], Int32.Parse(tokens[1]));
                // The fetch counts as complete when the reply for the last requested key arrives.
                // This relies on replies coming back in request order.
                if (tokens[0] == _lastSetting)
                {
                    Settings.setOutOfSync(false);
                    Settings.setDirty(false);
                    return true;
                }
            }
            return false;
        }

        protected override DeviceSettings createDeviceSettings()
        {
            return new AuroraDeviceSettings();
        }
        #endregion
    }
}
