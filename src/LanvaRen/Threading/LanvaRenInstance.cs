using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace LanvaRen
{
    /// <summary>
    /// LanvaRen instance: exchanges GNP packets with a device over a stream.
    /// </summary>
    public class LanvaRenInstance : ILanvaRen
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LanvaRenInstance" /> class and starts reading packets from the device.
        /// </summary>
        /// <param name="stream">Stream connected to the device; each read returns one packet, possibly padded.</param>
        public LanvaRenInstance(Stream stream)
        {
            this.stream = stream;
            // Background, so a stream that never ends does not keep the process alive. Packets
            // read before a handler is attached raise no event and are lost.
            new Thread(this.ReadPackets) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Event triggered when a GNP packet is received that no one waits for.
        /// </summary>
        public event EventHandler<LanvaRenPacketInputEventArgs> LanvaRenEventPacketReceived;

        /// <summary>
        /// Timeout for packet response (millisecond).
        /// </summary>
        public int ResponseTimeout { get; set; } = 1000;

        /// <summary>
        /// Sends a GNP packet to the device, stamped with the next sequence number.
        /// </summary>
        /// <param name="packet">GNP packet to be sent.</param>
        public void SendLanvaRenPacket(GnpPacket packet)
        {
            this.Write(packet, this.NextSequenceNumber());
        }

        /// <summary>
        /// Sends a GNP packet to the device and waits for the reply with the same sequence number.
        /// </summary>
        /// <param name="packet">GNP packet to be sent.</param>
        /// <returns>Received GNP response packet, null on timeout.</returns>
        public GnpPacket SendLanvaRenPacketAndWaitForResponse(GnpPacket packet)
        {
            return this.SendLanvaRenPacketAndWaitForResponse(packet, this.ResponseTimeout);
        }

        /// <summary>
        /// Sends a GNP packet to the device and waits for the reply with the same sequence number.
        /// </summary>
        /// <param name="packet">GNP packet to be sent.</param>
        /// <param name="responseTimeoutMs">Timeout value to wait (millisecond).</param>
        /// <returns>Received GNP response packet, null on timeout.</returns>
        public GnpPacket SendLanvaRenPacketAndWaitForResponse(GnpPacket packet, int responseTimeoutMs)
        {
            // The waiter is registered before the write, so a reply that is read before Wait
            // starts still finds it.
            byte sequenceNumber = this.NextSequenceNumber();
            TaskCompletionSource<GnpPacket> response = new TaskCompletionSource<GnpPacket>();
            this.responses[sequenceNumber] = response;

            try
            {
                this.Write(packet, sequenceNumber);
                // A timeout of 0 returns at once, and -1 waits without limit.
                return response.Task.Wait(responseTimeoutMs) ? response.Task.Result : null;
            }
            finally
            {
                // Removed even on timeout, so a reply that arrives later finds no waiter and is
                // raised as an event instead.
                this.responses.TryRemove(sequenceNumber, out response);
            }
        }

        /// <summary>
        /// Closes the stream, which ends the reader thread.
        /// </summary>
        public void Dispose()
        {
            this.stream.Dispose();
        }

        private byte NextSequenceNumber()
        {
            // The cast wraps, so the numbers run 1 to 255 and then 0. A request that reuses a
            // number still pending replaces that waiter.
            return (byte)Interlocked.Increment(ref this.sequenceNumber);
        }

        private void Write(GnpPacket packet, byte sequenceNumber)
        {
            // The lock keeps stamping and writing together. It also stamps the caller's packet
            // object itself, so afterwards its SequenceNumber holds the number that was used.
            lock (this.writeLock)
            {
                packet.SequenceNumber = sequenceNumber;
                byte[] buffer = GnpPacketSerializer.Serialize(packet);
                this.stream.Write(buffer, 0, buffer.Length);
            }
        }

        private void ReadPackets()
        {
            // Each read is one packet. 64 bytes hold the largest serialized packet, which is 5
            // header bytes plus 58 data bytes, 63 in all.
            byte[] buffer = new byte[64];

            try
            {
                int count;

                // A read of 0 means end of stream and ends the loop.
                while ((count = this.stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // The copy holds only the bytes read, because the buffer is reused for the
                    // next read.
                    byte[] report = new byte[count];
                    Array.Copy(buffer, report, count);
                    GnpPacket packet = GnpPacketSerializer.Deserialize(report);

                    // Input shorter than the header gives null and is skipped.
                    if (packet == null)
                    {
                        continue;
                    }

                    TaskCompletionSource<GnpPacket> response;

                    // Only a Reply with a pending waiter completes a request. Everything else,
                    // including late replies, goes to the event.
                    if (packet.Type == GnpPacket.PacketType.Reply && this.responses.TryRemove(packet.SequenceNumber, out response))
                    {
                        response.TrySetResult(packet);
                    }
                    else
                    {
                        // The handler runs on the reader thread, so a slow handler delays every
                        // later reply.
                        this.LanvaRenEventPacketReceived?.Invoke(this, new LanvaRenPacketInputEventArgs() { Packet = packet });
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The stream was closed by Dispose.
            }
        }

        private readonly Stream stream;

        private readonly object writeLock = new object();

        private readonly ConcurrentDictionary<byte, TaskCompletionSource<GnpPacket>> responses = new ConcurrentDictionary<byte, TaskCompletionSource<GnpPacket>>();

        private int sequenceNumber;
    }
}
