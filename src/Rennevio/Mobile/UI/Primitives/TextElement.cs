using System.Linq;
using System.Drawing;
using Rennevio.Mobile.UI.Transforms;

namespace Rennevio.Mobile.UI.Primitives
{
    /// <summary>
    /// Render text on the screen
    /// </summary>
    public class TextElement : RectangleElement
    {
        /// <summary>
        /// Default foreground colour
        /// </summary>
        public static readonly Brush DefaultForeground = new SolidBrush(Color.Black);

        /// <summary>
        /// Default text font
        /// </summary>
        public static readonly Font DefaultFont = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular);

        /// <summary>
        /// Backing store for text
        /// </summary>
        private string _text;

        /// <summary>
        /// Backing store for foreground colour
        /// </summary>
        private Brush _foreground;

        /// <summary>
        /// Backing store for font
        /// </summary>
        private Font _font;

        /// <summary>
        /// Constructor
        /// </summary>
        public TextElement()
        {
            this.Foreground = TextElement.DefaultForeground;
            this.Background = null;
            this.Stroke = null;
            this.Font = TextElement.DefaultFont;
        }

        /// <summary>
        /// Get or set the text to render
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
        /// Get or set the foreground colour for the text
        /// </summary>
        public Brush Foreground
        {
            get
            {
                return _foreground;
            }
            set
            {
                _foreground = value;
            }
        }

        /// <summary>
        /// Get or set the text font
        /// </summary>
        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }

        /// <summary>
        /// Render the text onto the display
        /// </summary>
        /// <param name="context"></param>
        protected override void OnRender(GraphicsContext context)
        {
            base.OnRender(context);
            Point[] points = this.GeneratePoints();
            Point[] area = context.TransformedPoints(points);
            // Only the first rotate transform with a non-zero angle is used to pick the font
            // rotation.
            RotateTransform rotate = this.Transforms.OfType<RotateTransform>().FirstOrDefault(t => t.Angle != 0.0F);

            // The font is created rotated to match the element. With a rotate transform the angle
            // is 360 minus its angle; otherwise the element's own Angle is used. The angle is
            // truncated to whole degrees.
            using (Font font = DrawingSupport.CreateRotatedFont(context.Graphics, this.Font.Name, this.Font.Size, (int)(rotate == null ? this.Angle : (360.0F - rotate.Angle))))
            {
                // The measured width is used to centre the text horizontally inside the
                // transformed area.
                SizeF size = context.Graphics.MeasureString(this.Text, font);
                // Width comes from corners 0 and 2 of the transformed area, which assumes
                // GeneratePoints puts opposite corners at those indices.
                int width = area[2].X - area[0].X;

                // Text is drawn 4 pixels below the top edge and is not centred vertically.
                context.Graphics.DrawString(this.Text, font, this.Foreground, area[0].X + width / 2 - size.Width / 2.0F, area[0].Y + 4);
            }
        }
    }
}
