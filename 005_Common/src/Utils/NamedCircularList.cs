/*
 * A fixed pool of items handed out by name in round-robin order. Added items start unnamed. Get
 * returns the item already bound to a name, or else binds the next slot at the rotating index;
 * Remove and Reset unbind names so slots can be reused. Get expects at least one added item.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace Common.Utils
{
    public class NamedCircularList<T> : IEnumerable<T>
    {
        readonly List<NamedItem> _items = new List<NamedItem>();

        /// <summary>
        /// The next slot Get binds; it wraps to 0 so it stays below Count.
        /// </summary>
        int index;

        private const string DefaultName = "";

        public void Add(T item)
        {
            _items.Add(new NamedItem(DefaultName, item));
        }

        public T Get(string name, bool isUnique = false)
        {
            var i = _items.FindIndex(x => x.Name == name);
            if (i != -1)
            {
                return _items[i].Item;
            }
            // Without isUnique, the slot at index is renamed even if another name holds it, so
            // that name loses its item. With isUnique, the search walks forward for an unnamed
            // slot; if every slot is named, it stops back at index and overwrites that slot.
            if (isUnique)
            {
                if (_items[index].Name != DefaultName)
                {
                    var nextFreeItem = index;
                    do
                    {
                        nextFreeItem++;
                        if (nextFreeItem >= _items.Count)
                        {
                            nextFreeItem = 0;
                        }
                    } while (index != nextFreeItem && _items[nextFreeItem].Name != DefaultName);
                    index = nextFreeItem;
                }
            }
            i = index;
            // Example with three items: Get("a") and Get("b") bind slots 0 and 1, leaving index at
            // 2.
            _items[i].Name = name;
            index++;
            if (index >= _items.Count)
            {
                index = 0;
            }
            return _items[i].Item;
        }

        public void Remove(string name)
        {
            var i = _items.FindIndex(x => x.Name == name);
            if (i != -1)
            {
                _items[i].Name = DefaultName;
            }
        }

        public void Reset()
        {
            index = 0;
            foreach (var namedItem in _items)
            {
                namedItem.Name = DefaultName;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.Select(x => x.Item).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class NamedItem
        {
            public NamedItem(string name, T item)
            {
                Name = name;
                Item = item;
            }

            public string Name { get; set; }
            public T Item { get; set; }
        }
    }
}
