using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace solrilin.locators.neon.hardware
{
    public class NeonProcessor : common.hardware.IRProcessor 
    {
        protected override void performPeriodicCommand()
        {
            // Keeps the link exercised between queued commands.
            this.SendEmptyCommand(null);
        }

        public bool GetTimeSlot(common.hardware.ResponseHandler handler)
        {
            // Refuses the command once 20 are queued or the device is closed; the caller sees
            // false and no handler is ever called.
            if (((CmdQueue.Count < 20) && Device.IsOpen))
            {
                CmdQueue.Enqueue(new common.hardware.Processor.CommandElement("S", "=S,", CommandTimeout, 3, handler));
                return true;
            }
            else
                return false;
        }

        public bool SetTimeSlot(int slot, common.hardware.ResponseHandler handler)
        {
            if (((CmdQueue.Count < 20) && Device.IsOpen))
            {
                common.hardware.Processor.CommandElement el = new common.hardware.Processor.CommandElement(string.Format("S,{0}", slot), null, CommandTimeout, 3, handler);
                CmdQueue.Enqueue(el);
                return true;
            }
            else
                return false;
        }

        public bool GetLEDEnabled(common.hardware.ResponseHandler handler)
        {
            if (((CmdQueue.Count < 20) && Device.IsOpen))
            {
                CmdQueue.Enqueue(new common.hardware.Processor.CommandElement("LED", "=LED,", CommandTimeout, 3, handler));
                return true;
            }
            else
                return false;
        }

        public bool SetLEDEnabled(bool enabled, common.hardware.ResponseHandler handler)
        {
            if (((CmdQueue.Count < 20) && Device.IsOpen))
            {
                common.hardware.Processor.CommandElement el = new common.hardware.Processor.CommandElement(string.Format("LED,{0}", (enabled ? "1" : "0")), null, CommandTimeout, 3, handler);
                CmdQueue.Enqueue(el);
                return true;
            }
            else
                return false;
        }

        public bool GetIrData(common.hardware.ResponseHandler handler)
        {
            if (((CmdQueue.Count < 20) && Device.IsOpen))
            {
                // Uses a fixed 2500 timeout instead of CommandTimeout for the IR data read.
                common.hardware.Processor.CommandElement el = new common.hardware.Processor.CommandElement("RIR", "=RIR,", 2500, 3, handler);
                CmdQueue.Enqueue(el);
                return true;
            }
            else
                return false;
        }

        protected override bool firmwareIsCompatible(common.hardware.DeviceSettings settings)
        {
            // Plain string comparison of the version text, not a numeric one, so it holds only
            // while versions keep the same digit layout.
            if (String.Compare(Device.Info.VersionNumeric, "1.10") < 0)
            {
                // Below 1.10, Series2 IR tag support or any nonzero time slot is rejected before
                // sending.
                if (((common.hardware.impl.IrTagSupport)(settings.getEnum(typeof(common.hardware.impl.IrTagSupport), "IRP")) == common.hardware.impl.IrTagSupport.Series2) || settings.getInt("S") != 0)
                    return false;
            }
            return true;
        }
         [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected override bool sendDeviceSpecificSettings(common.hardware.DeviceSettings settings, common.hardware.ResponseHandler handler)
         {
             _sentSettingHandler = handler;
             // Counts one confirmation per key in DeviceSettingsImpl.Settings except LED, which is
             // never applied by the loop below, so the count reaches zero only when every other
             // setting has answered.
             _numSentSettings = common.hardware.impl.DeviceSettingsImpl.Settings.Keys.Count-1; // make sure to not include LED here
             // The counter is set before the base call because replies may arrive through
             // processSentSetting while sending is still in progress.
             if (!base.sendDeviceSpecificSettings(settings, this.processSentSetting))
             {
                 _numSentSettings = 0;
                 return false;
             }

            foreach (string name in common.hardware.impl.DeviceSettingsImpl.Settings.Keys)
            {
                if (!base.isDeviceSpecificSetting(name))
                {
                    // LED is skipped here and left out of _numSentSettings; applying it would add
                    // a reply the counter does not expect.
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
         [MethodImplAttribute(MethodImplOptions.Synchronized)]
         protected void processSentSetting(string response)
         {
             if (response != "OK")
             {
                 _numSentSettings = 0;
                 _sentSettingHandler(response);
             }

             // A non-OK response has already zeroed the counter above, so a later OK cannot
             // complete the sequence and report success after a failure.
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

        protected override bool getDeviceSpecificSettings()
        {
            string last = null;
                foreach (string name in common.hardware.impl.DeviceSettingsImpl.Settings.Keys)
                {
                    last = name;
                    if (!readSetting(name, this._processGetSettings))
                        return false;
                }
                // Set only after every read was queued; processDeviceSpecificSettings returns true
                // when the reply for this last key arrives.
                _lastSetting = last;
                return true;
        }

        private string _lastSetting;
        private common.hardware.ResponseHandler _sentSettingHandler;
        private int _numSentSettings;

        protected override bool isDeviceSpecificSetting(string name)
        {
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
                // int.Parse throws if the device sends a non-numeric slot.
                Settings.setValue("S", int.Parse(tokens[1]));
            }
            else
                processDeviceSpecificSetting(tokens);
            // Signals that reading has finished once the last requested setting has been
            // processed.
            return tokens[0] == _lastSetting;
        }

        protected override common.hardware.DeviceSettings createDeviceSettings()
        {
            return new NeonDeviceSettings();
        }
    }
}
