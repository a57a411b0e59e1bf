using solrilin.locators.common.hardware.impl;

namespace solrilin.locators.neon.hardware
  {
  public class NeonDeviceSettings : IRDeviceSettings
    {
    public NeonDeviceSettings ()
      {
      // Added after the base IR defaults; setDefaultValues runs again so the new entries get their
      // values too.
      Settings["LED"] = true;
      Settings["S"] = 0;

      // note: this will only change those settings that have non-null defaults set in Settings
      setDefaultValues();
      }
    }
  }
