/*
 * Callback shapes for one command response and for processor state changes.
 */
namespace solrilin.locators.common.hardware
{
    public delegate void ResponseHandler(string response);
	
	public delegate void StatusChange(Processor nProc, DeviceState state);
}
