/*
 * A container with no behavior beyond the base.
 */
namespace Rennevio.Mobile.UI.Primitives
{
    public class DrawingPanel : DrawingContainer
    {   
        public DrawingPanel(IDrawingHost host) : base(host)
        {

        }
    }
}
