// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms: only the LogFont members and
// enum values that DrawingSupport.CreateRotatedFont sets. The values are those of the GDI LOGFONT
// constants they are named after.
namespace Microsoft.WindowsCE.Forms
{
    /// <summary>
    /// The fields of a GDI LOGFONT that describe a font to create.
    /// </summary>
    public class LogFont
    {
        public int Height;
        public int Escapement;
        public int Orientation;
        public LogFontCharSet CharSet;
        public LogFontPrecision OutPrecision;
        public LogFontClipPrecision ClipPrecision;
        public LogFontQuality Quality;
        public byte PitchAndFamily;
        public string FaceName;
    }

    public enum LogFontCharSet : byte
    {
        Default = 1
    }

    public enum LogFontPrecision : byte
    {
        Default = 0
    }

    public enum LogFontClipPrecision : byte
    {
        Default = 0
    }

    public enum LogFontQuality : byte
    {
        ClearType = 5
    }
}
