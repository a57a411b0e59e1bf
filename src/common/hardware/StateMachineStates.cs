/*
 * Named stages of a processor state machine; unknown is value zero.
 */
namespace solrilin.locators.common.hardware
{
	public enum StateMachineStates
    {
        unknown = 0,
        stopped,
        initialize,
        init_port,
        idle,
        waitForOK
    };
}
