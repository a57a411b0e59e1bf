using System;
using System.Windows.Forms;

namespace solrilin.locators.common.ui
{
    public class Constants
    {
        public const string LocatorStatusDisconnected = "Disconnected";
        public const string LocatorStatusInitializing = "Initializing";
        public const string LocatorStatusConnected = "Connected";
        public const string LocatorStatusPortInUse = "Port in use";
        public const string LocatorStatusAccessDenied = "Login required";

        /// <summary>
        /// Settings and logs share one folder under the user's roaming application data.
        /// </summary>
        public static string SettingsDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+"\\Example Vendor";
        public static string DefaultLogDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Example Vendor";

        /// <summary>
        /// USB vendor and product ids, used to build the "Vid_xxxx&amp;Pid_xxxx" registry key names
        /// when searching for attached devices.
        /// </summary>
        public const int SolriLinUsbVid = 0x1C30;
        public const int ViperUsbPid = 0x07D4;
        public const int NeonUsbPid = 0x07D5;
        public const int OptimaUsbPid = 0x07D6;
        public const int LightningUsbPid = 0x05F2;
        public const int AuroraUsbPid = 0x05F3;

        /// <summary>
        /// End minus start equals size: 0x3A00 - 0x1400 = 0x2600.
        /// </summary>
        public const int NeonAppFlashStart = 0x1400;
        public const int NeonAppFlashEnd = 0x3A00;
        public const int NeonAppFlashSize = 0x2600;
    }
}
