/*
 * Draws a right-pointing arrow at the right edge of a button bar, after the base bar has rendered.
 * The arrow is sized for the display's DPI and can be hidden with ShowRightArrow.
 */
using System.Drawing;

namespace Rennevio.Mobile.UI.Controls
{
    /// <summary>
    /// Typical navigation button bar with right arrow
    /// </summary>
    public class NavigationButtonBar : ButtonBar
    {
        /// <summary>
        /// Static brush and pen, shared by every instance of the bar.
        /// </summary>
        private static Brush _arrowBrush = new SolidBrush(Color.LightGray);
        private static Pen _arrowPen = new Pen(Color.Gray);

        public NavigationButtonBar(IDrawingHost host) : base(host)
        {
            this.ShowRightArrow = true;
        }

        public bool ShowRightArrow { get; set; }

        /// <summary>
        /// Render the base button bar and right arrow
        /// </summary>
        /// <param name="context"></param>
        protected override void OnRender(GraphicsContext context)
        {
            base.OnRender(context);

            // Each size is 12 pixels at 96 DPI, scaled to the device. At 192 DPI each becomes
            // (int)(12 * 192 / 96) = 24 pixels.
            int arrowWidth = (int)(12f * context.Graphics.DpiX / 96f);
            int margin = (int)(12f * context.Graphics.DpiX / 96f);
            int arrowHalfHeight = (int)(12f * context.Graphics.DpiY / 96f);
            // The triangle is built in element coordinates. Its tip sits arrowWidth from the right
            // edge at mid-height, and its base lies margin further left, inset arrowHalfHeight
            // from the top and bottom.
            Point[] points = new Point[]
            {
                new Point(this.Size.Width - arrowWidth - margin, arrowHalfHeight),
                new Point(this.Size.Width - arrowWidth, this.Size.Height / 2),
                new Point(this.Size.Width - arrowWidth - margin , this.Size.Height - arrowHalfHeight)
            };

            // The points are mapped through the context so the arrow is placed in the same space
            // as the bar.
            points = context.TransformedPoints(points);

            if (this.ShowRightArrow == true)
            {
                context.Graphics.FillPolygon(_arrowBrush, points);
                context.Graphics.DrawPolygon(_arrowPen, points);
            }
        }
    }
}
