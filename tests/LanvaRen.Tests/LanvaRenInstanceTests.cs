using System.Threading;
using Xunit;

namespace LanvaRen
{
    /// <summary>
    /// Tests of <see cref="LanvaRenInstance" /> over the device stand-in.
    /// </summary>
    public class LanvaRenInstanceTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets a fresh device, and
        /// disposing it in one test does not affect another.
        /// </summary>
        private readonly GnpDevice device = new GnpDevice("Studio Headset", "0x0042", "Headset", "1.2.3", "Studio Audio");

        /// <summary>
        /// Two requests in a row each get their own reply, with the sequence number stamped on each.
        /// </summary>
        [Fact]
        public void RequestsGetTheirOwnReplies()
        {
            using (LanvaRenInstance lanvaRen = new LanvaRenInstance(this.device))
            {
                GnpPacket name = lanvaRen.SendLanvaRenPacketAndWaitForResponse(GnpCommands.GnpIdentName);
                GnpPacket version = lanvaRen.SendLanvaRenPacketAndWaitForResponse(GnpCommands.GnpIdentVersion);

                Assert.Equal(GnpPacket.PacketType.Reply, name.Type);
                // GnpIdentName is the same object that Write stamped, so this checks that the
                // reply carries the number that was sent.
                Assert.Equal(GnpCommands.GnpIdentName.SequenceNumber, name.SequenceNumber);
                Assert.Equal(GnpCommands.GnpIdentVersion.SequenceNumber, version.SequenceNumber);
                // Each send takes the next number, so the two replies cannot be confused.
                Assert.NotEqual(name.SequenceNumber, version.SequenceNumber);
                Assert.Equal("Studio Headset", GnpDataSerializer.DeserializeAsciiString(name.Data, 1, false));
                Assert.Equal("1.2.3", GnpDataSerializer.DeserializeAsciiString(version.Data, 1, false));
            }
        }

        /// <summary>
        /// A request the device does not answer gives null after the given timeout.
        /// </summary>
        [Fact]
        public void UnansweredRequestGivesNull()
        {
            using (LanvaRenInstance lanvaRen = new LanvaRenInstance(this.device))
            {
                GnpPacket status = new GnpPacket() { Command = GnpCommands.STATUS, Type = GnpPacket.PacketType.Read };

                // The device never answers STATUS. 100 ms keeps the test short compared with the
                // 1000 ms default.
                Assert.Null(lanvaRen.SendLanvaRenPacketAndWaitForResponse(status, 100));
            }
        }

        /// <summary>
        /// An event sent by the device reaches LanvaRenEventPacketReceived.
        /// </summary>
        [Fact]
        public void EventReachesHandler()
        {
            using (LanvaRenInstance lanvaRen = new LanvaRenInstance(this.device))
            using (ManualResetEventSlim received = new ManualResetEventSlim())
            {
                GnpPacket packet = null;
                // Attached before the device sends. An event with no handler is dropped.
                lanvaRen.LanvaRenEventPacketReceived += (sender, e) =>
                {
                    packet = e.Packet;
                    received.Set();
                };

                this.device.SendPacket(GnpCommands.GnpDeviceAttachEvent);

                // The limit makes a missing event fail the test instead of hanging it. The packet
                // is read only after the handler has called Set.
                Assert.True(received.Wait(5000));
                Assert.Equal(GnpPacket.PacketType.Event, packet.Type);
                Assert.Equal(GnpCommands.DEVICE, packet.Command);
                Assert.Equal(GnpCommands.GnpDeviceAttachEvent.Data, packet.Data);
            }
        }
    }
}
