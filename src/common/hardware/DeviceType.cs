/*
 * Kinds of device in the locator system; Unknown, value zero, is the default.
 */
namespace solrilin.locators.common.hardware
{
    public enum DeviceType
    {
        Unknown = 0,
        
        Reader,

        TagController,

        ZoneMgr,

        AssetServer,

        RoomLocator,

        RackLocator,
        
        ProximityLocator

    };
}
