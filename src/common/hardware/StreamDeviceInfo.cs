/*
 * Holds the identity and connection details of one device (name, model, port name or address and
 * port, baud rate, hardware address, credentials, interface and device type) and finds USB serial
 * devices through the Windows registry. The USB scan reads the usbser service's Enum list, keeps
 * entries whose device path holds a given vendor/product id pair, then opens each device's own
 * Enum key to fill in the friendly name, model, device type and port name. GetGenericSerialDevices
 * lists the system's serial ports that the scan did not claim. Instances are written to and read
 * from XML with ToXml/FromXml, merged with Update and copied with Clone.
 */
using System;
using System.Collections.Generic;
using solrilin.locators.common.hardware.impl;
using System.Xml;
using solrilin.locators.common.ui;

namespace solrilin.locators.common.hardware
{
    public class StreamDeviceInfo
    {
        private string _name = string.Empty;
        private string _model = string.Empty;
        private string _address = string.Empty;
        private int _port;
        private int _baudRate;
        /// <summary>
        /// Starts at the setter's upper bound; values set through Range are kept within 1..8.
        /// </summary>
        private int _range = 8;
        private string _hwAddr = string.Empty;
        private string _version = string.Empty;
        private string _serNum = string.Empty;
        private string _userId = string.Empty;
        private string _password = string.Empty;
        private InterfaceType _ifcType;
        private DeviceType _devType;

        public StreamDeviceInfo() { }


        /// <summary>
        /// Returns the first of name, "address:port" and hardware address that is not null, else
        /// "unknown". Fields start as empty strings, so an empty name is returned as is unless Name
        /// was set to null.
        /// </summary>
        public override string ToString()
        {
            if (_name != null)
                return _name;

            if (_address != null)
                return _address + ":" + _port;

            if (_hwAddr != null)
                return _hwAddr;

            return "unknown";
        }

        #region Public Properties
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }

        public int Range
        {
            get { return _range; }
            set
            {
                // Clamps to 1..8: setting 12 stores 8, setting 0 or a negative stores 1, and 5 is
                // stored as given.
                if (value > 8)
                {
                    _range = 8;
                }
                else if (value < 1)
                {
                    _range = 1;
                }
                else
                    _range = value;
            }
        }

