using System;

namespace LanvaRen
{
    /// <summary>
    /// LanvaRen commands.
    /// </summary>
    public static class GnpCommands
    {
        /// <summary>
        /// Ident command.
        /// </summary>
        public const byte IDENT = 0x02;

        /// <summary>
        /// DFU command.
        /// </summary>
        public const byte DFU = 0x07;

        /// <summary>
        /// Device command.
        /// </summary>
        public const byte DEVICE = 0x0D;

        /// <summary>
        /// FWU command.
        /// </summary>
        public const byte FWU = 0x0F;

        /// <summary>
        /// Status command.
        /// </summary>
        public const byte STATUS = 0x12;

        /// <summary>
        /// Config command.
        /// </summary>
        public const byte CONFIG = 0x13;

        /// <summary>
        /// GNP Event packet when a device is attached.
        /// </summary>
        public static readonly GnpPacket GnpDeviceAttachEvent = new GnpPacket()
        {
            Command = GnpCommands.DEVICE,
            Type = GnpPacket.PacketType.Event,
            Data = new byte[]
            {
                0x01,
                0x05,
                0x00,
            },
        };

        /// <summary>
        /// GNP Event packet when a device is detached.
        /// </summary>
        public static readonly GnpPacket GnpDeviceDetachEvent = new GnpPacket()
        {
            Command = GnpCommands.DEVICE,
            Type = GnpPacket.PacketType.Event,
            Data = new byte[]
            {
                0x02,
                0x05,
                0x00,
            },
        };

        /// <summary>
        /// GNP Ident Name packet.
        /// </summary>
        public static readonly GnpPacket GnpIdentName = new GnpPacket()
        {
            Command = GnpCommands.IDENT,
            Type = GnpPacket.PacketType.Read,
            Data = new byte[]
            {
                0x00,
            },
        };

        /// <summary>
        /// GNP Ident Id packet.
        /// </summary>
        public static readonly GnpPacket GnpIdentId = new GnpPacket()
        {
            Command = GnpCommands.IDENT,
            Type = GnpPacket.PacketType.Read,
            Data = new byte[]
            {
                0x01,
            },
        };

        /// <summary>
        /// GNP Ident Type packet.
        /// </summary>
        public static readonly GnpPacket GnpIdentType = new GnpPacket()
        {
            Command = GnpCommands.IDENT,
            Type = GnpPacket.PacketType.Read,
            Data = new byte[]
            {
                0x02,
            },
        };

        /// <summary>
        /// GNP Ident Version packet.
        /// </summary>
        public static readonly GnpPacket GnpIdentVersion = new GnpPacket()
        {
            Command = GnpCommands.IDENT,
            Type = GnpPacket.PacketType.Read,
            Data = new byte[]
            {
                0x03,
            },
        };

        /// <summary>
        /// GNP Ident Audio Name packet.
        /// </summary>
        public static readonly GnpPacket GnpIdentAudioName = new GnpPacket()
        {
            Command = GnpCommands.IDENT,
            Type = GnpPacket.PacketType.Read,
            Data = new byte[]
            {
                0x15,
            },
        };
    }
}
