/*
 * How a device is attached: Serial or Network; Unknown is zero.
 */
namespace solrilin.locators.common.hardware
{
    public enum InterfaceType
    {
        Unknown = 0,
        Serial, 
        Network
    }
}
