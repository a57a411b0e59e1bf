namespace solrilin.locators.common.hardware.impl
  {
  public class IRDeviceSettings : DeviceSettingsImpl
    {
    public IRDeviceSettings()
      {
      // Non-null defaults set here are what setDefaultValues applies.
      Settings["LOC"] = 1;
      Settings["BRT"] = 9;
      Settings["PAT"] = 511;
      Settings["IRP"] = 2;

      // note: this will only change those settings that have non-null defaults set in Settings
      setDefaultValues();
      }
    }
  }
