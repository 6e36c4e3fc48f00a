using System;
using System.Runtime.InteropServices;

namespace Common
{
    /// <summary>
    /// The Windows WAVEFORMATEXTENSIBLE layout (40 bytes), so an endpoint's format blob maps onto
    /// it field for field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WAVEFORMATEXTENSIBLE
    {
        public ushort wFormatTag;
        public ushort nChannels;
        public uint nSamplesPerSec;
        public uint nAvgBytesPerSec;
        public ushort nBlockAlign;
        public ushort wBitsPerSample;
        public ushort cbSize;
        public ushort wValidBitsPerSample;
        public uint dwChannelMask;
        public Guid SubFormat;
    }
}
