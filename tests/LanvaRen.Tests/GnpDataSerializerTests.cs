using System.Text;
using Xunit;

namespace LanvaRen
{
    /// <summary>
    /// Tests of <see cref="GnpDataSerializer" />.
    /// </summary>
    public class GnpDataSerializerTests
    {
        /// <summary>
        /// ASCII reads a length-prefixed text, or the text to the end without trailing zeros.
        /// </summary>
        [Fact]
        public void DeserializeAsciiStringReadsPrefixedOrZeroTrimmedText()
        {
            // The length byte 3 limits the text to three bytes, so 0x64 is left out.
            Assert.Equal("abc", GnpDataSerializer.DeserializeAsciiString(new byte[] { 0x00, 3, 0x61, 0x62, 0x63, 0x64 }, 1, true));
            // Without a prefix the text runs to the end, minus the trailing zeros.
            Assert.Equal("ab", GnpDataSerializer.DeserializeAsciiString(new byte[] { 0x00, 0x61, 0x62, 0, 0 }, 1, false));
        }

        /// <summary>
        /// A length byte larger than the data gives string.Empty.
        /// </summary>
        [Fact]
        public void DeserializeAsciiStringGivesEmptyForTooLargeLength()
        {
            // The length asks for 4 bytes but only 3 remain, which gives empty rather than an
            // exception.
            Assert.Equal(string.Empty, GnpDataSerializer.DeserializeAsciiString(new byte[] { 0x00, 4, 0x61, 0x62, 0x63 }, 1, true));
        }

        /// <summary>
        /// UTF-8 reads a non-ASCII text to the end.
        /// </summary>
        [Fact]
        public void DeserializeUtf8StringReadsNonAsciiText()
        {
            // ü and ß take two bytes each, so these 5 characters encode as 7 bytes.
            byte[] text = Encoding.UTF8.GetBytes("Grüße");
            byte[] data = new byte[text.Length + 1];
            text.CopyTo(data, 1);

            Assert.Equal("Grüße", GnpDataSerializer.DeserializeUtf8String(data, 1, false));
        }
    }
}
