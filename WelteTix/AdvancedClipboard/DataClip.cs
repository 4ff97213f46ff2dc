using System;

namespace AdvancedClipboard
{
    // One clipboard format with its raw bytes
    public class DataClip
    {
        public DataClip(uint format, string formatName, byte[] buffer)
        {
            Format = format;
            FormatName = formatName;
            Buffer = buffer;
        }

        public uint Format { get; set; }
        public string FormatName { get; set; }
        public byte[] Buffer { get; set; }

        public UIntPtr Size
        {
            get { return new UIntPtr((uint)Buffer.Length); }
        }
    }
}
