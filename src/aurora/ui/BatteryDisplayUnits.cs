/*
 * Choices for how a battery reading is displayed: VOLTS or VBATT.
 */
namespace solrilin.locators.aurora.ui
{
    public enum BatteryDisplayUnits
    {
        VOLTS = 0,
        VBATT
    }
}
