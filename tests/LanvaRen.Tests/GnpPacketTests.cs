using Xunit;

namespace LanvaRen
{
    /// <summary>
    /// Tests of <see cref="GnpPacket" />.
    /// </summary>
    public class GnpPacketTests
    {
        /// <summary>
        /// ToString names the subcommand only when there is data.
        /// </summary>
        [Fact]
        public void ToStringDescribesPacketWithAndWithoutData()
        {
            GnpPacket packet = new GnpPacket() { Command = GnpCommands.IDENT, Type = GnpPacket.PacketType.Read, Data = new byte[] { 0x15 } };
            // By default the destination is 1 and the source is 0. The subcommand printed is
            // Data[0].
            Assert.Equal("Cmd: 0x02, Subcmd: 0x15, DstAddr: 1, SrcAddr: 0, Type: Read", packet.ToString());

            // With no data, the Subcmd part is left out.
            packet.Data = null;
            Assert.Equal("Cmd: 0x02, DstAddr: 1, SrcAddr: 0, Type: Read", packet.ToString());
        }
    }
}
