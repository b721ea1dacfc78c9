namespace LanvaRen
{
    /// <summary>
    /// LanvaRen NACK error codes.
    /// </summary>
    public enum NackSubcommand : int
    {
        /// <summary>
        /// No GNP error code.
        /// </summary>
        GNP_NACK_NO_ERROR_CODE = 0,

        /// <summary>
        /// Bad state.
        /// </summary>
        GNP_NACK_BAD_STATE = 0xF3,

        /// <summary>
        /// Transmit failed.
        /// </summary>
        GNP_NACK_TRANSMIT_FAILED = 0xF4,

        /// <summary>
        /// Illegal address.
        /// </summary>
        GNP_NACK_ILLEGAL_ADDR = 0xF5,

        /// <summary>
        /// Unknown command.
        /// </summary>
        GNP_NACK_UNKNOWN_CMD = 0xF6,

        /// <summary>
        /// File not found.
        /// </summary>
        GNP_NACK_FILE_NOT_FOUND = 0xF7,

        /// <summary>
        /// Internal firmware error.
        /// </summary>
        GNP_NACK_INTERNAL_ERROR = 0xF8,

        /// <summary>
        /// Firmware reply error.
        /// </summary>
        GNP_NACK_REPLY_ERROR = 0xF9,

        /// <summary>
        /// Illegal parameter.
        /// </summary>
        GNP_NACK_ILLEGAL_PARAM = 0xFA,

        /// <summary>
        /// Received event out of sequence.
        /// </summary>
        GNP_NACK_OUT_OF_SEQUENCE = 0xFB,

        /// <summary>
        /// No more space available.
        /// </summary>
        GNP_NACK_NO_SPACE = 0xFC,

        /// <summary>
        /// Access denied.
        /// </summary>
        GNP_NACK_ACCESS_DENIED = 0xFD,

        /// <summary>
        /// No more data available.
        /// </summary>
        GNP_NACK_NO_MORE_DATA = 0xFE,

        /// <summary>
        /// Unknown sub-command.
        /// </summary>
        GNP_NACK_UNKNOWN_SUB_CMD = 0xFF,
    }
}
