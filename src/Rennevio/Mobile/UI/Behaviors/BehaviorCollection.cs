/*
 * Keeps the list of behaviors for one drawing element, calling OnAttached after each insert and
 * OnDettached before each removal.
 */
using System.Collections.ObjectModel;
using Rennevio.Mobile.UI.Behaviors;

namespace Rennevio.Mobile.UI.Behaviors
{
    public class BehaviorCollection : Collection<IBehavior>
    {
        private DrawingElement _parent;

        public BehaviorCollection(DrawingElement parent)
        {
            _parent = parent;
        }

        protected override void InsertItem(int index, IBehavior item)
        {
            base.InsertItem(index, item);
            item.OnAttached(_parent);
        }

        protected override void RemoveItem(int index)
        {
            var item = Items[index];
            // Detaching runs while the item is still in the list, before it is removed.
            item.OnDettached(_parent);
            base.RemoveItem(index);
        }
    }
}
