/*
 * Plain structs that mirror the native blend, locked-bitmap and image-info records passed to the
 * imaging interfaces; their field order and types define that layout, so they must not change.
 */
using System;

namespace Microsoft.Drawing
{
    public struct BlendFunction
    {
        /// <summary>
        /// The only blend operation: the source is placed over the destination.
        /// </summary>
        public const byte AC_SRC_OVER = (byte)BlendOperation.AC_SRC_OVER;

        public byte BlendOp;
        public byte BlendFlags;
        public byte SourceConstantAlpha;
        public byte AlphaFormat;
    }

    public struct BitmapData
    {
        public uint Width;
        public uint Height;
        public int Stride;
        public PixelFormatID PixelFormat;
        public IntPtr Scan0;
        public IntPtr Reserved;
    }

    public struct ImageInfo
    {
        /// <summary>
        /// These four uints together hold one 128-bit GUID, split into parts.
        /// </summary>
        public uint GuidPart1;
        public uint GuidPart2;
        public uint GuidPart3;
        public uint GuidPart4;
        public PixelFormatID pixelFormat;
        public uint Width;
        public uint Height;
        public uint TileWidth;
        public uint TileHeight;
        public double Xdpi;
        public double Ydpi;
        public uint Flags;
    }
}
