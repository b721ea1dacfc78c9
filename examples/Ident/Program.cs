/*
 * Queries a device's ident texts and prints each answer, then sends a status read that goes
 * unanswered and shows "no reply" after the timeout. Finally, it has the device push an attach
 * event and waits for the handler to report it.
 */
using System;
using System.Threading;

namespace LanvaRen
{
    /// <summary>
    /// Example: reads a device's ident texts, waits for a reply that does not come and receives an event.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the example against the device stand-in.
        /// </summary>
        /// <param name="args">The device name.</param>
        public static void Main(string[] args)
        {
            GnpDevice device = new GnpDevice(args[0], "0x0042", "Headset", "1.0.0", args[0] + " Audio");

            using (LanvaRenInstance lanvaRen = new LanvaRenInstance(device))
            using (ManualResetEventSlim received = new ManualResetEventSlim())
            {
                GnpPacket[] requests = { GnpCommands.GnpIdentName, GnpCommands.GnpIdentId, GnpCommands.GnpIdentType, GnpCommands.GnpIdentVersion, GnpCommands.GnpIdentAudioName };

                foreach (GnpPacket request in requests)
                {
                    GnpPacket reply = lanvaRen.SendLanvaRenPacketAndWaitForResponse(request);
                    // Offset 1 skips the subcommand byte the device echoes at the start of its
                    // reply data, and false reads to the end without trailing zeros.
                    Console.WriteLine("{0} -> {1}", request, GnpDataSerializer.DeserializeAsciiString(reply.Data, 1, false));
                }

                GnpPacket status = new GnpPacket() { Command = GnpCommands.STATUS, Type = GnpPacket.PacketType.Read };
                // The device answers only IDENT reads, so this waits the full ResponseTimeout
                // (1000 ms by default) and gets null.
                Console.WriteLine("{0} -> {1}", status, lanvaRen.SendLanvaRenPacketAndWaitForResponse(status)?.ToString() ?? "no reply");

                // The handler is attached before the event is queued; an event read with no
                // subscriber is dropped.
                lanvaRen.LanvaRenEventPacketReceived += (sender, e) =>
                {
                    Console.WriteLine("Event: {0}", e.Packet);
                    received.Set();
                };
                device.SendPacket(GnpCommands.GnpDeviceAttachEvent);
                // The wait is bounded so Main still ends, and disposal closes the stream, if the
                // event never arrives.
                received.Wait(lanvaRen.ResponseTimeout);
            }
        }
    }
}
