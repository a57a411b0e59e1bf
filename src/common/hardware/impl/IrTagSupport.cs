/*
 * IR tag series values Series1 = 1 and Series2 = 2; no member is zero.
 */
namespace solrilin.locators.common.hardware.impl
{
    public enum IrTagSupport
    {
        Series1 = 1,
        Series2 = 2
    }
}
