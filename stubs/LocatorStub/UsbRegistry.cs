/*
 * Part of the locator stand-in: enters a locator in the registry as an attached USB serial device,
 * where StreamDeviceInfo.GetRFCSerialDevices finds it (usbser\Enum, and Enum\USB\Vid_1c40&Pid_xxxx\<serial>
 * with FriendlyName and Device Parameters\PortName). Mono keeps registry keys it has read in memory,
 * so a process that has already looked sees only the entries it writes itself: the tests call this
 * in their own process.
 */
using System.Collections.Generic;
using Microsoft.Win32;

public static class UsbRegistry
{
    const string Devices = "SYSTEM\\CurrentControlSet\\Services\\usbser\\Enum";
    const string HidDevices = "SYSTEM\\CurrentControlSet\\Services\\HidUsb\\Enum";

    static string Instance(string model, string serial)
    {
        string pid = model == "A740" ? "05f2" : model == "A750" ? "07d5" : "05f3";
        return "USB\\Vid_1c40&Pid_" + pid + "\\" + serial;
    }

    public static void Attach(string model, string serial, string port)
    {
        string instance = Instance(model, serial);
        Update(instance, true);
        using (RegistryKey dev = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Enum\\" + instance))
        {
            dev.SetValue("FriendlyName", "Locator " + model + " (" + port + ")");
            using (RegistryKey param = dev.CreateSubKey("Device Parameters"))
                param.SetValue("PortName", port);
        }
    }

    public static void Detach(string model, string serial)
    {
        string instance = Instance(model, serial);
        Update(instance, false);
        Registry.LocalMachine.DeleteSubKeyTree("SYSTEM\\CurrentControlSet\\Enum\\" + instance, false);
    }

    /// <summary>
    /// A Proximity Locator's boot loader under HidUsb\Enum, where BSL430.GetBSLUSBDeviceVersion
    /// reads its model from the HardwareID revision.
    /// </summary>
    public static void AttachBootLoader(string model)
    {
        string instance = "HID\\Vid_1c40&Pid_05f4\\1";
        string rev = model == "A761" ? "0200" : model == "A762" ? "0300" : "0100";
        Update(HidDevices, instance, true);
        using (RegistryKey dev = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Enum\\" + instance))
            dev.SetValue("HardwareID", new string[] { "HID\\Vid_1c40&Pid_05f4&Rev_" + rev, "HID\\Vid_1c40&Pid_05f4" });
    }

    static void Update(string instance, bool attach)
    {
        Update(Devices, instance, attach);
    }

    static void Update(string devicesKey, string instance, bool attach)
    {
        using (RegistryKey list = Registry.LocalMachine.CreateSubKey(devicesKey))
        {
            List<string> devices = new List<string>();
            int count = (int)list.GetValue("Count", 0);
            for (int i = 0; i < count; i++)
            {
                string entry = (string)list.GetValue(i.ToString());
                if (entry != null && entry != instance)
                    devices.Add(entry);
                list.DeleteValue(i.ToString(), false);
            }
            if (attach)
                devices.Add(instance);
            for (int i = 0; i < devices.Count; i++)
                list.SetValue(i.ToString(), devices[i]);
            list.SetValue("Count", devices.Count);
        }
    }
}
