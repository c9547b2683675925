/*
 * Geometry helpers used by drawing elements: point-in-polygon tests for float and integer
 * vertices, distance and angle between points, degree and radian conversion, a font sized from a
 * Graphics object's vertical DPI, and reading DPI from a Graphics or a Control. Dpi and Padding
 * are small mutable value types. Dpi reports its X to Y ratio, and Padding sums opposite sides
 * into Width and Height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace Rennevio.Mobile.UI
{
    /// <summary>
    /// Provides a set of helper methods related to drawing and spatial calculations.
    /// </summary>
    public static class DrawingSupport
    {
        /// <summary>
        /// Determines whether the point lies within the specified polygon. This uses the ray-casting algorithm.
        /// </summary>
        /// <param name="vertices">The vertices of the polygon to check.</param>
        /// <param name="point">The point to check for inclusion within the polygon.</param>
        /// <returns>True if the point is within the polygon, otherwise false.</returns>
        public static bool PolygonContains(PointF[] vertices, PointF point)
        {
            if (vertices == null) throw new ArgumentNullException("vertices");

            var inside = false;
            // j trails i by one, so each pass tests the edge from vertex j to vertex i, starting
            // with the closing edge from the last vertex to the first. The half-open Y test counts
            // a vertex shared by two edges only once. It also admits only edges whose ends differ
            // in Y, so the division never divides by zero. Example: for the square
            // (0,0),(10,0),(10,10),(0,10) and the point (5,5), the edges at x=10 and x=0 span y=5.
            // Only 5 < 10 holds, so there is one toggle and the point is inside. An empty array
            // returns false.
            for (int i = 0, j = vertices.Length - 1; i < vertices.Length; j = i++)
            {
                if (
                    ((vertices[i].Y <= point.Y && point.Y < vertices[j].Y) || (vertices[j].Y <= point.Y && point.Y < vertices[i].Y))
                    && point.X < (vertices[j].X - vertices[i].X) * (point.Y - vertices[i].Y) / (vertices[j].Y - vertices[i].Y) + vertices[i].X) inside = !inside;
            }

            return inside;
        }

        public static bool PolygonContains(Point[] vertices, Point point)
        {
            if (vertices == null) throw new ArgumentNullException("vertices");

            var inside = false;
            for (int i = 0, j = vertices.Length - 1; i < vertices.Length; j = i++)
            {
                // The same test in integers. The crossing X comes from integer division, which
                // truncates, so points within a unit of an edge can be classified differently from
                // the float version.
                if (
                    ((vertices[i].Y <= point.Y && point.Y < vertices[j].Y) || (vertices[j].Y <= point.Y && point.Y < vertices[i].Y))
                    && point.X < (vertices[j].X - vertices[i].X) * (point.Y - vertices[i].Y) / (vertices[j].Y - vertices[i].Y) + vertices[i].X) inside = !inside;
            }

            return inside;
        }
        public static float DistanceBetweenPoints(Point point1, Point point2)
        {
            // Straight-line distance: (0,0) to (3,4) gives 5.
            return (float) Math.Sqrt(Math.Pow(point1.X - point2.X, 2) + Math.Pow(point1.Y - point2.Y, 2));
        }

        public static float AngleBetweenPoints(Point point1, Point point2)
        {
            float deltaX = point2.X - point1.X;
            float deltaY = point2.Y - point1.Y;

            // Atan covers only -90 to 90 degrees, so points to the left get 180 added, which gives
            // a range of -90 to 270. A zero deltaX divides to infinity and yields ±90, and
            // identical points give NaN. Example: deltaX -1 and deltaY -1 give atan(1) = 45, plus
            // 180 = 225.
            var angle = RadToDeg(Math.Atan(deltaY/deltaX));

            if (deltaX < 0) angle += 180;

            return (float)angle;
        }
        
        public static double RadToDeg(double rad)
        {
            return (rad/Math.PI) * 180.0;
        }

        public static double DegToRad(double deg)
        {
            return (deg / 180.0)* Math.PI;
        }

        public static Font CreateRotatedFont(Graphics g, string fontname, float emSize, int angleInDegrees)
        {
            LogFont logFont = new LogFont();
            // A negative LOGFONT height denotes character height. The em size is scaled by 1.37
            // and by the DPI relative to 96: emSize 10 at 192 DPI gives 27.4, stored as -27.
            logFont.Height = -(int) ((emSize * 1.37) * g.DpiY/96.0);
            // Escapement is in tenths of a degree, so 90 degrees becomes 900. Orientation is set
            // to match it.
            logFont.Escapement = angleInDegrees * 10;
            logFont.Orientation = logFont.Escapement;
            logFont.FaceName = fontname;
            logFont.CharSet = LogFontCharSet.Default;
            logFont.OutPrecision = LogFontPrecision.Default;
            logFont.ClipPrecision = LogFontClipPrecision.Default;
            logFont.Quality = LogFontQuality.ClearType;
            logFont.PitchAndFamily = 0;
            
            // The Font is built from the face name and the pixel height. Negating the stored
            // height gives 27 for the example above.
            return new Font(logFont.FaceName, -logFont.Height, GraphicsUnit.Pixel);
        }

        public static Dpi GetDpi(Graphics graphics)
        {
            // Fractional DPI values are truncated to int.
            return new Dpi((int) graphics.DpiX, (int) graphics.DpiY);
        }

        public static Dpi GetDpi(Control control)
        {
            // The temporary Graphics is disposed once the DPI has been read.
            using (var graphics = control.CreateGraphics())
            {
                return new Dpi((int) graphics.DpiX, (int) graphics.DpiY);
            }
        }
    }

    public struct Dpi
    {
        private int _dpiX;
        private int _dpiY;
        
        public Dpi(int dpiX, int dpiY)
        {
            _dpiX = dpiX;
            _dpiY = dpiY;
        }

        public int X
        {
            get { return _dpiX; }
            set { _dpiX = value; }
        }

        public int Y
        {
            get { return _dpiY; }
            set { _dpiY = value; }
        }

        public float AspectRatio
        {
            // Float division: 192 over 96 gives 2, and a Y of 0 gives infinity or NaN.
            get { return (float) X/Y; }
        }
    }

    public struct Padding
    {
        private int _left;
        private int _right;
        private int _top;
        private int _bottom;

        public Padding(int all)
        {
            this._left = all;
            this._top = all;
            this._right = all;
            this._bottom = all;
        }

        /// <summary>
        /// The horizontal value fills left and right, and the vertical value fills top and bottom.
        /// </summary>
        public Padding(int horizontal, int vertical)
        {
            this._left = horizontal;
            this._right = horizontal;
            this._top = vertical;
            this._bottom = vertical;
        }

        public Padding(int left, int top, int right, int bottom)
        {
            this._left = left;
            this._top = top;
            this._right = right;
            this._bottom = bottom;
        }
        
        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public int Top
        {
            get { return _top; }
            set { _top = value;}
        }

        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }

        public int Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        /// <summary>
        /// Width and Height are the total padding on each axis: Padding(4, 2) gives a Width of 8
        /// and a Height of 4.
        /// </summary>
        public int Width
        {
            get { return Left + Right; }
        }

        public int Height
        {
            get { return Top + Bottom; }
        }
    }
}
