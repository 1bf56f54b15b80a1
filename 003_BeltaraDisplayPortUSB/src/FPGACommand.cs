using System.Linq;

namespace Beltara.DisplayPort.USB
{
    /// <summary>
    /// Each write code is its read code with bit 0x40 set: 0x10 and 0x50, 0x20 and 0x60, 0x30 and
    /// 0x70.
    /// </summary>
    public enum FPGACommand : byte
    {
        FPGA_READ_CMD                   = 0x00,    // read fpga
        FPGA_WRITE_CMD                  = 0x40,    // write fpga

        AUX_READ_BUS                    = 0x10,    // read AUX interface
        /// <summary>
        /// The continuous form adds 0x08 to the plain form, so 0x10 becomes 0x18 and 0x50 becomes
        /// 0x58.
        /// </summary>
        AUX_READ_BUS_CONT               = 0x18,    // read AUX interface with contiuous read

        AUX_WRITE_BUS                   = 0x50,    // write AUX interface
        AUX_WRITE_BUS_CONT              = 0x58,    // write AUX interface with continuous write
        AUX_READ_SINK_MEM               = 0x20,    // read EDID from i2c.A0
		AUX_WRITE_SINK_MEM              = 0x60,    // write memory on i2c.A0

        // interrupt messages
        SINK_READ_NOTIFY_INT            = 0x30,   // Interrupt to notify reading Data from Dongle's I2C_0xA0 memory
        SINK_WRITE_NOTIFY_INT           = 0x70,    // Interrupt to notify done of the writting Data to Dongle's I2C_0xA0 memory
		
		I2C_READ_NOTIFY_INT             = 0x36,   // Interrupt to notify reading  Data from Dongle's I2C memory
        I2C_WRITE_NOTIFY_INT            = 0x76,   // Interrupt to notify done of the writting Data to Dongle's I2C memory
		
		/// <summary>
		/// The middle-of-transaction form also adds 0x08: 0x36 becomes 0x3E and 0x76 becomes 0x7E.
		/// </summary>
		I2C_READ_MOT_NOTIFY_INT         = 0x3E,   // Interrupt to notify reading Data from Dongle's I2C memory, Middle-of-transaction version
        I2C_WRITE_MOT_NOTIFY_INT        = 0x7E,    // Interrupt to notify done of the writting Data to Dongle's I2C memory, Middle-of-transaction version

        AUX_BUS_ERROR_INT               = 0x37,  // Interrupt to notify the AUX bus error

        SET_USB_IO                      = 0x81,  // Set USB out bits
        SEND_CFG_DATA                   = 0x82,

        /// <summary>
        /// REQ_USB_IO and REPORT_USB_IO are the same value 0xC1. A switch can hold only one of
        /// them, and ToString may print either name.
        /// </summary>
        REQ_USB_IO                      = 0xC1,  // Request USB in bits
        REPORT_USB_IO                   = 0xC1,   // Interrupt : USB in bits

        HOTPLUG_DETECT_INT              = 0x17,   // Interrupt:  HPD event
    };
}
