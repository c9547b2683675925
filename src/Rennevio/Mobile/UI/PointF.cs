/*
 * Mutable pair of float X and Y values, separate from System.Drawing.PointF; the constructor
 * chains to this() so the auto-properties can be assigned.
 */
namespace Rennevio.Mobile.UI
{
    /// <summary>
    /// Simple floating point location
    /// </summary>
    public struct PointF
    {
        public PointF(float x, float y)
            : this()
        {
            this.X = x;
            this.Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }
}
