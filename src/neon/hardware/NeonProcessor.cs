/*
 * Builds text commands for a device and places them on a command queue inherited from IRProcessor,
 * each with a timeout, a retry count and a response handler. Getters pass a second string that
 * repeats the command after a leading "=", while setters pass null. Sending settings counts the
 * acknowledgements still expected in _numSentSettings, and processSentSetting counts "OK" replies
 * down to zero before it reports success to the caller's handler. Reading settings records the
 * last key so that processDeviceSpecificSettings can tell when the final reply has been handled.
 */
using System;
using System.Runtime.CompilerServices;
using solrilin.locators.common.hardware;
using solrilin.locators.common.hardware.impl;

namespace solrilin.locators.neon.hardware
{
    public class NeonProcessor : IRProcessor 
    {
        protected override void performPeriodicCommand()
        {
            // Each periodic tick queues an empty command and gives no handler for its reply.
            this.SendEmptyCommand(null);
        }

        public bool GetTimeSlot(ResponseHandler handler)
        {
            // Refuses the command once MaxCmdCount are queued or the device is closed; the caller
            // sees false and no handler is ever called.
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CmdQueue.Enqueue(new CommandElement("S", "=S,", CommandTimeout, TypicalRetryCount, handler));
                return true;
            }
            else
                return false;
        }

        public bool SetTimeSlot(int slot, ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                // For a slot of 3 the command text is "S,3".
                CommandElement el = new CommandElement(string.Format("S,{0}", slot), null, CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(el);
                return true;
            }
            else
                return false;
        }

        public bool GetLEDEnabled(ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CmdQueue.Enqueue(new CommandElement("LED", "=LED,", CommandTimeout, TypicalRetryCount, handler));
                return true;
            }
            else
                return false;
        }

        public bool SetLEDEnabled(bool enabled, ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                // The flag is sent as a digit, so true gives "LED,1".
                CommandElement el = new CommandElement(string.Format("LED,{0}", (enabled ? "1" : "0")), null, CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(el);
                return true;
            }
            else
                return false;
        }

        public bool GetIrData(ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                // A fixed 2500 replaces CommandTimeout for this command only.
                CommandElement el = new CommandElement("RIR", "=RIR,", 2500, TypicalRetryCount, handler);
                CmdQueue.Enqueue(el);
                return true;
            }
            else
                return false;
        }

        protected override bool firmwareIsCompatible(DeviceSettings settings)
        {
            // Versions that sort below "1.10" as strings are incompatible when the settings ask
            // for Series2 IR tags or a nonzero S slot.
            if (String.Compare(Device.Info.VersionNumeric, "1.10") < 0)
            {
                if ((IrTagSupport)settings.getEnum(typeof(IrTagSupport), "IRP") == IrTagSupport.Series2 || settings.getInt("S") != 0)
                    return false;
            }
            return true;
        }
         [MethodImpl(MethodImplOptions.Synchronized)]
        protected override bool sendDeviceSpecificSettings(DeviceSettings settings, ResponseHandler handler)
         {
             _sentSettingHandler = handler;
             // One "OK" is expected per key except LED, so four keys need three replies. Both
             // methods lock the instance, so any reply waits until every command has been queued.
             _numSentSettings = DeviceSettingsImpl.Settings.Keys.Count-1; // make sure to not include LED here
             if (!base.sendDeviceSpecificSettings(settings, this.processSentSetting))
             {
                 // A zero count means later "OK" replies never report completion.
                 _numSentSettings = 0;
                 return false;
             }

            foreach (string name in DeviceSettingsImpl.Settings.Keys)
            {
                // Names the base class treats as device-specific are left to the base call above.
                // LED is skipped as well, matching the count.
                if (!base.isDeviceSpecificSetting(name))
                {
                    if (name != "LED")
                        if (!applySetting(name, settings.getInt(name), this.processSentSetting))
                        {
                            _numSentSettings = 0;
                            return false;
                        }
                }
            }
            return true;
        }
         [MethodImpl(MethodImplOptions.Synchronized)]
         protected void processSentSetting(string response)
         {
             // A failure zeroes the count before forwarding the reply, so the check below cannot
             // also send "OK".
             if (response != "OK")
             {
                 _numSentSettings = 0;
                 _sentSettingHandler(response);
             }

             if (_numSentSettings > 0)
             {
                 // With a count of 3, the replies take it to 2, 1 and 0. Only the last one clears
                 // the flags and reports "OK" once.
                 _numSentSettings--;
                 if (_numSentSettings == 0)
                 {
                     Settings.setOutOfSync(false);
                     Settings.setDirty(false);
                     _sentSettingHandler("OK");
                 }
             }
         }

        protected override bool getDeviceSpecificSettings()
        {
            string last = null;
                foreach (string name in DeviceSettingsImpl.Settings.Keys)
                {
                    last = name;
                    if (!readSetting(name, this._processGetSettings))
                        return false;
                }
                // Set only after every read is queued. When there are no keys it stays null.
                _lastSetting = last;
                return true;
        }

        private string _lastSetting;
        private ResponseHandler _sentSettingHandler;
        private int _numSentSettings;

        protected override bool isDeviceSpecificSetting(string name)
        {
            // Only these two names are parsed by the override below.
            return name.Equals("LED") || name.Equals("S");
        }

        protected override bool processDeviceSpecificSettings(string[] tokens)
        {
            if (tokens[0] == "LED")
            {
                // Any value other than "0" counts as enabled.
                Settings.setValue("LED", tokens[1] != "0");
            }
            else if (tokens[0] == "S")
            {
                // int.Parse throws if the reply value is not an integer.
                Settings.setValue("S", int.Parse(tokens[1]));
            }
            else
                processDeviceSpecificSetting(tokens);
            // True marks the reply for the last key read by getDeviceSpecificSettings.
            return tokens[0] == _lastSetting;
        }

        protected override DeviceSettings createDeviceSettings()
        {
            // Supplies the device-specific settings type whose Settings keys drive the loops
            // above.
            return new NeonDeviceSettings();
        }
    }
}
