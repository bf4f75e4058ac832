// Stand-in for MonitoredUndo.DefaultChangeFactory: records property and collection changes on the
// undo root of the changed object.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace MonitoredUndo
{
    /// <summary>
    /// Turns a property or collection change into an undoable <see cref="Change"/> on the undo root
    /// of the changed object.
    /// </summary>
    public class DefaultChangeFactory
    {
        public static DefaultChangeFactory Current { get; } = new DefaultChangeFactory();

        /// <summary>
        /// Called before a property of <paramref name="instance"/> takes <paramref name="newValue"/>;
        /// undo writes <paramref name="oldValue"/> back through the property, redo writes the new one.
        /// </summary>
        public virtual void OnChanging(ISupportsUndo instance, string propertyName, object oldValue, object newValue, string descriptionOfChange)
        {
            var undoRoot = GetRoot(instance);
            if (undoRoot == null)
            {
                return;
            }

            undoRoot.AddChange(new Change(instance, propertyName,
                                          () => SetProperty(instance, propertyName, oldValue),
                                          () => SetProperty(instance, propertyName, newValue)),
                               descriptionOfChange);
        }

        /// <summary>
        /// Called after <paramref name="collection"/> changed; undo reverses the change on the
        /// collection, redo applies it again.
        /// </summary>
        public virtual void OnCollectionChanged(ISupportsUndo instance, string propertyName, object collection, NotifyCollectionChangedEventArgs e, string descriptionOfChange)
        {
            var undoRoot = GetRoot(instance);
            if (undoRoot == null || !(collection is IList list))
            {
                return;
            }

            Action undo;
            Action redo;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    undo = () => RemoveItems(list, e.NewItems, e.NewStartingIndex);
                    redo = () => InsertItems(list, e.NewItems, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    undo = () => InsertItems(list, e.OldItems, e.OldStartingIndex);
                    redo = () => RemoveItems(list, e.OldItems, e.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    undo = () => ReplaceItems(list, e.OldItems, e.NewStartingIndex);
                    redo = () => ReplaceItems(list, e.NewItems, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Move:
                    undo = () => MoveItem(list, e.NewStartingIndex, e.OldStartingIndex);
                    redo = () => MoveItem(list, e.OldStartingIndex, e.NewStartingIndex);
                    break;
                default:
                    // A reset does not tell what the collection held before: nothing to record.
                    return;
            }

            undoRoot.AddChange(new Change(instance, propertyName, undo, redo), descriptionOfChange);
        }

        /// <summary>
        /// Writes the value back through the property, so its setter runs as for a user edit.
        /// </summary>
        private static void SetProperty(object instance, string propertyName, object value)
        {
            var property = instance.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property == null || !property.CanWrite)
            {
                throw new InvalidOperationException($"{instance.GetType().Name} has no writable property {propertyName} to undo");
            }

            property.SetValue(instance, value);
        }

        private static UndoRoot GetRoot(ISupportsUndo instance)
        {
            var root = instance?.GetUndoRoot();
            return root == null ? null : UndoService.Current[root];
        }

        private static void InsertItems(IList list, IList items, int index)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (index < 0 || index + i > list.Count)
                {
                    list.Add(items[i]);
                }
                else
                {
                    list.Insert(index + i, items[i]);
                }
            }
        }

        private static void RemoveItems(IList list, IList items, int index)
        {
            foreach (var item in items)
            {
                list.Remove(item);
            }
        }

        private static void ReplaceItems(IList list, IList items, int index)
        {
            for (int i = 0; i < items.Count; i++)
            {
                list[index + i] = items[i];
            }
        }

        private static void MoveItem(IList list, int from, int to)
        {
            var item = list[from];
            list.RemoveAt(from);
            list.Insert(to, item);
        }
    }
}
