using System;

namespace LanvaRen
{
    /// <summary>
    /// GNP Data serializer class.
    /// </summary>
    public static class GnpDataSerializer
    {
        /// <summary>
        /// Deserializes an ASCII string from a data buffer.
        /// </summary>
        /// <param name="data">Data buffer to deserialize.</param>
        /// <param name="dataStartIndex">Index to start deserialization from.</param>
        /// <param name="firstByteIsLength">Indicates if first byte in buffer is length.</param>
        /// <returns>String if deserialization was success, otherwise string.Empty.</returns>
        public static string DeserializeAsciiString(byte[] data, int dataStartIndex, bool firstByteIsLength)
        {
            string ret = string.Empty;

            // A null buffer, or a start index at or past its end, returns string.Empty without
            // throwing.
            if (data != null && data.Length > dataStartIndex)
            {
                int len;

                if (firstByteIsLength)
                {
                    // The prefix byte gives 0 to 255; a value larger than the bytes after it fails
                    // the check below and yields string.Empty.
                    len = data[dataStartIndex];
                }
                else
                {
                    // Calculate length of string.
                    len = data.Length - dataStartIndex;

                    // Calculate length of string by right-truncating trailing zero characters.
                    for (int i = data.Length - 1; i >= dataStartIndex && data[i] == 0; i--)
                    {
                        // Trailing zero padding is dropped, e.g. {0x41, 0x42, 0x00, 0x00} from
                        // index 0 gives length 2 and "AB"; an all-zero tail gives length 0 and
                        // string.Empty.
                        len--;
                    }
                }

                // Check if data is valid.
                if (len > 0 && len <= data.Length - dataStartIndex - (firstByteIsLength ? 1 : 0))
                {
                    // Create a buffer.
                    byte[] buffer = new byte[len];

                    // The check above already reserved the prefix byte: with 6 bytes, start 0 and
                    // prefix 5, 5 <= 5 passes.
                    if (firstByteIsLength)
                    {
                        // Increment index by one to exclude length byte.
                        dataStartIndex++;
                    }

                    // Copy data from LanvaRen packet to buffer.
                    Array.Copy(data, dataStartIndex, buffer, 0, len);

                    // Assemble string from buffer.
                    ret = System.Text.Encoding.ASCII.GetString(buffer);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deserializes a UTF8 string from a data buffer.
        /// </summary>
        /// <param name="data">Data buffer to deserialize.</param>
        /// <param name="dataStartIndex">Index to start deserialization from.</param>
        /// <param name="firstByteIsLength">Indicates if first byte in buffer is length.</param>
        /// <returns>String if deserialization was success, otherwise string.Empty.</returns>
        public static string DeserializeUtf8String(byte[] data, int dataStartIndex, bool firstByteIsLength)
        {
            string ret = string.Empty;

            if (data != null && data.Length > dataStartIndex)
            {
                int len;

                if (firstByteIsLength)
                {
                    len = data[dataStartIndex];
                }
                else
                {
                    // Unlike the ASCII variant, trailing zero bytes are not trimmed and decode as
                    // '\0' characters.
                    len = data.Length - dataStartIndex;
                }

                // Check if data is valid.
                if (len > 0 && len <= data.Length - dataStartIndex - (firstByteIsLength ? 1 : 0))
                {
                    // Create a buffer.
                    byte[] buffer = new byte[len];

                    if (firstByteIsLength)
                    {
                        // Increment index by one to exclude length byte.
                        dataStartIndex++;
                    }

                    // Copy data from LanvaRen packet to buffer.
                    Array.Copy(data, dataStartIndex, buffer, 0, len);

                    // Assemble string from buffer.
                    ret = System.Text.Encoding.UTF8.GetString(buffer);
                }
            }

            return ret;
        }
    }
}
