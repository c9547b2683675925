/*
 * Event data carrying the selected drawing element, set once at construction and read-only to
 * handlers.
 */
using System;

namespace Rennevio.Mobile.UI
{
    public class SelectedElementEventArgs : EventArgs
    {
        public SelectedElementEventArgs(DrawingElement selectedElement)
        {
            this.SelectedElement = selectedElement;
        }

        public DrawingElement SelectedElement { get; private set; }
    }
}
