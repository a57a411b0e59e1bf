/*
 * Registers the Aurora setting names and defaults in the static table that every settings object
 * shares, and gives each instance those defaults plus two battery values. The battery values are
 * not in the table, so saving and loading skip them, because both walk only the table's keys.
 */
using solrilin.locators.common.hardware.impl;

namespace solrilin.locators.aurora.hardware
{
    public class AuroraDeviceSettings : DeviceSettingsImpl
    {
        public AuroraDeviceSettings()
        {
            // The base constructor calls setDefaultValues before this body runs, so on first
            // construction the shared table can still be empty; the override below sets every key
            // directly for that case.
            AuroraDeviceSettings.Settings["BATT"] = 78;
            AuroraDeviceSettings.Settings["LOC"] = 1;
            AuroraDeviceSettings.Settings["XCAP"] = 194;
            AuroraDeviceSettings.Settings["MINRSSI"] = 1;
            AuroraDeviceSettings.Settings["GTDRSSI"] = 1;
            AuroraDeviceSettings.Settings["TAGSSI"] = 1;
            AuroraDeviceSettings.Settings["PRSSI"] = 1;
            AuroraDeviceSettings.Settings["CYCMIN"] = 1;
            AuroraDeviceSettings.Settings["CYCMAX"] = 1;
            AuroraDeviceSettings.Settings["TAGBEEP"] = 0;
        }

        protected override void setDefaultValues()
        {
            setValue("BATT_VAL", 0);
            setValue("BATT_THRESH", 78);
            
            setValue("BATT", 78);
            setValue("LOC", 1);
            setValue("XCAP", 194);
            setValue("MINRSSI", 1);
            setValue("GTDRSSI", 1);
            setValue("TAGSSI", 1);
            setValue("PRSSI", 1);
            setValue("CYCMIN", 1);
            setValue("CYCMAX", 1);
            setValue("TAGBEEP", 0);
            // Runs last because setValue marks the object dirty and out of sync, and the base
            // method clears both flags after re-applying the table.
            base.setDefaultValues();
        }
    }
}
