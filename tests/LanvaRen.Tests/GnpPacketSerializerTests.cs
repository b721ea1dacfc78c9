using System;
using Xunit;

namespace LanvaRen
{
    /// <summary>
    /// Tests of <see cref="GnpPacketSerializer" />.
    /// </summary>
    public class GnpPacketSerializerTests
    {
        private readonly GnpPacket packet = new GnpPacket()
        {
            DestinationAddress = 0x02,
            SourceAddress = 0x03,
            SequenceNumber = 0x04,
            Type = GnpPacket.PacketType.Write,
            Command = GnpCommands.CONFIG,
            Data = new byte[] { 0xAA, 0xBB },
        };

        /// <summary>
        /// Serialize writes the header and then the data.
        /// </summary>
        [Fact]
        public void SerializeWritesHeaderAndData()
        {
            // The fourth byte packs the type into the top two bits (Write is 2) and the length
            // into the low six bits: 5 header bytes plus 2 data bytes is 7, so the byte is 0x87.
            Assert.Equal(new byte[] { 0x02, 0x03, 0x04, (2 << 6) | 7, 0x13, 0xAA, 0xBB }, GnpPacketSerializer.Serialize(this.packet));
        }

        /// <summary>
        /// Serialize takes 58 data bytes and refuses destination 0 and 59 data bytes.
        /// </summary>
        [Fact]
        public void SerializeRefusesDestinationZeroAndTooMuchData()
        {
            // 5 header bytes plus 58 data bytes give 63, the largest packet. A default packet
            // passes because its destination is 1.
            Assert.Equal(63, GnpPacketSerializer.Serialize(new GnpPacket() { Data = new byte[GnpPacket.MAX_DATA_SIZE] }).Length);
            Assert.Throws<ArgumentOutOfRangeException>(() => GnpPacketSerializer.Serialize(new GnpPacket() { DestinationAddress = 0 }));
            Assert.Throws<ArgumentOutOfRangeException>(() => GnpPacketSerializer.Serialize(new GnpPacket() { Data = new byte[GnpPacket.MAX_DATA_SIZE + 1] }));
        }

        /// <summary>
        /// Deserialize reads a padded report by the length in its header.
        /// </summary>
        [Fact]
        public void DeserializeReadsPaddedReport()
        {
            // A zero-padded report of 63 bytes. The header length of 7 stops the padding from
            // being read as data.
            byte[] report = new byte[63];
            GnpPacketSerializer.Serialize(this.packet).CopyTo(report, 0);

            GnpPacket result = GnpPacketSerializer.Deserialize(report);

            Assert.Equal(0x02, result.DestinationAddress);
            Assert.Equal(0x03, result.SourceAddress);
            Assert.Equal(0x04, result.SequenceNumber);
            Assert.Equal(GnpPacket.PacketType.Write, result.Type);
            Assert.Equal(7, result.Length);
            Assert.Equal(GnpCommands.CONFIG, result.Command);
            Assert.Equal(new byte[] { 0xAA, 0xBB }, result.Data);
        }

        /// <summary>
        /// Deserialize gives null for fewer than 5 bytes.
        /// </summary>
        [Fact]
        public void DeserializeGivesNullForShortInput()
        {
            // 4 bytes give null rather than an exception.
            Assert.Null(GnpPacketSerializer.Deserialize(new byte[GnpPacket.HEADER_SIZE - 1]));
        }
    }
}
