using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Rennevio.Mobile.UI.Templating
{
    /// <summary>
    /// Observable container for item templates
    /// </summary>
    public class ObservableList : CollectionBase
    {
        /// <summary>
        /// List item changed event
        /// </summary>
        public event ListChangedEventHandler ItemsChanged;

        public ObservableList()
        {

        }

        /// <summary>
        /// Each item goes through Add, so an ItemsChanged event fires per item. No handler can be
        /// attached yet during construction.
        /// </summary>
        public ObservableList(IEnumerable enumerable) : this()
        {
            foreach (object item in enumerable)
                this.Add(item);
        }

        public object this[int index]
        {
            get
            {
                return base.List[index];
            }
            set
            {
                base.List[index] = value;
            }
        }

        /// <summary>
        /// Add an item to the template list collection
        /// </summary>
        /// <param name="newItem"></param>
        public void Add(object newItem)
        {
            base.List.Add(newItem);
        }

        #region CollectionBase override methods

        /// <summary>
        /// Trigger when an item is inserted
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            // The event fires after CollectionBase has completed the insert, so handlers see the
            // updated list.
            this.OnItemsChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        /// <summary>
        /// Trigger when an item is removed
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            this.OnItemsChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        /// <summary>
        /// Trigger when an item is replaced
        /// </summary>
        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            this.OnItemsChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        /// <summary>
        /// Trigger when the collection is cleared
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            // A clear is reported as a Reset with index 0.
            this.OnItemsChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
        }

        protected virtual void OnItemsChanged(ListChangedEventArgs e)
        {
            // Handlers are read from the field twice, so a handler removed on another thread
            // between the check and the call could cause a null reference.
            if (this.ItemsChanged != null)
                this.ItemsChanged(this, e);
        }

        #endregion
    }
}
