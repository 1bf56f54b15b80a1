namespace Beltara.DisplayPort.USB
{
    /// <summary>
    /// 8b/10b encoded, meant to be analogous to the LIO protocol analysis error types.
    /// </summary>
    public enum AUXErrorType : byte
    {
        /// <summary>
        /// Zero means no error, so default(AUXErrorType) reads as none.
        /// </summary>
        AUX_ERROR_NONE = 0,
        AUX_ERROR_SYNC_HHLL_NO_2ND_H=0x01,
        AUX_ERROR_SYNC_HHLL_NO_1ST_L=0x02,
        AUX_ERROR_SYNC_HHLL_NO_2ND_L=0x03,
        AUX_ERROR_SYNC_NOT_FOLLOWED_BY_STOP_OR_DATA=0x04,
        AUX_ERROR_DATA_FOLLOWED_BY_L=0x05,
        AUX_ERROR_DATA_NOT_8_BITS_GOT_H=0x06,
        AUX_ERROR_DATA_NOT_8_BITS_GOT_L=0x07,
        /// <summary>
        /// The stop codes 0x08 to 0x0A mirror the sync codes 0x01 to 0x03, offset by 7.
        /// </summary>
        AUX_ERROR_STOP_HHLL_NO_2ND_H=0x08,
        AUX_ERROR_STOP_HHLL_NO_1ST_L=0x09,
        AUX_ERROR_STOP_HHLL_NO_2ND_L=0x0A,
        AUX_ERROR_SYNC_NOT_16_0S=0x0B,
        AUX_ERROR_SYNC_0S_FOLLOWED_BY_L_OR_1=0x0C
    };
}
