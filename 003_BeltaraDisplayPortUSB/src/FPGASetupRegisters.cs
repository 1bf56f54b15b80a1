/*
 * Names the FPGA setup registers by byte index, 0 through 13 and then 128, so a register can be
 * passed as one byte.
 */
using System;

namespace Beltara.DisplayPort.USB
{
    public enum FPGASetupRegisters : byte
    {
        Version = (byte)0,
        AuxTest = (byte)1,
        SoftReset = (byte)2,
        BiasControl = (byte)3,
        TestControl = (byte)4,
        AUXState = (byte)5,
        HPDControl = (byte)6,
        HPDIrq = (byte)7,

        LED = (byte)8,
        AuxTrainingBits = (byte)9,
        AuxSyncBits = (byte)10,
        SinkBiasTestInvert = (byte)11,
        Notify = (byte)12,
        HpdState = (byte)13,

        /// <summary>
        /// Sits apart from the 0 to 13 block, at the value with only the top bit set.
        /// </summary>
        SinkTestDiag = (byte)128,
    };
}
