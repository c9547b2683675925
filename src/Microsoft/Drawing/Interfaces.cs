/*
 * Declares COM interfaces, imported by GUID, through which managed code queries, draws and locks
 * the pixels of native images. Every method carries PreserveSig, so it returns the native status
 * code as a uint instead of throwing, and callers must check that value themselves. The interfaces
 * derive only from IUnknown, so the runtime calls each member by its slot in declaration order,
 * and members must not be reordered or removed.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Microsoft.Drawing
{
    [ComImport, ComVisible(true), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown),
    Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E")]
    public interface IImage
    {

        [PreserveSig()]
        uint GetPhysicalDimension([Out] out Size size);
        [PreserveSig()]
        uint GetImageInfo([Out] out ImageInfo info);
        [PreserveSig()]
        uint SetImageFlags(uint flags);
        /// <summary>
        /// dstRect is passed by ref because the native method takes a pointer to the rectangle.
        /// </summary>
        [PreserveSig()]
        uint Draw(IntPtr hdc,
                  ref Rectangle dstRect,
                  IntPtr NULL);
        [PreserveSig()]
        uint PushIntoSink();
        [PreserveSig()]
        uint GetThumbnail(uint thumbWidth,
                         uint thumbHeight,
                         [Out, MarshalAs(UnmanagedType.Interface)]
                      out IImage thumbImage);
    }

    /// <summary>
    /// The imaging factory that ImagingFactory.GetImaging creates.
    /// </summary>
    [ComImport, ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E")]
    public interface IImagingFactory
    {
    }

    [ComImport, ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("327ABDAA-072B-11D3-9D7B-0000F81EF32E")]
    public interface IBitmapImage
    {
        [PreserveSig()]
        uint GetSize(out Size size);
        [PreserveSig()]
        uint GetPixelFormatID(out PixelFormatID pixelFormat);
        /// <summary>
        /// The BitmapData filled in here is the structure UnlockBits later takes back by reference.
        /// </summary>
        [PreserveSig()]
        uint LockBits(ref Rectangle rect,
                      uint flags,
                      PixelFormatID pixelFormat,
                      out BitmapData lockedBitmapData);
        [PreserveSig()]
        uint UnlockBits(ref BitmapData lockedBitmapData);
        [PreserveSig()]
        uint GetPalette();
        [PreserveSig()]
        uint SetPalette();
    }
}
