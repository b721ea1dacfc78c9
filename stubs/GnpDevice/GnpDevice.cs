// Stand-in for a GNP device on a HID link, since none is attached to these machines: a plain
// stand-in, not the device. It answers IDENT reads with the texts it was given, leaves every other
// packet unanswered, and hands on the events it is told to send.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace LanvaRen
{
    /// <summary>
    /// Stand-in for the GNP device at the far end of a LanvaRen stream.
    /// </summary>
    public class GnpDevice : Stream
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GnpDevice" /> class with its ident texts.
        /// </summary>
        /// <param name="name">Device name.</param>
        /// <param name="id">Device id.</param>
        /// <param name="type">Device type.</param>
        /// <param name="version">Device version.</param>
        /// <param name="audioName">Device audio name.</param>
        public GnpDevice(string name, string id, string type, string version, string audioName)
        {
            this.identTexts = new Dictionary<byte, string>()
            {
                { 0x00, name },
                { 0x01, id },
                { 0x02, type },
                { 0x03, version },
                { 0x15, audioName },
            };
        }

        /// <inheritdoc />
        public override bool CanRead => true;

        /// <inheritdoc />
        public override bool CanSeek => false;

        /// <inheritdoc />
        public override bool CanWrite => true;

        /// <inheritdoc />
        public override long Length => throw new NotSupportedException();

        /// <inheritdoc />
        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Queues a packet, such as an event, for the host to read.
        /// </summary>
        /// <param name="packet">GNP packet to be sent to the host.</param>
        public void SendPacket(GnpPacket packet)
        {
            this.packets.Add(GnpPacketSerializer.Serialize(packet));
        }

        /// <summary>
        /// Blocks until a packet is queued and returns it; returns 0 once the stream is disposed.
        /// </summary>
        /// <inheritdoc />
        public override int Read(byte[] buffer, int offset, int count)
        {
            byte[] packet;

            if (!this.packets.TryTake(out packet, Timeout.Infinite))
            {
                return 0;
            }

            count = Math.Min(count, packet.Length);
            Array.Copy(packet, 0, buffer, offset, count);
            return count;
        }

        /// <summary>
        /// Takes a packet from the host and answers it when it is an IDENT read.
        /// </summary>
        /// <inheritdoc />
        public override void Write(byte[] buffer, int offset, int count)
        {
            byte[] bytes = new byte[count];
            Array.Copy(buffer, offset, bytes, 0, count);
            GnpPacket request = GnpPacketSerializer.Deserialize(bytes);
            string text;

            if (request.Type == GnpPacket.PacketType.Read && request.Command == GnpCommands.IDENT
                && request.Data != null && this.identTexts.TryGetValue(request.Data[0], out text))
            {
                byte[] data = new byte[text.Length + 1];
                data[0] = request.Data[0];
                Encoding.ASCII.GetBytes(text, 0, text.Length, data, 1);
                this.SendPacket(new GnpPacket()
                {
                    SequenceNumber = request.SequenceNumber,
                    Command = request.Command,
                    Type = GnpPacket.PacketType.Reply,
                    Data = data,
                });
            }
        }

        /// <inheritdoc />
        public override void Flush()
        {
        }

        /// <inheritdoc />
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            this.packets.CompleteAdding();
            base.Dispose(disposing);
        }

        private readonly Dictionary<byte, string> identTexts;

        private readonly BlockingCollection<byte[]> packets = new BlockingCollection<byte[]>();
    }
}
