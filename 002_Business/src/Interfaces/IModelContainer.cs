/*
 * Generic container contract for numbered items. It can clear, list, create and add through an
 * IDataProvider, add with a replace flag, and remove by number.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;

namespace Business.Interfaces
{
    public interface IModelContainer<T> where T : IHasNumber
    {
        void Clear();

        List<T> GetItems();

        T CreateAndAddItem(IDataProvider provider);

        void AddItem(T item, bool replace);       

        void RemoveItem(int number);
    }
}
