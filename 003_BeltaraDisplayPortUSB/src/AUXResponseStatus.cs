using System.Linq;

namespace Beltara.DisplayPort.USB
{
    /// <summary>
    /// Response status from an AUX request, as specified in the DisplayPort standard.
    /// </summary>
    public enum AUXResponseStatus : byte
    {
        /// <summary>
        /// ACK is zero, so an unset default(AUXResponseStatus) reads as ACK.
        /// </summary>
        AUX_ACK = 0x0,
        AUX_NACK = 0x1,
        AUX_DEFER = 0x2,
        /// <summary>
        /// ERROR and TIMEOUT sit at 0xE and 0xF, apart from the codes 0 to 2.
        /// </summary>
        AUX_ERROR = 0xE,
        AUX_TIMEOUT = 0xF
    };
}
