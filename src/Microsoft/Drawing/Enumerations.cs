namespace Microsoft.Drawing
{
    /// <summary>
    /// The next three enums fill the fields of the GDI BLENDFUNCTION structure passed to
    /// AlphaBlend.
    /// </summary>
    public enum BlendFlags : byte
    {
        Zero = 0
    }

    public enum AlphaFormat : byte
    {
        /// <summary>
        /// Tells AlphaBlend to use the source's per-pixel alpha.
        /// </summary>
        AC_SRC_ALPHA = 1
    }

    public enum BlendOperation : byte
    {
        AC_SRC_OVER = 0,
    }

    /// <summary>
    /// Pixel format of an imaging bitmap.
    /// </summary>
    public enum PixelFormatID
    {
    }

    public enum InterpolationHint
    {
        InterpolationHintDefault = 0,
        InterpolationHintNearestNeighbor = 1,
        InterpolationHintBilinear = 2,
        InterpolationHintAveraging = 3,
        InterpolationHintBicubic = 4,
    }

    /// <summary>
    /// A constant alpha applied to the whole source, from 0 to 255.
    /// </summary>
    public enum SourceConstantAlpha : byte
    {
        Transparent = 0,
        Opaque = 255
    }

    /// <summary>
    /// Tells the imaging factory how to free a buffer an image was created from.
    /// </summary>
    public enum BufferDisposalFlag
    {
        BufferDisposalFlagNone = 0,
        BufferDisposalFlagGlobalFree = 1,
        BufferDisposalFlagCoTaskMemFree = 2,
        BufferDisposalFlagUnmapView = 3
    }

    public enum FillDirection
    {
        LeftToRight = 0,
        TopToBottom = 1
    }

    /// <summary>
    /// GDI raster-operation codes for BitBlt. The values are fixed by GDI and must not change.
    /// </summary>
    public enum TernaryRasterOperations : uint
    {
        SRCCOPY = 0xCC0020, /* dest = source                   */
        SRCPAINT = 0xEE0086, /* dest = source OR dest           */
        SRCAND = 0x8800C6, /* dest = source AND dest          */
        SRCINVERT = 0x660046, /* dest = source XOR dest          */
        SRCERASE = 0x440328, /* dest = source AND (NOT dest )   */
        NOTSRCCOPY = 0x330008, /* dest = (NOT source)             */
        NOTSRCERASE = 0x1100A6, /* dest = (NOT src) AND (NOT dest) */
        MERGECOPY = 0xC000CA, /* dest = (source AND pattern)     */
        MERGEPAINT = 0xBB0226, /* dest = (NOT source) OR dest     */
        PATCOPY = 0xF00021, /* dest = pattern                  */
        PATPAINT = 0xFB0A09, /* dest = DPSnoo                   */
        PATINVERT = 0x5A0049, /* dest = pattern XOR dest         */
        DSTINVERT = 0x550009, /* dest = (NOT dest)               */
        BLACKNESS = 0x000042, /* dest = BLACK                    */
        WHITENESS = 0xFF0062, /* dest = WHITE                    */
    }
}
