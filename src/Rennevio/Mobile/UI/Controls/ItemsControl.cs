/*
 * Builds one child element for each entry in Items, using ItemTemplate or a default template, and
 * lays the children out with a stack layout. When Items is an ObservableList, its change
 * notifications keep Children index-aligned with the list. Adds and changes create elements from
 * the template at the same index, deletions remove them, and a Reset rebuilds everything.
 * Assigning Items unhooks the previous list and forces a Reset.
 */
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using Rennevio.Mobile.UI.Primitives;
using Rennevio.Mobile.UI.Templating;

namespace Rennevio.Mobile.UI.Controls
{
    public class ItemsControl : DrawingContainer
    {
        private IList _items;
        private IDataTemplate _itemTemplate;

        public ItemsControl(IDrawingHost host) : base(host)
        {
            // The initial list is observable, so items added to it later appear as children
            // without reassigning Items.
            this.Items = new ObservableList();
            this.LayoutEngine = new StackLayout();
        }

        public IList Items
        {
            get { return _items; }
            set
            {
                // The list being replaced stops raising events into this control.
                if (_items is ObservableList) ((ObservableList)_items).ItemsChanged -= Items_ItemsChanged;
                _items = value;

                if (_items is ObservableList) ((ObservableList)_items).ItemsChanged += Items_ItemsChanged;
                
                // A Reset rebuilds every child from the new list; a null list leaves no children.
                this.Items_ItemsChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
            }
        }

        public IDataTemplate ItemTemplate
        {
            get { return _itemTemplate; }
            set { _itemTemplate = value; }
        }
        
        /// <summary>
        /// Keeps Children index-aligned with Items. Change types not listed here, such as
        /// ItemMoved, are ignored.
        /// </summary>
        private void Items_ItemsChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // The new item is read back from Items at NewIndex, so the event must be
                    // raised after the list has changed.
                    var newElement = CreateTemplate(this.Items[e.NewIndex]);
                    this.Children.Insert(e.NewIndex, newElement);
                    break;
                case ListChangedType.ItemDeleted:
                    // For a deletion the removed position arrives in NewIndex.
                    this.Children.RemoveAt(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                    // A changed item gets a fresh element from the template instead of an update
                    // to the old one.
                    this.Children.RemoveAt(e.NewIndex);
                    this.Children.Insert(e.NewIndex, CreateTemplate(this.Items[e.NewIndex]));
                    break;
                case ListChangedType.Reset:
                    this.Children.Clear();
                    foreach (var item in this.Items ?? new object[0])
                    {
                        var element = CreateTemplate(item);
                        this.Children.Add(element);
                    }
                    break;
            }
        }

        private DrawingElement CreateTemplate(object dataItem)
        {
            var template = this.ItemTemplate;

            // Without an ItemTemplate each item gets a new DefaultDataTemplate, and every template
            // is given the host's DPI.
            if (template == null) template = new DefaultDataTemplate();

            return template.ApplyTemplate(dataItem, Host.Dpi);
        }
    }
}
