/*
 * Converts GNP packets to and from their wire form: a five-byte header of destination, source,
 * sequence, a byte packing type and total length, and command, followed by the data bytes.
 * Serialize rejects a zero destination or more than 58 data bytes. Deserialize returns null for
 * input shorter than the header and otherwise rebuilds the fields by unpacking the type-length
 * byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanvaRen
{
    /// <summary>
    /// LanvaRen packet serializer class.
    /// </summary>
    public static class GnpPacketSerializer
    {
        /// <summary>
        /// Serializes a GNP packet into a byte array.
        /// </summary>
        /// <param name="packet">GNP packet to serialize.</param>
        /// <returns>Byte array on success, otherwise null.</returns>
        public static byte[] Serialize(GnpPacket packet)
        {
            if (packet.DestinationAddress == 0)
            {
                throw new ArgumentOutOfRangeException("packet", "Destination address cannot be 0");
            }

            int dataLength = packet.Data == null ? 0 : packet.Data.Length;

            if (dataLength > GnpPacket.MAX_DATA_SIZE)
            {
                throw new ArgumentOutOfRangeException("packet", "Max. data size exceeded");
            }

            byte[] buffer = new byte[GnpPacket.HEADER_SIZE + dataLength];

            buffer[0] = packet.DestinationAddress;
            buffer[1] = packet.SourceAddress;
            buffer[2] = packet.SequenceNumber;
            // The low six bits hold the total length, which is at most 5 + 58 = 63 and so fits.
            // The top two bits hold the type. For example, Read with 3 data bytes gives 8 | (1 <<
            // 6) = 0x48.
            buffer[3] = (byte)((dataLength + GnpPacket.HEADER_SIZE) | ((int)packet.Type << 6));
            buffer[4] = packet.Command;

            if (packet.Data != null)
            {
                packet.Data.CopyTo(buffer, GnpPacket.HEADER_SIZE);
            }

            return buffer;
        }

        /// <summary>
        /// Deserializes a byte array into a GNP packet.
        /// </summary>
        /// <param name="input">Byte array to deserialize.</param>
        /// <returns>GNP packet on success, otherwise null.</returns>
        public static GnpPacket Deserialize(byte[] input)
        {
            if (input.Length < GnpPacket.HEADER_SIZE)
            {
                return null;
            }

            GnpPacket packet = new GnpPacket();

            packet.DestinationAddress = input[0];
            packet.SourceAddress = input[1];
            packet.SequenceNumber = input[2];
            packet.Command = input[4];

            byte typeLength = input[3];
            // Masking 0x48 this way gives Length 8, and the shift below gives type 1 (Read).
            packet.Length = (byte)(typeLength & 0x3F);

            // A declared length below the header size is clamped to zero, so no Data is created.
            var dataLength = Math.Max(packet.Length - GnpPacket.HEADER_SIZE, 0);

            packet.Type = (GnpPacket.PacketType)(typeLength >> 6);

            if (dataLength > 0)
            {
                packet.Data = new byte[dataLength];
                // Input shorter than the declared length copies only the bytes present and leaves
                // the rest of Data zero.
                var copyLength = Math.Min(dataLength, input.Length - GnpPacket.HEADER_SIZE);

                Array.ConstrainedCopy(input, GnpPacket.HEADER_SIZE, packet.Data, 0, copyLength);
            }

            return packet;
        }
    }
}
