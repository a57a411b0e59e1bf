/*
 * Adds SEG and CAL commands to the IR processor and turns periodic segment polls into
 * SegmentStatusChange events. Each command method queues a CommandElement only while the queue has
 * room and the device is open, and returns whether it did. Replies go to the handler passed in.
 * The periodic command queues a SEG query. Its reply updates elements 2 to 5 of the shared SEG
 * array and fires the event when a segment changes or a coordinate moves by more than 5. When
 * settings are sent, a lock guards a count of expected OK replies, and OK goes to the caller's
 * handler only when that count reaches zero.
 */
using System;
using solrilin.locators.common.hardware;
using solrilin.locators.common.hardware.impl;

namespace solrilin.locators.lightning.hardware
{
    public class LightningProcessor : IRProcessor
    {
        //Status change event
        private event SegmentStatusChange _segmentChangeHandlers;
        /// <summary>
        /// Handlers receive only this processor; the new segments and coordinates are in elements 2
        /// to 5 of the SEG array in its Settings.
        /// </summary>
        public event SegmentStatusChange SegmentStatusChange
        {
            add { _segmentChangeHandlers += value; }
            remove { _segmentChangeHandlers -= value; }
        }

        /// <summary>
        /// Key of the last setting requested by getDeviceSpecificSettings;
        /// processDeviceSpecificSettings marks the settings in sync when that key's reply arrives.
        /// </summary>
        private string _lastSetting = null;
        /// <summary>
        /// Caller's handler for the current send; it gets the first non-OK reply, or a final "OK".
        /// </summary>
        private ResponseHandler _sentSettingHandler;
        /// <summary>
        /// Number of OK replies still expected before the send is reported complete; zero means no
        /// send is being counted.
        /// </summary>
        private int _numSentSettings;

        protected override void performPeriodicCommand()
        {
            // Each poll queues a SEG query answered by _processSegments. If the queue is full or
            // the device is closed, that round is skipped.
            GetSegments(_processSegments);
        }

        /*
         * Processor Commands
         */
        public bool GetSegments(ResponseHandler handler)
        {
            bool status = false;

            // Queues only while fewer than MaxCmdCount commands are pending and the device is open.
            // A false return means nothing was queued, and the caller's handler will never be
            // called.
            if (this.CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                CommandElement nCommand = new CommandElement("SEG", "=SEG,", CommandTimeout, TypicalRetryCount, handler);
                this.CmdQueue.Enqueue(nCommand);
                status = true;
            }

            return status;
        }

        public bool SetSegments(int[] seg, ResponseHandler handler)
        {
            bool status = false;

            if (this.CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                // Only elements 0 and 1 are sent, so seg needs at least two elements. For example,
                // {3,7,0,0,0,0} is sent as "SEG,3,7".
                CommandElement nCommand = new CommandElement(
                    "SEG," + seg[0] + "," + seg[1]
                    , null, CommandTimeout, TypicalRetryCount, handler);
                this.CmdQueue.Enqueue(nCommand);
                status = true;
            }

            return status;
        }

        /// <summary>
        /// Queues "CAL,1" with no reply prefix; QueryCal reads the state back with "CAL".
        /// </summary>
        public bool StartCal(ResponseHandler handler)
        {
            bool status = false;

            if (this.CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                //start cal command
                CommandElement nCommand = new CommandElement("CAL,1", null, CommandTimeout, TypicalRetryCount, handler);
                this.CmdQueue.Enqueue(nCommand);
                status = true;
            }

            return status;
        }

        public bool QueryCal(ResponseHandler handler)
        {
            bool status = false;

            if (this.CmdQueue.Count < MaxCmdCount && Device.IsOpen)
            {
                //query cal command
                CommandElement nCommand = new CommandElement("CAL", "=CAL", CommandTimeout, TypicalRetryCount, handler);
                this.CmdQueue.Enqueue(nCommand);
                status = true;
            }

            return status;
        }

        protected override bool firmwareIsCompatible(DeviceSettings settings)
        {
            // Every firmware version is accepted for this device.
            return true;
        }

        /*
         * Overridable methods
         */

        protected override bool isDeviceSpecificSetting(string name)
        {
            // Only SEG counts as specific at this level. sendDeviceSpecificSettings calls the base
            // check directly to leave the base's own keys to the base.
            return name.Equals("SEG");
        }

