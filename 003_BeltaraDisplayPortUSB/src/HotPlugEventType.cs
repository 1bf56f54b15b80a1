/*
 * Gives each hot plug event kind a byte code: plug, unplug, IRQ, overflow.
 */
namespace Beltara.DisplayPort.USB
{
    public enum HotPlugEventType :byte
    {
        HPD_PLUG = 0x00,
        HPD_UNPLUG  = 0x01,
        HPD_IRQ  = 0x02,
        HPD_OVERFLOW = 0x0F
    };
}
