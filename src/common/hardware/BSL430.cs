/*
 * Wraps a native bootstrap-loader library in one shared instance. The instance tracks whether a
 * USB HID device matching any registered VID/PID pair is present, and reports status changes to
 * subscribed delegates. Window messages forwarded from a SystemMessageSource drive presence
 * checks: first a device count, then a trial connect and disconnect. installFirmware runs a staged
 * upload: authenticate, send and start a RAM loader, wait for the device to return, erase and
 * write the image with its reset vector held back, verify CRCs, write the reset vector, then force
 * a reset. The shared _installingFirmware flag keeps presence probing out of the way during an
 * upload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Forms;

namespace solrilin.locators.common.hardware
{
    public class BSL430
    {
        /// <summary>
        /// Family codes for BSL_setFamily; connect is the only caller and always passes
        /// FAMILY_FLASH.
        /// </summary>
        private const int FAMILY_5438 = 1;
        private const int FAMILY_ROM = 2;
        private const ushort FAMILY_FLASH = 3;

        /// <summary>
        /// Channel codes for BSL_setCom; connect always selects COM_USB.
        /// </summary>
        private const byte COM_UART = 1;
        private const byte COM_USB = 2;

        /// <summary>
        /// BSL_SUCCESS and BSL_ACK share 0, and BSL_FAILED shares 1 with BSL_DEVICE_NOT_FOUND. So a
        /// 1 from BSL_initialize_BSL is read as "not found" in connect.
        /// </summary>
        private const int BSL_SUCCESS = 0;
        private const int BSL_ACK = 0;
        private const int BSL_FAILED = 1;
        private const int BSL_DEVICE_NOT_FOUND = 1;
        private const int BSL_USB_HANDLE_ERROR = 6;

        private const int CRC_SUCCESS = 0;
        private const int CRC_FAILED = -1;

        private const int OPERATION_SUCCESSFUL = 0;

        private const int TXT_EOF = -1;
        private const int ERROR_OPENING_FILE = -2;
        private const int NO_DATA_READ = -3;


        // required dlls

        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct DataBlock
        {
            /// <summary>
            /// Sequential layout with fixed-size buffers lets this struct cross the native boundary
            /// as a value. A block holds up to 10240 data bytes plus the count actually used and
            /// the target start address.
            /// </summary>
            public fixed byte data[10240];

            public uint numberOfBytes;

            public uint startAddr;
        };

        // Data buffer structure
        [StructLayout(LayoutKind.Sequential)]
        public unsafe struct DataBuffer
        {
            public uint size;
            /// <summary>
            /// A 255-byte (252 + 3) receive buffer. crc and clearBuffer read bytes 1 and 2 of it as
            /// a 16-bit value, low byte first.
            /// </summary>
            public fixed byte data[252 + 3];
        };

        /// <summary>
        /// getSingleton calls this for BSL430.dll before the first instance is constructed and
        /// before any BSL_ entry point below is used.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, uint dwFlags);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void BSL_setFamily(int family);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern string BSL_TX_BSL_Version_String();

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int BSL_TX_BufferSize();

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint BSL_TX_TXT_File(String fileName, uint addr, uint length);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint BSL_RX_TXT_File([MarshalAs(UnmanagedType.LPStr)] string fileName, byte fast);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint BSL_RX_TXT([MarshalAs(UnmanagedType.LPStr)] string dataArray, byte fast);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void BSL_setCom(uint com);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern byte BSL_close_BSL();

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern byte BSL_initialize_BSL(string com);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern byte BSL_RegisterUSBDeviceNotification(IntPtr handle);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern byte BSL_UnRegisterUSBDeviceNotification();

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint BSL_NumOfUSBDevices(int VID, int PID);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DataBuffer BSL_get_RX_Buffer();

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void BSL_SetVerbose(int verb);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_eraseCheck(uint addr, uint length);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_LoadPC(uint addr);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_setMemOffset(uint addr);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_CRC_Check(uint addr, uint length);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_massErase();

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_toggleInfo();

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_eraseSegment(uint addr);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_eraseMainOrInfo(uint addr);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_RX_Password(DataBlock data);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort BSL_changeBaudRate(int rate);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DataBlock BSL_readTI_TextFile(int bytesToRead);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int BSL_moreDataToRead_TextFile();

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void BSL_closeTI_Text(int family);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int BSL_openTI_TextForRead([MarshalAs(UnmanagedType.LPStr)] string filename);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DataBlock BSL_readTI_Text(string password, int bytesToRead);

        [DllImport("BSL430.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DataBlock BSL_getDefaultPass();

        // end required dlls

        //
        // The following are used for HID communication
        //
        public class HIDIdentifier
        {
            /// <summary>
            /// VID and PID are used both for device counting and for building the connect string.
            /// password is the text passed to BSL_readTI_Text during installFirmware.
            /// </summary>
            public int VID;
            public int PID;
            public String password;
        }

        /// <summary>
        /// Creates the instance on the first call only. Later calls return that same instance and
        /// ignore their systemMessageSource argument, so message forwarding is wired to the first
        /// source given.
        /// </summary>
        public static BSL430 getSingleton(SystemMessageSource systemMessageSource)
        {
            if (__bsl == null)
            {
                LoadLibraryEx("BSL430.dll", IntPtr.Zero, 0);
                __bsl = new BSL430(systemMessageSource);
            }
            return __bsl;
        }

        private static BSL430 __bsl = null;
        /// <summary>
        /// Reads from the application's resource set; triggerForcedBOR takes its Forced_BOR string
        /// from here.
        /// </summary>
        private static ResourceManager __resources = new ResourceManager("solrilin.locators.LocatorProperties.Resources", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Subscribers receive the new status code together with its display message.
        /// </summary>
        public delegate void BSLDeviceStatusDelegate(int deviceStatus, string deviceStatusMessage);

        private List<BSLDeviceStatusDelegate> _deviceStatusDelegates = new List<BSLDeviceStatusDelegate>();

        /// <summary>
        /// Hooking processSystemMessage here is what drives status updates. Without a message
        /// source forwarding messages, the status changes only through explicit probes or firmware
        /// installs.
        /// </summary>
        private BSL430(SystemMessageSource systemMessageSource)
        {
            _enabled = true;
            systemMessageSource.addSystemMessageDelegate(processSystemMessage);
        }

        /// <summary>
        /// Starts at DEVICE_NOT_CONNECTED (0), consistent with the initial message below.
        /// </summary>
        private int _deviceStatus = 0;

        public const int DEVICE_NOT_CONNECTED = 0;
        public const string DEVICE_NOT_CONNECTED_MSG = "No Device Detected";

        public const int DEVICE_CONNECTED = 1;
        public const string DEVICE_CONNECTED_MSG = "Device Connected";

        private string _deviceStatusMessage = DEVICE_NOT_CONNECTED_MSG;

        /// <summary>
        /// Tried in insertion order by connect; the first identifier whose initialization does not
        /// report "not found" wins.
        /// </summary>
        private List<HIDIdentifier> _hidIdentifiers = new List<HIDIdentifier>();

        /// <summary>
        /// Re-entrancy guard. While a message is being handled, any nested call to
        /// processSystemMessage returns immediately instead of probing again.
        /// </summary>
        private bool _processingSystemUSBMessage = false;

        private bool _enabled;

        /// <summary>
        /// True for the duration of installFirmware. While set, processSystemMessage and
        /// checkDeviceReadyState return at once, so their connect/disconnect probes cannot
        /// interleave with the upload's own session.
        /// </summary>
        private bool _installingFirmware = false;

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public int DeviceStatus
        {
            get { return _deviceStatus; }
            // Acts only on a real change. It updates the message for the two known codes (any
            // other code keeps the previous message) and notifies every subscriber. Assigning the
            // current value again notifies no one, so repeated disconnect calls while disconnected
            // stay silent.
            private set { if (_deviceStatus != value)
                          {
                              _deviceStatus = value;
                              switch (value)
                              {
                                  case DEVICE_NOT_CONNECTED:
                                      _deviceStatusMessage = DEVICE_NOT_CONNECTED_MSG;
                                      break;
                                  case DEVICE_CONNECTED:
                                      _deviceStatusMessage = DEVICE_CONNECTED_MSG;
                                      break;
                              }

                              foreach (BSLDeviceStatusDelegate d in _deviceStatusDelegates) {
                                  d(_deviceStatus, _deviceStatusMessage);
                              }
                          } 
            }
        }

        /// <summary>
        /// A new subscriber is invoked once immediately with the current status, so it needs no
        /// separate initial query.
        /// </summary>
        public void addBSLDeviceStatusDelegate(BSLDeviceStatusDelegate d)
        {
            _deviceStatusDelegates.Add(d);
            d(_deviceStatus, _deviceStatusMessage);
        }

        /// <summary>
        /// List.Remove drops only the first matching entry. A delegate added twice still gets one
        /// notification per change after a single removal.
        /// </summary>
        public void removeBSLDeviceStatusDelegate(BSLDeviceStatusDelegate d)
        {
            _deviceStatusDelegates.Remove(d);
        }

        public void addHIDIdentifier(HIDIdentifier hidIdentifier)
        {
            _hidIdentifiers.Add(hidIdentifier);
        }

        public void removeHIDIdentifier(HIDIdentifier hidIdentifier)
        {
            _hidIdentifiers.Remove(hidIdentifier);
        }

        /// <summary>
        /// Presence check triggered by forwarded window messages. It counts matching devices across
        /// all registered identifiers. A zero total sets DEVICE_NOT_CONNECTED directly; otherwise a
        /// trial connect decides.
        /// </summary>
        public void processSystemMessage(Message message)
        {
            if (_installingFirmware || _processingSystemUSBMessage) return;

            _processingSystemUSBMessage = true;

            // Only message numbers 0xC1BC and WM_DEVICECHANGE trigger the check. Any other message
            // just sets and clears the guard.
            if ((message.Msg == 0xC1BC) || (message.Msg == win32dll.WM_DEVICECHANGE))
            {
                uint devices = 0;
                foreach (HIDIdentifier hidIdentifier in _hidIdentifiers)
                {
                    // Counts are summed over identifiers. With no identifiers registered the total
                    // stays 0, and the device is reported as not connected.
                    devices += BSL_NumOfUSBDevices(hidIdentifier.VID, hidIdentifier.PID);
                }
                if (devices == 0)
                {
                    DeviceStatus = DEVICE_NOT_CONNECTED;
                }
                else
                {
                    checkDeviceReadyState();
                }
            }

            _processingSystemUSBMessage = false;
        }

        /// <summary>
        /// Probes by connecting and immediately closing. Because disconnect always sets
        /// DEVICE_NOT_CONNECTED, a device that was already connected produces two notifications:
        /// not connected, then connected again. Returns true only when some identifier initialized.
        /// </summary>
        public bool checkDeviceReadyState()
        {
            if (_installingFirmware) return false;

            HIDIdentifier hidIdentifier = connect();
            disconnect();

            if (hidIdentifier != null)
            {
                DeviceStatus = DEVICE_CONNECTED;
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Tries each identifier with a connect string built from uppercase, unpadded hex; VID 171
        /// and PID 10 give "VID=0xAB,PID=0xA,DEVICEINDEX=0". The first identifier that initializes
        /// is returned, and the session is left open for the caller. If none initializes, the
        /// status becomes not connected and null is returned.
        /// </summary>
        private HIDIdentifier connect() {
            BSL_setFamily(FAMILY_FLASH);
            BSL_setCom(COM_USB);
            foreach (HIDIdentifier hidIdentifier in _hidIdentifiers)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("VID=0x");
                sb.Append(hidIdentifier.VID.ToString("X"));
                sb.Append(",PID=0x");
                sb.Append(hidIdentifier.PID.ToString("X"));
                sb.Append(",DEVICEINDEX=0");
                int bslComFlag = BSL_initialize_BSL(sb.ToString());

                // do a segment erase of some long-existing segment that we aren't going to keep anyway

                // this is to support the quagmire that is disconnect/connect behavior in the
                // 5438 (LightningLocator), which is the only device connection we make through the
                // HID.
                BSL_eraseSegment(0xFFFF);

                // Any return value other than 1 counts as found. The erase above has already been
                // issued for this identifier whether or not it was found.
                if (bslComFlag != BSL_DEVICE_NOT_FOUND)
                {
                    return hidIdentifier;
                }
            }
            DeviceStatus = DEVICE_NOT_CONNECTED;
            return null;
        }

        /// <summary>
        /// Closes the native session and reports not connected. The status setter suppresses the
        /// notification if it was already not connected.
        /// </summary>
        private void disconnect() {
            BSL_close_BSL();
            DeviceStatus = DEVICE_NOT_CONNECTED;
        }

        /// <summary>
        /// Upload firmware to a device.
        /// 
        /// This is done in 3 steps: 
        /// 1) ram bsl is loaded (using default password)
        /// 2) original firmware is loaded into FLASH with password embedded to be used for the rest of the process
        /// 3) new firmware is loaded into FLASH (using original password)
        /// </summary>
        /// <param name="ramBSL">Generic RAM BSL used on "blank" 5438.</param>
        /// <param name="firmwareText">The firmware to load onto the device.</param>
        /// <returns></returns>
        public bool installFirmware(String ramBSL, String firmwareText)
        {
            // Set before any device traffic so message-driven probing stays out. It is cleared
            // again before the early return, on success, and in the IOException handler.
            _installingFirmware = true;
            try
            {
                BSL_eraseSegment(0xFFFF);

                // first, stop the HID machinery; the poor thing can't hack installing
                // a firmware image while it's trying to decide whether or not to connect
                // to a particular OS-detected HID implementation.

                HIDIdentifier hidIdentifier = connect();
                BSL_eraseSegment(0xFFFF);

                // attempt to work around problem where KeyLocator can keep control port
                // open in the new version of bootcode
                int retryCount;
                // Up to five further attempts, each closing the session, waiting 2 s and
                // reconnecting. Five failures add at least 10 s before giving up.
                for (retryCount = 0; (retryCount < 5) && (hidIdentifier == null); ++retryCount)
                {
                    disconnect();
                    Thread.Sleep(2000);
                    // fire some command that we don't really need to make sure USB handle is open
                    BSL_eraseSegment(0xFFFF);
                    hidIdentifier = connect();
                    BSL_eraseSegment(0xFFFF);
                }

                // This stage reports failure by returning false; the later stages throw
                // IOException instead.
                if (hidIdentifier == null)
                {
                    disconnect();
                    DeviceStatus = DEVICE_NOT_CONNECTED;
                    _installingFirmware = false;
                    return false;
                }

                // Step 1, load RAM BSL 

                DataBlock defaultPass = BSL_getDefaultPass();
                DataBlock password = BSL_readTI_Text(hidIdentifier.password, 33); // number from byte [18] in default.txt

                // Default password doesn't work on older firmware
                int rc = BSL_RX_Password(password);

                Thread.Sleep(2000); // let device settle

                // Then try defaults
                rc = BSL_RX_Password(defaultPass);
                
                if (rc != BSL_SUCCESS)
                {
                    Console.WriteLine("install");
                    throw new IOException("Both password authentication and default authentication failed");
                }

                // The RAM loader text is sent with the fast flag set to 1, and BSL_LoadPC is given
                // 0x2504. The 3 s pause comes before the session is closed for the reset wait.
                BSL_RX_TXT(ramBSL, 1);
                BSL_LoadPC(0x2504);

                Thread.Sleep(3000);

                // Step 2, reset then wait for restart
                BSL_close_BSL();
                Thread.Sleep(10000);  // 10 should be plenty of time to unplug/plug USB back in
                HIDIdentifier identifier = null;
                int i;
                // Polls once per second for up to 60 tries after the 10 s wait, stopping at the
                // first successful connect. The worst case is about 70 s plus the time of each
                // connect attempt.
                for (i = 1; i <= 60; ++i)
                {
                    Thread.Sleep(1000);
                    if ((identifier = connect()) != null) break;
                }

                // HIDIdentifier does not override Equals, so this is reference equality. The
                // device must come back under the very same registered identifier object it used
                // before the reset. Getting null after 60 tries, or a different identifier, both
                // throw.
                if (!hidIdentifier.Equals(identifier))
                {
                    DeviceStatus = DEVICE_NOT_CONNECTED;
                    throw new IOException("Device not found after firmware installation");
                }

                // The new session after the reset is authenticated with the default password only.
                rc = BSL_RX_Password(defaultPass);
                if (rc != BSL_SUCCESS)
                {
                    throw new IOException("Default authentication failed after reset");
                }

                // keep USB control pipe alive for even longer so that windows doesn't consider the
                // device disconnected before we are done with pass 3
                Thread.Sleep(5000);

                BSL_eraseSegment(0xFFFF);
                // Step 3, transmit firmware
                BSL430Firmware firmware = new BSL430Firmware(firmwareText);

                // The start address of every firmware segment gets a segment erase before anything
                // is written.
                foreach (Firmware.Segment segment in firmware.Segments)
                {
                    BSL_eraseSegment((uint)segment.MemoryAddress);
                }

                // The reset vector is cleared before the first transfer. It is restored only after
                // the first CRC pass, when getResetVectorSegmentHex is sent on its own.
                firmware.clearResetVector();

                string firmwareSegments = firmware.ToString();

                // The whole image goes in one BSL_RX_TXT call with the fast flag set to 0. The RAM
                // loader and reset-vector transfers pass 1.
                uint rcu = BSL_RX_TXT(firmwareSegments, 0);
                if (rcu != OPERATION_SUCCESSFUL)
                {
                    throw new IOException("Device firmware preparation failed");
                }

                // Check the CRC of all sections
                uint crcResult = 0;
                // For each segment, BSL_CRC_Check must first report success. Then crc issues the
                // check again and compares the 16-bit value read back against segment.CRC().
                foreach (Firmware.Segment segment in firmware.Segments)
                {
                    crcResult = BSL_CRC_Check((uint)segment.MemoryAddress, (uint)segment.Data.Length);
                    if (crcResult != OPERATION_SUCCESSFUL)
                    {
                        throw new IOException("Unrecognized Command");
                    }
                    if ((crcResult != OPERATION_SUCCESSFUL) || !crc((uint)segment.MemoryAddress, (uint)segment.Data.Length, segment.CRC()))
                    {
                        throw new IOException("Device firmware preparation failed CRC check");
                    }
                }

                firmware.revertResetVector();

                // Only the reset-vector segment is sent here, after the rest of the image has
                // passed its CRC checks.
                if (BSL_RX_TXT(firmware.getResetVectorSegmentHex(), 1) != OPERATION_SUCCESSFUL)
                {
                    throw new IOException("Device firmware installation failed");
                }

                // Check the CRC of all sections
                crcResult = 0;
                // Repeats the per-segment CRC verification over the whole image after the
                // reset-vector write, with a failure message specific to this stage.
                foreach (Firmware.Segment segment in firmware.Segments)
                {
                    crcResult = BSL_CRC_Check((uint)segment.MemoryAddress, (uint)segment.Data.Length);
                    if (crcResult != OPERATION_SUCCESSFUL)
                    {
                        throw new IOException("Unrecognized Command");
                    }
                    if ((crcResult != OPERATION_SUCCESSFUL) || 
                        !crc((uint)segment.MemoryAddress, (uint)segment.Data.Length, segment.CRC()))
                    {
                        throw new IOException("Device firmware installation failed CRC check");
                    }
                }

                // Drains pending buffers, then triggerForcedBOR closes the session and waits 10 s
                // before success is returned.
                clearBuffer();
                triggerForcedBOR();
                _installingFirmware = false;
                return true;

            }
            catch (IOException e)
            {
                // On an IOException from any stage, the device still gets the forced reset and the
                // flag is cleared before rethrowing. The caller therefore waits about 10 s more
                // here.
                triggerForcedBOR();
                _installingFirmware = false;
                throw e;
            }
        }

        /// <summary>
        /// Keeps fetching RX buffers while BSL_TX_BufferSize reports more than 0.
        /// </summary>
        private unsafe void clearBuffer()
        {
            DataBuffer rxBuffer;
            ushort rxValue;
            int i = 0;
            while (BSL_TX_BufferSize() > 0)
            {
                rxBuffer = BSL_get_RX_Buffer();
                rxValue = rxBuffer.data[1];
                rxValue |= (ushort) (rxBuffer.data[2] << 8);
                i++;
            }
        }

        /// <summary>
        /// Requests a CRC from the device and, on success, builds it from RX bytes 1 (low) and 2
        /// (high): bytes 0x34 and 0x12 give 0x1234. If the request fails, the initial 0xFFFF is
        /// compared instead. expectedCRC is a uint, so it can only match when its upper 16 bits are
        /// zero.
        /// </summary>
        private unsafe bool crc(uint memoryAddress, uint length, uint expectedCRC) 
        {
            ushort actualCRC = 0xFFFF;
            uint crcResult = BSL_CRC_Check(memoryAddress, length);
            if (crcResult == OPERATION_SUCCESSFUL)
            {
                DataBuffer rxBuffer = BSL_get_RX_Buffer();
                actualCRC = rxBuffer.data[1];
                ushort rxData = rxBuffer.data[2];
                actualCRC |= (ushort)(rxData << 8);
            }
            return actualCRC == expectedCRC;
        }

        /// <summary>
        /// Sends the Forced_BOR resource text with the fast flag set to 1, closes the session so
        /// the status becomes not connected, and blocks the calling thread for 10 s.
        /// </summary>
        public void triggerForcedBOR()
        {
            BSL_RX_TXT(__resources.GetString("Forced_BOR"), 1);
            disconnect();
            Thread.Sleep(10000);
        }

        /// <summary>
        /// Finds the first HidUsb enumeration entry whose path contains the vendor/product text,
        /// compared case-insensitively. It then reads that device's HardwareID strings and maps the
        /// revision after "&amp;Rev_" to a version string. For vid 0x1234 and pid 0xAB, the search
        /// text is "Vid_1234&amp;Pid_00ab".
        /// </summary>
        public static string GetBSLUSBDeviceVersion(int vid, int pid)
        {
            RegistryKey enumKey = null;
            String pidvid = String.Format("Vid_{0:x4}&Pid_{1:x4}", vid, pid);
            String deviceKey = null;
            try
            {
                if ((enumKey = Registry.LocalMachine.OpenSubKey(
                    @"SYSTEM\CurrentControlSet\Services\HidUsb\Enum")) != null)
                {
                    // A Count of 0 or less returns an empty string. A missing or non-integer Count
                    // throws, is swallowed by the empty catch, and leads to "unknown".
                    int count = (int)enumKey.GetValue("Count");
                    if (count <= 0) return String.Empty;
                    for (int i = 0; i < count; ++i)
                    {
                        // Entries are stored under value names "0", "1", and so on. A missing
                        // entry ends the search early with deviceKey null.
                        if ((deviceKey = (String)enumKey.GetValue("" + i)) == null)
                            break;
                        int idx = deviceKey.IndexOf(pidvid, StringComparison.OrdinalIgnoreCase);
                        if (idx >= 0)
                            break;
                        // Reset so that finishing the loop without a match leaves deviceKey null,
                        // which skips the second lookup.
                        deviceKey = null;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (enumKey != null) enumKey.Close();
            }

            if (deviceKey != null)
            {
                // The matched entry is appended to the Enum root to open that device's own key.
                String deviceDescription = @"SYSTEM\CurrentControlSet\Enum\" + deviceKey;
                try
                {
                    if ((enumKey = Registry.LocalMachine.OpenSubKey(deviceDescription)) != null)
                    {
                        String[] hwid = (String[])enumKey.GetValue("HardwareID");
                        if (hwid != null)
                        {
                            foreach (String hw in hwid)
                            {
                                const string revStr = "&Rev_";
                                int idx = hw.IndexOf(revStr, StringComparison.OrdinalIgnoreCase);
                                if (idx >= 0)
                                {
                                    // Exactly four characters after "&Rev_" are parsed as hex:
                                    // "&Rev_0200" gives 0x200 and returns "A761". Other revisions
                                    // continue with the remaining HardwareID strings. A short or
                                    // non-hex value throws, is swallowed, and yields "unknown".
                                    String revValue = hw.Substring(idx + revStr.Length, 4);
                                    switch (Convert.ToUInt16(revValue, 16))
                                    {
                                        case 0x100:
                                            return "A760";
                                        case 0x200:
                                            return "A761";
                                        case 0x300:
                                            return "A762";
                                    }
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
                    if (enumKey != null) enumKey.Close();
                }
            }

            return "unknown";
        }
    }
}
