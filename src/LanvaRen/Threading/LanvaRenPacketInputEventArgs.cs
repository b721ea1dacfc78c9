using System;

namespace LanvaRen
{
    /// <summary>
    /// LanvaRen packet input event parameters.
    /// </summary>
    public class LanvaRenPacketInputEventArgs : EventArgs
    {
        /// <summary>
        /// Received GNP packet.
        /// </summary>
        public GnpPacket Packet { get; set; }
    }
}
