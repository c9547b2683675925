/*
 * Exposes ItemsControl's template-per-item, stack-laid list under a separate type and adds no
 * members.
 */
using Rennevio.Mobile.UI.Primitives;

namespace Rennevio.Mobile.UI.Controls
{
    public class ListControl : ItemsControl
    {
        public ListControl(IDrawingHost host) : base(host)
        {
        }
    }
}
