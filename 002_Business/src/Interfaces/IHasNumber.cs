/*
 * A settable integer Number. IModelContainer requires it of its items and removes items by that
 * number.
 */
using Common.Utils;

namespace Business.Interfaces
{
    public interface IHasNumber
    {
        int Number { get; set; }
    }
}
