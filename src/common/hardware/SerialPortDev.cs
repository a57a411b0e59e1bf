using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace solrilin.locators.common.hardware
  {
  // Comm Port driver based on the System.IO.Ports.SerialPort
  public class SerialPortDev : IStreamDevice
    {
    private StreamDeviceInfo _info;
    private SerialPort _sPort;
    private DeviceState _state;
    private StringBuilder _leftOver;

    // ##### BEGIN CONSTRUCTORS ####
    public SerialPortDev(StreamDeviceInfo info)
      {
      _info = info;
      if (_info == null)
        _info = new StreamDeviceInfo();

      _leftOver = new StringBuilder();
      _sPort = new SerialPort();
      }

    // ##### BEGIN PROPERTIES #####
    public StreamDeviceInfo Info
      {
      get { return _info; }
      set { _info = value; }
      }

    public DeviceState State
      {
      get { return _state; }
      set { _state = value; }
      }

    public string ErrorMsg
      {
      get { return String.Empty; }
      }

    public bool IsOpen
      {
      get { return _sPort.IsOpen; }
      }

    // ##### BEGIN METHODS #####
    public long open()
      {
      // Opening an already open port is a no-op that leaves the state alone.
      if (_sPort.IsOpen)
        return 0;
      if (_info == null || _info.Address == null)
        return -1;

      // set the port name and possibly the baud rate
      try
        {
        _sPort.PortName = _info.Address;
        if(_info.BaudRate > 0)
          _sPort.BaudRate = _info.BaudRate;
        _sPort.Open();
        if (_sPort.IsOpen)
          {
          // DTR and RTS are raised after opening, then the 500 ms pause is spent before any
          // command is sent.
          _sPort.DtrEnable = true;
          _sPort.RtsEnable = true;

          _state = DeviceState.Starting;

          // give the device some time to get it's act together
          Thread.Sleep(500);

          }
        else
          _state = DeviceState.Disconnected;
        }
      catch (System.UnauthorizedAccessException)
        {
        _state = DeviceState.InUse;
        return -1;
        }
      catch (Exception)
        {
        _state = DeviceState.Disconnected;
        return -1;
        }
      return 0;
      }

    public long close()
      {
      if (_sPort == null)
        return 0;

      try
        {
        if (_sPort.IsOpen)
          _sPort.Close();
        }
      catch
        {
        // nothing
        }
      finally
        {
        // The port object is disposed and replaced, so a later open starts from a fresh SerialPort
        // with the current settings.
        _sPort.Dispose();
        _sPort = new SerialPort();
        _state = DeviceState.Stopped;
        }
      return 0;
      }

    public long write(string data)
      {
      long err = 0;
      try
        {
        if (_sPort == null)
          err = 0; // ok - this is state 0 - no connection
        else if (!_sPort.IsOpen)
          err = -1; // error - this is state -1 - always!
        else
          {
          _sPort.WriteTimeout = 1000;
          _sPort.Write(data);
          err = data.Length;
          }
        }
      catch
        {
        err = -1;
        }
      finally
        {
        // Any write failure closes the port, so IsOpen becomes false and the caller reopens it.
        if (err < 0)
          close();
        }
      return err;
      }

    public void flush()
      {
      if (_sPort != null && _sPort.IsOpen)
        {
        try
          {
          _leftOver.Remove(0, _leftOver.Length);
          _sPort.DiscardInBuffer();
          }
        catch
          {
          // nothing
          }
        }
      }

    /// <summary>
    /// Reads up to length bytes of what is already buffered; it stops as soon as the input buffer
    /// is empty and does not wait for more.
    /// </summary>
    public long read(ref string data, int length, int timeout_ms)
      {
      long err = 0;
      long waitticks = timeout_ms * TimeSpan.TicksPerMillisecond;
      data = String.Empty;

      if (_sPort == null)
        return 0;  // zero length return is ignorable;
      if (!_sPort.IsOpen)
        return -1; // error - this is state 0 - no connection

      try
        {
        byte[] scratch_pad = new byte[2000];
        int chunk_size = Math.Min(length, scratch_pad.Length);
        int actual_length = length;
        int bytes_read = 0;
        long start_ticks, current_ticks;

        // record our start time for timeout purposes
        start_ticks = current_ticks = DateTime.Now.Ticks;

        _sPort.ReadTimeout = timeout_ms;
        do
          {
          if (_sPort.BytesToRead <= 0)
            break; // no more data on the line - exit with whatever length we have gotten so far
          int temp_length = _sPort.Read(scratch_pad, 0, chunk_size);
          if (temp_length <= 0)
            break;

          data += System.Text.Encoding.ASCII.GetString(scratch_pad, 0, temp_length);
          bytes_read += temp_length;
          // The next chunk is limited to the bytes still wanted and to the 2000-byte buffer.
          chunk_size = actual_length - bytes_read;
          if (chunk_size > scratch_pad.Length)
            chunk_size = scratch_pad.Length;
          current_ticks = DateTime.Now.Ticks - start_ticks;
          }
        while (bytes_read < actual_length && current_ticks < waitticks);

        // return the data
        if (bytes_read > 0)
          err = data.Length;
        }
      catch (TimeoutException)
        {
        // this is actually ok - you just wait the other counts
        err = data.Length;
        }
      catch
        {
        err = -1; // error - this is state 0 - no connection
        }
      finally
        {
        if (err < 0)
          close();
        }
      return err;
      }

    public long readLine(ref string data, int timeout_ms)
      {
      long err = 0;
      char[] terminator = new char[] { '\r', '\n' };
      long waitticks = timeout_ms * TimeSpan.TicksPerMillisecond;
      data = String.Empty;
      String assembled = String.Empty;

      try
        {
        if (_sPort == null)
          err = 0; // ok - this is state 0 - no connection
        else if (!_sPort.IsOpen)
          err = -1; // error - this is state -1 - always!
        else
          {
          int term_index;

          // recover any left-over bytes
          if (_leftOver.Length > 0)
            {
            assembled = _leftOver.ToString();
            _leftOver.Remove(0, _leftOver.Length);
            }

          // our working scratch pad
          byte[] scratch_pad = new byte[2000];
          int chunk_size = scratch_pad.Length;
          long start_ticks, current_ticks;

          // record our start time for timeout purposes
          start_ticks = DateTime.Now.Ticks;
          current_ticks = 0;

          _sPort.ReadTimeout = timeout_ms;
          // Partial lines are joined across reads. Leading CR/LF are dropped, so a CR LF pair
          // never gives an empty line.
          while (current_ticks <= waitticks)
            {
            term_index = assembled.IndexOfAny(terminator);
            if (term_index == 0)
              assembled = assembled.Substring(1);
            else if (term_index > 0)
              {
              // recover the response and store it
              data = assembled.Substring(0, term_index);
              err = data.Length; // successfully read a line - so we're done

              // recover any extra data that was returned but not requested in this read.
              // term_index points to the item that should be removed, so add 1 to the count.
              term_index += 1;
              if (term_index >= assembled.Length)
                break;

              // Bytes after the terminator are kept for the next readLine or readLineExisting
              // call.
              _leftOver.Append(assembled.Substring(term_index));
              break;
              }

            // don't allow us to hang on a perfectly good timeout = 0 setting.
            if (timeout_ms > 0 || _sPort.BytesToRead > 0)
              {
              // wait around until we get a response - we'll do this the "coar" way since we want to accomodate
              // those nasty USB RS232 converters who send one FTDI chip response per line.
              int temp_length = _sPort.Read(scratch_pad, 0, chunk_size);
              if (temp_length > 0)
                assembled += System.Text.Encoding.ASCII.GetString(scratch_pad, 0, temp_length);
              }
            else
              {
              if (assembled.Length > 0)
                _leftOver.Append(assembled);
              break;
              }
            current_ticks = DateTime.Now.Ticks - start_ticks;
            }
          }
        }
      catch (TimeoutException)
        {
        // this is actually ok - you just wait the other counts; a partial line is kept for the next read
        _leftOver.Append(assembled);
        err = 0;
        }
      catch
        {
        err = -1; // error - this is state 0 - no connection
        // so let's close the device and eat the exception
        this.close();
        }

      return err;
      }

    // same as read - however doesn't wait around for data that is not currently there
    public long readExisting(ref string data)
      {
      long err = 0;
      data = String.Empty;

      try
        {
        if (_sPort == null)
          err = 0;      // ok - this is state 0 - no connection
        else if (!_sPort.IsOpen)
          err = -1;     // error - this is state -1 - always!
        else
          {
          // no need to wait if we have nothing to do!
          if (_sPort.BytesToRead > 0)
            {
            data = _sPort.ReadExisting();
            err += data.Length; // successfully read something - so we're done
            }
          }
        }
      catch
        {
        err = -1;     // error - this is state -1 
        }
      finally
        {
        if (err < 0)
          close();
        }
      return err;
      }

    /// <summary>
    /// Returns one line without its terminator, or 0 when no complete line is ready yet; a partial
    /// line stays in _leftOver for the next call. A negative value means the port failed and was
    /// closed.
    /// </summary>
    public long readLineExisting(ref string data)
      {
      char[] terminator = new char[] { '\r', '\n' };
      long retVal = 0;
      string assembled = String.Empty;
      if (_leftOver.Length > 0)
        {
        assembled = _leftOver.ToString();
        _leftOver.Remove(0, _leftOver.Length);
        }

      // see if we have something on the line already
      int index = assembled.IndexOfAny(terminator);
      while (index == 0)
        {
        // chop off any leading terminator characters
        assembled = assembled.Substring(1);
        index = assembled.IndexOfAny(terminator);
        }

      // nothing there yet - see if we have something on the line all of a sudden
      if (index < 0)
        {
        string temp = null;
        retVal = readExisting(ref temp);
        if (retVal > 0)
          {
          assembled += temp;
          index = assembled.IndexOfAny(terminator);
          while (index == 0)
            {
            // chop off any leading terminator characters
            assembled = assembled.Substring(1);
            index = assembled.IndexOfAny(terminator);
            }
          }
        }

      // if some data was eventually recovered from the line, return it and setup the left overs
      if (index > 0)
        {
        // recover the response and store it
        data = assembled.Substring(0, index);
        retVal = data.Length; // successfully read a line - so we're done

        // recover any extra data that was returned but not requested in this read
        assembled = assembled.Substring(index + 1);
        }
      else if (retVal > 0)
        retVal = 0;

      // store left over data in the left overs
      if (assembled.Length > 0)
        _leftOver.Append(assembled);

      return retVal;
      }

    // showing the device name on the UI is pretty standard procedure at this point
    public override string ToString()
      {
      return _info != null ? _info.ToString() : "unknown";
      }

    }
  }
