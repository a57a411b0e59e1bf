namespace solrilin.locators.common.hardware.impl
{
    public enum RegionBits
    {
        None = 0x0000,
        Region0 = 0x0001,
        Region1 = 0x0002,
        Region2 = 0x0004,
        Region3 = 0x0008,
        Region4 = 0x0010,
        Region5 = 0x0020,
        Region6 = 0x0040,
        Region7 = 0x0080,
        Region8 = 0x0100,
        /// <summary>
        /// Both IR banks of the Rack Locator, bits 0 and 1.
        /// </summary>
        BidirLR = Region0 | Region1,
        /// <summary>
        /// All is Region0 through Region8 combined with OR: nine bits, 0x01FF.
        /// </summary>
        All = 0x01FF,
    }
}
