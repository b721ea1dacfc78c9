using System;

namespace LanvaRen
{
    /// <summary>
    /// LanvaRen NACK exception.
    /// </summary>
    public class GnpNackException : ApplicationException
    {
        /// <summary>
        /// NACK code.
        /// </summary>
        public NackSubcommand NackCode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GnpNackException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="nackCode">NACK code value.</param>
        public GnpNackException(string message, NackSubcommand nackCode)
            : base(message)
        {
            // Kept so callers can branch on the reason; GNP_NACK_NO_ERROR_CODE (0) stands for a
            // NACK that carries no specific code.
            this.NackCode = nackCode;
        }
    }
}
