namespace solrilin.locators.common.hardware
{
    /// <summary>
    /// Win32 message numbers that the hardware classes look for.
    /// </summary>
    public class win32dll
    {
        public const int WM_DEVICECHANGE = 0x0219;
    }
}
