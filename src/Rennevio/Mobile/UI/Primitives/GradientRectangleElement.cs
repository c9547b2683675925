/*
 * Fills an axis-aligned rectangle element with a two-colour linear gradient, black to white
 * top-to-bottom by default. It maps its corners through the context transforms and fills from
 * transformed corner 0 to corner 2.
 */
using System.Drawing;
using Microsoft.Drawing;

namespace Rennevio.Mobile.UI.Primitives
{
    public class GradientRectangleElement : RectangleElement
    {
        #region Constructor

        public GradientRectangleElement()
        {
            this.FillDirection = FillDirection.TopToBottom;
            this.StartColor = Color.Black;
            this.EndColor = Color.White;
        }

        #endregion

        #region Public Properties

        public Color StartColor { get; set; }

        public Color EndColor { get; set; }

        public FillDirection FillDirection { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returning false makes the context skip the Angle rotation for this element, so the Angle
        /// does not rotate the gradient fill.
        /// </summary>
        public override bool SupportsRotation
        {
            get { return false; }
        }
        
        #endregion

        #region Public Methods

        protected override void OnRender(GraphicsContext context)
        {
            Point[] points = GeneratePoints();
            points = context.TransformedPoints(points);

            context.Graphics.FillGradientRectangle(
                new Rectangle(points[0].X, points[0].Y, points[2].X - points[0].X, points[2].Y - points[0].Y),
                this.StartColor, 
                this.EndColor, 
                this.FillDirection);
        }
        
        #endregion
    }
}