        public string HWAddress
        {
            get { return _hwAddr; }
            set { _hwAddr = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// Extracts the first run that starts with a digit and continues over digits and dots. For
        /// "Ver 1.04b" the run starts at '1' and stops at 'b', giving "1.04"; for "v2.10" the run
        /// reaches the end, giving "2.10".
        /// </summary>
        public string VersionNumeric
        {
            get
            {
                int start = -1;
                for (int i = 0; i < _version.Length; i++)
                {
                    char c = _version[i];
                    // Until the first digit is seen, characters are skipped; after that, the first
                    // character that is neither a digit nor a dot ends the run.
                    if (start < 0)
                    {
                        if (Char.IsNumber(c))
                        {
                            start = i;
                        }
                    }
                    else
                    {
                        if ( !Char.IsNumber(c) && c != '.')
                        {
                            return _version.Substring(start, i - start);
                        }
                    }
                }
                // A version with no digit at all, such as "beta", yields an empty string.
                if (start < 0)
                    return string.Empty;

                return _version.Substring(start);
            }
        }

        public string SerialNum
        {
            get { return _serNum; }
            set { _serNum = value; }
        }

        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        
        public InterfaceType IfcType
        {
            get { return _ifcType; }
            set { _ifcType = value; }
        }

        public DeviceType DevType
        {
            get { return _devType; }
            set { _devType = value; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Writes sibling elements at the writer's current position, so the caller must open and
        /// close the enclosing element. The enums are written as their integer values. Only name,
        /// address, port, baud rate, range, hardware address, interface type and device type are
        /// written.
        /// </summary>
        public void ToXml(XmlTextWriter writer)
        {
            writer.WriteElementString("Name", _name);
            writer.WriteElementString("Address", _address);
            writer.WriteElementString("Port", _port.ToString());
            writer.WriteElementString("BaudRate", _baudRate.ToString());
            writer.WriteElementString("Range", _range.ToString());
            writer.WriteElementString("HWAddr", _hwAddr);
            writer.WriteElementString("IfcType", Convert.ToString((int)_ifcType));
            writer.WriteElementString("DevType", Convert.ToString((int)_devType));
        }

        /// <summary>
        /// Reads consecutive child elements while the reader sits on a start element, and stops at
        /// the first other node, such as the parent's end tag. Elements may come in any order.
        /// Unknown elements are skipped together with their subtrees. A non-integer value in a
        /// numeric element makes ReadElementContentAsInt throw.
        /// </summary>
        public void FromXml(XmlReader reader)
        {
            while (reader.IsStartElement())
            {
                if (reader.Name == "Name")
                {
                    _name = reader.ReadElementString();
                }
                else if (reader.Name == "Address")
                {
                    _address = reader.ReadElementString();
                }
                else if (reader.Name == "Port")
                {
                    _port = reader.ReadElementContentAsInt();
                }
                else if (reader.Name == "BaudRate")
                {
                    _baudRate = reader.ReadElementContentAsInt();
                }
                else if (reader.Name == "Range")
                {
                    _range = reader.ReadElementContentAsInt();
                }
                else if (reader.Name == "HWAddr")
                {
                    _hwAddr = reader.ReadElementString();
                }
                else if (reader.Name == "IfcType")
                {
                    _ifcType = (InterfaceType)reader.ReadElementContentAsInt();
                }
                else if (reader.Name == "DevType")
                {
                    _devType = (DeviceType)reader.ReadElementContentAsInt();
                }
                else if (reader.Name == "UserId")
                {
                    _userId = reader.ReadElementString();
                }
                else
                {
                    // Skip moves past the whole unknown element, so the loop continues with the
                    // next sibling.
                    reader.Skip();
                }
            }
        }

        /// <summary>
        /// Return an array of all StreamDeviceInfos in use that are connected
        /// to Serial interface.
        /// </summary>
        /// <returns>List of Serial StreamDeviceInfo.</returns>
        public static List<StreamDeviceInfo> GetGenericSerialDevices()
        {
            // Every serial port name reported by the system becomes a Serial entry whose name and
            // address are both the port name, unless a scanned USB device already owns that port.
            List<StreamDeviceInfo> list = new List<StreamDeviceInfo>();
            List<StreamDeviceInfo> rfList = GetRFCSerialDevices();
            string[] names = System.IO.Ports.SerialPort.GetPortNames();
            foreach (string s in names)
            {
                bool processed = false;
                // A USB device's Address holds the registry PortName, so a port that was already
                // found by the USB scan is not listed again here.
                foreach (StreamDeviceInfo info in rfList)
                {
                    if (info.Address == s)
                    {
                        processed = true;
                        break;
                    }
                }
                if (!processed)
                {
                    StreamDeviceInfo sdi = new StreamDeviceInfo();
                    sdi.Name = s;
                    sdi.Address = s;
                    sdi.IfcType = InterfaceType.Serial;
                    list.Add(sdi);
                }
            }

            return list;
        }

        /// <summary>
        /// Runs the full USB scan and keeps only the devices whose DevType equals the given type.
        /// </summary>
        public static List<StreamDeviceInfo> GetRFCSerialDevices(DeviceType type)
        {
            List<StreamDeviceInfo> onlyrfc = GetRFCSerialDevices();
            List<StreamDeviceInfo> filteredrfc = new List<StreamDeviceInfo>();
            foreach (StreamDeviceInfo sdi in onlyrfc)
            {
                if (sdi.DevType == type)
                {
                    filteredrfc.Add(sdi);
                }
            }
            return filteredrfc;
        }
        
        /// <summary>
        /// Return an array of all StreamDeviceInfos in use that are connected
        /// to RFC Serial interface.
        /// </summary>
        /// <returns>List of RFC Serial StreamDeviceInfo.</returns>
        public static List<StreamDeviceInfo> GetRFCSerialDevices()
        {
            // Scans the five product ids in the order written, so the results are grouped by
            // product in that order.
            List<StreamDeviceInfo> list = new List<StreamDeviceInfo>();
            list.AddRange(_getRFCSerialDevices(Constants.SolriLinUsbVid, Constants.ViperUsbPid));
            list.AddRange(_getRFCSerialDevices(Constants.SolriLinUsbVid, Constants.NeonUsbPid));
            list.AddRange(_getRFCSerialDevices(Constants.SolriLinUsbVid, Constants.LightningUsbPid));
            list.AddRange(_getRFCSerialDevices(Constants.SolriLinUsbVid, Constants.AuroraUsbPid));
            list.AddRange(_getRFCSerialDevices(Constants.SolriLinUsbVid, Constants.OptimaUsbPid));
            return list;
        }
        #endregion

       #region Private Methods
        /// <summary>
        /// Reads the usbser service's Enum key for entries that match the vendor/product pair, then
        /// builds one StreamDeviceInfo for each match. Any exception ends the scan and returns an
        /// empty list, because entries are added only after the matching loop finishes.
        /// </summary>
        private static List<StreamDeviceInfo> _getRFCSerialDevices(int vid, int pid)
        {
            List<StreamDeviceInfo> list = new List<StreamDeviceInfo>();

            // Get list of devices
            Microsoft.Win32.RegistryKey regKey = null;
            // Formats both ids as four lowercase hex digits. For example, vid 0x1234 and pid 0xAB
            // give "Vid_1234&Pid_00ab". The later match ignores case.
            string devStr = String.Format("Vid_{0:x4}&Pid_{1:x4}", vid, pid);
            try
            {
                if (null != (regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\usbser\\Enum")))
                {
                    int j = 0;
                    // A missing Count value makes the cast throw, which the catch turns into an
                    // empty result. A count of zero or less returns at once.
                    int count = (int)regKey.GetValue("Count");
                    if (count <= 0)
                        return list;

                    // Sized to the full entry count but filled from index 0 through j with matches
                    // only, so unused slots stay null and are skipped below.
                    string[] usbser = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        string key;
                        // Entries are values named "0", "1" and so on; the first missing one ends
                        // the loop early.
                        if (null == (key = (string)regKey.GetValue(i.ToString())))
                            break;

                        int loc = key.IndexOf(devStr, StringComparison.OrdinalIgnoreCase);
                        if (loc >= 0)
                        {
                            // The device instance id follows the last backslash. In
                            // "USB\Vid_1234&Pid_00ab\ABC123" it is "ABC123".
                            loc = key.LastIndexOf('\\');
                            if (loc >= 0)
                            {
                                usbser[j++] = key.Substring(loc + 1);
                            }
                        }
                    }
                    foreach (string str in usbser)
                    {
                        if (str != null)
                        {
                            string keyName = "SYSTEM\\CurrentControlSet\\Enum\\USB\\" + devStr;
                            StreamDeviceInfo sdi;
                            if (null != (sdi = _getRFCSerialDeviceInfo(keyName + '\\' + str, vid, pid)))
                            {
                                // An instance id with no '&' is taken as the device's serial
                                // number; ids that contain '&' leave SerialNum empty.
                                if (!str.Contains("&"))
                                {
                                    sdi.SerialNum = str;
                                }
                                list.Add(sdi);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Closes the registry key whether the scan finished, returned early or threw.
                if (regKey != null) regKey.Close();
            }

            return list;
        }

        /// <summary>
        /// Always returns a new instance. When the key is missing or reading fails partway, the
        /// instance holds only the fields filled so far, and the interface type stays at its
        /// default if the key could not be opened.
        /// </summary>
        private static StreamDeviceInfo _getRFCSerialDeviceInfo(string keyName, int vid, int pid)
        {
            Microsoft.Win32.RegistryKey regKey = null;
            StreamDeviceInfo sdi = new StreamDeviceInfo();

            try
            {
                if (null != (regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName)))
                {
                    // A missing FriendlyName gives an empty name rather than null.
                    sdi.Name = (string)regKey.GetValue("FriendlyName", String.Empty);
                    sdi.IfcType = InterfaceType.Serial;

                    // For this product id, the model and device type come from the four hex digits
                    // that follow "&Rev_" in the HardwareID multi-string value.
                    if (pid == Constants.ViperUsbPid)
                    {
                        string[] strArray;
                        if (null != (strArray = (string[])regKey.GetValue("HardwareID")))
                        {
                            foreach (string str in strArray)
                            {
                                int loc = str.IndexOf("&Rev_");
                                if (loc >= 0)
                                {
                                    // For "...&Rev_0101" the four characters "0101" parse as hex
                                    // 0x0101 and select the second case. Fewer than four
                                    // characters make Substring throw, which the catch absorbs.
                                    string u16 = str.Substring(loc + 5, 4);
                                    switch (Convert.ToUInt16(u16, 16))
                                    {
                                    case 0x0100:
                                        sdi.Model = "M220";
                                        sdi.DevType = DeviceType.Reader;
                                        break;

                                    case 0x0101:
                                        sdi.Model = "D220";
                                        sdi.DevType = DeviceType.Reader;
                                        break;

                                    case 0x0102:
                                        sdi.Model = "J220";
                                        sdi.DevType = DeviceType.Reader;
                                        break;
                                    }
                                    // Only the first HardwareID entry that contains "&Rev_" is
                                    // examined. A revision that is not listed leaves Model empty
                                    // and DevType at its default.
                                    break;
                                }
                            }
                        }
                    }
                    else if (pid == Constants.NeonUsbPid)
                    {
                            sdi.Model = "A750"; 
                            sdi.DevType = DeviceType.RoomLocator; 
                    }
                    else if (pid == Constants.LightningUsbPid)
                    {
                        sdi.Model = "A740"; 
                        sdi.DevType = DeviceType.RackLocator; 
                    }
                    else if (pid == Constants.AuroraUsbPid)
                    {
                        sdi.Model = "A760";
                        sdi.DevType = DeviceType.ProximityLocator;
                    }
                    else if (pid == Constants.OptimaUsbPid)
                    {
                        sdi.Model = "A600"; 
                        sdi.DevType = DeviceType.TagController; 
                    }
                    // The device key is closed before the "Device Parameters" subkey is opened
                    // into the same variable. The finally block then closes the subkey, or does
                    // nothing if it was not found.
                    regKey.Close();
                    if (null != (regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName + "\\Device Parameters")))
                    {
                        // PortName is the system port name that GetGenericSerialDevices compares
                        // against.
                        sdi.Address = (string)regKey.GetValue("PortName", String.Empty);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (regKey != null) regKey.Close();
            }

            return sdi;
        }
        #endregion

        /// <summary>
        /// Update with non-null, non-default values from another StreamDeviceInfo.
        /// </summary>
        /// <param name="source"></param>
        public void Update(StreamDeviceInfo source)
        {
            // Copies only non-empty strings and enum values other than Unknown, so blanks in the
            // source never erase known values. Port, baud rate and range are never copied. A null
            // source changes nothing.
            if (source != null)
            {
                if (source.Address.Length > 0)
                    _address = source.Address;

                if (source.DevType != DeviceType.Unknown)
                    _devType = source.DevType;

                if (source.IfcType != InterfaceType.Unknown)
                    _ifcType = source.IfcType;

                if (source.HWAddress.Length > 0)
                    _hwAddr = source.HWAddress;

                if (source.Model.Length > 0)
                    _model = source.Model;

                if (source.Name.Length > 0)
                    _name = source.Name;

                if (source.Password.Length > 0)
                    _password = source.Password;

                if (source.SerialNum.Length > 0)
                    _serNum = source.SerialNum;

                if (source.UserId.Length > 0)
                    _userId = source.UserId;

                if (source.Version.Length > 0)
                    _version = source.Version;
            }
        }

        /// <summary>
        /// A shallow copy; every field is a value type or an immutable string, so the copy changes
        /// independently of the original.
        /// </summary>
        public StreamDeviceInfo Clone()
        {
            return (StreamDeviceInfo)MemberwiseClone();
        }
    }
}
