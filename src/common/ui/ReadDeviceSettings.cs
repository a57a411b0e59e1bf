/*
 * Defines three options, prompt, always or never, for reading device settings.
 */
namespace solrilin.locators.common.ui
{
    public enum ReadDeviceSettings { Prompt, Always, Never };
}
