/*
 * Declares a callback type that takes one Processor and returns nothing.
 */
using solrilin.locators.common.hardware;

namespace solrilin.locators.lightning.hardware
{
    public delegate void SegmentStatusChange(Processor processor);
}
