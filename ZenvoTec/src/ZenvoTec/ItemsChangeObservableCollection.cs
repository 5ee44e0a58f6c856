using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ZenvoTec
{
    /// <summary>
    /// ItemsChangeObservableCollection Class. Inherits from ObservableCollection. Used to fire changed when items were changed
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="T:System.Collections.ObjectModel.ObservableCollection{T}" />
    public class ItemsChangeObservableCollection<T>
    : ObservableCollection<T>
    where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Items are subscribed as they enter and unsubscribed as they leave. Move keeps the same
        /// items and Reset comes only after ClearItems, so neither needs work here.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                   registerPropertyChanged(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    unRegisterPropertyChanged(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    unRegisterPropertyChanged(e.OldItems);
                   registerPropertyChanged(e.NewItems);
                    break;
                default: break;
            }
            base.OnCollectionChanged(e);
        }

        protected override void ClearItems()
        {
            // Must run before base.ClearItems, which empties the list and raises Reset without
            // passing the old items.
            unRegisterPropertyChanged(this);
            base.ClearItems();
        }

        private void registerPropertyChanged(IList items)
		{
            // Null items are skipped. An item added twice is subscribed twice and raises twice per
            // change until both copies are removed.
            foreach (INotifyPropertyChanged newItem in items)
            {
                if (null != newItem)
                {
                    newItem.PropertyChanged += item_PropertyChanged;
                }
            }
        }

        private void unRegisterPropertyChanged(IList items)
		{
            foreach (INotifyPropertyChanged newItem in items)
            {
                if (null != newItem)
                {
                    newItem.PropertyChanged -= item_PropertyChanged;
                }
            }
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Calls the base directly with a Reset that carries the property name; listeners can
            // cast the args to read PropertyName.
            base.OnCollectionChanged(new NotifyPropertyCollectionChangedEventArgs(e.PropertyName));
        }
    }

    /// <summary>
    /// NotifyPropertyCollectionChangedEventArgs Class. To throw a message when items in collection are changed
    /// </summary>
    /// <seealso cref="T:System.Collections.Specialized.NotifyCollectionChangedEventArgs" />
    public class NotifyPropertyCollectionChangedEventArgs : NotifyCollectionChangedEventArgs
    {
        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyPropertyCollectionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public NotifyPropertyCollectionChangedEventArgs(string propertyName)
            : base(NotifyCollectionChangedAction.Reset)
        {
            PropertyName = propertyName;
        }
    }
}
