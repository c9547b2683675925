/*
 * Shows any data item as its text in an element 40 by 30 at 96 dpi, scaled to the device: 80 by 60
 * at 192 dpi.
 */
using System.Drawing;
using Rennevio.Mobile.UI.Primitives;

namespace Rennevio.Mobile.UI.Templating
{
    public class DefaultDataTemplate : IDataTemplate
    {
        public DrawingElement ApplyTemplate(object dataItem, Dpi dpi)
        {
            return new TextElement
            {
                Size = new Size(40 * dpi.X / 96,  30  * dpi.Y/ 96) ,
                Text = dataItem.ToString()
            };
        }
    }
}
