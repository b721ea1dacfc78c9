using System;

namespace LanvaRen
{
    /// <summary>
    /// LanvaRen instance interface.
    /// </summary>
    public interface ILanvaRen : IDisposable
    {
        /// <summary>
        /// Event triggered when a GNP packet is received.
        /// </summary>
        event EventHandler<LanvaRenPacketInputEventArgs> LanvaRenEventPacketReceived;

        /// <summary>
        /// Timeout for packet response.
        /// </summary>
        int ResponseTimeout { get; set; }

        /// <summary>
        /// Sends a GNP packet to the host.
        /// </summary>
        /// <param name="packet">GNP packet to be sent.</param>
        void SendLanvaRenPacket(GnpPacket packet);

        /// <summary>
        /// Sends a GNP packet to the host and waits for the GNP packet response to be received (waits for response packet with same sequence).
        /// </summary>
        /// <param name="packet">LanvaRen packet to be sent.</param>
        /// <returns>Received GNP response packet, null on timeout.</returns>
        GnpPacket SendLanvaRenPacketAndWaitForResponse(GnpPacket packet);

        /// <summary>
        /// Sends a GNP packet to the host and waits for the GNP packet response to be received (waits for response packet with same sequence).
        /// </summary>
        /// <param name="packet">GNP packet to be sent.</param>
        /// <param name="responseTimeoutMs">Timeout value to wait (millisecond).</param>
        /// <returns>Received GNP response packet, null on timeout.</returns>
        GnpPacket SendLanvaRenPacketAndWaitForResponse(GnpPacket packet, int responseTimeoutMs);
    }
}
