using System;
using System.Collections.Generic;

namespace solrilin.locators.common.hardware
  {
  /// <summary>
  /// Base for a device-specific command processor. Commands are queued and sent one at a time by
  /// StateProcess, which the caller drives on a timer with the elapsed interval; subclasses supply
  /// the periodic command and the settings protocol.
  /// </summary>
  public abstract class Processor
    {
    protected const int CommandTimeout = 500;
    protected const int HeartbeatTimeout = 1000;
    protected const int EraseTimeout = 3000;
    /// <summary>
    /// Every queueing method refuses a new command (returns -1 or false) once the queue holds this
    /// many, so a stalled device cannot grow the queue without bound.
    /// </summary>
    protected const int MaxCmdCount = 20;
    protected const int TypicalRetryCount = 3;

    private IStreamDevice _device;
    private DeviceSettings _devSettings;
    private StateMachineStates _state;
    private StateMachineStates _newState;
    private int _stateTimer;
    private bool _gotResponse;
    private bool _ignoreInitErrors;
    private bool _userClosed;
    private int _loginCount;
    /// <summary>
    /// Set until a valid VER reply arrives; while set, a failed or timed-out command sends the
    /// machine back to initialize instead of idle.
    /// </summary>
    private bool _initializing = true;
    private DeviceState _lastDevState;
    private Queue<CommandElement> _cmdQueue = new Queue<CommandElement>();
    private ResponseHandler _settingsSendGetHandler;
    private bool _settingsSendGetOK;
    private CommandElement _activeCmd;
    private StatusChange _statusChangeHandlers;

    public Processor()
      {
      }

    // ##### BEGIN PROPERTIES #####

    protected IStreamDevice Device
      {
      get { return _device; }
      }

    protected Queue<CommandElement>CmdQueue
      {
      get { return _cmdQueue; }
      }

    protected DeviceSettings Settings
      {
      get { return _devSettings; }
      }

    // The Info may contain either a Port number (for comm port driver) or an IPaddress (for network driver).
    // this variable is where to retrieve the specific info.  
    public StreamDeviceInfo Info
      {
      get
        {
        return _device != null ? _device.Info : null;
        }
      // Closes any previous driver before replacing it. Only a serial interface type yields a
      // driver; any other value, including null, leaves no device, and StateProcess then returns
      // at once.
      set
        {
        if (_device != null)
          _device.close();

        IStreamDevice driver = null;
        if (value != null && value.IfcType == InterfaceType.Serial)
          driver = new SerialPortDev(value);
        else
          _device = null;

        // set device generic interface pointer if we allocated a specific type of device driver
        if (driver != null)
          {
          _device = driver;
          // A new port must run the login and version sequence again before the device is reported
          // as Started.
          _initializing = true;
          if (_device != null)
            {
            _device.Info.Version = String.Empty;
            _device.Info.HWAddress = String.Empty;
            }
          }
        else if (_device != null)
          _device.Info = null;
        }
      }

    public DeviceState State
      {
      get { return _device != null ? _device.State : DeviceState.Unknown; }
      }

    public DeviceSettings DevSettings
      {
      get { return _devSettings; }
      set { _devSettings = value; }
      }

    public bool UserClosed
      {
      get { return _userClosed; }
      // Setting this to true closes the port, and StateProcess stops after its status
      // notification, so the machine does not reopen the port until this is cleared.
      set
        {
        _userClosed = value;
        if (_device != null)
          {
          if (value)
            _device.close();
          }
        }
      }

    // ##### BEGIN EVENTS #####

    public event StatusChange StatusChange
      {
      add { _statusChangeHandlers += value; }
      remove { _statusChangeHandlers -= value; }
      }

    // ##### METHODS #####

    // this method processes input from the device
    public void StateProcess (int intervalMS)
      {
      String data = null;
      bool gotOK = false;
      bool gotErr = false;
      bool gotResponse = false;

      // State automatically times out
      _stateTimer += intervalMS;

      // we're not open - return
      if (_device == null)
        return;

      // The status event fires only on a change, so handlers see each transition once even though
      // this runs on every tick.
      do
        {
        // capture the change of state for the device and make external notification
        if (_device.State != _lastDevState)
          {
          _lastDevState = _device.State;
          if (_statusChangeHandlers != null)
            _statusChangeHandlers(this, _lastDevState);
          }

        if (_userClosed)
          return;

        gotOK = false;
        gotErr = false;
        gotResponse = false;

        if (_device.IsOpen)
          {
          if (_device.readLineExisting(ref data) > 0)
            {
            gotResponse = true;
            if (data == "OK")
              gotOK = true;
            else if (data == null || data.StartsWith("E,"))
              gotErr = true;
            }

          // reset timeout if state changed
          if (_state != _newState)
            {
            _state = _newState;
            _stateTimer = 0;
            }
          }
        else
          _newState = _state = StateMachineStates.init_port;

        switch (_state)
          {
          // establish communication with the device
          case StateMachineStates.initialize:
            // Pending commands are failed with a null reply before reopening, so no caller waits
            // on a reply that will never come.
            while (_cmdQueue.Count > 0)
              {
              CommandElement cmd = _cmdQueue.Dequeue();
              if (cmd.Handler != null)
                cmd.Handler(null);
              }

            if (_device.open() == 0)
              {
              _device.State = DeviceState.Starting;
              _initializing = true;
              _ignoreInitErrors = false;
              _newState = StateMachineStates.idle;
              _device.Info.SerialNum = String.Empty;
              _device.Info.Version = String.Empty;
              // Queue order matters: login must be accepted before SN and VER, and the VER reply
              // is what clears _initializing.
              SendLogin(_processLogin);
              GetSerialNum(_processSerialNum);
              GetVersion(_processVersion);
              }
            continue;

          // I'm not able to open the port - set up to hold and periodically try again
          case StateMachineStates.init_port:
            _newState = StateMachineStates.initialize;
            goto case StateMachineStates.initialize;

          case StateMachineStates.idle:
            // did we get here while still starting during opening sequence?  if so move to Started condition
            if (!_initializing && _device.State == DeviceState.Starting)
              _device.State = DeviceState.Started;
            // While commands are queued the heartbeat never fires; the periodic command only runs
            // after the queue has been empty for HeartbeatTimeout ms.
            if (_cmdQueue.Count > 0)
              {
              _activeCmd = _cmdQueue.Dequeue();
              if (_activeCmd == null)
                continue;

              if (_sendCommand(_activeCmd.Command) == 0)
                {
                // clear saved response
                _activeCmd.Response.Clear();

                // successful main command
                _newState = StateMachineStates.waitForOK;
                _gotResponse = false;
                }
              else
                {
                if (_activeCmd.Handler != null)
                  _activeCmd.Handler(null);
                // A failed write has already closed the port inside the driver, so the machine
                // goes back to initialize.
                _newState = StateMachineStates.initialize;
                }
              continue;
              }

            // queue is empty, check periodic command timeout
            _activeCmd = null;
            if (_stateTimer < HeartbeatTimeout)
              continue;

            // perform the periodic operation
            performPeriodicCommand();
            break;

          // waits for OK result from main text command
          case StateMachineStates.waitForOK:
            #region ::  handle command timeouts and a full response ::
            if (gotOK || gotErr)
              {
              if (_activeCmd.Handler != null)
                {
                // A command that expects a reply passes each stored line to its handler, or null
                // if none matched; any other command gets the final line itself, "OK" or the error
                // text.
                if (gotOK && _activeCmd.ExpResponse != null)
                  {
                  // got a response - return it
                  if (_activeCmd.Response.Count > 0)
                    {
                    foreach (string response in _activeCmd.Response)
                      _activeCmd.Handler(response);
                    }
                  else
                    _activeCmd.Handler(null);
                  }
                else
                  _activeCmd.Handler(data);
                }

              // a failed response later in command sequence would bring units offline.  This is
              // unnecessary and would only cause problems. When initializing, most failures occured
              // at startup and are handled, so if initialized, then allow a single failure at start
              // to be "ignored".
              if (_initializing && _device.State == DeviceState.Starting && !_ignoreInitErrors)
                {
                // During startup an error, or an OK with no expected reply, restarts the whole
                // login sequence unless _processLogin has set _ignoreInitErrors.
                if (gotErr || _activeCmd.ExpResponse != null && !_gotResponse)
                  {
                  _newState = StateMachineStates.initialize;
                  continue;
                  }
                }

              // command is done
              _newState = StateMachineStates.idle;
              }
            #endregion
            else if (gotResponse && _activeCmd.ExpResponse != null && (data.StartsWith(_activeCmd.ExpResponse) || _activeCmd.StoreAll))
              {
              // got a response - store it
              _gotResponse = true;
              _activeCmd.Response.Add(data);
              }
            else if (_stateTimer >= _activeCmd.TimeoutMS)
              {
              // timeout - reset the counter and try again
              if (_activeCmd.LoopCount > 0)
                {
                _activeCmd.LoopCount--;
                if (_sendCommand(_activeCmd.Command) == 0)
                  {
                  // clear saved response
                  _activeCmd.Response.Clear();

                  // successful next try
                  _stateTimer = 0;
                  _gotResponse = false;
                  }
                else
                  _newState = StateMachineStates.initialize;
                continue;
                }

              // we also need to reset the state machine
              if (_activeCmd.Handler != null)
                _activeCmd.Handler(null);
              // A timeout before the first valid version restarts communication; after it, only
              // the command is dropped.
              if (_initializing)
                _newState = StateMachineStates.initialize;
              else
                _newState = StateMachineStates.idle;
              }
            break;
          }
        } while (gotResponse);
      }

    // resets the current comms state information
    public void RestartCommunication()
      {
      _newState = StateMachineStates.initialize;
      _device.State = DeviceState.Starting;
      }

    #region :: COMMUNICATIONS METHODS ::

    // schedules a command for the device.
    public int SendCommand(string command, string expResponse, ResponseHandler handler)
      {
      return SendCommand(command, expResponse, false, handler);
      }
    public int SendCommand(string command, string expResponse, bool storeAllUntilExpResponse, ResponseHandler handler)
      {
      // The default wait for these general commands is 2000 ms per try, longer than the 500 ms
      // used by the fixed commands.
      return SendCommand(command, expResponse, storeAllUntilExpResponse, handler, 2000);
      }
    public int SendCommand(string command, string expResponse, bool storeAllUntilExpResponse, ResponseHandler handler, int timeoutMS)
      {
      // Return 0 means queued, -1 means the queue is full or the port is closed; nothing is sent
      // until StateProcess reaches idle.
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement(command, expResponse, timeoutMS, TypicalRetryCount, handler, storeAllUntilExpResponse);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int SendEmptyCommand(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      // An empty command sends only a carriage return; it expects a line starting with "E,".
      CommandElement cmd = new CommandElement(String.Empty, "E,", CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    // property accessors
    public int SendLogin(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      // An empty stored password falls back to the built-in login name.
      String command = _device.Info.Password.Length == 0 ? "LOGIN,SOLRILIN" : "LOGIN," + _device.Info.Password;
      CommandElement cmd = new CommandElement(command, null, CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    // if this is used - login is really somewhat pointless. and in fact will cause problems 
    public int ChangePassword(String newPassword, ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement("PWD," + newPassword, null, CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int GetVersion(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement("VER", "=VER,", CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int GetSerialNum(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement("SN", "=SN,", CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int SetSerialNum(string sernum, ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement("SN," + sernum, null, CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int ResetToDefaults(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement("INIT", null, CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int EnterBootLoader(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement("BOOTM", null, CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int EraseApplication(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      // Erase gets the longer EraseTimeout per try instead of CommandTimeout.
      CommandElement cmd = new CommandElement("EAPP", null, EraseTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    // address and bytecount are sent as hex values
    // data is still returned as a string so it can easily be writen out to a file
    public int ProgramApp(int address, int bytecount, string data, ResponseHandler handler)
      {
      // Example: address 256 and 16 bytes give "PROG,0100,10,<data>"; X4 and X2 are minimum
      // widths, so larger values give more digits.
      string command = string.Format("PROG,{0},{1},{2}", address.ToString("X4"), bytecount.ToString("X2"), data);
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement(command, null, CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int CheckApp(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement("CHKAPP", "=CHKAPP,", CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    public int RunApp(ResponseHandler handler)
      {
      if (_cmdQueue.Count >= MaxCmdCount || !_device.IsOpen)
        return -1;

      CommandElement cmd = new CommandElement("RUNAPP", null, CommandTimeout, TypicalRetryCount, handler);
      _cmdQueue.Enqueue(cmd);
      return 0;
      }

    #endregion
    #region :: DEVICE SPECIFIC SETTINGS PROCESSING ::

    // Note that "DevSettings = null" will reset all encapsulated values.

    public bool SendDeviceSettings(DeviceSettings settings, ResponseHandler handler)
      {
      if (settings == null)
        return false;

      // make sure we're compatible firmware wise!
      if (!firmwareIsCompatible(settings))
        return false;

      // If any setting cannot be queued, the whole queue is cleared so a partial set of writes is
      // not sent.
      if (!sendDeviceSpecificSettings(settings, handler))
        {
        // clear the command queue so it doesn't bring the unit in a funny state
        _cmdQueue.Clear();
        return false;
        }
      _settingsSendGetOK = true;
      _settingsSendGetHandler = handler;
      _devSettings = settings;
      return true;
      }

    public int GetDeviceSettings (ResponseHandler handler)
      {
      // The handler is called once, from _processGetSettings, after the last reply, the first
      // failure, or when a subclass reports it has finished.
      _settingsSendGetOK = true;
      _settingsSendGetHandler = handler;
      if (_devSettings == null)
        _devSettings = createDeviceSettings();
      else
        _devSettings.ReadConfig(null);

      if (!getDeviceSpecificSettings())
        {
        // clear the command queue so it doesn't bring the unit in a funny state
        _cmdQueue.Clear();
        return -1;
        }

      return 0;
      }

    #endregion
    #region :: PRIVATE ROUTINES ::

    private int _sendCommand(string command)
      {
      // Each command ends with a carriage return.
      if (_device.write(command + '\r') < 0)
        return -1;
      return 0;
      }

    // this callback routine handles the response from the reader to the LOGIN command - it adjusts the password so it knows
    // what it needs to be or tries again.  this is so that you don't have to send something to the reader before
    // doing other commands.
    private void _processLogin(string response)
      {
      // "E,06" on a non-empty password retries once with an empty password, which SendLogin turns
      // into the default login; a rejection of that marks the device AccessDenied.
      if (response == "E,06")
        {
        if (!_device.Info.Password.Equals(""))
          {
          // try with default settings
          _device.Info.Password = "";
          SendLogin(_processLogin);
          }
        else
          _device.State = DeviceState.AccessDenied;
        }
      else if (response == null || response == "OK")
        _loginCount = 0;
      else if (++_loginCount >= 5)
        {
        // device doesn't have password enabled, ignore rest of init success 
        _loginCount = 0;
        _ignoreInitErrors = true;
        }
      }


    private void _processVersion(string response)
      {
      if (response != null && response.StartsWith("=VER,"))
        {
        // model name could also be here to verify connection
        response = response.Substring(5);
        int index = response.IndexOf(':');
        if (index > 0)
          {
          _device.Info.Model = response.Substring(0, index);
          _device.Info.Version = response.Substring(index + 1);
          }
        // if we get a valid version then we're initialized
        _initializing = false;
        }
      }

    private void _processSerialNum(string response)
      {
      if (response != null && response.StartsWith("=SN,"))
        _device.Info.SerialNum = response.Substring(4);
      }

    protected void _processGetSettings(string response)
      {
      bool handlerCalled = false;

      try
        {
        // Any failure in parsing, including one inside the subclass parser, marks the whole
        // exchange as failed.
        if (response == null || response.StartsWith("E,"))
          throw new System.FormatException("Invalid command response");

        // process the response
        if (response.StartsWith("="))
          response = response.Substring(1);
        String[] items = response.Split(',');
        // A reply needs at least a name and a value, e.g. "=BRT,9" becomes { "BRT", "9" }.
        if (items.Length > 1)
          handlerCalled = processDeviceSpecificSettings(items);
        else
          throw new FormatException("Invalid command response");
        }
      catch
        {
        _settingsSendGetOK = false;
        }

      // continue to gather information from the device until we've got it all
      if (handlerCalled || !_settingsSendGetOK || _cmdQueue.Count == 0)
        {
        if (_settingsSendGetHandler != null)
          {
          _settingsSendGetHandler(_settingsSendGetOK ? "OK" : null);
          _settingsSendGetHandler = null;
          }
        if (_settingsSendGetOK)
          _devSettings.setOutOfSync(false);
        }
      }

    #endregion

    #region :: CLASS CommandElement ::

    /// <summary>
    /// One queued command: text sent, reply prefix to collect (null means only OK is awaited),
    /// timeout per try, number of retries after the first send, and the handler for the result.
    /// </summary>
    protected class CommandElement
      {
      private String _command;
      private String _expResponse;
      private List<String> _response;
      private int _timeout;
      private int _loopCount;
      private bool _storeAllUntilExpResponse;
      private ResponseHandler _handler;

      // ##### BEGIN PROPERTIES #####

      public CommandElement()
        {
        }

      public CommandElement(string command, string expResponse, int timeoutMS, int LoopCount, ResponseHandler handler)
        : this(command, expResponse, timeoutMS, LoopCount, handler, false)
          {
          }

      public CommandElement(string command, string expResponse, int timeoutMS, int LoopCount, ResponseHandler handler, bool storeAllUntilExpResponse)
        {
        _command = command;
        _expResponse = expResponse;
        _timeout = timeoutMS;
        _loopCount = LoopCount;
        _handler = handler;
        _storeAllUntilExpResponse = storeAllUntilExpResponse;
        _response = new List<String>();
        }

      public String Command
        {
        get { return _command; }
        set { _command = value; }
        }

      public String ExpResponse
        {
        get { return _expResponse; }
        set { _expResponse = value; }
        }

      public List<String> Response
        {
        get { return _response; }
        set { _response = value; }
        }

      public int TimeoutMS
        {
        get { return _timeout; }
        set { _timeout = value; }
        }

      public int LoopCount
        {
        get { return _loopCount; }
        set { _loopCount = value; }
        }

      public bool StoreAll
        {
        get { return _storeAllUntilExpResponse; }
        }

      public ResponseHandler Handler
        {
        get { return _handler; }
        set { _handler = value; }
        }
      }
    #endregion
    #region :: CLASS CONFIGURATION ::

    /// <summary>
    /// Queues "NAME,value", for example "BRT,9", waiting only for OK.
    /// </summary>
    protected virtual bool applySetting(string name, int value, ResponseHandler handler)
      {
      if (CmdQueue.Count >= MaxCmdCount || !Device.IsOpen)
        return false;

      CommandElement cmd = new CommandElement(name + "," + value.ToString(), null, CommandTimeout, TypicalRetryCount, handler);
      CmdQueue.Enqueue(cmd);
      return true;
      }

    protected virtual bool readSetting(string name, ResponseHandler handler)
      {
      if (CmdQueue.Count >= MaxCmdCount || !Device.IsOpen)
        return false;

      // Reading "BRT" waits for a line starting with "=BRT,".
      CommandElement cmd = new CommandElement(name, "=" + name + ",", CommandTimeout, TypicalRetryCount, handler);
      CmdQueue.Enqueue(cmd);
      return true;
      }

    // called when the command queue is idle for the heartbeat period
    protected abstract void performPeriodicCommand();

    // settings that are specific to a certain firmware only should be filtered through here
    protected virtual bool isDeviceSpecificSetting(String name)
      {
      return false;
      }

    // returns true if the firmware version is compatible with the DeviceSettings object
    protected abstract bool firmwareIsCompatible(DeviceSettings settings);

    // these gets/sends those settings that are ONLY available on protocols unique to the firmware.
    protected virtual bool sendDeviceSpecificSettings(DeviceSettings settings, ResponseHandler handler)
      {
      return true;
      }

    // REQUIRED OVERRIDES
    protected abstract bool getDeviceSpecificSettings();

    // REQUIRED OVERRIDES
    protected abstract DeviceSettings createDeviceSettings();
    /// <summary>
    /// Return true when the last expected reply has arrived, so the settings handler can be called.
    /// </summary>
    protected abstract bool processDeviceSpecificSettings(string[] tokens);

    #endregion
    }
  }
