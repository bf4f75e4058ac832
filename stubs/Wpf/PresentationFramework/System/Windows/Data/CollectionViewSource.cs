// Stands in for WPF's System.Windows.Data.CollectionViewSource and CollectionView under Mono,
// for the tests: the default view of a collection goes over the collection as it is; with no
// sorting, filtering or grouping, refreshing it has nothing to redo.
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace System.Windows.Data
{
    public class CollectionViewSource
    {
        private static readonly ConditionalWeakTable<object, CollectionView> DefaultViews = new ConditionalWeakTable<object, CollectionView>();

        public static ICollectionView GetDefaultView(object source)
        {
            if (!(source is IEnumerable collection))
            {
                return null;
            }

            return DefaultViews.GetValue(source, x => new CollectionView(collection));
        }
    }

    public class CollectionView : ICollectionView
    {
        public CollectionView(IEnumerable collection)
        {
            SourceCollection = collection;
        }

        public IEnumerable SourceCollection { get; }

        public CultureInfo Culture { get; set; }

        /// <summary>
        /// A filter set here is stored but never applied to enumeration or Contains, and CanFilter
        /// stays false.
        /// </summary>
        public Predicate<object> Filter { get; set; }

        public bool CanFilter => false;

        public SortDescriptionCollection SortDescriptions { get; } = new SortDescriptionCollection();

        public bool CanSort => false;

        public bool CanGroup => false;

        public Collections.ObjectModel.ObservableCollection<GroupDescription> GroupDescriptions => null;

        public Collections.ObjectModel.ReadOnlyObservableCollection<object> Groups => null;

        public bool IsEmpty => !SourceCollection.GetEnumerator().MoveNext();

        /// <summary>
        /// Currency never moves in this stub: the current item stays null at position -1 and every
        /// MoveCurrentTo call answers false, unlike WPF, whose default view starts on the first
        /// item of a non-empty collection.
        /// </summary>
        public object CurrentItem => null;

        public int CurrentPosition => -1;

        public bool IsCurrentAfterLast => false;

        public bool IsCurrentBeforeFirst => true;

        public event EventHandler CurrentChanged;

        public event CurrentChangingEventHandler CurrentChanging;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool Contains(object item)
        {
            foreach (var x in SourceCollection)
            {
                if (Equals(x, item))
                {
                    return true;
                }
            }

            return false;
        }

        public void Refresh()
        {
        }

        public IDisposable DeferRefresh()
        {
            return new Deferral();
        }

        public bool MoveCurrentToFirst() => false;

        public bool MoveCurrentToLast() => false;

        public bool MoveCurrentToNext() => false;

        public bool MoveCurrentToPrevious() => false;

        public bool MoveCurrentTo(object item) => false;

        public bool MoveCurrentToPosition(int position) => false;

        public IEnumerator GetEnumerator()
        {
            return SourceCollection.GetEnumerator();
        }

        private sealed class Deferral : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
