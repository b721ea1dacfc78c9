using System;

namespace LanvaRen
{
    /// <summary>
    /// LanvaRen Packet.
    /// </summary>
    public class GnpPacket
    {
        /// <summary>
        /// GNP packet header size.
        /// </summary>
        public const int HEADER_SIZE = 5;

        /// <summary>
        /// Max. length of data.
        /// </summary>
        public const int MAX_DATA_SIZE = 58;

        /// <summary>
        /// GNP packet destination address.
        /// </summary>
        public byte DestinationAddress
        {
            get
            {
                return this.destAddr;
            }

            // Any byte is accepted here; 0 is only refused later by GnpPacketSerializer.Serialize.
            set
            {
                this.destAddr = value;
            }
        }

        /// <summary>
        /// GNP packet source address.
        /// </summary>
        public byte SourceAddress { get; set; }

        /// <summary>
        /// GNP packet type.
        /// </summary>
        public PacketType Type { get; set; }

        /// <summary>
        /// GNP packet length.
        /// </summary>
        public byte Length { get; set; }

        /// <summary>
        /// GNP packet sequence number.
        /// </summary>
        public byte SequenceNumber { get; set; }

        /// <summary>
        /// GNP packet command.
        /// </summary>
        public byte Command { get; set; }

        /// <summary>
        /// GNP packet data.
        /// </summary>
        public byte[] Data { get; set; }

        public override string ToString()
        {
            // Data[0] is shown as the subcommand only when data exists; null or empty data uses
            // the shorter format.
            if (this.Data != null && this.Data.Length > 0)
            {
                // Only the first data byte is printed; the rest of the payload never appears.
                return string.Format("Cmd: 0x{0:X02}, Subcmd: 0x{1:X02}, DstAddr: {2}, SrcAddr: {3}, Type: {4}", this.Command, this.Data[0], this.DestinationAddress, this.SourceAddress, this.Type);
            }

            return string.Format("Cmd: 0x{0:X02}, DstAddr: {1}, SrcAddr: {2}, Type: {3}", this.Command, this.DestinationAddress, this.SourceAddress, this.Type);
        }

        /// <summary>
        /// Defaults to 1 because Serialize rejects destination 0, so a packet built without setting
        /// an address still serializes.
        /// </summary>
        private byte destAddr = 0x01;

        /// <summary>
        /// GNP packet types.
        /// </summary>
        public enum PacketType : int
        {
            /// <summary>
            /// Event packet.
            /// </summary>
            Event = 0,

            /// <summary>
            /// Read packet.
            /// </summary>
            Read = 1,

            /// <summary>
            /// Write packet.
            /// </summary>
            Write = 2,

            /// <summary>
            /// Reply packet.
            /// </summary>
            Reply = 3,
        }
    }
}
