using System.Drawing;
using Rennevio.Mobile.UI.Primitives;
using Microsoft.Drawing;

namespace Rennevio.Mobile.UI.Controls
{
    /// <summary>
    /// Glass effect button with support for text label embossing
    /// </summary>
    public class GlassButton : RectangleElement
    {
        /// <summary>
        /// Backing store for text
        /// </summary>
        private string _text;
        
        /// <summary>
        /// Backing store for button font
        /// </summary>
        private Font _font;

        /// <summary>
        /// Backing store for text foreground
        /// </summary>
        private Brush _foreground;

        /// <summary>
        /// Constructor, setup font and foreground colour defaults
        /// </summary>
        public GlassButton()
        {
            this.Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular);
            this.Foreground = new SolidBrush(Color.White);
        }

        /// <summary>
        /// Get or set the button text
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        /// <summary>
        /// Get or set the label font
        /// </summary>
        public Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
            }
        }

        /// <summary>
        /// Gets or set the text label foreground colour
        /// </summary>
        public Brush Foreground
        {
            get { return _foreground; }
            set { _foreground = value; }
        }

        /// <summary>
        /// Render the border, glass and text using the layout provided by the RectangleElement class
        /// </summary>
        /// <param name="context"></param>
        protected override void OnRender(GraphicsContext context)
        {
            Point[] points = this.GeneratePoints();
            points = context.TransformedPoints(points);

            // Corners 0 and 2 are treated as top-left and bottom-right, so this assumes the
            // transforms do not rotate or flip the rectangle.
            Rectangle rectangle = new Rectangle(points[0].X, points[0].Y, points[2].X - points[0].X, points[2].Y - points[0].Y);

            // Protect against resizing too small
            if (rectangle.Width <= 2 || rectangle.Height <= 2)
                return;

            // The glass is drawn first so the text, highlight and border paint over it.
            GlassButton.DrawGlass(context, points, 240, GlassTheme.DarkGlass);

            // Write the text
            SizeF textSize = context.Graphics.MeasureString(this.Text, this.Font);
            // The text is centred both ways in the button using its measured size.
            context.Graphics.DrawString(this.Text, this.Font, this.Foreground, new RectangleF(rectangle.X + (rectangle.Width / 2) - (textSize.Width / 2),
                                                                                       rectangle.Top + (rectangle.Height / 2) - (textSize.Height / 2), textSize.Width, textSize.Height));


            // Draw highlight and border
            using (Brush highlight = new SolidBrush(Color.FromArgb(133, 133, 133)))
                context.Graphics.FillRectangle(highlight, rectangle.X, rectangle.Y, rectangle.Width, 2);
            using (Pen black = new Pen(Color.Black))
                context.Graphics.DrawRectangle(black, rectangle);
            // Shrinking by one pixel draws the gray inner border just inside the black outer one.
            rectangle.Inflate(-1, -1);
            using (Pen gray = new Pen(Color.Gray))
                context.Graphics.DrawRectangle(gray, rectangle);
        }

        /// <summary>
        /// Render two gradient fills encapsulated by the specified rect in order to create a glass effect
        /// </summary>
        /// <param name="context"></param>
        /// <param name="points"></param>
        /// <param name="glassTheme"></param>
        public static void DrawGlass(GraphicsContext context, Point[] points, byte opacity, GlassTheme glassTheme)
        {
            // The top third and the remaining two thirds get separate gradients to make the glass
            // split. Integer division means a height of 10 gives 3 on top and 6 below.
            Rectangle rTop = new Rectangle(points[0].X, points[0].Y, points[2].X - points[0].X, (points[2].Y - points[0].Y) / 3);
            Rectangle rBottom = new Rectangle(points[0].X, rTop.Bottom, points[2].X - points[0].X, ((points[2].Y - points[0].Y) / 3) * 2);

            // Tiny rectangles are skipped, which avoids creating empty gradient bitmaps.
            if (rTop.Height <= 1 || rTop.Width <= 1)
                return;

            // Draw top gradient
            Bitmap backTop;
            switch (glassTheme)
            {
                case GlassTheme.DarkGlass:
                    // The gradient is built at origin 0,0 and then blended at the target position.
                    backTop = GraphicsExtension.GetGradientRectangle(new Rectangle(0, 0, rTop.Width, rTop.Height), Color.FromArgb(76, 76, 76), Color.FromArgb(47, 47, 47), FillDirection.TopToBottom);
                    break;
                case GlassTheme.LightGlass:
                // Any theme other than DarkGlass uses the light colours.
                default:
                    backTop = GraphicsExtension.GetGradientRectangle(new Rectangle(0, 0, rTop.Width, rTop.Height), Color.FromArgb(255, 255, 255), Color.FromArgb(239, 239, 239), FillDirection.TopToBottom);
                    break;
            }

            // Fill parent graphics
            context.Graphics.DrawAlpha(backTop, opacity, rTop.X, rTop.Y);

            Bitmap backBottom;
            switch (glassTheme)
            {
                case GlassTheme.DarkGlass:
                    backBottom = GraphicsExtension.GetGradientRectangle(new Rectangle(0, 0, rBottom.Width, rBottom.Height), Color.FromArgb(29, 29, 29), Color.FromArgb(34, 34, 34), FillDirection.TopToBottom);
                    break;
                case GlassTheme.LightGlass:
                default:
                    backBottom = GraphicsExtension.GetGradientRectangle(new Rectangle(0, 0, rBottom.Width, rBottom.Height), Color.FromArgb(221, 221, 221), Color.FromArgb(173, 173, 173), FillDirection.TopToBottom);
                    break;
            }

            // Fill parent graphics
            context.Graphics.DrawAlpha(backBottom, opacity, rBottom.X, rBottom.Y);

            // Both temporary bitmaps are disposed after use. They are not disposed if a draw
            // throws.
            backTop.Dispose();
            backBottom.Dispose();
        }

        protected override void OnResize()
        {
            base.OnResize();

            // Adjust font to text size
            if (this.Font != null)
                this.Font.Dispose();

            // Font size follows the button height; a 50-pixel button gets a 10-point font.
            float fontSize = this.Size.Height / 5.0f;
            this.Font = new Font(FontFamily.GenericSansSerif, fontSize, FontStyle.Regular);
        }
    }
}