        protected override bool sendDeviceSpecificSettings(DeviceSettings settings, ResponseHandler handler)
        {
            // processSentSetting takes the same lock, so replies cannot be counted until the
            // counter is set and every command has been queued.
            lock (this)
            {
                _sentSettingHandler = handler;
                // The expected count is the number of keys in the settings map. For example, with
                // 12 keys, the final OK is reported after the twelfth OK reply.
                _numSentSettings = DeviceSettingsImpl.Settings.Keys.Count;
                if (!base.sendDeviceSpecificSettings(settings, 
                    processSentSetting)) 
                {
                    // Zeroing the counter on a queue failure makes later OK replies for commands
                    // already queued do nothing.
                    _numSentSettings = 0;
                    return false;
                }
                foreach (string aKey in DeviceSettingsImpl.Settings.Keys)
                {
                    // Keys the base treats as device-specific were sent by the base call above;
                    // the rest are sent here.
                    if (!base.isDeviceSpecificSetting(aKey))
                    {
                        if (aKey == "SEG") 
                        {
                            if (!SetSegments((int[])settings.getObject("SEG"),
                                processSentSetting))
                            {
                                _numSentSettings = 0;
                                return false;
                            }
                        }
                        else
                        {
                            // Every key other than SEG is sent as an int through applySetting.
                            if (!applySetting(aKey, settings.getInt(aKey),
                                processSentSetting))
                            {
                                _numSentSettings = 0;
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        protected void processSentSetting(string response)
        {
            /* This is a partial implementation of processSentSetting.  The base 
             * class handles the generic settings.  Hence this counter hack */
            lock (this)
            {
                // A non-OK reply zeroes the count and passes that reply to the caller, so later OK
                // replies can no longer produce the final OK.
                if (response != "OK")
                {
                    _numSentSettings = 0;
                    this._sentSettingHandler(response);
                }
                if (_numSentSettings > 0)
                {
                    _numSentSettings--;
                    // Reaching zero marks the settings as matching the device before the caller is
                    // told OK.
                    if (_numSentSettings == 0)
                    {
                        this.Settings.setOutOfSync(false);
                        this.Settings.setDirty(false);
                        _sentSettingHandler("OK");
                    }
                }
            }
        }

        protected override bool getDeviceSpecificSettings()
        {
            /* install our own handler for the last setting, which we'll install after
             * we have processed all the specific settings.  That way, the device's settings
             * shouldn't get updated until after we've received all the responses 
             */
            string lastSetting = null;
            // Requests each key in the map's enumeration order and remembers the last one for
            // processDeviceSpecificSettings.
            foreach (string aKey in DeviceSettingsImpl.Settings.Keys)
            {
                lastSetting = aKey;
                if (!readSetting(aKey, _processGetSettings))
                {
                    return false;
                }
            }
            // This is stored only after every request was queued; if one fails, the earlier value
            // is kept.
            _lastSetting = lastSetting;
            if (!base.getDeviceSpecificSettings() 
                || !GetSegments(_processGetSettings))
            {
                return false;
            }
            return GetPattern(_processGetSettings);
        }

        protected override bool processDeviceSpecificSettings(string[] tokens)
        {
            // A SEG reply fills all six elements in place. For example, tokens SEG,1,2,3,4,5,6 set
            // the array to {1,2,3,4,5,6}; tokens 1 to 6 must all parse.
            if (tokens[0] == "SEG")
            {
                int[] SEG = (int[])Settings.getObject("SEG");
                SEG[0] = int.Parse(tokens[1]);
                SEG[1] = int.Parse(tokens[2]);
                SEG[2] = int.Parse(tokens[3]);
                SEG[3] = int.Parse(tokens[4]);
                SEG[4] = int.Parse(tokens[5]);
                SEG[5] = int.Parse(tokens[6]);
            }
            else if (DeviceSettingsImpl.Settings.ContainsKey(tokens[0]))
            {
                Settings.setValue(tokens[0], int.Parse(tokens[1]));
                // Returns true only for the reply to the last requested key. SEG replies and all
                // other keys return false.
                if (tokens[0] == _lastSetting)
                {
                    Settings.setOutOfSync(false);
                    Settings.setDirty(false);
                    return true;
                }
            }
            return false;
        }

        // Handle ad-hoc segment responses 
        private void _processSegments(string response)
        {
            if (response != null)
            {
                // A short or unparsable reply throws before anything is stored, and the empty
                // catch swallows it. Exceptions from event handlers are swallowed as well, after
                // SEG has already been updated.
                try
                {
                    string[] tokens = response.Split(new Char[] { ',' });
                    // Only tokens 3 to 6 are used. For example, stored segments 2,4 at (100,50)
                    // and a reply with 2,4 at (104,57) give deltaX 4 and deltaY 7, which is over
                    // 5, so the values are stored and the event fires.
                    if (tokens[0] == "=SEG") {
                        int[] SEG = (int[])Settings.getObject("SEG");
                        int seg1 = int.Parse(tokens[3]);
                        int seg2 = int.Parse(tokens[4]);
                        int x = int.Parse(tokens[5]);
                        int y = int.Parse(tokens[6]);
                        int deltaX = Math.Abs(SEG[4] - x);
                        int deltaY = Math.Abs(SEG[5] - y);

                        // only fire the event if the segment changes or the x 
                        // or y coordinate has changed by more than 5
                        if (SEG[2] != seg1 || SEG[3] != seg2 
                            || deltaX > 5 || deltaY > 5)
                        {
                            SEG[2] = seg1;
                            SEG[3] = seg2;
                            SEG[4] = x;
                            SEG[5] = y;
                            // Fire event
                            if (_segmentChangeHandlers != null)
                            {
                                // Inform all of the handlers.
                                _segmentChangeHandlers(this);
                            }
                        }
                    }

                }
                catch { }
            }
        }

        protected override DeviceSettings createDeviceSettings()
        {
            // Supplies the SEG-aware settings type, so getObject("SEG") in this class returns the
            // shared int array.
            return new LightningDeviceSettings();
        }


    }
}
