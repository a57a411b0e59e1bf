using System;
using solrilin.locators.common.hardware.impl;

namespace solrilin.locators.common.hardware
{
    /// <summary>
    /// Adds the IR settings: LOC (IR id), BRT (brightness), IRP (tag protocol) and PAT (pattern).
    /// Every Get and Set queues a command only while the device is open and fewer than 20 commands
    /// are pending. Otherwise it returns false and queues nothing.
    /// </summary>
    public abstract class IRProcessor : Processor
    {
        #region IR Peripheral Specific Settings
        /// <summary>
        /// Gets the IR id of the device.
        /// </summary>
        /// <param name="handler">The handler to be called after the command has been processed.</param>
        /// <returns>True if command was posted to the device successfully.</returns>
        public bool GetIrId(ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                // A read passes the reply prefix it expects, here "=LOC,". Writes pass null
                // instead.
                CommandElement cmdElement = new CommandElement("LOC", "=LOC,", CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(cmdElement);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the IR id to the device.
        /// </summary>
        /// <param name="id">IR id to set.</param>
        /// <param name="handler">The handler to be called after the command has been processed.</param>
        /// <returns>True if command was posted to the device successfully.</returns>
        public bool SetIrId(int id, ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CommandElement cmdElement = new CommandElement("LOC," + id.ToString(), null, CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(cmdElement);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the brightness setting of the device.
        /// </summary>
        /// <param name="handler">The handler to be called after the command has been processed.</param>
        /// <returns>True if command was posted to the device successfully.</returns>
        public bool GetBrightness(ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CommandElement cmdElement = new CommandElement("BRT", "=BRT,", CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(cmdElement);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the the brightness setting to the device.
        /// </summary>
        /// <param name="bright">Brightness setting to set.</param>
        /// <param name="handler">The handler to be called after the command has been processed.</param>
        /// <returns>True if command was posted to the device successfully.</returns>
        public bool SetBrightness(int bright, ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CommandElement cmdElement = new CommandElement("BRT," + bright.ToString(), null, CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(cmdElement);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the IR Tag Protocol currently supported by the device.
        /// </summary>
        /// <param name="handler">The handler to be called after the command has been processed.</param>
        /// <returns>True if command was posted to the device successfully.</returns>
        public bool GetProtocol(ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CommandElement cmdElement = new CommandElement("IRP", "=IRP,", CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(cmdElement);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the the IR protocol to the device.
        /// </summary>
        /// <param name="protocol">Protocol setting to set.</param>
        /// <param name="handler">The handler to be called after the command has been processed.</param>
        /// <returns>True if command was posted to the device successfully.</returns>
        public bool SetProtocol(IrTagSupport protocol, ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                // Any value other than Series1 is sent as protocol 2.
                if (protocol == IrTagSupport.Series1)
                {
                    CommandElement cmdElement = new CommandElement("IRP,1", null, CommandTimeout, TypicalRetryCount, handler);
                    CmdQueue.Enqueue(cmdElement);
                }
                else
                {
                    CommandElement cmdElement = new CommandElement("IRP,2", null, CommandTimeout, TypicalRetryCount, handler);
                    CmdQueue.Enqueue(cmdElement);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the IR Tag Pattern currently supported by the device.
        /// </summary>
        /// <param name="handler">The handler to be called after the command has been processed.</param>
        /// <returns>True if command was posted to the device successfully.</returns>
        public bool GetPattern(ResponseHandler handler)
        {
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CommandElement cmdElement = new CommandElement("PAT", "=PAT,", CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(cmdElement);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the the IR pattern to the device.
        /// Patterns are 9 bits, top bit represents a power bit, that should be set when 
        /// requesting the telemetry data or a short tag ID.  Though 5 bits are specified
        /// for the power, only one ever is acknowledged, so all we care about is the bit
        /// mask and not the actual value.  The other 8 bits represent the type of message
        /// you want to recieve from a tag.
        /// </summary>
        /// <param name="pattern">Pattern to set.</param>
        /// <param name="handler">The handler to be called after the command has been processed.</param>
        /// <returns>True if command was posted to the device successfully.</returns>
        public bool SetPattern(int pattern, ResponseHandler handler)
        {
            // Only take the last 9 bits of the pattern
            pattern = pattern & 0x1FF;
            // The mask is applied before the checks. For example, 0x3FF becomes 0x1FF and is sent
            // as "PAT,01FF", four uppercase hex digits.
            if (CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CommandElement cmdElement = new CommandElement("PAT," + pattern.ToString("X4"), null, CommandTimeout, TypicalRetryCount, handler);
                CmdQueue.Enqueue(cmdElement);
                return true;
            }
            return false;
        }
        #endregion

        #region Virtual and Overridden Methods

        protected override bool isDeviceSpecificSetting(string name)
        {
            return name.Equals("IRP") || 
                   name.Equals("LOC") || 
                   name.Equals("BRT") || 
                   name.Equals("PAT");
        }

        protected override bool sendDeviceSpecificSettings(DeviceSettings settings, ResponseHandler handler)
        {
            // Commands are queued in the order protocol, id, brightness, pattern. && stops at the
            // first one that cannot be queued, and the earlier ones stay queued.
            IrTagSupport proto = (IrTagSupport) settings.getEnum(typeof(IrTagSupport), "IRP");
            return SetProtocol(proto, handler) &&
                   SetIrId(settings.getInt("LOC"), handler) &&
                   SetBrightness(settings.getInt("BRT"), handler) &&
                   SetPattern(settings.getInt("PAT"), handler);
        }

        protected override bool getDeviceSpecificSettings()
        {
            // Reads are queued in the same order and stop at the first one that cannot be queued.
            // Replies go to _processGetSettings.
            return GetProtocol(_processGetSettings) && 
                   GetIrId(_processGetSettings) &&
                   GetBrightness(_processGetSettings) &&
                   GetPattern(_processGetSettings);
        }

        /// <summary>
        /// Token 0 is the setting name and token 1 its value. PAT is hexadecimal and the others are
        /// decimal. This method always returns false.
        /// </summary>
        protected bool processDeviceSpecificSetting(string[] tokens)
        {
            if (tokens[0] == "LOC")
            {
                Settings.setValue("LOC", Int32.Parse(tokens[1]));
            }
            else if (tokens[0] == "BRT")
            {
                Settings.setValue("BRT", Int32.Parse(tokens[1]));
            }
            else if (tokens[0] == "IRP")
            {
                // Only "1" and "2" are accepted for IRP. Any other value throws ArgumentException.
                if (tokens[1] == "1")
                {
                    Settings.setValue("IRP", 1);
                }
                else if (tokens[1] == "2")
                {
                    Settings.setValue("IRP", 2);
                }
                else
                {
                    throw new ArgumentException("Unknown setting \"" + tokens[0] + "=" + tokens[1] + "\"");
                }
            }
            else if (tokens[0] == "PAT")
            {
                // Parsed as hex, so "01FF" is stored as 511.
                Settings.setValue("PAT", Convert.ToInt32(tokens[1], 16));
            }
            return false;
        }

        #endregion
    }
}
